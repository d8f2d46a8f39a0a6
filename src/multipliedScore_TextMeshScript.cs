using UnityEngine;

[System.Serializable]
public class multipliedScore_TextMeshScript : MonoBehaviour {
	public TextMesh textMesh;
	// Use this for initialization
	void Awake () {
		textMesh = (TextMesh)GetComponent(typeof(TextMesh));
		// Shows the points per pickup: grade plus one, so grade 0 shows "+1".
		textMesh.text = "+" + (PlayerPrefs.GetInt("scoreMultiplierGrade")+1);
	}
	void Start()
	{
		// The floating text removes itself after 0.6 seconds.
		Destroy(gameObject,0.6f);
	}
	// Update is called once per frame
	void Update () {
	}
}
