// Stand-in for the ad network's SDK, not the game's code: it decides nothing. A cross-promotion
// is ready unless the host says otherwise; showing an ad prints a line saying so and records it.
using System;
using System.Collections.Generic;

namespace AdNetwork {

	public static class Ads {
		public static bool crossPromotionReady = true;
		public static readonly List<string> shown = new List<string>();

		public static void ShowCrossPromotion(){
			Show("cross-promotion");
		}

		public static void ShowInterstitial(){
			Show("interstitial");
		}

		static void Show(string ad){
			shown.Add(ad);
			Console.WriteLine("ad network: showing the " + ad + " ad");
		}
	}
}
