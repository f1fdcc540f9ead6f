// Stand-in for the AdMob plug-in's static interstitial calls: no ads are fetched.
using System;

public static class AdmobPlugin {
	internal static bool loaded;
	public static void CreateInterstitial (string adUnitId, bool isTesting) { loaded = true; }
	public static void ShowInterstitial () {
		if (!loaded) return;
		loaded = false;
		Console.WriteLine ("ads: interstitial shown");
	}
}
