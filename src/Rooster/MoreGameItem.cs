/*
 * One entry in the more-games list; a click reports adId to the ad manager and opens url.
 */
using UnityEngine;

namespace Rooster {
	public class MoreGameItem : MonoBehaviour {
		public UILabel txtName;
		public UITexture image;
		public string url;
		public string adId;


		void OnClick(){
			SingletonGame<RoosterAdManager>.Instance.PutClickInMoreGame(adId);
			Application.OpenURL(url);
		}
	}
}
