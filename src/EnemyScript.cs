using UnityEngine;

[System.Serializable]
public class EnemyScript : MonoBehaviour {
	public Vector2 force;

	/// <summary>
	/// Gives the enemy's Rigidbody2D its launch force.
	/// </summary>
	public void AddForce()
	{
		rigidbody2D.AddForce(force);
	}
}
