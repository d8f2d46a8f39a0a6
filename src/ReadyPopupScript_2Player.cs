using UnityEngine;

[System.Serializable]
public class ReadyPopupScript_2Player : MonoBehaviour {
	public MainGame_2Players mainGame_2player;
	// Use this for initialization
	void Awake () {
		mainGame_2player = (MainGame_2Players)GameObject.Find("MainGame_2Players").GetComponent(typeof(MainGame_2Players));
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			// Any tap removes this popup and starts the two-player timer.
			Destroy(gameObject);
			mainGame_2player.timerStarted = true;
		}
	}
}
