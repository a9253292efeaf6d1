using System.Linq;
using UnityEngine;
using Rooster;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : SceneTest
{
	Scenes.Level level;

	void Play(int status, LevelType levelType = LevelType.Type1)
	{
		GameSharePref.ResetGame();
		level = Scenes.BuildLevel(status, levelType);
		Engine.Step();
	}

	static void Hit(Component target, Object with) { target.gameObject.SendMessage("OnTriggerEnter2D", with); }

	static int Active(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

	[Fact]
	public void CoinBlockPopsACoinAndSavesIt()
	{
		Play(1);
		Hit(level.coin, level.head);
		Assert.Equal("get_coin", Scenes.Played());
		Assert.Equal(200, GameSharePref.GetScore());
		Assert.Equal(1, GameSharePref.GetCoin());
		Assert.Equal(1, Active("Coins"));
		Engine.Run(0.6f);
		Assert.Equal(0, Active("Coins"));
		Assert.Equal(2, level.coin.transform.position.y, 2);
	}

	[Fact]
	public void NumberDataCountsDownToTheFinishSprite()
	{
		Play(1);
		for (int i = 0; i < 3; i++)
		{
			Assert.NotEqual("atlas/used", level.coin.GetComponent<tk2dSprite>().spriteName);
			Hit(level.coin, level.head);
			Engine.Run(0.05f);
		}
		Assert.Equal("atlas/used", level.coin.GetComponent<tk2dSprite>().spriteName);
		Hit(level.coin, level.head);
		Assert.Equal(3, GameSharePref.GetCoin());
	}

	[Fact]
	public void NothingHappensOnceTheLevelIsWon()
	{
		Play(2);
		GameManager.Instance.IsWin = true;
		Hit(level.coin, level.head);
		Hit(level.brick, level.head);
		Engine.Run(0.2f);
		Assert.Equal("", Scenes.Played());
		Assert.Equal(0, GameSharePref.GetScore());
		Assert.True(level.brick != null);
	}

	[Fact]
	public void PowerUpsRiseThenTurnAtWallsAndTheStarBounces()
	{
		Play(1);
		Hit(level.life, level.head);
		Hit(level.star, level.head);
		Engine.Run(1f);
		ItemLife life = Object.FindObjectsOfType<ItemLife>().Single();
		ItemStar star = Object.FindObjectsOfType<ItemStar>().Single();
		Assert.True(life.transform.position.y > 3 && life.IsEat());
		Assert.InRange(Scenes.TurnAt(life.transform, 5), 6, 6.2f);
		star.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(level.ground));
		Assert.Equal(3, star.GetComponent<Rigidbody2D>().velocity.y);
	}

	[Theory]
	[InlineData(1, "atlas/9", true)]
	[InlineData(2, "atlas/33", false)]
	[InlineData(3, "atlas/33", false)]
	public void BulletBlockGivesAMushroomToASmallPlayerElseAFlower(int status, string sprite, bool moves)
	{
		Play(status);
		Hit(level.bullet, level.head);
		Engine.Run(1f);
		ItemBullet item = Object.FindObjectsOfType<ItemBullet>().Single();
		float x = item.transform.position.x;
		Engine.Run(0.5f);
		Assert.Equal(sprite, item.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(moves, item.transform.position.x != x);
	}

	[Fact]
	public void SmallPlayerBumpsBricksAndABigOneBreaksThem()
	{
		Play(1);
		Hit(level.brick, level.head);
		Hit(level.brick, level.head);
		Engine.Run(0.3f);
		Hit(level.brick, level.head);
		Assert.Equal("bump bump", Scenes.Played());
		Assert.True(level.brick != null);

		GameSharePref.SavePlayerStatus(2);
		Hit(level.brick, level.head);
		Engine.Run(0.2f);
		Assert.Equal("break_brick", Scenes.Played());
		Assert.Equal(6, Active("[Brick]GachVo"));
		Assert.True(level.brick == null);
		Assert.Equal(200, GameSharePref.GetScore());
		Engine.Run(2f);
		Assert.Equal(0, Active("[Brick]GachVo"));
	}

	[Fact]
	public void CoinsAreTakenByThePlayerOrByAHitBrick()
	{
		Play(1);
		Hit(level.coinShow, level.head);
		Assert.True(level.coinShow != null);
		Hit(level.coinShow, level.body);
		Hit(level.coinAboveBrick, level.brickUnderCoin.GetComponent<BoxCollider2D>());
		Assert.True(level.coinShow == null && level.coinAboveBrick == null);
		Assert.Equal(2, GameSharePref.GetCoin());
	}

	[Fact]
	public void HiddenBlocksAppearAndDropTheEnemyOnThem()
	{
		Play(1, LevelType.Type2);
		Assert.False(level.hidden.GetComponent<Renderer>().enabled);
		Assert.Equal("atlas/22", level.hiddenBrick.GetComponent<tk2dSprite>().spriteName);
		level.hidden.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(level.onBlock.boxCollider2D));
		Hit(level.hidden, level.head);
		Assert.True(level.hidden.GetComponent<Renderer>().enabled);
		Assert.True(level.onBlock.isDie);
		Engine.Run(2.1f);
		Assert.True(level.onBlock == null);
	}

	[Fact]
	public void EnemiesWakeWalkAndTurn()
	{
		Play(1);
		Engine.Run(0.5f);
		Assert.Equal(1, level.walker.transform.position.x);
		Hit(level.walker, level.activator);
		Hit(level.reverter, level.activator);
		Assert.InRange(Scenes.TurnAt(level.walker.transform, 5), -2.2f, -2.0f);
		Assert.Equal(-1, level.walker.transform.localScale.x);
		Assert.InRange(Scenes.TurnAt(level.reverter.transform, 5), 31.4f, 31.6f);
		Assert.InRange(Scenes.TurnAt(level.reverter.transform, 5), 28.4f, 28.6f);
		level.walker.StopMove();
		float x = level.walker.transform.position.x;
		Engine.Run(0.5f);
		Assert.Equal(x, level.walker.transform.position.x);
	}

	[Fact]
	public void PathEnemyPausesPlaysAndDiesWithItsTree()
	{
		Play(1);
		Engine.Run(1f);
		level.pathEnemy.StopEnmPath();
		float x = level.pathEnemy.transform.position.x;
		Engine.Run(0.5f);
		Assert.Equal(x, level.pathEnemy.transform.position.x);
		level.pathEnemy.PlayEnmPath();
		Engine.Run(0.5f);
		Assert.InRange(level.pathEnemy.transform.position.x, x + 0.7f, x + 0.8f);
		Transform parent = level.pathEnemy.transform.parent;
		Hit(level.pathEnemy, level.fireball.GetComponent<BoxCollider2D>());
		Assert.True(parent == null && level.pathEnemy == null);
		Assert.False(level.fireball.gameObject.activeSelf);
		Assert.Equal("enm_die", Scenes.Played());
	}

	[Fact]
	public void EnemiesDieByFireballDeathOrArea()
	{
		Play(1);
		Hit(level.walker, level.fireball.GetComponent<BoxCollider2D>());
		Assert.True(level.walker.isDie && level.walker.boxCollider2D.isTrigger);
		level.reverter.EnemyDeath();
		Hit(level.faller, level.areaDie);
		Assert.Equal("kick enm_die", Scenes.Played());
		Assert.True(level.reverter == null && level.faller == null);
		Assert.Equal(200, GameSharePref.GetScore());
	}

	[Fact]
	public void FireballsMoveAndAreDespawnedByLifeSpanOrWall()
	{
		Play(1);
		Assert.False(level.fireballAtWall.gameObject.activeSelf);
		level.fireball.Move(-1);
		Assert.Equal(-5, level.fireball.GetComponent<Rigidbody2D>().velocity.x);
		level.fireball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(level.ground));
		Assert.True(level.fireball.bounceUp);
		Engine.Run(2.9f);
		Assert.True(level.fireball.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(level.fireball.gameObject.activeSelf);
	}

	[Fact]
	public void ADespawnedInstanceIsReusedByTheNextSpawn()
	{
		Play(1);
		PoolUtils.Despawn(level.fireball.transform);
		PoolUtils.Despawn(level.fireball.transform);
		Assert.Same(level.fireballAtWall.transform, PoolUtils.Spawn("Fireball", Vector3.zero, Quaternion.identity));
		Assert.Same(level.fireball.transform, PoolUtils.Spawn("Fireball", Vector3.zero, Quaternion.identity));
		Assert.True(level.fireball.gameObject.activeSelf);
	}

	[Fact]
	public void PlatformsTrapsAndItems()
	{
		Play(1);
		level.drop.Action();
		Engine.Run(0.3f);
		Assert.Equal(1, level.drop.GetComponent<Rigidbody2D>().gravityScale);
		Engine.Run(2f);
		Assert.True(level.drop == null);
		float z = level.rotate.transform.localRotation.eulerAngles.z;
		Engine.Step();
		Assert.Equal(z - 3, level.rotate.transform.localRotation.eulerAngles.z);
		level.jumpPop.Action();
		Assert.True(level.jumpPop.transform.parent.GetComponent<tk2dSpriteAnimator>().isPlaying);
		level.trap.FlipFaceY();
		Assert.Equal(-1, level.trap.transform.localScale.y);
		Hit(level.life, level.head);
		Engine.Run(0.2f);
		ItemLife life = Object.FindObjectsOfType<ItemLife>().Single();
		Assert.False(life.IsEat());
		life.FlipFace();
		Assert.Equal(-1, life.transform.localScale.x);
		Hit(life, level.areaDie);
		Assert.True(life == null);
	}
}
