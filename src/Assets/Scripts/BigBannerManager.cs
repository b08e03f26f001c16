/*
 * Swaps the bottom banner for a large native ad while this object is active. A timer counted in
 * Update blocks Close for the first second after enabling. Closing restores the banner, requests
 * the next large ad and deactivates the object. Every disable also requests a new large ad.
 */
using UnityEngine;
using UnityEngine.UI;
using Dg.DeviceDetect;

public class BigBannerManager : MonoBehaviour
{

    float timer;

    private void OnEnable()
    {
        CytarenSdk.Instance.CloseBanner();
        CytarenSdk.Instance.ShowBigNativeBottom();
        timer = 0;
    }

    public void Close()
    {
        // Close calls within about one second of OnEnable are ignored, because the timer restarts
        // there.
        if (timer > 1)
        {
            timer = 0;
            CytarenSdk.Instance.CloseBigNative();
            CytarenSdk.Instance.ShowBannerBottom();
            CytarenSdk.Instance.LoadBigNativeNormal();
            // Deactivation runs OnDisable, so LoadBigNativeNormal is called again right after the
            // call above.
            gameObject.SetActive(false);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
    }

    private void OnDisable()
    {
        CytarenSdk.Instance.LoadBigNativeNormal();
    }
}
