/*
 * Lets the player drag its sprite, and starts and ends a round. A press on the object tagged
 * GameStartCollider sets gameStarted, tells MainGame the game started and pushes the four enemies.
 * Each press also stores the gap between the player and the 3D raycast point, and held movement
 * adds that gap back so the sprite does not snap under the pointer. Touching an Enemy trigger
 * plays the dead sound, starts MainGame's GameOver coroutine, spawns the explosion, hides and
 * disables the player and clears both flags.
 */
using UnityEngine;

[System.Serializable]
public class PlayerScript : MonoBehaviour {
	Ray ray;
	RaycastHit2D hit;
	public Sounds sounds;
	public GameObject explosionParticles;
	public float playerSpeed;
	public Vector3 initialPosition;
	public bool gameStarted;
	public bool forceApplied;
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public EnemyScript enemy1Script;
	public EnemyScript enemy2Script;
	public EnemyScript enemy3Script;
	public EnemyScript enemy4Script;
    public MainGame mainGameScript;
	Ray ray2;
	RaycastHit rayCastHit;
	public float fingerYOffset = 1.5f;
	public Vector3 fingerDownOffSet;
	public Transform target;
	public float smoothTime = 0.3f;
	float xVelocity = 0f;
	float yVelocity = 0f;
	// Use this for initialization
	void Start () {
		sounds = (Sounds)GameObject.Find("Sounds").GetComponent(typeof(Sounds));
		mainGameScript = (MainGame)GameObject.Find("MainGame").GetComponent(typeof(MainGame));
		enemy1Script = (EnemyScript)enemy1.GetComponent(typeof(EnemyScript));
		enemy2Script = (EnemyScript)enemy2.GetComponent(typeof(EnemyScript));
		enemy3Script = (EnemyScript)enemy3.GetComponent(typeof(EnemyScript));
		enemy4Script = (EnemyScript)enemy4.GetComponent(typeof(EnemyScript));
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			hit = Physics2D.GetRayIntersection(ray,Mathf.Infinity);
			
			if(hit.collider != null)
			{
				if(hit.collider.transform.tag == "GameStartCollider")
				{
					gameStarted = true;
                    mainGameScript.GameStarted();
					// Repeated taps on the start collider push the enemies only once per round,
					// because this flag is cleared only on death.
					if(forceApplied ==false)
					{
						enemy1Script.AddForce();
						enemy2Script.AddForce();
						enemy3Script.AddForce();
						enemy4Script.AddForce();
						forceApplied = true;
					}
				}
			}
			
			ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray2,out rayCastHit))
			{
				// Example: with the player at x 2 and the press hitting x 1.5, the offset is 0.5,
				// so dragging to x 3 later puts the player at x 3.5.
				fingerDownOffSet.x = transform.position.x - rayCastHit.point.x;
				fingerDownOffSet.y = transform.position.y - rayCastHit.point.y;
			}
		}
		
		//MOVEMENTS
		if(gameStarted == true )
		if(Input.GetMouseButton(0))
		{
			// Movement needs a 3D collider under the pointer; if the ray misses, the player stays
			// where it was for this frame.
			ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray2,out rayCastHit))
			{
				transform.position = new Vector3(rayCastHit.point.x + fingerDownOffSet.x, transform.position.y,transform.position.z);
				transform.position = new Vector3(transform.position.x, rayCastHit.point.y + fingerDownOffSet.y,transform.position.z);
			}
		
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.transform.tag == "Enemy")
		{
			sounds.PlayDeadSound();
			StartCoroutine(mainGameScript.GameOver());
			Instantiate(explosionParticles,transform.position,Quaternion.identity);
			gameObject.collider2D.enabled = false;
			gameObject.renderer.enabled = false;
			gameStarted = false;
			forceApplied = false;
		}
	}
}
