/*
 * Shows an interstitial ad when one is available, then always fetches another.
 */
using UnityEngine;

public class GBNHZshow : MonoBehaviour
{
    public void Show()
    {
        if (Heyzap.HZInterstitialAd.IsAvailable())
        {
            Heyzap.HZInterstitialAd.Show();
        }
        Heyzap.HZInterstitialAd.Fetch();
    }
}
