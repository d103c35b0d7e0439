/*
 * Lists the menu commands; the explicit numbers matter because Unity stores serialized enum fields
 * as integers, not names.
 */
using UnityEngine;

[System.Serializable]
public enum MenuAction {
	None = 0,
	PlayBattle = 1,
	PlayClassic = 2,
	Options = 3,
	Credits = 4,
	Leaderboards = 5,
	MusicVolume = 6,
	SoundVolume = 7,
	Back = 8,
	ShareOnFacebook = 9,
	GoToMenu = 10,
	Restart = 11,
	Player1Human = 12,
	Player2Human = 13,
	Player1Color = 14,
	Player2Color = 15,
	ScoreLimit = 16,
	NumberOfBalls = 17,
	RandomizeTable = 18,
	MinimumGlow = 19,
	Resume = 20,
	DemoClassic = 21
}
