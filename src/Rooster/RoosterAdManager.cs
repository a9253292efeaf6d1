using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Rooster {
	/// <summary>
	/// Sends both requests in Start through HTTPClientMain. Each callback fills its field only on a
	/// non-empty reply, so gameList and adConfig stay null until the server answers, and callers
	/// have to wait for them. Each Put method sends one log GET carrying userId, gameId, adId and
	/// type. The reply is not read.
	/// </summary>
	public class RoosterAdManager : SingletonGame<RoosterAdManager> {
		public string userId;
		public string gameId;
		public string moregamebackScene;
		public List<GameAd> gameList;
		public AdConfig adConfig;

		void Start()
		{
			HTTPClientMain.Instance.GET(RouterAds.GET_ALL_ADS, HTTPData.CreateData(new string[]{"userId","gameId"}, new string[]{userId,gameId}),
			                            (HTTPResponseCallback callback) => {
				if(callback.json != string.Empty)
				{
					gameList = JsonUtils.ParserDataFromJsonString<GameAdData>(callback.json).data.ToList<GameAd>();
				}
			});
			HTTPClientMain.Instance.GET(RouterAds.GET_AD_SERVER_CONFIG, HTTPData.CreateData(new string[]{"gameId"}, new string[]{gameId}),
			                            (HTTPResponseCallback callback) => {
				if(callback.json != string.Empty)
				{
					adConfig = JsonUtils.ParserDataFromJsonString<AdConfigData>(callback.json).data;
				}
			});
		}

		public void PutViewAd(string adId)
		{
			PutLog(LogType.VIEW_LOG, adId);
		}

		public void PutClickAd(string adId)
		{
			PutLog(LogType.CLICK_LOG, adId);
		}

		public void PutViewMoreGame()
		{
			// The more-games view has no ad, so it sends an empty adId.
			PutLog(LogType.MOREGAME_LOG, string.Empty);
		}

		public void PutClickInMoreGame(string adId)
		{
			PutLog(LogType.CLICK_AD_IN_MOREGAME, adId);
		}

		void PutLog(string type, string adId)
		{
			HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS, HTTPData.CreateData(
				new string[]{"userId","gameId","adId","type"},
				new string[]{userId,gameId,adId,type}),
			                            (HTTPResponseCallback callback) => {});
		}
	}
}
