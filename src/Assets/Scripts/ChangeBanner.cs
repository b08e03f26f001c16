/*
 * Shows the bottom banner through the SDK singleton when this object starts.
 */
using Dg.DeviceDetect;
using UnityEngine;
using UnityEngine.UI;

public class ChangeBanner : MonoBehaviour
{

    void Start () {
        CytarenSdk.Instance.ShowBannerBottom();

    }

    void Update () {
    }
}
