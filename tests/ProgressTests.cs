using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine stand-in is static: each test starts from a clean scene and PlayerPrefs.
public abstract class SceneTest
{
	/// <summary>
	/// xUnit builds a new instance per test, so every test starts clean.
	/// </summary>
	protected SceneTest() { Engine.Reset(); }
}

public class ProgressTests : SceneTest
{
	[Fact]
	public void SavedProgressAddsUpAndResets()
	{
		GameSharePref.SaveScore(100);
		// Saves add to the stored value: 100 + 50 gives 150.
		GameSharePref.SaveScore(50);
		GameSharePref.SaveCoin(2);
		GameSharePref.SaveCoin(3);
		GameSharePref.SaveLife(2);
		// Lives stop at zero: 2 - 5 gives 0, not -3.
		GameSharePref.SaveLife(-5);
		Assert.Equal(150, GameSharePref.GetScore());
		Assert.Equal(5, GameSharePref.GetCoin());
		Assert.Equal(0, GameSharePref.GetLife());

		GameSharePref.ResetGame();
		Assert.Equal(0, GameSharePref.GetScore());
		Assert.Equal(0, GameSharePref.GetCoin());
		Assert.Equal(3, GameSharePref.GetLife());
		Assert.Equal(1, GameSharePref.GetPlayerStatus());
		Assert.Equal("1-1", GameSharePref.GetStage());
	}

	[Fact]
	public void IsFirstUntilSetFirst()
	{
		Assert.True(GameSharePref.IsFirst());
		GameSharePref.SetFirst();
		Assert.False(GameSharePref.IsFirst());
	}

	[Fact]
	public void SecondsShowAsMinutesAndSeconds()
	{
		Assert.Equal("00:00", StringUtils.ConvertSecondToTimer(0));
		Assert.Equal("01:05", StringUtils.ConvertSecondToTimer(65));
		// 3599 seconds is 59 * 60 + 59.
		Assert.Equal("59:59", StringUtils.ConvertSecondToTimer(3599));
	}
}
