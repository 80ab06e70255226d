/*
 * Each call shows the interstitial loaded by the previous call, if it is ready, then starts
 * loading a new one, so the first call shows nothing.
 */
using GoogleMobileAds.Api;

namespace AdmobAds {
	public static class C_StartGoogle {
		// Google's sample interstitial unit
		const string m_AdUnitId = "ca-app-pub-3940256099942544/1033173712";
		static InterstitialAd m_Interstitial;

		public static void f_InterStart () {
			if (m_Interstitial != null && m_Interstitial.IsLoaded()) {
				m_Interstitial.Show();
			}
			m_Interstitial = new InterstitialAd(m_AdUnitId);
			m_Interstitial.LoadAd(new AdRequest.Builder().Build());
		}
	}
}
