/*
 * Fades the text's alpha by half a unit per second while easing it toward TableManager's position,
 * then hands itself to CachePopup once alpha is 0.05 or below.
 */
using UnityEngine;

[System.Serializable]
public class PointsPopup : MonoBehaviour {
	public TextMesh textMesh;
	private TableManager tableManager;

	public void Start () {
		tableManager = TableManager.instance;
		this.textMesh = this.GetComponent<TextMesh>();
	}
	
	public void Update () {
		if (textMesh.color.a > 0) {
			Color c = textMesh.color;
			c.a -= Time.deltaTime/2;
			textMesh.color = c;
		}
		transform.position = Vector3.Lerp(transform.position,tableManager.transform.position,Time.deltaTime);
		if (textMesh.color.a <= 0.05f)
			TableManager.instance.CachePopup(this);
	}
}
