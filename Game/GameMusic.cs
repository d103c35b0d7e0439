/*
 * Keeps a single background-music player alive. The first instance stores itself in a static
 * field, and later copies destroy their own object. On start it loads or seeds the 0–10 music and
 * sound levels in PlayerPrefs, picks a random song and starts it silent, then fades it in if
 * fadeInMusic is set. Each frame it eases pitch toward a target set by PitchStop and PitchStart.
 * It also slowly decays volumeModifier, which bumper hits raise, down to a floor of 0.25.
 */
using UnityEngine;

[System.Serializable]
public class GameMusic : MonoBehaviour
{
  [System.NonSerialized]
  public static GameMusic instance;

  public AudioClip[] songs;
  public int soundVolume;
  public int musicVolume;
  public float volumeModifier = 1f;

  private float targetPitch = 1f;

  public bool fadeInMusic;
  public bool fadeOutMusic = true;
	
  public virtual void Start()
  {
    Application.targetFrameRate = 60;
    if( instance )
      DestroyImmediate( gameObject );
    else
    {
      instance = this;

      targetPitch = 1f;

      if( !PlayerPrefs.HasKey( "Music" ) )
      {
        PlayerPrefs.SetInt( "Music", 5 );
        PlayerPrefs.Save();
      }
      if( !PlayerPrefs.HasKey( "Sound" ) )
      {
        PlayerPrefs.SetInt( "Sound", 5 );
        PlayerPrefs.Save();
      }
      musicVolume = PlayerPrefs.GetInt( "Music" );
      soundVolume = PlayerPrefs.GetInt( "Sound" );

      audio.volume = 0;
      audio.clip = songs[Random.Range(0, songs.Length)];
      audio.Play();

      if( fadeInMusic )
        iTween.AudioTo( gameObject, (musicVolume/10f)*volumeModifier, 1, 3 ); 
    }
  }
	
  public virtual void Update()
  {
    if( Input.GetKeyDown( KeyCode.F ) )
      Screen.fullScreen = !Screen.fullScreen;

    if( musicVolume <= 0 )
      return;

    if( audio.pitch > targetPitch )
      audio.pitch -= Time.deltaTime;
    else if( audio.pitch < targetPitch )
      audio.pitch += Time.deltaTime;
    // Pitch moves by deltaTime per second toward the target, and the clamp keeps an overshoot on
    // the last step within 0..1.
    audio.pitch = Mathf.Clamp( audio.pitch, 0, 1f );

    if( fadeOutMusic )
    {
      if( volumeModifier > 0.25f )
        volumeModifier -= Time.deltaTime/10;
      else
        volumeModifier = 0.25f;
      // Volume is the 0–10 level scaled to 0..1 and then by the modifier; for example level 5 at
      // the 0.25 floor plays at 0.125.
      audio.volume = (musicVolume/10f)*volumeModifier;
    }
  }

  public virtual void SetMusicVolume( int value )
  {
    // Values above 10 wrap to 0, so 11 is stored and applied as 0.
    if( value > 10 )
      value = 0;

    musicVolume = value;
    PlayerPrefs.SetInt( "Music", musicVolume );

    audio.volume = (musicVolume/10f)*volumeModifier;

    PlayerPrefs.Save();
  }

  public virtual void SetSoundVolume( int value )
  {
    if( value > 10 )
      value = 0;

    soundVolume = value;
    PlayerPrefs.SetInt( "Sound", soundVolume );
    PlayerPrefs.Save();
  }

  public virtual void PitchStop()
  {
    targetPitch = 0;
  }

  public virtual void PitchStart()
  {
    targetPitch = 1f;
  }
}
