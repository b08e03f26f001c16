using Dg.DeviceDetect;
using UnityEngine;
using UnityEngine.UI;

public class LoadBigBanner : MonoBehaviour {
    void Awake()
    {
        // Runs in Awake, before any Start in the same scene load.
        CytarenSdk.Instance.LoadBigNativeNormal();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
