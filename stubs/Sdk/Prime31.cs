// Stand-in for the Prime31 plugins: Flurry analytics, Play Games sign-in and leaderboards, and Google
// billing. Each prints what it is asked. A sign-in completes at the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void setContinueSessionMillis(long milliseconds) { Console.WriteLine("Flurry: continue session " + milliseconds + " ms"); }
		public static void startSession(string apiKey, bool enableCrashReporting) { Console.WriteLine("Flurry: session " + apiKey); }
		/// <summary>
		/// This only prints the event and its parameters. Flurry's logEvent sends the event to
		/// Flurry's analytics service.
		/// </summary>
		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed = false)
		{
			Console.WriteLine("Flurry: " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
		}
	}

	public static class PlayGameServices
	{
		static bool signedIn;
		/// <summary>
		/// Sign-in here never asks the user and always succeeds at the next main-thread run. A Play
		/// Games sign-in can be refused or fail, leaving isSignedIn false.
		/// </summary>
		public static void authenticate()
		{
			Console.WriteLine("Play Games: sign-in asked");
			Host.RunOnMainThread(() => { signedIn = true; Console.WriteLine("Play Games: signed in"); });
		}
		public static bool isSignedIn() { return signedIn; }
		public static void showLeaderboards() { Console.WriteLine("Play Games: leaderboards shown"); }
		/// <summary>
		/// The score is only printed. Play Games would post it to that leaderboard.
		/// </summary>
		public static void submitScore(string leaderboardId, long score, string scoreTag) { Console.WriteLine("Play Games: score " + score + " to " + leaderboardId); }
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey) { Console.WriteLine("Google billing: init"); }
	}

	public class GoogleSkuInfo { }
}
