/*
 * Keeps the player hidden until a tap. Any press, not only one on the popup, hides the popup's
 * renderer and collider, and the player is activated 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ReadyPopupScript : MonoBehaviour {
	public GameObject player;
    public MainGame mainGameScript;
	
	// Use this for initialization
	void Awake () {
		player.SetActive(false);
        mainGameScript = (MainGame)GameObject.Find("MainGame").GetComponent(typeof(MainGame));
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
			StartCoroutine(Touched());
	}
	
	IEnumerator Touched()
	{
		renderer.enabled = false;
		collider2D.enabled= false;
		yield return new WaitForSeconds(0.3f);
		player.SetActive(true);
	}
	
    
	
}
