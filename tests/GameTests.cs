using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job run through the example's levels and the stand-in's frames.
public class GameTests {
	static void Open(string level, int coins = 0, int grade = 0) {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("goldCoins", coins);
		PlayerPrefs.SetInt("scoreMultiplierGrade", grade);
		Program.Open(level);
	}

	static void Run(params string[] lines) { foreach (var line in lines) Program.Act(line); }

	static void Tap(string name) {
		var at = GameObject.Find(name).transform.position;
		Run(FormattableString.Invariant($"tap {at.x} {at.y}"));
	}

	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	// The main game with the ready popup tapped away and the player shown.
	static GameObject Ready() {
		Open("acc_mainGameScene");
		Run("tap 3 3", "wait 0.4");
		return GameObject.Find("Player");
	}

	[Fact]
	public void ReadyPopupShowsThePlayerAfterATap() {
		Open("acc_mainGameScene");
		Assert.Null(GameObject.Find("Player"));
		Run("tap 3 3");
		Assert.False(Get<Renderer>("ReadyPopup").enabled);
		Run("wait 0.25");
		Assert.Null(GameObject.Find("Player"));
		Run("wait 0.1");
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void StartColliderLaunchesTheEnemiesOnce() {
		Ready();
		var enemies = Scene.objects.Where(o => o.tag == "Enemy").ToList();
		Run("tap 3 0");
		Assert.False(Get<MainGame>("MainGame").gameRunning);
		Assert.All(enemies, e => Assert.Equal(new Vector2(), e.rigidbody2D.velocity));
		Tap("GameStartCollider");
		Tap("GameStartCollider");
		Assert.True(Get<MainGame>("MainGame").gameRunning);
		Assert.All(enemies, e => Assert.Equal(e.GetComponent<EnemyScript>().force, e.rigidbody2D.velocity));
	}

	[Fact]
	public void DragKeepsTheGapOnceStarted() {
		var player = Ready().transform;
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
		for (int i = 0; i < 100 && player.renderer.enabled; i++)
			Run("wait 0.05");
		Assert.True(Get<AudioSource>("dead").isPlaying);
		Assert.Equal(player.transform.position, GameObject.Find("Explosion(Clone)").transform.position);
		Assert.False(player.collider2D.enabled || script.gameStarted || script.forceApplied);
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
		player.transform.position = first;
		Run("wait 0.05");
		Assert.NotEqual(first, pickUp.position);
		Assert.All(new[] { first.x, first.y, pickUp.position.x, pickUp.position.y }, v => Assert.InRange(v, -3, 3));
	}

	[Fact]
	public void TextsAndHintsShowAndGo() {
		Open("acc_mainGameScene", grade: 2);
		Assert.Equal("tap on Screen to jump", Get<TextMesh>("PreGamePopUpText").text);
		Assert.Equal("+3", Get<TextMesh>("MultipliedScore").text);
		Run("wait 0.5");
		Assert.NotNull(GameObject.Find("MultipliedScore"));
		Run("wait 0.2");
		Assert.Null(GameObject.Find("MultipliedScore"));
		Assert.NotNull(GameObject.Find("TapNow"));
		Run("wait 1.4");
		Assert.Null(GameObject.Find("TapNow"));
	}

	[Fact]
	public void TwoPlayersTapStartsTheTimer() {
		Open("acc_2PlayersScene");
		Assert.Equal("Player 1 \n Tap Here", Get<TextMesh>("Player1Text").text);
		Assert.Equal("Player 2 \n Tap here ", Get<TextMesh>("Player2Text").text);
		var game = Get<MainGame_2Players>("MainGame_2Players");
		Run("wait 0.5");
		Assert.Equal(0, game.timer);
		Run("tap 0 0");
		Assert.Null(GameObject.Find("ReadyPopup"));
		Run("wait 1");
		Assert.InRange(game.timer, 0.9f, 1.1f);
	}
}
