// Stand-in for the CytarenSdk ad plug-in: banners and interstitials are logged; a rewarded video
// reports itself watched, so the game's reward path runs.
using System;
using UnityEngine;

public class CytarenSdk
{
    public static CytarenSdk Instance { get; } = new CytarenSdk();

    public static void PlayVideo(Action onRewarded)
    {
        Debug.Log("[CytarenSdk] rewarded video watched");
        onRewarded();
    }

    public void ShowInterstitial() { Debug.Log("[CytarenSdk] interstitial shown"); }

    public void ShowBannerBottom() { Debug.Log("[CytarenSdk] banner shown"); }

    public void CloseBanner() { Debug.Log("[CytarenSdk] banner closed"); }

    public void LoadBigNativeNormal() { Debug.Log("[CytarenSdk] big native ad loaded"); }

    public void ShowBigNativeBottom() { Debug.Log("[CytarenSdk] big native ad shown"); }

    public void CloseBigNative() { Debug.Log("[CytarenSdk] big native ad closed"); }
}
