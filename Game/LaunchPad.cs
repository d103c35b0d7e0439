/*
 * Carries a ball along a rail in three chained iTween stages when it enters the pad's trigger.
 * First comes a 0.2-second move to the rail start, then a shake of shakeTime seconds while the
 * ball is an ultra ball with colour changes locked, then travel along railPath at speed 70. Each
 * stage names the next as its oncomplete callback and passes the ball as the parameter. The ball
 * stays kinematic for the whole ride and turns dynamic at the end, when an optional gate is
 * lowered to y 0. A LineRenderer traced along the same path glows in the table's target colour
 * during launch and fades to black afterward.
 */
using UnityEngine;

[System.Serializable]
public class LaunchPad : MonoBehaviour
{
  public Vector3[] railPath;
  public int rendererSteps = 10;
  public bool showLine = true;
  public float shakeTime = 5f;
  public Transform gate;

  public Transform launchPadMesh;

  private LineRenderer lineRenderer;

  private Color targetColor = Color.black;
  private float fadeSpeed = 1f;

  public virtual void Start()
  {
    launchPadMesh.renderer.material.color = TableManager.instance.GetColorForPosition( transform.position );

    lineRenderer = (LineRenderer)GetComponent( typeof(LineRenderer) );
    if( showLine )
    {
      lineRenderer.SetVertexCount( rendererSteps + 1 );

      lineRenderer.renderer.material.color = targetColor;

      float step;
      for( int i = 0; i <= rendererSteps; i++ )
      {
        step = (float)i/(float)rendererSteps;
        // Vertices sample the path by even fractions; with 10 steps the points fall at 0, 0.1 … 1,
        // each placed 0.1 below the path.
        lineRenderer.SetPosition( i, iTween.PointOnPath( railPath, step ) - Vector3.up*0.1f );
      }
    }

    lineRenderer.enabled = false;
  }

  public virtual void Update()
  {
    if( showLine && lineRenderer.enabled )
    {
      lineRenderer.renderer.material.color = Color.Lerp( lineRenderer.renderer.material.color, targetColor, 
                                                         Time.deltaTime*fadeSpeed );

      // Hiding waits for an exact match with black, and DisableLineRenderer, invoked 5 seconds
      // after travel ends, forces it.
      if( lineRenderer.renderer.material.color == Color.black )
        lineRenderer.enabled = false;
    }
  }

  public virtual void DisableLineRenderer()
  {
    lineRenderer.renderer.material.color = Color.black;
    lineRenderer.enabled = false;
  }

  public virtual void LaunchStart( GameObject ball )
  {
    // Cancels a pending DisableLineRenderer from an earlier launch so it cannot hide the new
    // trail.
    CancelInvoke();

    // Speed has a floor of 10, so fadeSpeed is at least 1; a ball entering at 25 gives 2.5.
    float moveSpeed = ball.rigidbody.velocity.magnitude <= 10f ? 10f : ball.rigidbody.velocity.magnitude;

    ball.rigidbody.isKinematic = true;
    targetColor = TableManager.instance.targetColor;
    fadeSpeed = moveSpeed/10f;

    if( showLine )
      lineRenderer.enabled = true;

    iTween.MoveTo( ball, iTween.Hash(
      "position", railPath[0], 
      "time", 0.2f , 
      "looptype", "none", 
      "easeType", "linear",
      "oncompletetarget", gameObject, 
      "oncomplete", "LaunchShake",
      "oncompleteparams", ball ) );
  }

  public virtual void LaunchShake( GameObject ball )
  {
    ((Ball)ball.GetComponent( typeof(Ball) )).lockColorChange = true;
    ((Ball)ball.GetComponent( typeof(Ball) )).SetUltraBall( 30, shakeTime );
    iTween.ShakePosition( ball, iTween.Hash(
      "amount", new Vector3( 0.5f, 0, 0.5f ), 
      "time", shakeTime , 
      "looptype", "none", 
      "easeType", "linear",
      "oncompletetarget", gameObject, 
      "oncomplete", "LaunchTravel",
      "oncompleteparams", ball ) );
  }

  public virtual void LaunchTravel( GameObject ball )
  {
    ((Ball)ball.GetComponent( typeof(Ball) )).lockColorChange = false;

    iTween.MoveTo( ball, iTween.Hash(
      "path", railPath, 
      "speed", 70, 
      "looptype", "none", 
      "easeType", "linear",
      "oncompletetarget", gameObject, 
      "oncomplete", "TravelBallEnd",
      "oncompleteparams", ball ) );
  }

  public virtual void TravelBallEnd( GameObject ball )
  {
    targetColor = Color.black;
    fadeSpeed = 1f;

    ball.rigidbody.isKinematic = false;
    Invoke( "DisableLineRenderer", 5f );

    float time = 3f;

    if( gate )
    {
      Vector3 pos = gate.position;
      pos.y = 0;

      iTween.MoveTo( gate.gameObject, iTween.Hash( "position", pos, "time", time ) );
    }
  }

  public virtual void OnTriggerEnter( Collider collider )
  {
    if( collider.tag == "Ball" )
      LaunchStart( collider.gameObject );
  }

  public virtual void OnDrawGizmos()
  {
  }
}
