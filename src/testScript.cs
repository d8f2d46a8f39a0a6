using UnityEngine;

[System.Serializable]
public class testScript : MonoBehaviour {

	/// <summary>
	/// Speed is exposed for the inspector; this component has no behaviour yet.
	/// </summary>
	public float speed = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
