/*
 * Lists voice cues numbered from zero; None is 1000, so a zero default means Highscore.
 */
using UnityEngine;

[System.Serializable]
public enum Voice {
	None = 1000,
	Highscore = 0,
	GameOver = 1,
	TripleBall = 2,
	UltraBall = 3,
	Wall = 4,
	BallLost = 5,
	BallSaved = 6,
	Excellent = 7,
	LaunchPadReady = 8,
	FullyCharged = 9
}
