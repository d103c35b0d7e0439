/*
 * Slides a group of menu options as one staggered animation. Each call tweens every option's x,
 * and later options start later yet finish at the same time. SlideLeft and SlideRight send options
 * out to x -100 or 44 and call Hide on each option when done. SlideCenter first calls Show, then
 * brings each option to its activeX, or to -6 when that is negative infinity. Groups whose isActve
 * is false hide their options at start.
 */
using UnityEngine;

[System.Serializable]
public class MenuGroup : MonoBehaviour
{
  public bool isActve;
  public MenuGroup parentGroup;
  public Transform[] menuOptions;

  // Use this for initialization
  public virtual void Start()
  {
    if( !isActve )
    {
      foreach( Transform option in menuOptions )
        ((MenuOption)option.GetComponent( typeof(MenuOption) )).Hide();
    }
  }
	
  // Update is called once per frame
  public virtual void Update()
  {
  }

  public virtual void SlideLeft()
  {
    float step = 0;
    foreach( Transform option in menuOptions )
    {
      // Delay grows from 0 toward 0.5 and time shrinks by the same amount, so every option ends at
      // 1 second; with 4 options the delays are 0, 0.125, 0.25 and 0.375.
      float delay = (step/menuOptions.Length)/2;
      iTween.MoveTo( option.gameObject, iTween.Hash( "x", -100, 
                                          "time", 1f - delay, 
                                          "delay", delay,
                                          "easetype", "easeInOutQuad", 
                                          "oncomplete", "Hide" ) );
      step++;
    }
  }

  public virtual void SlideRight()
  {
    float step = 0;
    foreach( Transform option in menuOptions )
    {
      float delay = (step/menuOptions.Length)/2;
      iTween.MoveTo( option.gameObject, iTween.Hash( "x", 44, 
        "time", 1f - delay, 
        "delay", delay,
        "easetype", "easeInOutQuad", 
        "oncomplete", "Hide" ) );
      step++;
    }
  }

  public virtual void SlideCenter()
  {
    float step = 0;
    foreach( Transform option in menuOptions )
    {
      float delay = (step/menuOptions.Length)/2;
      ((MenuOption)option.GetComponent( typeof(MenuOption) )).Show();
      // Options on the right are snapped to x 44 first, so they all slide in from the same start.
      if( option.transform.position.x > 0 )
      {
        option.transform.position = new Vector3( 44, option.transform.position.y, option.transform.position.z);
      }

      float x = ((MenuOption)option.GetComponent( typeof(MenuOption) )).activeX == float.NegativeInfinity ? -6 : ((MenuOption)option.GetComponent( typeof(MenuOption) )).activeX;
      iTween.MoveTo( option.gameObject, iTween.Hash( "x", x, 
        "time", 1f - delay, 
        "delay", delay,
        "easetype", "easeInOutQuad" ) );
      step++;
    }
  }
}
