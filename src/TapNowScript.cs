using UnityEngine;

[System.Serializable]
public class TapNowScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Destroys this hint object two seconds after it starts.
		Destroy(gameObject,2);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
