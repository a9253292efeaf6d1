// Stand-in for the Rooster kit's AdMob plug-in (Google Mobile Ads), which cannot be had here:
// it shows no ad and keeps the state that the calls set.
namespace Rooster {
	public class AdmobManager : Singleton<AdmobManager> {
		public bool bannerHidden, interstitialRequested, interstitialShown;

		public void HideBanner() { bannerHidden = true; }
		public void RequestInterstitial() { interstitialRequested = true; }
		public void ShowInterstitialDirect() { interstitialShown = true; }
	}
}
