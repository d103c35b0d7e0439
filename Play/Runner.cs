// The start's command runner, the engine's part that Unity would play: it registers the four levels,
// loads "Title", and runs the commands it reads against frames at 60 a second.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Runner
{
	public Runner(TextWriter output)
	{
		// The engine is static, so it is reset before the output is set and the levels are
		// registered; loading Title needs those levels.
		Engine.Reset();
		Engine.Out = output;
		Levels.Register();
		Engine.Load("Title");
	}

	public void Run(TextReader input)
	{
		for (string line; (line = input.ReadLine()) != null;) Do(line);
	}

	public void Do(string line)
	{
		// Splits at the first space only: spin Triangle 200 gives the command spin and the rest
		// Triangle 200.
		var words = line.Trim().Split(' ', 2);
		var name = words.Length > 1 ? words[1] : "";
		// The ball is looked up for each command; with no ball, hit, enter and exit fall through
		// to the print below.
		var ball = GameObject.FindGameObjectWithTag("Ball");
		switch (words[0])
		{
			// Runs seconds times 60 frames, rounded, so 0.1 gives 6 frames and 3.1 gives 186.
			case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
				for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
				return;
			case "press" when Enum.TryParse<KeyCode>(name, out var key):
				Input.Press(key);
				return;
			case "release" when Enum.TryParse<KeyCode>(name, out var key):
				Input.Release(key);
				return;
			// A GUI button name wins over an object of the same name, and the click is read during
			// the frame run here.
			case "click" when GUI.buttons.Contains(name):
				GUI.click = name;
				Engine.Frame();
				return;
			case "click" when Named(name) is GameObject target:
				target.SendMessage("OnMouseDown");
				return;
			case "hit" when ball && Named(name) is GameObject target:
				target.SendMessage("OnCollisionEnter", new Collision(ball));
				return;
			case "enter" when ball && Named(name) is GameObject target:
				target.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
				return;
			case "exit" when ball && Named(name) is GameObject target:
				target.SendMessage("OnTriggerExit", ball.GetComponent<Collider>());
				return;
			// Needs exactly a name and a speed, and the named object must have a hinge joint.
			case "spin" when name.Split(' ') is [var hinge, var speed] && Named(hinge)?.hingeJoint is HingeJoint joint
				&& float.TryParse(speed, NumberStyles.Float, CultureInfo.InvariantCulture, out var velocity):
				joint.velocity = velocity;
				return;
			case "level" when Engine.Levels.ContainsKey(name):
				Engine.Load(name);
				return;
			case "show":
				Show();
				return;
		}
		// Anything unmatched, including a command whose guard failed, is printed instead of
		// thrown.
		Engine.Print("Can't read: " + line);
	}

	// Of the objects with that name, a visible one first.
	static GameObject Named(string name) =>
		Engine.Live().Where(g => g.name == name).OrderBy(g => g.renderer is Renderer r && !r.enabled).FirstOrDefault();

	/// <summary>
	/// Prints up to three decimals, so 0.0714 prints as 0.071.
	/// </summary>
	static string Number(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);

	static string Flat(string text) => text.Replace("\n", " | ");

	/// <summary>
	/// Lists the level, the GUI buttons and labels, then the text of each visible text mesh and
	/// each playing sound with its clip, volume and pitch.
	/// </summary>
	void Show()
	{
		Engine.Print("level " + Application.loadedLevelName);
		foreach (var button in GUI.buttons) Engine.Print("button " + button);
		foreach (var label in GUI.labels) Engine.Print("label " + Flat(label));
		if (Screen.fullScreen) Engine.Print("full screen");
		foreach (var g in Engine.Live())
		{
			if (g.GetComponent<TextMesh>() is TextMesh text && g.renderer is Renderer r && r.enabled) Engine.Print("text " + g.name + ": " + Flat(text.text));
			foreach (var source in g.components.OfType<AudioSource>().Where(s => s.isPlaying)) Engine.Print("playing " + source.playing.name + " volume " + Number(source.volume) + " pitch " + Number(source.pitch));
		}
	}
}
