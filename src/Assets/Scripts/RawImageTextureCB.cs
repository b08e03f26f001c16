/*
 * Sets the RawImage texture from the mostrarModoDaltonico preference. The method is public, so it
 * can be called again after the setting changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RawImageTextureCB : MonoBehaviour {
    public Texture textureNormal;
    public Texture textureCB;

    void Start () {
        AplicarRawImageTexture();
    }

    public void AplicarRawImageTexture () {
	// Only the value 1 selects textureCB; a missing key reads as 0 and selects the normal texture.
	if(PlayerPrefs.GetInt("mostrarModoDaltonico",0)==1){
        	GetComponent<RawImage>().texture=textureCB;
	} else {
        	GetComponent<RawImage>().texture=textureNormal;
	}
	}
}
