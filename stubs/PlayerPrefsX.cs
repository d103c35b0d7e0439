// Stand-in for PlayerPrefsX, a community script that keeps bools and colours in PlayerPrefs, each
// under its own key.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
	public static bool GetBool(string name) => PlayerPrefs.GetInt(name) == 1;

	public static void SetColor(string key, Color color) =>
		PlayerPrefs.SetString(key, string.Join(";", new[] { color.r, color.g, color.b, color.a }.Select(f => f.ToString("R", CultureInfo.InvariantCulture))));

	public static Color GetColor(string key)
	{
		var f = PlayerPrefs.GetString(key).Split(';').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		return new Color(f[0], f[1], f[2], f[3]);
	}
}
