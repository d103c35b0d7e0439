/*
 * Runs a bumper that pushes the ball away, scores points and builds a charge, shown by two half
 * meshes turning like a dial. Start takes its glow colour from TableManager (per player when one
 * is set), caches the two halves and the particle system, and shows a full charge. Each ball hit
 * adds hitStep to the charge. Reaching 1 marks the bumper fully charged, and points are then
 * multiplied by a bonus that grows by one per hit up to 10. While the table runs, Update drains
 * the charge, thirty times slower when fully charged. At zero it resets the bonus and stops
 * draining until the next full charge.
 */
using UnityEngine;

[System.Serializable]
public class HalfSaucer : MonoBehaviour
{
  public Player player;
  private int baseStrength;

  private ParticleSystem particles;

  public Color glowColor;

  public int springStrength = 10000;
  public int pointValue = 1000;
  public float hitStep = 0.1f;

  public float chargeProgress = 1f;

  public AudioClip normalSound;
  public AudioClip chargedSound;

  private Transform halfSaucer1;
  private Transform halfSaucer2;

  private bool fullyCharged = false;
  private bool fadeOut = true;
  private int bonus = 1;

  private TableManager tableManager;

  public virtual void Start()
  {
    tableManager = TableManager.instance;
    if( player )
      glowColor = tableManager.GetColorForPosition( transform.position, player );
    else
      glowColor = tableManager.GetColorForPosition( transform.position );

    halfSaucer1 = transform.Find( "HalfSaucer1" );
    halfSaucer2 = transform.Find( "HalfSaucer2" );

    particles = (ParticleSystem)transform.Find( "Particles" ).GetComponent( typeof(ParticleSystem) );
    particles.startColor = glowColor;

    // ResetSpringStrength restores springStrength to this starting value.
    baseStrength = springStrength;

    renderer.material.color = glowColor;
    halfSaucer1.renderer.material.color = Color.black;
    halfSaucer2.renderer.material.color = Color.black;

    audio.volume = GameMusic.instance.soundVolume/10f;

    fadeOut = true;
    chargeProgress = 1f;

    SetProgress( chargeProgress );
  }

  public virtual void Update()
  {
    if( !tableManager.isStarted )
      return;

    if( fadeOut )
    {
      // At 60 fps a normal charge loses 1/60 per frame and empties from 1 in one second; a full
      // charge takes thirty seconds.
      chargeProgress -= fullyCharged ? Time.deltaTime/30f : Time.deltaTime;
      if( chargeProgress < 0 )
      {
        fullyCharged = false;
        fadeOut = false;
        bonus = 1;
        chargeProgress = 0;
      }
        
      SetProgress( chargeProgress );
    }
  }

  public virtual void SetProgress( float progress )
  {
    // Below half, half 1 is held at 0 degrees and half 2 turns from 180 toward 360. At or above
    // half, half 2 is held at 180 and lit while half 1 turns from 0 to 180. For example, 0.25
    // gives 270 degrees and 0.75 gives 90.
    if( progress < 0.5f )
    {
      Quaternion rotation = halfSaucer1.rotation;
      Vector3 euler = rotation.eulerAngles;
      euler.y = 0;
      rotation.eulerAngles = euler;
      halfSaucer1.rotation = rotation;
      halfSaucer2.renderer.material.color = Color.black;

      Quaternion rotation2 = halfSaucer2.rotation;
      Vector3 euler2 = rotation2.eulerAngles;
      euler2.y = 180 + 180*(progress*2);
      rotation2.eulerAngles = euler2;
      halfSaucer2.rotation = rotation2;
    }
    else
    {
      Quaternion rotation = halfSaucer2.rotation;
      Vector3 euler = rotation.eulerAngles;
      euler.y = 180;
      rotation.eulerAngles = euler;
      halfSaucer2.rotation = rotation;
      halfSaucer2.renderer.material.color = glowColor;

      Quaternion rotation2 = halfSaucer1.rotation;
      Vector3 euler2 = rotation2.eulerAngles;
      euler2.y = 180*(progress*2) - 180;
      rotation2.eulerAngles = euler2;
      halfSaucer1.rotation = rotation2;
    }

    if( progress == 0 )
    {
      Quaternion rotation3 = halfSaucer1.rotation;
      Vector3 euler3 = rotation3.eulerAngles;
      euler3.y = 0;
      rotation3.eulerAngles = euler3;
      halfSaucer1.rotation = rotation3;
      halfSaucer1.renderer.material.color = Color.black;

      Quaternion rotation4 = halfSaucer2.rotation;
      Vector3 euler4 = rotation4.eulerAngles;
      euler4.y = 180;
      rotation4.eulerAngles = euler4;
      halfSaucer2.rotation = rotation4;
      halfSaucer2.renderer.material.color = Color.black;
    }
  }

  public virtual void OnCollisionEnter( Collision collision )
  {
    if( collision.gameObject.tag != "Ball" )
      return;

    particles.transform.position = collision.contacts[0].point;
    particles.transform.position = new Vector3( particles.transform.position.x, 0, particles.transform.position.z );
    particles.transform.LookAt( collision.transform.position );

    particles.Play();

    // Charge only grows while below 1, so a hit at full charge leaves it at 1 and keeps the slow
    // drain running.
    if( chargeProgress < 1f )
    {
      chargeProgress += hitStep;
      if( chargeProgress >= 1f )
      {
        // The announcement plays only on the first reach of full charge, not when a slowly
        // draining full charge is topped back up.
        if( !fullyCharged )
          Announcer.instance.Announce( "Fully Charged", Voice.FullyCharged );

        fullyCharged = true;
        fadeOut = true;
        chargeProgress = 1f;
      }

      SetProgress( chargeProgress );
    }

    if( chargeProgress >= 1f )
      audio.PlayOneShot( chargedSound );
    else if( !audio.isPlaying )
      audio.PlayOneShot( normalSound );

    // The push scales with the offset from the bumper centre to the ball, so it always points away
    // from the bumper.
    collision.rigidbody.AddForce( (collision.transform.position - transform.position)*springStrength );

    Ball ball = (Ball)collision.gameObject.GetComponent( typeof(Ball) );
    if( !ball.nullBall || !player )
    {
      // Ultra balls double the base, and a full charge multiplies again by the bonus; for example,
      // 1000 doubles to 2000, and a bonus rising from 3 to 4 gives 8000.
      int pts = !ball.ultraBall ? pointValue : pointValue*2;

      if( fullyCharged )
      {
        if( bonus < 10 )
          bonus++;
        pts *= bonus;
      }

      ball.SetColor( glowColor );
      ball.audio.Play();
      ball.AddPoints( pts, player );

      // The last argument is true only for bumpers owned by the player with id 0.
      if( player && player.id == 0 )
        tableManager.ShowPointsPopup( collision.transform.position, glowColor, pts.ToString( "#,##0" ), true );
      else
        tableManager.ShowPointsPopup( collision.transform.position, glowColor, pts.ToString( "#,##0" ), false );
    }

    // Every ball hit raises the music modifier, scoring or not, and GameMusic decays it again over
    // time.
    GameMusic.instance.volumeModifier += 0.1f;
  }

  public virtual void ResetSpringStrength()
  {
    springStrength = baseStrength;
  }
}
