// Stand-in for the ad network's manager: it records and prints each interstitial request and shows no ad.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public int interstitialRequests;

    void ShowInterstitial()
    {
        interstitialRequests++;
        System.Console.WriteLine("ad: interstitial requested (no ad shown)");
    }
}
