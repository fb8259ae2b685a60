/*
 * Starts the Heyzap SDK with the no-options flag and prefetches an incentivized ad.
 */
using UnityEngine;

public class iniciaAds : MonoBehaviour {



    void Start()
    {
        Heyzap.HeyzapAds.Start("HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

        Heyzap.HZIncentivizedAd.Fetch();
       
    }
}
