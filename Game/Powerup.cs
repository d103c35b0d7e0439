/*
 * Lists the powerup kinds; None is zero, the default for unset fields.
 */
using UnityEngine;

[System.Serializable]
public enum Powerup {
	None = 0,
	TripleBall = 1,
	UltraBall = 2,
	LaunchBall = 3,
	ExtraPoints = 4
}
