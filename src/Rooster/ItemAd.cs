/*
 * Banner that rotates through the ad manager's shared game list. On enable it restores its saved
 * position, shows one ad and then replaces it every timeChange seconds, or every 12 seconds while
 * no config is loaded. Each shown ad is reported as a view, and a click reports the ad and opens
 * its url. Downloaded images are cached on the shared GameAd objects, so later displays reuse
 * them.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;


namespace Rooster {
	public class ItemAd : MonoBehaviour {
		
		public DisplayTypeAd  displayType;
		/// <summary>
		/// Keeps the saved rotation position of each banner apart, through the PlayerPrefs key
		/// "indexAd" followed by this number.
		/// </summary>
		public int idAd = 0;
		private UITexture texture;
		private WWW www;
		int indexAd;
		public GameAd gameAd {get;set;}
		/// <summary>
		/// Returns the ad at indexAd and advances it, wrapping to 0 at the end of the list. For
		/// example, with 3 ads and index 2 it returns ad 2, saves 3 and resets to 0, so the saved
		/// value can equal Count, which Init wraps again.
		/// </summary>
		public GameAd GetAdDisplay()
		{
			if(SingletonGame<RoosterAdManager>.Instance.gameList == null)
			{
				return null;
			}
			GameAd gameAd = SingletonGame<RoosterAdManager>.Instance.gameList[indexAd];
			indexAd++;
			PlayerPrefs.SetInt("indexAd" + this.idAd,indexAd);
			if(indexAd >= SingletonGame<RoosterAdManager>.Instance.gameList.Count)
			{
				indexAd = 0;
			}
			return gameAd;
		}
		
		void OnEnable() {
			if(SingletonGame<RoosterAdManager>.Instance.gameList == null ||  SingletonGame<RoosterAdManager>.Instance.gameList.Count <= 0)
			{
				return;
			}
			Init();
		}
		void Init()
		{
			// Stops any earlier Reload loop, so enabling the banner again does not run two timers
			// at once.
			StopAllCoroutines();
			indexAd = PlayerPrefs.GetInt("indexAd" + this.idAd);
			if(indexAd >= SingletonGame<RoosterAdManager>.Instance.gameList.Count)
			{
				indexAd = 0;
			}
			LoadAd();
			ReloadAd();
		}
		void OnClick(){

			if(gameAd != null)
			{
				SingletonGame<RoosterAdManager>.Instance.PutClickAd(gameAd._id);
				Application.OpenURL(gameAd.url);
			}
		}
		public void LoadAd()
		{
			gameAd = GetAdDisplay();
			if(gameAd == null)
			{
				return;
			}
			SingletonGame<RoosterAdManager>.Instance.PutViewAd(gameAd._id);
			SetTexture(gameAd);
		}
		public void ReloadAd()
		{
			StartCoroutine("Reload");
		}
		IEnumerator Reload()
		{
			while(true)
			{
				// The delay is read on every cycle, so a config that arrives later takes effect at
				// the next change.
				yield return new WaitForSeconds( (SingletonGame<RoosterAdManager>.Instance.adConfig == null) ? 12 : SingletonGame<RoosterAdManager>.Instance.adConfig.timeChange);
				LoadAd();
			}
		}

		public void SetTexture(GameAd gameAd )
		{
			if(texture == null)
			{
				texture = GetComponent<UITexture>();
			}
			// Small banners show the cached small texture when it exists. Otherwise they download
			// the small image to show, and the big one only to cache it.
			if(displayType == DisplayTypeAd.Small && gameAd.smallImageUrl != string.Empty && gameAd.smallImageUrl != null){
				if(gameAd.textureAdSmall != null)
				{
					Shader shader = Shader.Find ("Unlit/Transparent Colored");
						
					if (shader != null) {
						texture.mainTexture = gameAd.textureAdSmall;
					}	
				}
				else
				{
					StartCoroutine(GetTextureSmall2D(gameAd,true));
					if(gameAd.bigImageUrl != string.Empty && gameAd.bigImageUrl != null)
					{
						StartCoroutine(GetTextureFull2D(gameAd,false));
					}
				}
			} else if(displayType == DisplayTypeAd.Big && gameAd.bigImageUrl != string.Empty && gameAd.bigImageUrl != null){
				if(gameAd.textureAdFull != null)
				{
					Shader shader = Shader.Find ("Unlit/Transparent Colored");
					
					if (shader != null) {
						texture.mainTexture = gameAd.textureAdFull;
					}
					
				}
				else
				{
					if(gameAd.smallImageUrl != string.Empty && gameAd.smallImageUrl != null)
					{
						StartCoroutine(GetTextureSmall2D(gameAd,false));
					}
					StartCoroutine(GetTextureFull2D(gameAd,true));
				}
			}
			
		}
		IEnumerator GetTextureSmall2D(GameAd gameAd,bool IsShow) {
			WWW www = new WWW(gameAd.smallImageUrl);
			yield return www;
			Shader shader = Shader.Find ("Unlit/Transparent Colored");
			
			if (shader != null) {
				if(IsShow)
				{
					// After a download error the bundled new_game texture is shown and cached in
					// place of the image.
					if(www.error != null)
					{
						texture.mainTexture = Resources.Load ("new_game",typeof(Texture2D)) as Texture2D;
					}
					else
					{
						texture.mainTexture = www.texture;
					}
				}
				if(www.error != null)
				{
					gameAd.textureAdSmall = Resources.Load ("new_game",typeof(Texture2D)) as Texture2D;
				}
				else
				{
					gameAd.textureAdSmall = www.texture;
				}
			}
		}
		
		
		
		IEnumerator GetTextureFull2D(GameAd gameAd,bool IsShow) {
			WWW www = new WWW(gameAd.bigImageUrl);
			yield return www;
			Shader shader = Shader.Find ("Unlit/Transparent Colored");
			
			if (shader != null) {
				if(IsShow && www.error == null)
				{
					texture.mainTexture = www.texture;
				}
				gameAd.textureAdFull = www.texture;
			}
		}
	}
}
