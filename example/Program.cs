// Does Unity's part: builds each scene, feeds it a finger's actions and time, and prints what it shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	const float frame = 0.05f;

	public static void Main(string[] args) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Open(args.Length > 0 ? args[0] : "acc_mainGameScene");
		Show();
		for (string line; (line = Console.ReadLine()) != null; Show())
			Act(line);
	}

	// Fills the table of levels, loads level and runs its first frame.
	public static void Open(string level) {
		Application.levels["acc_mainGameScene"] = MainGameScene;
		Application.levels["acc_2PlayersScene"] = TwoPlayersScene;
		Application.levels["acc_scoreScene"] = ScoreScene;
		Scene.Load(level);
		Scene.Step(0);
	}

	// One finger's action: tap X Y, down X Y, drag X Y, up, or wait S.
	public static void Act(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
		Vector3 At() => new Vector3(Number(1), Number(2), 0);
		switch (words.Length > 0 ? words[0] : "") {
			case "tap": Input.Press(At()); Scene.Step(frame); Input.Release(); break;
			case "down": Input.Press(At()); Scene.Step(frame); break;
			case "drag": Input.mousePosition = At(); Scene.Step(frame); break;
			case "up": Input.Release(); break;
			case "wait": for (int n = (int)Math.Round(Number(1) / frame); n > 0; n--) Scene.Step(frame); break;
			default: Console.WriteLine("unknown line: " + line); break;
		}
	}

	// Prints the level, coins and grade, then each active object whose renderer is not off.
	static void Show() {
		Console.WriteLine($"level {Application.loadedLevelName}, coins {PlayerPrefs.GetInt("goldCoins")}, grade {PlayerPrefs.GetInt("scoreMultiplierGrade")}");
		foreach (var o in Scene.objects)
			if (o.activeInHierarchy && (o.renderer == null || o.renderer.enabled)) {
				var text = o.GetComponent<TextMesh>();
				Console.WriteLine($"  {o.name} ({o.transform.position.x:0.##}, {o.transform.position.y:0.##})" + (text == null ? "" : $" \"{text.text?.Replace("\n", "\\n")}\""));
			}
	}

	static void MainGameScene() {
		Put("Main Camera");
		AddSounds();
		Put("MainGame").AddComponent<MainGame>();
		// The 3D collider that dragging raycasts against.
		Put("Background").AddComponent<BoxCollider>().size = new Vector3(10, 10, 1);
		var player = Put("Player", 0, 0, 1, 1);
		player.tag = "Player";
		player.AddComponent<Renderer>();
		var script = player.AddComponent<PlayerScript>();
		// A prefab: out of the scene until it is copied.
		script.explosionParticles = new GameObject("Explosion");
		Scene.objects.Remove(script.explosionParticles);
		script.enemy1 = Enemy("Enemy1", -4, 4);
		script.enemy2 = Enemy("Enemy2", 4, 4);
		script.enemy3 = Enemy("Enemy3", -4, -4);
		script.enemy4 = Enemy("Enemy4", 4, -4);
		Put("GameStartCollider", 0, -4, 2, 1).tag = "GameStartCollider";
		var popup = Put("ReadyPopup", 0, 0, 10, 10);
		popup.AddComponent<Renderer>();
		popup.AddComponent<ReadyPopupScript>().player = player;
		var pickUp = Put("ScorePickUp", 0, 0, 0.5f, 0.5f).AddComponent<ScorePickUpScript>();
		pickUp.minX = pickUp.minY = -3;
		pickUp.maxX = pickUp.maxY = 3;
		Text<PreGamePopUpText>("PreGamePopUpText", 0, 2);
		Put("TapNow", 0, -2).AddComponent<TapNowScript>();
		Text<multipliedScore_TextMeshScript>("MultipliedScore", 0, 1);
	}

	static GameObject Enemy(string name, float x, float y) {
		var enemy = Put(name, x, y, 1, 1);
		enemy.tag = "Enemy";
		enemy.AddComponent<Rigidbody2D>();
		// Its force sends it towards the middle.
		enemy.AddComponent<EnemyScript>().force = new Vector2(-x / 4, -y / 4);
		return enemy;
	}

	static void TwoPlayersScene() {
		Put("Main Camera");
		Put("MainGame_2Players").AddComponent<MainGame_2Players>();
		Put("ReadyPopup").AddComponent<ReadyPopupScript_2Player>();
		Text<PreGamePopUpText_Player1>("Player1Text", 0, -3);
		Text<PreGamePopUpText_Player2>("Player2Text", 0, 3);
	}

	static void ScoreScene() {
		Put("Main Camera");
		AddSounds();
		var score = Put("ScoreScene").AddComponent<ScoreSceneScript>();
		score.coinsInGame3DText = Put("CoinsText", -3, 4).AddComponent<TextMesh>();
		score.yourMultiplier3DText = Put("MultiplierText", 0, 4).AddComponent<TextMesh>();
		score.coinsRequiredForNextUpgrade = Put("NextUpgradeText", 3, 4).AddComponent<TextMesh>();
		score.notEnoughCoins = Put("NotEnoughCoins", 0, 1);
		// Its buttons are its children, so they take no taps while it is hidden.
		score.upgradeConfirmation = Put("UpgradeConfirmation");
		Put("yes", -1, 0, 1, 1).transform.parent = score.upgradeConfirmation.transform;
		Put("no", 1, 0, 1, 1).transform.parent = score.upgradeConfirmation.transform;
		Put("PlayAgainButton", -3, -4, 2, 1);
		Put("MainMenuButton", 3, -4, 2, 1);
		Put("500Coins", -3, 2, 2, 1);
		Put("1500Coins", 0, 2, 2, 1);
		Put("3000Coins", 3, 2, 2, 1);
		Put("UpgradeScoreMultiplierButton", 0, -2, 2, 1);
		Text<TipScript>("Tip", 0, -3);
		Put("IAPPersistentObject").AddComponent<IAPScript>().appStore = AppStores.google;
	}

	// An AudioSource for each field of Sounds, on a child named as the field.
	static void AddSounds() {
		var sounds = Put("Sounds").AddComponent<Sounds>();
		foreach (var field in typeof(Sounds).GetFields().Where(f => f.FieldType == typeof(AudioSource))) {
			var source = Put(field.Name);
			source.transform.parent = sounds.transform;
			field.SetValue(sounds, source.AddComponent<AudioSource>());
		}
	}

	// A new object at (x, y), with a 2D box collider when width is given.
	static GameObject Put(string name, float x = 0, float y = 0, float width = 0, float height = 0) {
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		if (width > 0)
			o.AddComponent<Collider2D>().size = new Vector2(width, height);
		return o;
	}

	static T Text<T>(string name, float x, float y) where T : Component, new() {
		var o = Put(name, x, y);
		o.AddComponent<TextMesh>();
		return o.AddComponent<T>();
	}
}
