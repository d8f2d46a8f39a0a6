/*
 * Sets this object's TextMesh to the second player's two-line tap prompt.
 */
using UnityEngine;

[System.Serializable]
public class PreGamePopUpText_Player2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Player 2 \n Tap here ";
	}
}
