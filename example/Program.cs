/*
 * Runs a scripted walk through the game and prints what each step leaves behind. It starts with
 * the saved progress in GameSharePref, then builds a level twice (player status 1 and 2), then
 * drives the map screen, the sound manager, the singletons and the cross-promotion ads. Each scene
 * section begins with Engine.Reset or a scene load, and time moves only through Engine.Step and
 * Engine.Run. Contacts the physics would raise are sent by hand as messages. Scenes.Played
 * destroys the one-shot sources it reads, so each printed sound list holds only the sounds since
 * the previous print.
 */
using System;
using System.Linq;
using UnityEngine;
using Rooster;
using Object = UnityEngine.Object;

// Plays the game's scenes on the engine stand-in and prints what each one shows.
public static class Program
{
	static void Print(string text) { Console.WriteLine(text); }

	static string Saved() { return "score " + GameSharePref.GetScore() + ", coins " + GameSharePref.GetCoin(); }

	/// <summary>
	/// Calls OnTriggerEnter2D on every script of the target's object with `with` as its argument,
	/// in place of the trigger contact the physics would report.
	/// </summary>
	static void Hit(Component target, Object with) { target.gameObject.SendMessage("OnTriggerEnter2D", with); }

	/// <summary>
	/// Status 1 and 2 are the values PlayerController.IsSmall and IsBig test, saved by BuildLevel.
	/// Status 1 runs the item blocks and then the whole level. Status 2 runs only the bullet and
	/// brick blocks and a won level, then returns early.
	/// </summary>
	static void PlayLevel(int status)
	{
		Engine.Reset();
		GameSharePref.ResetGame();
		Scenes.Level l = Scenes.BuildLevel(status);
		// One frame is stepped before the first contact, so the new objects have had a frame of
		// their own.
		Engine.Step();
		Print("== Level, player status " + status);
		// The coin block was built with numberData 3, so it is hit once, then twice more, then a
		// fourth time on what the print calls the spent block.
		if (status == 1)
		{
			Hit(l.coin, l.head);
			// The coin is found by "Coins", the Resources key BuildLevel registers, because
			// PoolUtils.Spawn names each new instance after its key; the template itself is named
			// "Coin".
			Transform coin = Object.FindObjectsOfType<Transform>().First(t => t.name == "Coins");
			Print("coin block hit: sounds [" + Scenes.Played() + "], " + Saved() + ", head collider on " + l.head.enabled);
			Engine.Run(0.1f);
			Print("after 0.1 s: block y " + l.coin.transform.position.y.ToString("F2") + ", coin at " + coin.position);
			Engine.Run(0.5f);
			Print("after 0.6 s: block y " + l.coin.transform.position.y.ToString("F2") + ", coin active " + coin.gameObject.activeSelf);
			Hit(l.coin, l.head);
			Hit(l.coin, l.head);
			Engine.Run(0.05f);
			Print("two hits more: sounds [" + Scenes.Played() + "], " + Saved() + ", sprite " + l.coin.GetComponent<tk2dSprite>().spriteName);
			Hit(l.coin, l.head);
			Print("spent block hit: sounds [" + Scenes.Played() + "], " + Saved());

			// Life and star go through the same steps, and each spawned item is looked up by its
			// Resources key, "Lifes" or "Stars".
			foreach (ItemGame block in new[] { l.life, l.star })
			{
				Hit(block, l.head);
				Engine.Run(0.12f);
				ItemBase item = Object.FindObjectsOfType<ItemBase>().First(i => i.name == (block == l.life ? "Lifes" : "Stars"));
				Print(block.itemType + " block hit: sounds [" + Scenes.Played() + "], " + item.name + " spawned at " + item.transform.position + ", eatable " + item.IsEat());
				Engine.Run(0.8f);
				Print("risen to " + item.transform.position + ", eatable " + item.IsEat() + ", turns at the wall at x " + Scenes.TurnAt(item.transform, 5).ToString("F2"));
			}
			ItemStar star = Object.FindObjectOfType(typeof(ItemStar)) as ItemStar;
			star.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(l.ground));
			Print("star on the ground: velocity " + star.GetComponent<Rigidbody2D>().velocity);
		}
		// Runs for both statuses; only the end of the print differs: a turn position for status 1,
		// IsEat for status 2.
		Hit(l.bullet, l.head);
		Engine.Run(1f);
		ItemBullet bullet = Object.FindObjectOfType(typeof(ItemBullet)) as ItemBullet;
		Print("bullet block hit: sounds [" + Scenes.Played() + "], " + bullet.GetComponent<tk2dSprite>().spriteName + " risen to " + bullet.transform.position
			+ (status == 1 ? ", turns at x " + Scenes.TurnAt(bullet.transform, 4).ToString("F2") : ", eatable " + bullet.IsEat()));

		Hit(l.brick, l.head);
		if (status == 1) Hit(l.brick, l.head);
		Engine.Run(0.1f);
		// `l.brick != null` uses the engine's null comparison, which reads a destroyed object as
		// null, so it tells whether the brick is gone.
		Print("brick hit: sounds [" + Scenes.Played() + "], pieces " + Object.FindObjectsOfType<Transform>().Count(t => t.name == "[Brick]GachVo") + ", brick there " + (l.brick != null) + ", " + Saved());
		Engine.Run(2f);
		Print("after 2 s: pieces " + Object.FindObjectsOfType<Transform>().Count(t => t.name == "[Brick]GachVo") + ", sounds [" + Scenes.Played() + "]");
		// Status 2 sets IsWin and returns here, so every section below runs for status 1 alone.
		if (status == 2)
		{
			GameManager.Instance.IsWin = true;
			Hit(l.coin, l.head);
			Print("level won, coin block hit: sounds [" + Scenes.Played() + "], " + Saved());
			return;
		}
		Hit(l.coinShow, l.body);
		Print("player on a coin: sounds [" + Scenes.Played() + "], coin there " + (l.coinShow != null) + ", " + Saved());
		Hit(l.coinAboveBrick, l.brickUnderCoin.GetComponent<BoxCollider2D>());
		Print("coin above a hit brick: sounds [" + Scenes.Played() + "], coin there " + (l.coinAboveBrick != null));

		Print("hidden block shown " + l.hidden.GetComponent<Renderer>().enabled + ", hidden brick sprite " + l.hiddenBrick.GetComponent<tk2dSprite>().spriteName);
		// The enemy built at (16, 3) on top of the hidden block at (16, 2) reports its collision
		// before the head hit, so the print can show whether it was dropped.
		l.hidden.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(l.onBlock.boxCollider2D));
		Hit(l.hidden, l.head);
		Print("hidden block hit: shown " + l.hidden.GetComponent<Renderer>().enabled + ", enemy on it dropped " + l.onBlock.isDie + ", sounds [" + Scenes.Played() + "]");

		Hit(l.walker, l.activator);
		Hit(l.reverter, l.activator);
		Print("walker turns at the wall at x " + Scenes.TurnAt(l.walker.transform, 5).ToString("F2") + ", facing " + l.walker.transform.localScale.x);
		// The two TurnAt calls run one after the other, so the second measures the next reversal
		// after the first, at the other end of the ledge that spans x 28 to 32.
		Print("reverter turns at the hole edges at x " + Scenes.TurnAt(l.reverter.transform, 5).ToString("F2") + " and " + Scenes.TurnAt(l.reverter.transform, 5).ToString("F2"));
		// The position is taken right after StopMove, and half a second of frames then shows
		// whether it holds.
		l.walker.StopMove();
		Vector3 stopped = l.walker.transform.position;
		Engine.Run(0.5f);
		Print("walker stopped at " + stopped + ", still at " + l.walker.transform.position);
		l.walker.EnemyDeath();
		Print("walker death: sounds [" + Scenes.Played() + "], there " + (l.walker != null));
		Hit(l.faller, l.areaDie);
		Print("enemy in the area of death: there " + (l.faller != null));
		Print("path enemy at " + l.pathEnemy.transform.position);
		l.pathEnemy.StopEnmPath();
		Engine.Run(0.5f);
		Print("paused: at " + l.pathEnemy.transform.position);
		l.pathEnemy.PlayEnmPath();
		Engine.Run(0.5f);
		Print("played: at " + l.pathEnemy.transform.position);

		Print("fireball beside a wall: active " + l.fireballAtWall.gameObject.activeSelf);
		l.fireball.Move(1);
		l.fireball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(l.ground));
		Print("fireball: velocity " + l.fireball.GetComponent<Rigidbody2D>().velocity + ", bounced " + l.fireball.bounceUp);
		Engine.Run(3.1f);
		Print("after its lifeSpan: active " + l.fireball.gameObject.activeSelf);
		foreach (EnemyMove enemy in new[] { l.reverter, l.pathEnemy })
		{
			// Spawn hands back a pooled instance named "Fireball" if one was despawned through
			// PoolUtils, such as a fireball built by BuildLevel; otherwise it loads "Fireball"
			// from Resources.
			Transform fireball = PoolUtils.Spawn("Fireball", enemy.transform.position, Quaternion.identity);
			Hit(enemy, fireball.GetComponent<BoxCollider2D>());
			Engine.Run(0.1f);
			Print(enemy.name + " hit by a fireball: sounds [" + Scenes.Played() + "], dropping " + enemy.isDie + ", fireball active " + fireball.gameObject.activeSelf + ", there " + (enemy != null));
		}

		// 0.3 s here plus 2 s below gives the 2.3 s of the next print.
		l.drop.Action();
		Engine.Run(0.3f);
		Print("dropping platform: gravity " + l.drop.GetComponent<Rigidbody2D>().gravityScale);
		Engine.Run(2f);
		Print("after 2.3 s: there " + (l.drop != null) + ", saw turned since the start to z " + l.rotate.transform.localRotation.eulerAngles.z);
		l.jumpPop.Action();
		l.trap.FlipFaceY();
		Print("jump pop animates " + l.jumpPop.transform.parent.GetComponent<tk2dSpriteAnimator>().isPlaying + ", trap fire scale " + l.trap.transform.localScale);
		ItemLife life = Object.FindObjectOfType(typeof(ItemLife)) as ItemLife;
		life.FlipFace();
		Print("life item flipped: scale " + life.transform.localScale);
		Hit(life, l.areaDie);
		Print("life item in the area of death: there " + (life != null) + ", " + Saved());
	}

	/// <summary>
	/// After each button that loads a scene, Scenes.Map builds the map objects anew for the next
	/// step. Play's loaded level is printed both at once and after one frame.
	/// </summary>
	static void MapScreen()
	{
		Application.LoadLevel("MapScene");
		MapManager map = Scenes.Map();
		Engine.Step();
		AdmobManager admob = AdmobManager.Instance;
		Print("== Map screen: " + Scenes.Labels(map) + "; banner hidden " + admob.bannerHidden + ", interstitial requested " + admob.interstitialRequested);
		map.OnClickResetGame();
		Print("Reset: interstitial shown " + admob.interstitialShown + ", " + Saved() + ", lives " + GameSharePref.GetLife() + ", level " + Application.loadedLevelName);
		map = Scenes.Map();
		Engine.Step();
		Print("map again: " + Scenes.Labels(map));
		map.OnClickBack();
		Print("Back: level " + Application.loadedLevelName);
		map = Scenes.Map();
		map.OnClickPlay();
		Print("Play: level " + Application.loadedLevelName);
		Engine.Step();
		Print("next frame: level " + Application.loadedLevelName);
	}

	static string Music(SoundManager sound)
	{
		return string.Join(", ", Object.FindObjectsOfType<AudioSource>().Where(s => s.transform.parent == sound.transform)
			.Select(s => s.name + (s.isPlaying ? " playing" : " stopped") + (s.loop ? " looped" : "")));
	}

	static void Sound()
	{
		Engine.Reset();
		SoundManager sound = Scenes.Sound();
		sound.MusicOn();
		sound.PlayMusic("menu");
		Print("== Sound: music on, menu: " + Music(sound));
		sound.PlayMusic("level");
		Print("level: " + Music(sound));
		sound.PlayMusic("menu");
		Print("menu again: " + Music(sound));
		sound.StopMusic("menu");
		Print("menu stopped: " + Music(sound));
		sound.PlayMusic("level");
		// The level track is started before MusicOff, so the print shows what turning music off
		// does to a playing track and to a new menu request.
		sound.MusicOff();
		sound.PlayMusic("menu");
		Print("music off, then menu: " + Music(sound));
		sound.PlaySound("kick");
		Print("sound on, kick: [" + Scenes.Played() + "]");
		sound.SoundOff();
		sound.PlaySound("kick");
		Print("sound off, kick: [" + Scenes.Played() + "]");
	}

	static void Singletons()
	{
		Engine.Reset();
		GameManager found = Scenes.Make("GameManager").AddComponent<GameManager>();
		Print("== Singleton found in the scene: " + (GameManager.Instance == found));
		GameManager second = Scenes.Make("GameManager").AddComponent<GameManager>();
		Print("a second one destroyed on Awake: " + (second == null));
		// After the reset no LevelManager or RoosterAdManager exists, so reading Instance shows
		// each singleton making its own object.
		LevelManager made = LevelManager.Instance;
		RoosterAdManager game = SingletonGame<RoosterAdManager>.Instance;
		Print("made: " + made.name + ", " + game.name);
		Resources.Add("Prefabs/Popup", Scenes.Make("Popup"));
		GameObject popup = Utils.LoadPrefab("Prefabs/Popup", false, true);
		Print("Utils.LoadPrefab: " + popup.name + ", active " + popup.activeSelf);
		// A scene load then shows which of the four objects outlive it.
		Application.LoadLevel("MenuScene");
		Print("after a load: Singleton's made one kept " + (made != null) + ", scene's one kept " + (found != null)
			+ ", SingletonGame's kept " + (game != null) + ", prefab kept " + (popup != null));
	}

	static string Shown(ItemAd ad)
	{
		Texture2D texture = ad.GetComponent<UITexture>().mainTexture;
		return ad.displayType + " ad shows " + ad.gameAd.gameName + ", texture " + (texture == null ? "none" : texture.name)
			+ (texture?.bytes != null ? " (" + texture.bytes.Length + " bytes)" : "") + ", index kept " + PlayerPrefs.GetInt("indexAd" + ad.idAd);
	}

	static void Ads(AdServer server)
	{
		Engine.Reset();
		RoosterAdManager manager = Scenes.Ads(server);
		// RoosterAdManager fills these fields only when the server answers with a non-empty body;
		// Until steps frames for them and gives up after 500.
		Scenes.Until(() => manager.gameList != null && manager.adConfig != null);
		Print("== Cross-promotion: games " + string.Join(", ", manager.gameList.Select(g => g.gameName)) + ", changed every " + manager.adConfig.timeChange + " s");
		ItemAd small = Scenes.Ad(DisplayTypeAd.Small, 0), big = Scenes.Ad(DisplayTypeAd.Big, 1);
		// Scenes.Ad built the banners inactive, and they are activated only now that the game list
		// and config are in.
		small.gameObject.SetActive(true);
		big.gameObject.SetActive(true);
		Scenes.Until(() => small.GetComponent<UITexture>().mainTexture != null && big.GetComponent<UITexture>().mainTexture != null);
		Print(Shown(small));
		Print(Shown(big));
		// One timeChange of frames passes, then Until waits for the small banner to show
		// "new_game", the texture Scenes.Ads registered.
		Engine.Run(manager.adConfig.timeChange);
		Scenes.Until(() => small.GetComponent<UITexture>().mainTexture.name == "new_game");
		Print("after " + manager.adConfig.timeChange + " s: " + Shown(small));
		Print("after " + manager.adConfig.timeChange + " s: " + Shown(big));
		small.gameObject.SendMessage("OnClick");
		Scenes.Until(() => server.logs.Any(l => l.Contains("type=click")));
		Print("clicked: logs " + string.Join(" ", server.logs) + ", opened " + Application.openedURL);

		Application.LoadLevel("MoreGameScene");
		// Scenes.Ads runs again after the load to give MoreGameScene its own HTTP client and
		// RoosterAdManager.
		Scenes.Ads(server);
		MoreGameManager more = Scenes.MoreGames(ScreenType.Landscape);
		Scenes.Until(() => Object.FindObjectsOfType<MoreGameItem>().Count(c => c.image.mainTexture != null) == 2);
		Print("== More games: banner hidden " + AdmobManager.Instance.bannerHidden + ", last log " + server.logs.Last());
		MoreGameItem[] cells = Object.FindObjectsOfType<MoreGameItem>();
		foreach (MoreGameItem cell in cells)
			Print(cell.txtName.text + ", " + cell.url + ", icon " + cell.image.mainTexture.name + " (" + (cell.image.mainTexture.bytes?.Length ?? 0) + " bytes), at " + cell.transform.position);
		cells[0].gameObject.SendMessage("OnClick");
		Scenes.Until(() => server.logs.Last().Contains("clickAdInMoreGame"));
		Print("cell clicked: log " + server.logs.Last() + ", opened " + Application.openedURL);
		more.OnClickBack();
		Print("Back: level " + Application.loadedLevelName);
	}

	public static void Main()
	{
		Print("== Saved progress (GameSharePref)");
		// Resetting first leaves only these saved values. The negative life shows what GetLife
		// gives back for it.
		GameSharePref.ResetGame();
		GameSharePref.SaveScore(500);
		GameSharePref.SaveCoin(4);
		GameSharePref.SaveLife(-5);
		Print(Saved() + ", lives " + GameSharePref.GetLife() + ", stage " + GameSharePref.GetStage() + ", first run " + GameSharePref.IsFirst());
		GameSharePref.SetFirst();
		GameSharePref.ResetGame();
		Print("after ResetGame: " + Saved() + ", lives " + GameSharePref.GetLife() + ", status " + GameSharePref.GetPlayerStatus() + ", first run " + GameSharePref.IsFirst());

		PlayLevel(1);
		PlayLevel(2);
		MapScreen();
		Sound();
		Singletons();
		Ads(new AdServer(8765));

		Print("== Timer (StringUtils)");
		// Zero, one second under a minute, just over a minute, and one second under an hour.
		Print(string.Join(", ", new[] { 0, 59, 65, 3599 }.Select(s => s + " s = " + StringUtils.ConvertSecondToTimer(s))));
	}
}
