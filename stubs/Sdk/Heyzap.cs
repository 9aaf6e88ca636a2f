// Stand-in for the Heyzap ad SDK: it prints what it is asked. Fetch makes an ad available; Show of an
// available ad tells the listener "show", then for the rewarded ad "incentivized_result_complete",
// then "hide", and uses the ad up; Show with none tells it "failed".
using System;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options) { Console.WriteLine("Heyzap: start " + publisherId); }
	}

	class AdSlot
	{
		readonly string kind;
		bool available;
		public Action<string, string> listener = (state, tag) => { };
		public AdSlot(string kind) { this.kind = kind; }

		public void Fetch() { Console.WriteLine("Heyzap: fetch " + kind); available = true; }
		public bool IsAvailable() { return available; }
		public void Show(params string[] results)
		{
			Console.WriteLine("Heyzap: show " + kind + (available ? "" : " (none available)"));
			if (!available) {
				listener("failed", "default");
				return;
			}
			available = false;
			listener("show", "default");
			foreach (string state in results) listener(state, "default");
			listener("hide", "default");
		}
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		static readonly AdSlot slot = new AdSlot("interstitial");
		public static void SetDisplayListener(AdDisplayListener listener) { slot.listener = (s, t) => listener(s, t); }
		public static void Fetch() { slot.Fetch(); }
		public static bool IsAvailable() { return slot.IsAvailable(); }
		public static void Show() { slot.Show(); }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		static readonly AdSlot slot = new AdSlot("rewarded ad");
		public static void SetDisplayListener(AdDisplayListener listener) { slot.listener = (s, t) => listener(s, t); }
		public static void Fetch() { slot.Fetch(); }
		public static bool IsAvailable() { return slot.IsAvailable(); }
		public static void Show() { slot.Show("incentivized_result_complete"); }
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
