/*
 * Receives the Android impression callback for a bridged native ad and forwards it to
 * NativeAdWillLogImpression on Unity's main thread.
 */
using UnityEngine;

namespace AudienceNetwork
{
    // An implementation of ImpressionListener that delegates callback onLoggingImpression
    // in the UI thread.
    class NativeAdBridgeImpressionListenerProxy : AndroidJavaProxy
    {
        private NativeAd nativeAd;
        private AndroidJavaObject bridgedNativeAd;

        public NativeAdBridgeImpressionListenerProxy(NativeAd nativeAd, AndroidJavaObject bridgedNativeAd) : base("com.facebook.ads.ImpressionListener")
        {
            this.nativeAd = nativeAd;
            this.bridgedNativeAd = bridgedNativeAd;
        }

        /// <summary>
        /// Java calls this by name; the null check runs inside the queued action, so the handler is
        /// read when the action runs on the main thread.
        /// </summary>
        void onLoggingImpression(AndroidJavaObject ad)
        {
            nativeAd.executeOnMainThread(() =>
            {
                if (nativeAd.NativeAdWillLogImpression != null)
                {
                    nativeAd.NativeAdWillLogImpression();
                }
            });
        }
    }
}
