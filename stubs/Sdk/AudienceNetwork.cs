// Stand-in for the Audience Network SDK's native ad: it runs queued actions on Unity's main thread at
// the next frame.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public class NativeAd
	{
		public Action NativeAdWillLogImpression;
		public void executeOnMainThread(Action action) { Host.RunOnMainThread(action); }
	}
}
