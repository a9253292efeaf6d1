/*
 * Builds scenes from a few nested helpers. Make names and places an object. Body adds sprite,
 * renderer, box collider and rigid body. Box adds a sized collider, on the Platform layer unless
 * told otherwise. Block, Enemy and Fireball set game fields on a Body. The level's templates go
 * into Resources under the keys the game spawns them by. TurnAt and Until step frames themselves
 * and stop once their condition holds or their time is out.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Rooster;
using Holoville.HOTween.Path;

// The host's part: each scene built in code as its scene file would be (objects, components, inspector values,
// prefabs and blank art in Resources), and the contacts that the physics would send.
public static class Scenes
{
	/// <summary>
	/// Items, enemies and fireballs get the mask 1 &lt;&lt; 8 = 256, and Box puts colliders on this
	/// layer by default. The ground, walls and ledge are therefore what those masks select.
	/// </summary>
	public const int Platform = 8;

	/// <summary>
	/// The references BuildLevel hands back, so Program can hit and inspect objects without looking
	/// them up.
	/// </summary>
	public class Level
	{
		public PlayerController player;
		public Collider2D head, body, ground, activator, areaDie;
		public ItemGame coin, life, star, bullet, brick, brickUnderCoin, coinShow, coinAboveBrick, hidden, hiddenBrick;
		public EnemyMove walker, reverter, pathEnemy, onBlock, faller;
		public Bullets fireball, fireballAtWall;
		public PlatformDrop drop;
		public Rotate rotate;
		public JumpPop jumpPop;
		public TrapFire trap;
	}

	public static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", int layer = 0)
	{
		GameObject obj = new GameObject(name) { tag = tag, layer = layer };
		obj.transform.position = new Vector3(x, y);
		return obj;
	}

	// A sprite of the level: sprite, renderer, box collider and rigid body.
	static GameObject Body(string name, float x, float y, string tag = "Untagged", int layer = 0)
	{
		GameObject obj = Make(name, x, y, tag, layer);
		obj.AddComponent<tk2dSprite>();
		obj.AddComponent<Renderer>();
		obj.AddComponent<BoxCollider2D>();
		obj.AddComponent<Rigidbody2D>();
		return obj;
	}

	/// <summary>
	/// Defaults to the Platform layer; the player, head and trigger boxes pass layer 0 explicitly.
	/// </summary>
	static BoxCollider2D Box(string name, float x, float y, float width, float height, string tag = "Untagged", int layer = Platform)
	{
		BoxCollider2D box = Make(name, x, y, tag, layer).AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	/// <summary>
	/// The clip names are the names PlayMusic and PlaySound are called with. SoundOn is set so that
	/// effects play from the start.
	/// </summary>
	public static SoundManager Sound()
	{
		SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
		sound.musics = new[] { "menu", "level" }.Select(n => new AudioClip { name = n }).ToList();
		sound.sounds = new[] { "kick", "enm_die", "get_coin", "bump", "break_brick" }.Select(n => new AudioClip { name = n }).ToList();
		sound.SoundOn();
		return sound;
	}

	// The sounds played since the last call: the engine's one-shot sources, removed once read.
	public static string Played()
	{
		List<AudioSource> shots = Object.FindObjectsOfType<AudioSource>().Where(s => s.name == "One shot audio").ToList();
		// Destroying the sources it reads makes a second call return only sounds played after the
		// first.
		shots.ForEach(s => Object.Destroy(s.gameObject));
		return string.Join(" ", shots.Select(s => s.clip.name));
	}

	public static Level BuildLevel(int playerStatus, LevelType levelType = LevelType.Type1)
	{
		// The status is saved before anything else is built, so PlayerController's size checks
		// read it from the first frame.
		GameSharePref.SavePlayerStatus(playerStatus);
		Level l = new Level();
		Sound();
		Make("LevelManager").AddComponent<LevelManager>().levelType = levelType;
		Make("GameManager").AddComponent<GameManager>();
		l.body = Box("Player", 0, 0, 1, 1, "Player", 0);
		// The head sits at the top edge of the 1-unit body and is parented to it, so it moves with
		// the player; PlayerController.head is this collider.
		l.head = Box("Head", 0, 0.5f, 0.5f, 0.2f, "PlayerHead", 0);
		l.head.transform.parent = l.body.transform;
		l.player = l.body.gameObject.AddComponent<PlayerController>();
		l.player.head = (BoxCollider2D)l.head;
		Make("ControllerManager").AddComponent<ControllerManager>().player = l.player;
		l.activator = Box("ActiveEnemies", 0, 0, 1, 10, "ActiveEnemies", 0);
		l.areaDie = Box("AreaDie", 0, -10, 100, 1, "AreaDie", 0);

		// Templates are registered under spawn keys, while their own names differ ("Coin", "Life",
		// "Star", "Bullet"); lookups by a key name therefore find spawned copies.
		GameObject piece = Body("[Brick]GachVo", 0, 0);
		Resources.Add("[Brick]GachVo", piece);
		Resources.Add("Coins", Body("Coin", 0, 0));
		GameObject item = Body("Life", 0, 0);
		item.AddComponent<ItemLife>().PlatformLayerMask = 1 << Platform;
		Resources.Add("Lifes", item);
		item = Body("Star", 0, 0);
		item.AddComponent<ItemStar>().PlatformLayerMask = 1 << Platform;
		Resources.Add("Stars", item);
		item = Body("Bullet", 0, 0);
		item.AddComponent<ItemBullet>().PlatformLayerMask = 1 << Platform;
		Resources.Add("Bullets", item);

		// Ground with walls at both ends, a ledge with two hole edges
		l.ground = Box("Ground", 10, -1, 40, 1);
		// Ground spans x -10 to 30 with its top at y -0.5. The walls at x -3 and 7 enclose the
		// first blocks, and the ledge covers x 28 to 32.
		Box("WallLeft", -3, 0, 1, 20);
		Box("WallRight", 7, 0, 1, 20);
		Box("Ledge", 30, 3, 4, 1);

		l.coin = Block(ItemTypeEnum.Coin, 0, 3);
		l.life = Block(ItemTypeEnum.Life, 2);
		l.star = Block(ItemTypeEnum.Star, 3);
		l.bullet = Block(ItemTypeEnum.Bullet, 4);
		l.brick = Block(ItemTypeEnum.Brick, 10);
		l.brickUnderCoin = Block(ItemTypeEnum.Brick, 12);
		// Sits at (12, 3), right above the brick at (12, 2), so Program can hit it with that
		// brick's collider.
		l.coinAboveBrick = Block(ItemTypeEnum.CoinShow, 12, 1, 3);
		l.coinShow = Block(ItemTypeEnum.CoinShow, 14, 1, 0);
		l.hidden = Block(ItemTypeEnum.Coin, 16);
		l.hidden.IsHide = true;
		l.hiddenBrick = Block(ItemTypeEnum.Brick, 18);
		l.hiddenBrick.IsBrickHidden = true;

		l.walker = Enemy("Walker", EnemyType.Walk, 1, 0);
		l.reverter = Enemy("Reverter", EnemyType.WalkRevert, 30.5f, 4);
		// Placed one unit above the hidden block at (16, 2).
		l.onBlock = Enemy("OnBlock", EnemyType.Walk, 16, 3);
		l.faller = Enemy("Faller", EnemyType.Walk, 20, 0);
		GameObject path = Make("PathEnemies", 40, 0);
		// The enemy is parented to this path object, and its hoPath is this HOPath running from x
		// 40 to 43.
		path.AddComponent<HOPath>().points = new List<Vector3> { new Vector3(40, 0), new Vector3(43, 0) };
		l.pathEnemy = Enemy("PathEnemy", EnemyType.ByPath, 40, 0);
		l.pathEnemy.transform.parent = path.transform;
		l.pathEnemy.hoPath = path.GetComponent<HOPath>();
		l.pathEnemy.speed = 2;

		l.fireball = Fireball(1, 1);
		l.fireballAtWall = Fireball(6.3f, 1);
		l.drop = Body("PlatformDrop", 50, 0, "Untagged", Platform).AddComponent<PlatformDrop>();
		// Gravity is zero, so the platform hangs until Action is called.
		l.drop.GetComponent<Rigidbody2D>().gravityScale = 0;
		l.rotate = Make("Saw", 52, 0).AddComponent<Rotate>();
		l.rotate.speed = 3;
		GameObject spring = Make("Spring", 54, 0);
		spring.AddComponent<tk2dSpriteAnimator>();
		// Parented to the spring, whose tk2dSpriteAnimator Program reads through transform.parent.
		l.jumpPop = Make("JumpPop", 54, 0.5f).AddComponent<JumpPop>();
		l.jumpPop.transform.parent = spring.transform;
		l.jumpPop.jumpHeight = 5;
		l.trap = Make("TrapFire", 56, 0).AddComponent<TrapFire>();
		return l;
	}

	static ItemGame Block(ItemTypeEnum type, float x, int numberData = 1, float y = 2)
	{
		// CoinShow blocks go on layer 0, outside the Platform mask; every other block is a
		// platform.
		GameObject obj = Body("Block " + type, x, y, "ItemGame", type == ItemTypeEnum.CoinShow ? 0 : Platform);
		ItemGame block = obj.AddComponent<ItemGame>();
		block.itemType = type;
		block.numberData = numberData;
		block.spriteFinish = "atlas/used";
		block.score = 200;
		return block;
	}

	static EnemyMove Enemy(string name, EnemyType type, float x, float y)
	{
		EnemyMove enemy = Body(name, x, y, "Enemy").AddComponent<EnemyMove>();
		enemy.enemyType = type;
		enemy.PlatformLayerMask = 1 << Platform;
		enemy.score = 100;
		return enemy;
	}

	static Bullets Fireball(float x, float y)
	{
		Bullets fireball = Body("Fireball", x, y, "BulletPlayer").AddComponent<Bullets>();
		fireball.layerMask = 1 << Platform;
		fireball.moveSpeed = 5;
		return fireball;
	}

	// Steps frames until the item's x turns back, or the seconds are out; gives the x where it turned.
	public static float TurnAt(Transform item, float seconds)
	{
		float last = item.position.x, step = 0;
		// Only moves that reverse the last non-zero step count, and steps with no move leave that
		// step unchanged. For example, x from 1.00 to 1.10, 1.20, then 1.15 gives steps +0.10,
		// +0.10 and -0.05, and TurnAt returns 1.20. At 0.02 s a frame, 5 s is about 250 frames.
		for (float t = 0; t < seconds; t += 0.02f)
		{
			Engine.Step();
			float now = item.position.x - last;
			if (step != 0 && now * step < 0) return last;
			if (now != 0) step = now;
			last = item.position.x;
		}
		return float.NaN;
	}

	public static MapManager Map()
	{
		Make("AdmobManager").AddComponent<AdmobManager>();
		MapManager map = Make("MapManager").AddComponent<MapManager>();
		map.txtScore = Make("Score").AddComponent<UILabel>();
		map.txtCoin = Make("Coin").AddComponent<UILabel>();
		map.txtWorld = Make("World").AddComponent<UILabel>();
		map.txtWorldCenter = Make("WorldCenter").AddComponent<UILabel>();
		map.txtLife = Make("Life").AddComponent<UILabel>();
		return map;
	}

	public static string Labels(MapManager map)
	{
		return string.Join(" | ", new[] { map.txtScore, map.txtCoin, map.txtWorld, map.txtWorldCenter, map.txtLife }.Select(l => l.text));
	}

	public static RoosterAdManager Ads(AdServer server)
	{
		Make("HTTPClientMain").AddComponent<HTTPClientMain>().serverUrl = server.address;
		RoosterAdManager ads = Make("RoosterAdManager").AddComponent<RoosterAdManager>();
		ads.userId = "user1";
		ads.gameId = "mario";
		ads.moregamebackScene = "MenuScene";
		Resources.Add("new_game", new Texture2D());
		return ads;
	}

	// An ad banner, not yet enabled.
	public static ItemAd Ad(DisplayTypeAd displayType, int idAd)
	{
		GameObject obj = Make("Ad" + displayType);
		// The object is deactivated before its components are added, so in Unity their Awake waits
		// until the caller activates it.
		obj.SetActive(false);
		obj.AddComponent<UITexture>();
		ItemAd ad = obj.AddComponent<ItemAd>();
		ad.displayType = displayType;
		ad.idAd = idAd;
		return ad;
	}

	public static MoreGameManager MoreGames(ScreenType screenType)
	{
		Make("AdmobManager").AddComponent<AdmobManager>();
		MoreGameManager more = Make("MoreGameManager").AddComponent<MoreGameManager>();
		more.grid = Make("Grid", 0, 100).AddComponent<UIGrid>();
		more.item = Cell("Cell");
		more.itemP = Cell("CellPortrait");
		more.screenType = screenType;
		return more;
	}

	static MoreGameItem Cell(string name)
	{
		GameObject obj = Make(name);
		MoreGameItem cell = obj.AddComponent<MoreGameItem>();
		cell.txtName = Make("Name").AddComponent<UILabel>();
		cell.txtName.transform.parent = obj.transform;
		cell.image = Make("Icon").AddComponent<UITexture>();
		cell.image.transform.parent = obj.transform;
		// The whole cell is registered under its name, and MoreGameManager's item and itemP point
		// at these same objects.
		Resources.Add(name, obj);
		return cell;
	}

	// Steps frames, giving the server time to answer, until the condition holds or 5 s have passed.
	public static bool Until(System.Func<bool> condition)
	{
		// Each frame is followed by a 10 ms sleep so the server thread can answer. The last check
		// gives the final result, which is false on timeout.
		for (int i = 0; i < 500 && !condition(); i++)
		{
			Engine.Step();
			Thread.Sleep(10);
		}
		return condition();
	}
}
