using System.Linq;
using UnityEngine;
using Rooster;
using Xunit;
using Object = UnityEngine.Object;

public class AdTests : SceneTest
{
	static readonly AdServer server = new AdServer(8766);
	RoosterAdManager manager;

	void Load()
	{
		manager = Scenes.Ads(server);
		Assert.True(Scenes.Until(() => manager.gameList != null && manager.adConfig != null));
	}

	static bool Logged(string query) { lock (server.logs) return server.logs.Any(l => l.EndsWith(query)); }

	static string Texture(ItemAd ad) { return ad.GetComponent<UITexture>().mainTexture?.name; }

	[Fact]
	public void AdShowsTheNextGameInTurnAndOpensItWhenClicked()
	{
		Load();
		ItemAd ad = Scenes.Ad(DisplayTypeAd.Small, 0);
		ad.gameObject.SetActive(true);
		Assert.True(Scenes.Until(() => Texture(ad) != null));
		Assert.Equal("ninja", ad.gameAd._id);
		Assert.EndsWith("/ninja.png", Texture(ad));
		Assert.True(Scenes.Until(() => Logged("adId=ninja&type=view")));
		Engine.Run(3);
		Assert.True(Scenes.Until(() => Texture(ad) == "new_game"));
		Assert.Equal("tank", ad.gameAd._id);
		Engine.Run(3);
		Assert.Equal("ninja", ad.gameAd._id);
		ad.gameObject.SendMessage("OnClick");
		Assert.Equal("market://details?id=rooster.ninja", Application.openedURL);
		Assert.True(Scenes.Until(() => Logged("adId=ninja&type=click")));
	}

	[Fact]
	public void NothingShowsWhileTheListIsEmpty()
	{
		manager = Scenes.Ads(server);
		ItemAd ad = Scenes.Ad(DisplayTypeAd.Big, 0);
		ad.gameObject.SetActive(true);
		Engine.Run(1);
		Assert.Null(ad.gameAd);
		Assert.Null(ad.GetComponent<UITexture>().mainTexture);
	}

	[Fact]
	public void MoreGamesListsTheServersGamesAsCells()
	{
		Load();
		MoreGameManager more = Scenes.MoreGames(ScreenType.Portrait);
		Assert.True(Scenes.Until(() => Object.FindObjectsOfType<MoreGameItem>().Count(c => c.image.mainTexture != null) == 2));
		MoreGameItem[] cells = Object.FindObjectsOfType<MoreGameItem>();
		Assert.Equal(new[] { "Ninja Run", "Tank Battle" }, cells.Select(c => c.txtName.text));
		Assert.Equal(200, cells[1].transform.position.x - cells[0].transform.position.x);
		Assert.True(AdmobManager.Instance.bannerHidden);
		Assert.True(Scenes.Until(() => Logged("adId=&type=moregame")));
		cells[1].gameObject.SendMessage("OnClick");
		Assert.Equal("market://details?id=rooster.tank", Application.openedURL);
		Assert.True(Scenes.Until(() => Logged("adId=tank&type=clickAdInMoreGame")));
		more.OnClickBack();
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void AFailedAnswerAddsNoCell()
	{
		Load();
		HTTPClientMain.Instance.serverUrl = server.address + "/missing";
		Scenes.MoreGames(ScreenType.Landscape);
		Scenes.Until(() => Time.time > 2);
		Assert.Empty(Object.FindObjectsOfType<MoreGameItem>());
	}
}
