using System.Linq;
using UnityEngine;
using Rooster;
using Xunit;

public class MapTests : SceneTest
{
	[Fact]
	public void MapShowsSavedProgressAndItsButtonsLoad()
	{
		// Sets stage 1-1 and three lives, which the labels below expect.
		GameSharePref.ResetGame();
		GameSharePref.SaveScore(700);
		GameSharePref.SaveCoin(5);
		MapManager map = Scenes.Map();
		Engine.Step();
		// Score 700, coins "X 5", stage 1-1 shown twice, lives "X 3".
		Assert.Equal("700 | X 5 | 1-1 | World 1-1 | X 3", Scenes.Labels(map));
		Assert.True(AdmobManager.Instance.bannerHidden && AdmobManager.Instance.interstitialRequested);
		map.OnClickBack();
		Assert.Equal("MenuScene", Application.loadedLevelName);
		// Going back loaded MenuScene and destroyed the old map, so a fresh one is needed.
		map = Scenes.Map();
		map.OnClickPlay();
		Engine.Step();
		Assert.Equal("MainGameScene", Application.loadedLevelName);
	}

	[Fact]
	public void ResetShowsAnInterstitialResetsAndReloadsTheMap()
	{
		GameSharePref.SaveScore(700);
		GameSharePref.SaveStage("2-3");
		GameSharePref.SavePlayerStatus(3);
		MapManager map = Scenes.Map();
		AdmobManager admob = AdmobManager.Instance;
		map.OnClickResetGame();
		Assert.True(admob.interstitialShown);
		// The reload destroys the old manager, and Unity's equality reports destroyed objects as
		// null.
		Assert.True(map == null);
		Assert.Equal("MapScene", Application.loadedLevelName);
		Assert.Equal(0, GameSharePref.GetScore());
		Assert.Equal("1-1", GameSharePref.GetStage());
		Assert.Equal(1, GameSharePref.GetPlayerStatus());
		Assert.Equal(3, GameSharePref.GetLife());
	}

	[Fact]
	public void MusicPlaysLoopedSwitchesAndStops()
	{
		SoundManager sound = Scenes.Sound();
		sound.PlayMusic("menu");
		// Music starts off, so playing creates no AudioSource.
		Assert.Empty(Object.FindObjectsOfType<AudioSource>());
		sound.MusicOn();
		sound.PlayMusic("menu");
		AudioSource menu = Object.FindObjectsOfType<AudioSource>().Single();
		Assert.True(menu.isPlaying && menu.loop);
		sound.PlayMusic("level");
		Assert.False(menu.isPlaying);
		sound.PlayMusic("menu");
		// Switching stopped the menu track, and replaying it reuses its source, so only menu and
		// level exist.
		Assert.Equal(2, Object.FindObjectsOfType<AudioSource>().Length);
		Assert.True(menu.isPlaying);
		sound.StopMusic("menu");
		Assert.False(menu.isPlaying);
		sound.PlayMusic("menu");
		sound.MusicOff();
		Assert.False(menu.isPlaying);
	}

	[Fact]
	public void SoundsPlayOnlyWhenOn()
	{
		SoundManager sound = Scenes.Sound();
		sound.PlaySound("kick");
		Assert.Equal("kick", Scenes.Played());
		sound.SoundOff();
		sound.PlaySound("kick");
		Assert.Equal("", Scenes.Played());
	}

	[Fact]
	public void SingletonsAreFoundOrMadeAndOnlySingletonsSurviveALoad()
	{
		GameManager found = Scenes.Make("GameManager").AddComponent<GameManager>();
		Assert.Same(found, GameManager.Instance);
		GameManager second = Scenes.Make("GameManager").AddComponent<GameManager>();
		// A second GameManager destroys itself and leaves the first in place.
		Assert.True(second == null && found != null);
		LevelManager made = LevelManager.Instance;
		RoosterAdManager game = SingletonGame<RoosterAdManager>.Instance;
		Assert.NotNull(made);
		Resources.Add("Prefabs/Popup", Scenes.Make("Popup"));
		GameObject popup = Utils.LoadPrefab("Prefabs/Popup", false, true);
		Assert.Equal("Popup", popup.name);
		Assert.False(popup.activeSelf);
		Application.LoadLevel("MenuScene");
		Assert.True(made != null && popup != null);
		// Only the LevelManager and the popup outlive the load.
		Assert.True(found == null && game == null);
		// Asking again after the load makes a new instance.
		Assert.NotSame(game, SingletonGame<RoosterAdManager>.Instance);
	}
}
