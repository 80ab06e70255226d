// Stand-in for the Google Mobile Ads plug-in: no network, a request loads at once and showing the ad writes one line.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd {
		bool m_Loaded;

		/// <summary>
		/// The unit id is ignored here, while the plug-in requests ads for it.
		/// </summary>
		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
			m_Loaded = true;
		}

		public bool IsLoaded() {
			return m_Loaded;
		}

		public void Show() {
			Console.WriteLine("interstitial ad shown");
		}
	}
}
