// Stand-in for the Heyzap ad SDK: it prints what it is asked. Fetch makes an ad available, unless the
// environment variable HEYZAP_NO_FILL is set: then, as a real network's may, it finds none. Show of an
// available ad tells the listener "show", then for the rewarded ad "incentivized_result_complete",
// then "hide", and uses the ad up; Show with none tells it "failed".
using System;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options) { Console.WriteLine("Heyzap: start " + publisherId); }
	}

	static class AdSlot
	{
		public static bool Fetch(string kind)
		{
			bool fill = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HEYZAP_NO_FILL"));
			Console.WriteLine("Heyzap: fetch " + kind + (fill ? "" : " (no fill)"));
			return fill;
		}

		// Uses the ad up before the listener hears of it, so that the listener may fetch the next.
		public static void Show(string kind, ref bool available, Action<string, string> listener, params string[] results)
		{
			bool had = available;
			available = false;
			Console.WriteLine("Heyzap: show " + kind + (had ? "" : " (none available)"));
			if (!had) {
				listener("failed", "default");
				return;
			}
			listener("show", "default");
			foreach (string state in results) listener(state, "default");
			listener("hide", "default");
		}
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		static AdDisplayListener listener = (state, tag) => { };
		static bool available;
		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		public static void Fetch() { available = AdSlot.Fetch("interstitial"); }
		public static bool IsAvailable() { return available; }
		public static void Show() { AdSlot.Show("interstitial", ref available, (s, t) => listener(s, t)); }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		static AdDisplayListener listener = (state, tag) => { };
		static bool available;
		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		public static void Fetch() { available = AdSlot.Fetch("rewarded ad"); }
		public static bool IsAvailable() { return available; }
		public static void Show() { AdSlot.Show("rewarded ad", ref available, (s, t) => listener(s, t), "incentivized_result_complete"); }
	}

	public class HZBannerShowOptions
	{
		public string Position;
	}

	public static class HZBannerAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		static AdDisplayListener listener = (state, tag) => { };
		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		public static void ShowWithOptions(HZBannerShowOptions options)
		{
			Console.WriteLine("Heyzap: banner at the " + options.Position);
			listener("loaded", "default");
		}
	}
}
