using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;


public class AdControl : MonoBehaviour {
    private InterstitialAd interstitial;
    private InterstitialAd interstitial_15;
    private InterstitialAd interstitial_1;

    private RewardBasedVideoAd rew;


    // Use this for initialization
    void Start () {
        StartCoroutine("adsTimer");

        rew = RewardBasedVideoAd.Instance;
        rew.OnAdFailedToLoad += Rew_OnAdFailedToLoad;
        rew.OnAdClosed += Rew_OnAdClosed;
        rew.OnAdRewarded += Rew_OnAdRewarded;

        RequestRewarded();

    }

    private void Rew_OnAdRewarded(object sender, Reward e)
    {
        FindObjectOfType<GameOverCanvas>().DoRevive();
    }

    private void Rew_OnAdClosed(object sender, System.EventArgs e)
    {
        RequestRewarded();
    }

    private void Rew_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        RequestRewarded();
    }

    public bool isRewardedLoaded() {
        return rew.IsLoaded();
        
    }
    
    
    private void RequestInterstitial()
    {
        #if UNITY_ANDROID
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        #else
                string adUnitId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
        #endif
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);

    }






    private void RequestRewarded() {
                string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
        
        AdRequest request = new AdRequest.Builder().Build();
        rew.LoadAd(request, adUnitId);
        
    }

    private void RequestInterstitial15() {
        #if UNITY_ANDROID
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        #else
                string adUnitId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
        #endif
        interstitial_15 = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial_15.LoadAd(request);
    }

    private void RequestInterstitial1()
    {
        #if UNITY_ANDROID
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        #else
                string adUnitId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
        #endif
        interstitial_1 = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial_1.LoadAd(request);
    }

    public void TryShowAd()
    {
        if (GameController.instance.paid)
        {
            return;
        }
        
        if (interstitial_15 != null && interstitial_15.IsLoaded())
        {
            interstitial_15.Show();
            return;
        }

        if (interstitial_1 != null && interstitial_1.IsLoaded())
        {
            interstitial_1.Show();
            return;
        }

        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
            return;
        }

    }

    public void ShowRewarded()
    {
        if (rew.IsLoaded())
        {
            rew.Show();
        }
    }



    IEnumerator adsTimer() {
        yield return new WaitForSecondsRealtime(2f);

        if (GameController.instance.paid) {
            yield break;
        }

        RequestInterstitial();
        yield return new WaitForSeconds(10f);

        RequestInterstitial1();
        yield return new WaitForSeconds(10f);

        RequestInterstitial15();
        yield return new WaitForSeconds(10f);

        while (true) {
            yield return new WaitForSeconds(5f);

            if (!interstitial_15.IsLoaded()) {
                RequestInterstitial15();
                yield return new WaitForSeconds(8f);
            }

            // A failed load is requested again on the next pass.
            if (!interstitial_15.IsLoaded()) {
                yield return new WaitForSeconds(1f);
            }


            if (!interstitial_1.IsLoaded()) {
                RequestInterstitial1();
                yield return new WaitForSeconds(8f);
            }

            if (!interstitial_1.IsLoaded()) {
                yield return new WaitForSeconds(1f);
            }

            if (!interstitial.IsLoaded()) {
                RequestInterstitial();
                yield return new WaitForSeconds(8f);
            }

            if (!interstitial.IsLoaded()) {
                yield return new WaitForSeconds(1f);
            }

            yield return new WaitForSeconds(5);
        }
    }

}
