// Stand-in for the Heyzap ads SDK (an ad service, not rebuilt): no network and no ads are shown.
// Fetch makes one ad available; Show plays it at once (the listener hears "show", a completed view, then "hide") and uses it up.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_DISABLE_AUTOMATIC_FETCHING = 1;

        /// <summary>
        /// Flags are ignored here; the real SDK honours them, so automatic fetching would be
        /// disabled.
        /// </summary>
        public static void start(string publisherId, int flags) { Debug.Log("Heyzap: started for " + publisherId); }
    }

    public static class HZInterstitialAd
    {
        static bool available;

        public static void Fetch() { available = true; }

        public static bool IsAvailable() { return available; }

        public static void Show()
        {
            if (!available) return;
            available = false;
            Debug.Log("Heyzap: interstitial shown");
        }

        internal static void Reset() { available = false; }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static bool available;
        static AdDisplayListener listener;

        public static void Fetch() { available = true; }

        public static bool IsAvailable() { return available; }

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static void Show()
        {
            if (!available) return;
            available = false;
            Debug.Log("Heyzap: rewarded video shown");
            if (listener != null)
            {
                listener("show", "default");
                listener("incentivized_result_complete", "default");
                listener("hide", "default");
            }
        }

        internal static void Reset()
        {
            available = false;
            listener = null;
        }
    }
}
