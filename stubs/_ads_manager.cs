// Stand-in for the game's ad manager, an ad service: no ad network is reached and no reward is paid;
// each call prints one line naming the ad it stands for.
using System;
using UnityEngine.Advertisements;

public class _ads_manager
{
    public static readonly _ads_manager Instance = new _ads_manager();

    public void bannerTestShowTopRight()
    {
        Console.WriteLine("Ad: AdMob banner at the top right");
    }

    public void hideBanner()
    {
        Console.WriteLine("Ad: AdMob banner hidden");
    }

    public void _show_admob_interstitial_Ad()
    {
        Console.WriteLine("Ad: AdMob interstitial");
    }

    public void _show_unity_Ad()
    {
        Advertisement.Show("video");
    }

    public void _Show_unity_rewarded_Ad()
    {
        Advertisement.Show("rewardedVideo");
    }
}
