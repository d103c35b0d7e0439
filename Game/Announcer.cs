/*
 * Shows fading on-screen text and plays voice clips through one shared instance. Start keeps the
 * first instance and destroys any later duplicates. Announce sets up the text, and Update then
 * drifts it toward the camera and fades it until it is hidden.
 */
using UnityEngine;

[System.Serializable]
public class Announcer : MonoBehaviour
{
	[System.NonSerialized] public static Announcer instance;

	private TextMesh announcementText;
	public AudioClip[] voiceSounds;
		
	public virtual void Start () 
	{
		if (Announcer.instance) 
			UnityEngine.Object.DestroyImmediate(this.gameObject);
		else
		{
			Announcer.instance = this;
			this.announcementText = (TextMesh)this.GetComponent(typeof(TextMesh));
			this.renderer.enabled = false;

			// soundVolume is parsed as a number and divided by 10, so a setting of 7 gives a
			// volume of 0.7.
			this.audio.volume = UnityScript.Lang.UnityBuiltins.parseFloat(GameMusic.instance.soundVolume) / 10f;
		}
	}

	public virtual void Update () 
	{
		if (this.renderer.enabled) 
		{
			this.transform.position = Vector3.Lerp(this.transform.position, Camera.main.transform.position - (Vector3.forward * 5), 
													Time.deltaTime);

			Color color = this.announcementText.color;
			// Alpha drops by half the frame time, so text at full opacity fades out in about two
			// seconds.
			color.a -= Time.deltaTime / 2f;
			this.announcementText.color = color;

			if (this.announcementText.color.a <= 0.05f)
			{
				color = this.announcementText.color;
				color.a = 0f;
				this.announcementText.color = color;

				this.renderer.enabled = false;
			}
		}
	}

	public virtual void Announce ( string text  ) 
	{
		this.Announce(text, Voice.None);
	}
	
	public virtual void Announce ( string text , Voice voice  ) 
	{
		if (TableManager.instance.isDemo)
			return;

		// The Voice value indexes voiceSounds, so the array order must match the enum. A clip is
		// skipped while another one is playing.
		if (voice != Voice.None && !this.audio.isPlaying)
			this.audio.PlayOneShot(this.voiceSounds[(int)voice]);

		// The text is skipped while an announcement is showing, when it is empty, or with more
		// than one player, but the voice above has already played.
		if (this.renderer.enabled || text == string.Empty || TableManager.instance.playersNumber > 1) 
			return;

		this.renderer.enabled = true;

		this.transform.position = new Vector3(0f, 0f, 20f);
		this.announcementText.color = TableManager.instance.targetColor;
		this.announcementText.text = text;
	}
}
