/*
 * Sizes a message panel to the screen width and 50 units per row, and sets its first child's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageAnimation : MonoBehaviour {
	void onDestroy()
	{
		Destroy (gameObject);
	}
	public void setMSG(int r,string s)
	{
		transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.width, r * 50);
		transform.GetChild (0).GetComponent<Text> ().text = s;
	}
}
