/*
 * Animates a disc by zooming its texture in and out. textureStep bounces between 0 and 1 at a
 * random per-instance speed of 0.5–1.5. It maps to a texture scale of 0.8–1 with an offset of
 * 0.1–0, so the zoom stays centred (0.1 + 0.8/2 = 0.5).
 */
using UnityEngine;

[System.Serializable]
public class FakeSaucer : MonoBehaviour
{
  private bool goingUp = false;
  private float textureStep;
  private float animationSpeed;

  public Color glowColor;

  public FakeSaucer()
  {
    textureStep = 1f;
  }

  public virtual void Start()
  {
    animationSpeed = Random.Range( 0.5f, 1.5f );

    renderer.material.color = glowColor;
  }

  public virtual void Update()
  {
    if( goingUp )
    {
      textureStep += Time.deltaTime*animationSpeed;
      if( textureStep >= 1f )
      {
        textureStep = 1f;
        goingUp = false;
      }
    }
    else
    {
      textureStep -= Time.deltaTime*animationSpeed;
      if( textureStep <= 0 )
      {
        textureStep = 0f;
        goingUp = true;
      }
    }

    renderer.material.mainTextureScale = Vector2.Lerp( new Vector2( 0.8f, 0.8f ), new Vector2( 1f, 1f ), textureStep ); 
    renderer.material.mainTextureOffset = Vector2.Lerp( new Vector2( 0.1f, 0.1f ), new Vector2( 0f, 0f ), textureStep );
  }
}
