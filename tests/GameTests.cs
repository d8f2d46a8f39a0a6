/*
 * Each test resets the saved prefs and the stub billing, builds a level through Program.Open, then
 * drives it with the same action lines the example reads, so every tap or wait runs whole frames
 * of 0.05 s. Assertions read the scene through GameObject.Find, which skips inactive objects, so a
 * null result means hidden or destroyed.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// Prefs are written before the level is built, so the new scene's scripts see these coins and
	/// grade from their first frame.
	/// </summary>
	static void Open(string level, int coins = 0, int grade = 0) {
		PlayerPrefs.DeleteAll();
		Billing.paid = false;
		PlayerPrefs.SetInt("goldCoins", coins);
		PlayerPrefs.SetInt("scoreMultiplierGrade", grade);
		Program.Open(level);
	}

	static void Run(params string[] lines) { foreach (var line in lines) Program.Act(line); }

	/// <summary>
	/// Invariant formatting keeps a dot in decimals, since the tests never run Main, which sets the
	/// culture.
	/// </summary>
	static void Tap(string name) {
		var at = GameObject.Find(name).transform.position;
		Run(FormattableString.Invariant($"tap {at.x} {at.y}"));
	}

	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static string Text(string name) => Get<TextMesh>(name).text;
	static (int, int) GradeAndCoins() => (PlayerPrefs.GetInt("scoreMultiplierGrade"), PlayerPrefs.GetInt("goldCoins"));

	// The main game, its ready popup tapped away.
	static GameObject Ready() {
		Open("acc_mainGameScene");
		// The tap takes one frame and the wait eight more, which is enough for the player to
		// appear (see the next test).
		Run("tap 3 3", "wait 0.4");
		return GameObject.Find("Player");
	}

	[Fact]
	public void ReadyPopupShowsThePlayerAfterATap() {
		Open("acc_mainGameScene");
		Assert.Null(GameObject.Find("Player"));
		// After 0.3 s the popup is already hidden but the player is not yet active; it appears
		// within the next 0.1 s.
		Run("tap 3 3", "wait 0.25");
		Assert.False(Get<Renderer>("ReadyPopup").enabled);
		Assert.Null(GameObject.Find("Player"));
		Run("wait 0.1");
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void StartColliderLaunchesTheEnemiesOnce() {
		Ready();
		var enemies = Scene.objects.Where(o => o.tag == "Enemy").ToList();
		// (3, 0) lies outside the start collider's 2 by 1 box at (0, -4), so the game must stay
		// stopped.
		Run("tap 3 0");
		Assert.False(Get<MainGame>("MainGame").gameRunning);
		Tap("GameStartCollider");
		// A second tap would double the velocity if the force were applied again.
		Tap("GameStartCollider");
		Assert.True(Get<MainGame>("MainGame").gameRunning);
		Assert.All(enemies, e => Assert.Equal(e.GetComponent<EnemyScript>().force, e.rigidbody2D.velocity));
	}

	[Fact]
	public void DragKeepsTheGapOnceStarted() {
		var player = Ready().transform;
		// A drag before the start leaves the player at the origin; after it, dragging from (1, 1)
		// to (3, 2) moves the player by that gap, (2, 1).
		Run("down 1 1", "drag 3 2", "up");
		Assert.Equal(new Vector3(), player.position);
		Tap("GameStartCollider");
		Run("down 1 1", "drag 3 2");
		Assert.Equal(new Vector3(2, 1, 0), player.position);
	}

	[Fact]
	public void AnEnemyKillsThePlayerAndTheScoreSceneFollows() {
		var player = Ready();
		var script = player.GetComponent<PlayerScript>();
		Tap("GameStartCollider");
		// At most 100 frames, 5 s, for an enemy launched towards the middle to reach the player.
		for (int i = 0; i < 100 && player.renderer.enabled; i++)
			Run("wait 0.05");
		Assert.True(Get<AudioSource>("dead").isPlaying);
		Assert.Equal(player.transform.position, GameObject.Find("Explosion(Clone)").transform.position);
		Assert.False(player.collider2D.enabled || script.gameStarted || script.forceApplied);
		// GameOver waits 1 s, so after 0.9 s the level is unchanged and 0.15 s later it has
		// switched.
		Run("wait 0.9");
		Assert.Equal("acc_mainGameScene", Application.loadedLevelName);
		Run("wait 0.15");
		Assert.Equal("acc_scoreScene", Application.loadedLevelName);
	}

	[Fact]
	public void ScorePickUpMovesWhenThePlayerTouchesIt() {
		var player = Ready();
		var pickUp = GameObject.Find("ScorePickUp").transform;
		var first = pickUp.position;
		// Placing the player on the pick-up makes their colliders begin to overlap in the next
		// frame.
		player.transform.position = first;
		Run("wait 0.05");
		Assert.NotEqual(first, pickUp.position);
		Assert.All(new[] { first.x, first.y, pickUp.position.x, pickUp.position.y }, v => Assert.InRange(v, -3, 3));
	}

	[Fact]
	public void TextsAndHintsShowAndGo() {
		Open("acc_mainGameScene", grade: 2);
		Assert.Equal("tap on Screen to jump", Text("PreGamePopUpText"));
		// Grade 2 shows "+3".
		Assert.Equal("+3", Text("MultipliedScore"));
		Run("wait 0.7");
		Assert.Null(GameObject.Find("MultipliedScore"));
		Assert.NotNull(GameObject.Find("TapNow"));
		Run("wait 1.4");
		Assert.Null(GameObject.Find("TapNow"));
	}

	[Fact]
	public void TwoPlayersTapStartsTheTimer() {
		Open("acc_2PlayersScene");
		Assert.Equal("Player 1 \n Tap Here", Text("Player1Text"));
		// Compared exactly, including the case and the trailing space.
		Assert.Equal("Player 2 \n Tap here ", Text("Player2Text"));
		var game = Get<MainGame_2Players>("MainGame_2Players");
		Run("tap 0 0", "wait 1");
		Assert.Null(GameObject.Find("ReadyPopup"));
		Assert.InRange(game.timer, 0.9f, 1.1f);
	}

	[Fact]
	public void ScoreSceneShowsCoinsGradeAndNextCost() {
		Open("acc_scoreScene", coins: 40, grade: 2);
		Assert.Equal("Your\nScore Multiplier\n2", Text("MultiplierText"));
		Assert.Equal("Next Upgrade For\n40 Coins", Text("NextUpgradeText"));
		Assert.Equal("Get a higher score by increasing\nyour score multiplier grade", Text("Tip"));
		Assert.Equal("Coins\n40", Text("CoinsText"));
		PlayerPrefs.SetInt("goldCoins", 55);
		Run("wait 1");
		Assert.Equal("Coins\n55", Text("CoinsText"));
	}

	[Theory]
	[InlineData("PlayAgainButton", "acc_mainGameScene")]
	[InlineData("MainMenuButton", "acc_mainMenuScene")]
	public void ScoreSceneButtonsLeadBack(string button, string level) {
		Open("acc_scoreScene");
		var touch = Get<AudioSource>("touch");
		Tap(button);
		Assert.True(touch.isPlaying);
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void UpgradeTakesTheCostOnlyWhenConfirmedWithEnoughCoins() {
		Open("acc_scoreScene", coins: 40);
		// "yes" sits at (-1, 0), but its parent is not shown yet, so this tap changes nothing.
		Run("tap -1 0");
		Assert.Equal((0, 40), GradeAndCoins());
		Tap("UpgradeScoreMultiplierButton");
		Tap("yes");
		// At grade 0 the upgrade costs 30, so 40 becomes 10; the next cost is 35, and at grade 2
		// it is 40.
		Assert.Equal((1, 10), GradeAndCoins());
		Assert.Equal("Your\nScore Multiplier\n1", Text("MultiplierText"));
		Assert.Contains("35 Coins", Text("NextUpgradeText"));
		Tap("UpgradeScoreMultiplierButton");
		Tap("yes");
		// With 10 coins against 35 the warning shows, is still there after 1.4 s and gone 0.2 s
		// later.
		Run("wait 1.4");
		Assert.Equal((1, 10), GradeAndCoins());
		Assert.NotNull(GameObject.Find("NotEnoughCoins"));
		Run("wait 0.2");
		Assert.Null(GameObject.Find("NotEnoughCoins"));
		PlayerPrefs.SetInt("goldCoins", 100);
		Tap("UpgradeScoreMultiplierButton");
		Tap("no");
		Assert.Null(GameObject.Find("UpgradeConfirmation"));
		Assert.Equal((1, 100), GradeAndCoins());
	}

	[Fact]
	public void CoinPackAddsItsCoinsOnlyWhenPaid() {
		Open("acc_scoreScene", coins: 7);
		var touch = Get<AudioSource>("touch");
		Tap("500Coins");
		Assert.True(touch.isPlaying);
		// The store comes from the IAP object's google setting and the product id from the pack
		// that was tapped.
		Assert.Equal("google 500coinsjumpybit", Billing.asked);
		Assert.Equal((0, 7), GradeAndCoins());
		Billing.paid = true;
		Tap("500Coins");
		Assert.Equal((0, 507), GradeAndCoins());
		Tap("1500Coins");
		// The 1500 pack adds its number: 507 + 1500 = 2007.
		Assert.Equal((0, 2007), GradeAndCoins());
	}
}
