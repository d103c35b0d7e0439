/*
 * Sets the object's x scale to the screen's height-to-width ratio, for example 0.5625 at
 * 1920×1080.
 */
using UnityEngine;

[System.Serializable]
public class LoadingScreen : MonoBehaviour
{
  // Use this for initialization
  public virtual void Start()
  {
    float ratio = (float)Screen.height/(float)Screen.width;
    transform.localScale = new Vector3( ratio, transform.localScale.y, transform.localScale.z );
  }
}
