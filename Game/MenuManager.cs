/*
 * Holds match settings for the menu as a single instance, and later copies destroy their own
 * object. Start writes defaults for any missing PlayerPrefs keys and saves once. It then loads the
 * colour indices, score limit, ball count, table randomisation and minimum glow into fields. It
 * sets its own volume from GameMusic.instance, which must already be set, and fades the loading
 * screen out over one second. GetPlayerColor maps player numbers to palette entries.
 */
using UnityEngine;

[System.Serializable]
public class MenuManager : MonoBehaviour
{
  [System.NonSerialized]
  public static MenuManager instance;

  public Color[] playerColors;
  public int player1Color;
  public int player2Color;

  public bool player1Human = true;
  public bool player2Human = true;

  public int scoreLimit = 50000;
  public int numberOfBalls = 3;

  public bool randomizeTable;

  public float minimumGlow;

  public GUITexture loadingScreen;

  // Use this for initialization
  public virtual void Start()
  {
    if( instance )
      DestroyImmediate( gameObject );
    else
    {
      instance = this;

      bool saveThis = false;

      // The human flags are written on every start, not only when missing, so player 1 is always
      // human, player 2 never is, and saveThis is always true.
      PlayerPrefsX.SetBool("Player1Human", true);
      PlayerPrefsX.SetBool("Player2Human", false);
      saveThis = true;

      if( !PlayerPrefs.HasKey( "Player1ColorIndex" ) )
      {
        PlayerPrefs.SetInt( "Player1ColorIndex", 3 );
        saveThis = true;
      }
      if( !PlayerPrefs.HasKey( "Player2ColorIndex" ) )
      {
        PlayerPrefs.SetInt( "Player2ColorIndex", 6 );
        saveThis = true;
      }
      if( !PlayerPrefs.HasKey( "ScoreLimit" ) )
      {
        PlayerPrefs.SetInt( "ScoreLimit", 50000 );
        saveThis = true;
      }
      if( !PlayerPrefs.HasKey( "NumberOfBalls" ) )
      {
        PlayerPrefs.SetInt( "NumberOfBalls", 3 );
        saveThis = true;
      }
      if( !PlayerPrefs.HasKey( "RandomizeTable" ) )
      {
        PlayerPrefsX.SetBool( "RandomizeTable", false );
        saveThis = true;
      }
      if( !PlayerPrefs.HasKey( "MinimumGlow" ) )
      {
        PlayerPrefs.SetFloat( "MinimumGlow", 0f );
        saveThis = true;
      }

      if( saveThis )
        PlayerPrefs.Save();

      player1Human = true;
      player2Human = false;
      player1Color = PlayerPrefs.GetInt( "Player1ColorIndex" );
      player2Color = PlayerPrefs.GetInt( "Player2ColorIndex" );
      scoreLimit = PlayerPrefs.GetInt( "ScoreLimit" );
      numberOfBalls = PlayerPrefs.GetInt( "NumberOfBalls" );
      randomizeTable = PlayerPrefsX.GetBool( "RandomizeTable" );
      minimumGlow = PlayerPrefs.GetFloat( "MinimumGlow" );

      audio.volume = GameMusic.instance.soundVolume/10f;

      iTween.FadeTo( loadingScreen.gameObject, 0, 1f );
    }
  }

  /// <summary>
  /// Players 1 and 2 read their stored palette indices, and any other number returns white. The
  /// indices must lie within playerColors; the defaults 3 and 6 need at least seven colours.
  /// </summary>
  public virtual Color GetPlayerColor( int player )
  {
    Color color = Color.white;

    switch( player )
    {
      case 1:
        color = playerColors[player1Color];
        break;
      case 2:
        color = playerColors[player2Color];
        break;
      default:
        break;
    }

    return color;
  }

  public virtual void PlaySound()
  {
    audio.Play();
  }
}
