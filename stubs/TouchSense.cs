// Stand-in for the TouchSense haptics plug-in: there is no device here, so each effect is printed.
public class TouchSense
{
	public static readonly TouchSense instance = new TouchSense();

	public void playBuiltinEffect(int effect) => UnityEngine.Engine.Print("Haptic effect " + effect);
}
