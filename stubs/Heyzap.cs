// Stand-in for the Heyzap ads SDK (HeyzapAds, HZIncentivizedAd, HZInterstitialAd). An ad service is
// not rebuilt and it answers unpaid: once an ad was fetched one is available, and a shown ad tells
// the display listener "show" on the next frame and "hide" on the one after. Written from the
// game's calls; not the SDK's code.
using UnityEngine;

namespace Heyzap {

	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherId, int options) { Debug.output("Ads: start"); }
	}

	public static class HZIncentivizedAd {
		public static void Fetch() {
			Debug.output("Ads: fetch rewarded ad");
			HZInterstitialAd.fetched = true;
		}
	}

	public static class HZInterstitialAd {
		public delegate void AdDisplayListener(string state, string tag);

		internal static bool fetched;
		static AdDisplayListener listener;

		static HZInterstitialAd() { Engine.resetHooks += () => { fetched = false; listener = null; }; }

		public static bool isAvailable() { return fetched; }

		/// <summary>The listener set when each state comes hears it.</summary>
		public static void Show() {
			Debug.output("Ads: show interstitial");
			Engine.Later(1, () => Tell("show"));
			Engine.Later(2, () => Tell("hide"));
		}

		static void Tell(string state) { if (listener != null) listener(state, "default"); }

		public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
	}
}
