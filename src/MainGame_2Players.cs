using UnityEngine;

[System.Serializable]
public class MainGame_2Players : MonoBehaviour {
	public bool timerStarted;
	public float timer;

	// Update is called once per frame
	void Update () {
		// The ready popup starts the timer; from then it counts the seconds.
		if(timerStarted)
			timer += Time.deltaTime;
	}
}
