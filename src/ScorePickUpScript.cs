/*
 * Puts the pickup at a random point within the min and max bounds on wake, and again each time a
 * Player-tagged object enters its trigger, keeping z.
 */
using UnityEngine;

[System.Serializable]
public class ScorePickUpScript : MonoBehaviour {
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	// Use this for initialization
	void Awake () {
		transform.position = new Vector3(Random.Range(minX,maxX), Random.Range(minY,maxY), transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
			transform.position = new Vector3(Random.Range(minX,maxX), Random.Range(minY,maxY), transform.position.z);
	}
}
