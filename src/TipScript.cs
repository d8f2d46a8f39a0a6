using UnityEngine;

[System.Serializable]
public class TipScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Get a higher score by increasing\nyour score multiplier grade";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
