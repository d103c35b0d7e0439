/*
 * Shows a frame-rate overlay that survives scene loads. Update sums per-frame rates (timeScale /
 * deltaTime), and every updateInterval seconds it stores their average, which OnGUI draws in the
 * bottom-left corner.
 */
using UnityEngine;

[System.Serializable]
public class FPS : MonoBehaviour
{
	public float updateInterval;

	private float accum;
	private int frames;
	private float timeleft;
	private int fps;
	
	public FPS () 
	{
		this.updateInterval = 0.5f;
	}

	public virtual void Start () 
	{
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		this.timeleft = this.updateInterval;
	}

	public virtual void Update () 
	{
		this.timeleft -= Time.deltaTime;
		// At 60 frames per second and timeScale 1, each frame adds 60, so 30 frames over 0.5 s
		// average to 60.
		this.accum += Time.timeScale / Time.deltaTime;

		this.frames++;

		if (this.timeleft <= 0) 
		{
			this.fps = UnityScript.Lang.UnityBuiltins.parseInt(this.accum / this.frames);

			this.timeleft = this.updateInterval;
			this.accum = 0;
			this.frames = 0;
		}
	}

	public virtual void OnGUI () 
	{
		GUI.color = Color.white;
		GUI.Label(new Rect(10f, Screen.height - 64, 100f, 64), "FPS: " + this.fps);
	}
}
