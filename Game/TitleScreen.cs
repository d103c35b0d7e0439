/*
 * Waits three seconds after the scene starts, then loads the Menu scene.
 */
using UnityEngine;
using System.Collections;

public class TitleScreen : MonoBehaviour {

	public IEnumerator Start () {
		yield return new WaitForSeconds(3);
		
		Application.LoadLevel("Menu");
	}
	
	public void Update () {
		
	}
}
