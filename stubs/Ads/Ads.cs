// Stand-in for the advert service, not its code: no advert is fetched or shown. A banner refresh and
// the interstitial that Main.showAdvertNow asks for are only counted, and the request is cleared.
using UnityEngine;

public class DynamicAds : MonoBehaviour {
	public int refreshes;
	public int interstitials;

	public void refreshAdvert() {
		refreshes++;
	}

	void Update() {
		if(Main.instance.showAdvertNow) {
			Main.instance.showAdvertNow = false;
			interstitials++;
		}
	}
}

// The cross-promotion page.
public class MoreGamesPage : MonoBehaviour {
}
