/*
 * Runs the score screen: it shows the saved coins and score multiplier grade from PlayerPrefs,
 * handles button taps found by a 2D ray, and sells multiplier upgrades. The coin text is refreshed
 * once a second, so coins added through purchases show up without a reload; purchases are
 * requested by sending product names to the IAPPersistentObject. Upgrading takes two steps: the
 * upgrade button opens a confirmation, and yes spends coins only if enough are saved, otherwise
 * the not-enough-coins message shows for 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScoreSceneScript : MonoBehaviour {
	public TextMesh coinsInGame3DText;
	public TextMesh yourMultiplier3DText;
	public TextMesh coinsRequiredForNextUpgrade;
	public GameObject notEnoughCoins;
	public GameObject upgradeConfirmation;
	public int yourMultiplier;
	public Sounds sounds;
	int costToBuyNextMultiplierGrade;
	
	// Use this for initialization
	void Awake () {
		InvokeRepeating("CheckNumberOfCoins",0,1);
		notEnoughCoins.SetActive(false);
		upgradeConfirmation.SetActive(false);
		// The cost starts at 30 and grows by 5 per grade: grade 0 costs 30 coins and grade 2 costs
		// 40.
		costToBuyNextMultiplierGrade = PlayerPrefs.GetInt("scoreMultiplierGrade") *5 +30;
		sounds = (Sounds)GameObject.Find("Sounds").GetComponent(typeof(Sounds));
	}
	void Start()
	{
			yourMultiplier3DText.text = "Your\nScore Multiplier\n" + PlayerPrefs.GetInt("scoreMultiplierGrade");
		coinsRequiredForNextUpgrade.text = "Next Upgrade For\n" +costToBuyNextMultiplierGrade + " Coins";
	}
	public void CheckNumberOfCoins()
	{
		coinsInGame3DText.text = "Coins\n" + PlayerPrefs.GetInt("goldCoins");
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray;
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit;
			hit = Physics2D.GetRayIntersection(ray,Mathf.Infinity);
			if(hit.collider != null)
			{
				// Buttons are matched by object name, so renaming a button object in the scene
				// stops its tap from working.
				if(hit.collider.transform.name == "PlayAgainButton")
				{
					sounds.PlayTouchSound();
					Application.LoadLevel("acc_mainGameScene");
				}
				else if(hit.collider.transform.name == "MainMenuButton")
				{
					sounds.PlayTouchSound();
					Application.LoadLevel("acc_mainMenuScene");
				}
				else if(hit.collider.transform.name == "500Coins")
				{
						sounds.PlayTouchSound();
						GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct","500coinsjumpybit");
						
				}
				else if(hit.collider.transform.name == "1500Coins")
				{
						sounds.PlayTouchSound();
						GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct","1500coinsjumpybit");
						
				}
				else if(hit.collider.transform.name == "3000Coins")
				{
						sounds.PlayTouchSound();
						GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct","3000coinsjumpybit");
						
				}
				else if(hit.collider.transform.name == "UpgradeScoreMultiplierButton")
				{
					sounds.PlayTouchSound();
					upgradeConfirmation.SetActive(true);
				}
				else if(hit.collider.transform.name == "yes")
				{
					sounds.PlayTouchSound();
					upgradeConfirmation.SetActive(false);
					// The confirmation closes before the check, so it is hidden after both
					// outcomes.
					if(PlayerPrefs.GetInt("goldCoins")>= costToBuyNextMultiplierGrade)
					{
						PlayerPrefs.SetInt("scoreMultiplierGrade",PlayerPrefs.GetInt("scoreMultiplierGrade")+1);
						PlayerPrefs.SetInt("goldCoins",PlayerPrefs.GetInt("goldCoins") - costToBuyNextMultiplierGrade);
						// The cost is recomputed from the new grade, so the next purchase is one
						// step dearer; for example, buying at grade 1 costs 35 and the next
						// upgrade costs 40.
						costToBuyNextMultiplierGrade = PlayerPrefs.GetInt("scoreMultiplierGrade") * 5 +30;
						coinsRequiredForNextUpgrade.text = "Next Upgrade For \n" + costToBuyNextMultiplierGrade + " Coins";
						yourMultiplier3DText.text = "Your\nScore Multiplier\n" + PlayerPrefs.GetInt("scoreMultiplierGrade");
					}
					else
					StartCoroutine(TurnOffNotEnoughCoins());
				}
				else if(hit.collider.transform.name == "no")
				{
					sounds.PlayTouchSound();
					upgradeConfirmation.SetActive(false);
				}
				
			}
		}
	}
	
	IEnumerator TurnOffNotEnoughCoins()
	{
		notEnoughCoins.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		notEnoughCoins.SetActive(false);
	}
}
