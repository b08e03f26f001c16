/*
 * Closes the banner through the SDK singleton when this object starts.
 */
using Dg.DeviceDetect;
using UnityEngine;
using UnityEngine.UI;

public class CloseBanner : MonoBehaviour {

    void Start() {
        CytarenSdk.Instance.CloseBanner();

    }

    void Update() {
    }
}
