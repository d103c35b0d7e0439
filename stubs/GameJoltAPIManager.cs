// Stand-in for the Game Jolt helper's API manager: there is no game server here, so it keeps the
// reported scores and prints them.
using System.Collections.Generic;
using UnityEngine;

public class GameJoltAPIManager : MonoBehaviour
{
	internal readonly List<uint> scores = new List<uint>();

	public void ReportScore(uint score)
	{
		scores.Add(score);
		Engine.Print("Game Jolt: score " + score);
	}
}
