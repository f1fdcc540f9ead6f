// Stand-in for the Google Mobile Ads plug-in's API: no ads are fetched; each shown, hidden or
// destroyed ad prints one line.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }

	/// A loaded banner is shown until hidden; calls on a destroyed one do nothing.
	public class BannerView {
		readonly AdPosition position;
		bool loaded, destroyed;
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }
		public void LoadAd (AdRequest request) {
			loaded = true;
			Show ();
		}
		public void Show () { Say ("shown"); }
		public void Hide () { Say ("hidden"); }
		public void Destroy () {
			Say ("destroyed");
			destroyed = true;
		}
		void Say (string what) {
			if (loaded && !destroyed) Console.WriteLine ("ads: banner " + position + " " + what);
		}
	}

	/// Loaded by LoadAd, used up by Show.
	public class InterstitialAd {
		bool loaded;
		public InterstitialAd (string adUnitId) { }
		public void LoadAd (AdRequest request) { loaded = true; }
		public bool IsLoaded () { return loaded; }
		public void Show () {
			if (!loaded) return;
			loaded = false;
			Console.WriteLine ("ads: interstitial shown");
		}
	}
}
