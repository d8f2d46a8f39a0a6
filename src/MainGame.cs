using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainGame : MonoBehaviour {
	public bool gameRunning;

	/// <summary>
	/// Records that the run has started.
	/// </summary>
	public void GameStarted()
	{
		gameRunning = true;
	}

	/// <summary>
	/// Ends the run, waits one second for the explosion and loads the score scene.
	/// </summary>
	public IEnumerator GameOver()
	{
		gameRunning = false;
		yield return new WaitForSeconds(1);
		Application.LoadLevel("acc_scoreScene");
	}
}
