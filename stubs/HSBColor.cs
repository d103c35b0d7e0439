// Stand-in for HSBColor, a community script: a colour as hue, saturation and brightness, each 0 to 1,
// converted to and from Color.
using System;
using UnityEngine;

public struct HSBColor
{
	public float h, s, b, a;

	public static HSBColor FromColor(Color color)
	{
		float max = Math.Max(color.r, Math.Max(color.g, color.b)), min = Math.Min(color.r, Math.Min(color.g, color.b)), range = max - min;
		var hsb = new HSBColor { s = max > 0 ? range / max : 0, b = max, a = color.a };
		if (range > 0)
		{
			float sector = max == color.r ? (color.g - color.b) / range : max == color.g ? 2 + (color.b - color.r) / range : 4 + (color.r - color.g) / range;
			hsb.h = (sector / 6 + 1) % 1;
		}
		return hsb;
	}

	public static Color ToColor(HSBColor hsb)
	{
		float sector = hsb.h * 6 % 6, f = sector - (int)sector, v = hsb.b;
		float p = v * (1 - hsb.s), q = v * (1 - hsb.s * f), t = v * (1 - hsb.s * (1 - f));
		switch ((int)sector)
		{
			case 0: return new Color(v, t, p, hsb.a);
			case 1: return new Color(q, v, p, hsb.a);
			case 2: return new Color(p, v, t, hsb.a);
			case 3: return new Color(p, q, v, hsb.a);
			case 4: return new Color(t, p, v, hsb.a);
			default: return new Color(v, p, q, hsb.a);
		}
	}
}
