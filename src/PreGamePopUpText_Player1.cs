/*
 * Sets this object's TextMesh to the first player's two-line tap prompt.
 */
using UnityEngine;

[System.Serializable]
public class PreGamePopUpText_Player1 : MonoBehaviour {

	// Use this for initialization
	void Start () {

		((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Player 1 \n Tap Here";
	}
}
