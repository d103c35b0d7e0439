/*
 * Tints this renderer with the table colour for its position at half brightness.
 */
using UnityEngine;

[System.Serializable]
public class TableColor : MonoBehaviour {

	public void Start () {
		HSBColor hsbColor = HSBColor.FromColor(TableManager.instance.GetColorForPosition(transform.position));
		hsbColor.b = 0.5f;
		this.GetComponent<Renderer>().material.color = HSBColor.ToColor(hsbColor);
	}
}
