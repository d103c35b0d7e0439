// Stand-in for the iTween tweening plug-in: each tween is a component on the tweened object that
// moves, colours, fades, shakes or turns its sound with the frames on Time.deltaTime, with linear
// easing, then sends its oncomplete message with its parameter to the target.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Tweens here run in straight segments between path points, whereas iTween's MoveTo and
/// PointOnPath curve smoothly through them. The easetype argument is never read, so iTween's
/// easeOutExpo default never applies. Unlike iTween, whose DrawPath draws the path from
/// OnDrawGizmos, this stub draws nothing.
/// </summary>
public class iTween : MonoBehaviour
{
	string kind;
	readonly Hashtable args = new Hashtable();
	float time, delay, elapsed;
	bool begun;
	Vector3 from;
	Vector3[] path;
	Color fromColor;
	float fromVolume, fromPitch;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		foreach (DictionaryEntry e in args) tween.args[((string)e.Key).ToLowerInvariant()] = e.Value;
		tween.time = tween.Get("time", 1);
		tween.delay = tween.Get("delay", 0);
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, "shake", args);
	public static void ColorTo(GameObject target, Color color, float time) => Launch(target, "color", Hash("color", color, "time", time));
	public static void FadeTo(GameObject target, float alpha, float time) => Launch(target, "fade", Hash("alpha", alpha, "time", time));
	public static void AudioTo(GameObject target, Hashtable args) => Launch(target, "audio", args);
	public static void AudioTo(GameObject target, float volume, float pitch, float time) =>
		Launch(target, "audio", Hash("volume", volume, "pitch", pitch, "time", time));

	public static void Stop(GameObject target)
	{
		foreach (var tween in target.components.OfType<iTween>().ToArray()) DestroyImmediate(tween);
	}

	// Straight lines through the path's points, an equal share of the way each: 0 is the first point, 1 the last.
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		if (path.Length == 1) return path[0];
		float along = Mathf.Clamp(percent, 0, 1) * (path.Length - 1);
		int i = Math.Min((int)along, path.Length - 2);
		return Vector3.Lerp(path[i], path[i + 1], along - i);
	}

	// An editor gizmo: nothing is drawn here.
	public static void DrawPath(Vector3[] path, Color color) { }

	float Get(string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

	void Begin()
	{
		begun = true;
		from = transform.position;
		path = args["path"] as Vector3[];
		if (path == null)
		{
			var to = args["position"] is Vector3 position ? position : from;
			to.x = Get("x", to.x);
			path = new[] { from, to };
		}
		if (args.ContainsKey("speed"))
			time = Enumerable.Range(1, path.Length - 1).Sum(i => (path[i] - path[i - 1]).magnitude) / Get("speed", 1);
		var guiTexture = GetComponent<GUITexture>();
		fromColor = guiTexture ? guiTexture.color : renderer ? renderer.material.color : Color.white;
		if (audio)
		{
			fromVolume = audio.volume;
			fromPitch = audio.pitch;
		}
	}

	void Paint(Color color)
	{
		var guiTexture = GetComponent<GUITexture>();
		if (guiTexture) guiTexture.color = color;
		else renderer.material.color = color;
	}

	void Update()
	{
		if ((delay -= Time.deltaTime) > 0) return;
		if (!begun) Begin();
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp(elapsed / time, 0, 1) : 1;
		switch (kind)
		{
			case "move":
				transform.position = PointOnPath(path, t);
				break;
			case "shake":
				var amount = (Vector3)args["amount"];
				transform.position = t < 1 ? from + new Vector3(amount.x * UnityEngine.Random.Range(-1f, 1f), amount.y * UnityEngine.Random.Range(-1f, 1f), amount.z * UnityEngine.Random.Range(-1f, 1f)) : from;
				break;
			case "color":
				Paint(Color.Lerp(fromColor, (Color)args["color"], t));
				break;
			case "fade":
				var color = fromColor;
				color.a += (Get("alpha", 0) - fromColor.a) * t;
				Paint(color);
				break;
			case "audio":
				audio.volume = fromVolume + (Get("volume", fromVolume) - fromVolume) * t;
				audio.pitch = fromPitch + (Get("pitch", fromPitch) - fromPitch) * t;
				break;
		}
		if (t < 1) return;
		if ((args["looptype"] as string) == "loop")
		{
			elapsed = 0;
			return;
		}
		DestroyImmediate(this);
		var target = args["oncompletetarget"] as GameObject ?? gameObject;
		if (args["oncomplete"] is string message) target.SendMessage(message, args["oncompleteparams"]);
	}
}
