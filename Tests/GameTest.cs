// Plays the game through the start's own command runner, as a user types, one test at a time (the
// engine is static), and fails any test whose scripts threw.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly Runner runner;

	protected GameTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "pinball-tests.prefs");
		File.Delete(PlayerPrefs.path);
		runner = new Runner(output);
	}

	// Runs the commands, one a line, and returns what they printed.
	protected string Run(string commands)
	{
		int start = output.ToString().Length;
		foreach (var line in commands.Split('\n')) runner.Do(line.Trim());
		return output.ToString().Substring(start);
	}

	protected string Show() => Run("show");

	// Makes the ball live, as a paddle hit does, then sends it into the bottom bound.
	protected const string LoseBall = "hit LeftPaddle\nhit BottomBound";

	protected string Printed => output.ToString();

	// Loads a table and skips its flyby with a key; a CPU player (the default) starts at once.
	protected TableManager StartTable(string level = "TableSolo")
	{
		Run("level " + level + "\nwait 0.1\npress Space\nwait 0.1\nrelease Space");
		return TableManager.instance;
	}

	protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	protected static int Score => TableManager.instance.players[0].score;

	public void Dispose() => Assert.DoesNotContain("Exception", Printed);
}
