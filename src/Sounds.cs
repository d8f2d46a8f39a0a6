/*
 * Holds one AudioSource per game event and offers a method that plays each one; other scripts find
 * this component on the object named Sounds and call these methods.
 */
using UnityEngine;

[System.Serializable]
public class Sounds : MonoBehaviour {
	public AudioSource touch;
	public AudioSource jump;
	public AudioSource dead;
	public AudioSource coinpickup;
	public AudioSource score;
	public AudioSource hitWalls;
	public void PlayTouchSound()
	{
		touch.Play();
	}
	public void PlayJumpSound()
	{
		jump.Play();
	}
	public void PlayDeadSound()
	{
		dead.Play();
	}
	public void PlayCoinSound()
	{
		coinpickup.Play();
	}
	public void PlayScoreSound()
	{
		score.Play();
	}
	public void PlayHitSound()
	{
		hitWalls.Play();
	}
	
}
