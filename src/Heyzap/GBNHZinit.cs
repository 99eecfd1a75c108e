/*
 * On start, initialises the Heyzap SDK with automatic fetching off, then fetches an interstitial
 * ad by hand.
 */
using UnityEngine;

public class GBNHZinit : MonoBehaviour
{
    void Start()
    {
        Heyzap.HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_DISABLE_AUTOMATIC_FETCHING);
        Heyzap.HZInterstitialAd.Fetch();
    }
}
