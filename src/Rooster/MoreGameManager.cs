/*
 * Builds the more-games screen. On Start it requests the game list for the current user and game
 * and hides the banner ad. When a non-empty response arrives it logs a view and adds one grid item
 * per game, using the landscape or portrait prefab. Icons download after the grid has been
 * repositioned, and the back button loads the scene that the ad manager names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rooster {
	public class MoreGameManager : Singleton<MoreGameManager> {
		public MoreGameItem item;
		public MoreGameItem itemP;
		public UIGrid grid;
		public ScreenType screenType;
		void Start()
		{
			// The callback runs later, so the banner is already hidden before the list appears; a
			// null or empty body leaves the grid empty.
			HTTPClientMain.Instance.GET(RouterAds.GET_MOREGAMES,HTTPData.CreateData(
				new string[]{"userId","gameId"},
				new string[]{SingletonGame<RoosterAdManager>.Instance.userId,SingletonGame<RoosterAdManager>.Instance.gameId}
				),
			                            (HTTPResponseCallback callback) => {
				if(callback.json != null && callback.json != string.Empty)
				{
					SingletonGame<RoosterAdManager>.Instance.PutViewMoreGame();
					GameAdData moreGame = JsonUtils.ParserDataFromJsonString<GameAdData>(callback.json);
					ShowMoreGame(moreGame.data.ToList<GameAd>());
				}
			});
			Singleton<AdmobManager>.Instance.HideBanner();
		}

		public void ShowMoreGame(List<GameAd> list)
		{
			for(int i = 0; i < list.Count;i++)
			{
				GameObject cell = NGUITools.AddChild(grid.gameObject,(screenType == ScreenType.Landscape) ? item.gameObject :  itemP.gameObject);
				MoreGameItem cellScript = cell.GetComponent<MoreGameItem>();
				cellScript.url = list[i].url;
				cellScript.adId = list[i]._id;
				cellScript.txtName.text = list[i].gameName;
				StartCoroutine(DownloadIcon(cellScript.image,list[i].icon));
			}
			grid.Reposition();
		}
		IEnumerator DownloadIcon(UITexture icon,string url) {
			WWW www = new WWW(url);
			yield return www;
			Shader shader = Shader.Find ("Unlit/Transparent Colored");
			if (shader != null) {
				icon.mainTexture = www.texture;
			}
			
		}
		public void OnClickBack()
		{
			Application.LoadLevel(SingletonGame<RoosterAdManager>.Instance.moregamebackScene);
		}
	}
}
