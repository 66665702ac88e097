/*
 * Shows ads through the most recently constructed instance: a top banner created on first request
 * and reloaded and shown on each later one, plus an interstitial on some game overs.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class Ad : MonoBehaviour {
	private static Ad instance;
    private BannerView bannerView;
    private AdRequest request;
	private int count;
	
	public Ad() {
		instance = this;
	}

	public static Ad Instance {
		get {
			return instance;
		}
	}

    public void RequestBanner() {
		string app_id;
		if (bannerView == null) {
			app_id = "ca-app-pub-0000000000000000/0000000000";
			bannerView = new BannerView(app_id, AdSize.Banner, AdPosition.Top);
			request = new AdRequest.Builder().Build();
		}
		bannerView.LoadAd(request);
		bannerView.Show();
    }

	public void hideAd() {
		if (bannerView != null) {
			bannerView.Hide();
		}
	}

	public void eventGameOver() {
		// count starts at 0, so the first call shows the interstitial, the next two reload the
		// banner, and the fourth shows the interstitial again.
		if (count % 3 == 0) {
			ChartboostMoonLight.Instance.showInterstitial();
			count = 0;
		} else {
			RequestBanner();
		}
		count++;
	}
}
