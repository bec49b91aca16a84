// A plain stand-in for the ad service: it fetches and shows nothing, and keeps what it was asked
// for the host to show.
public class Ads {

	public static Ads instance = new Ads();
	public bool bannerUp, interstitialLoaded;
	public int interstitialsShown;

	public void RequestBanner() {
		bannerUp = true;
	}

	public void DestroyBanner() {
		bannerUp = false;
	}

	public void RequestInterstitial() {
		interstitialLoaded = true;
	}

	public void ShowInterstitial() {
		if(interstitialLoaded) {
			interstitialsShown++;
			interstitialLoaded = false;
		}
	}
}
