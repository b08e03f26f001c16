/*
 * Picks one of four textures for this object's RawImage from two inputs: the AplicarAspectoMFi()
 * flag and the mostrarModoDaltonico preference, which reads as 0 when unset. Start applies it
 * once; the method is public so the texture can be applied again later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlAspectoMFi_RawImageTextureCB : MonoBehaviour {

	public Texture textureNormal;
	public Texture textureCB;

	public Texture textureNormal_MFi;
	public Texture textureCB_MFi;

	private ControlVerFocoOpcionSeleccionada controlVerFocoOpcionSeleccionada;

	void Start () {
		controlVerFocoOpcionSeleccionada = GameObject.Find("/GestorPartida").GetComponent<ControlVerFocoOpcionSeleccionada>();
		AplicarRawImageTexture ();
	}

	/// <summary>
	/// Needs a RawImage on the same object, and needs Start to have run, because only Start sets
	/// the component reference.
	/// </summary>
	public void AplicarRawImageTexture () {
		if (controlVerFocoOpcionSeleccionada.AplicarAspectoMFi()) {
	        if (PlayerPrefs.GetInt("mostrarModoDaltonico", 0) == 1) {
	            GetComponent<RawImage>().texture = textureCB_MFi;
	        } else {
	            GetComponent<RawImage>().texture = textureNormal_MFi;
	        }
		} else {
	        if (PlayerPrefs.GetInt("mostrarModoDaltonico", 0) == 1) {
	            GetComponent<RawImage>().texture = textureCB;
	        } else {
	            GetComponent<RawImage>().texture = textureNormal;
	        }			
		}
	}
}
