/*
 * Runs an endless coroutine that, on each pass, reads
 * ControlVerFocoOpcionSeleccionada.AplicarAspectoMFi() and two PlayerPrefs values. From these it
 * sets three pieces of UI: the pause button's opacity, the shader and properties of every filter
 * material, and which of two direction-control objects is active. Each piece stores a string tag
 * for the last state applied, so a piece changes only when its combination of flag and preference
 * differs from the previous pass. Start must find the "/GestorPartida" object before the loop
 * begins, because every pass reads from its component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ControlAspectoMFi : MonoBehaviour {

    [System.Serializable]
    public struct MaterialFiltrosConBotones {
        public Material material;
        public Material materialNormal;
        public Material materialCB;
        public Material materialNormal_MFi;
        public Material materialCB_MFi;
    }
    public MaterialFiltrosConBotones[] materialesFiltrosConBotones;

    public Image imagenBotonPause;

    public GameObject direccionConBotones;
    public GameObject direccionConGestos;



    private ControlVerFocoOpcionSeleccionada controlVerFocoOpcionSeleccionada;
    /// <summary>
    /// The tags start empty, so the first pass can match none of them and applies all three pieces.
    /// </summary>
    private string ultimoAspectoMaterialFiltrosConBotones = string.Empty;
    private string ultimoAspectoBotonPause = string.Empty;
    private string ultimoAspectoControlDireccion = string.Empty;

	void Start () {
        controlVerFocoOpcionSeleccionada = GameObject.Find("/GestorPartida").GetComponent<ControlVerFocoOpcionSeleccionada>();
        StartCoroutine (CheckAspectoMFi ());
	}

    IEnumerator CheckAspectoMFi () {

        while (true) {

            if (controlVerFocoOpcionSeleccionada.AplicarAspectoMFi()) {

                //BotonPause
                if (ultimoAspectoBotonPause != "MFi") {
                    if (imagenBotonPause != null) {
                        // Killing any running tween first stops a fade still in progress from the
                        // other state from competing with this one, which fades the button to
                        // fully transparent over 0.3 s.
                        imagenBotonPause.DOKill();
                        imagenBotonPause.DOFade(0f, 0.3f);
                    }
                    ultimoAspectoBotonPause = "MFi";
                }


                //Filtro
                if (PlayerPrefs.GetInt("mostrarModoDaltonico", 0) == 1) {
                    if (ultimoAspectoMaterialFiltrosConBotones != "MFi-ModoDaltonico") {
                        AplicarMaterialCB_MFiEnMaterialesFiltrosConBotones();
                        ultimoAspectoMaterialFiltrosConBotones = "MFi-ModoDaltonico";
                    }
                } else {
                    if (ultimoAspectoMaterialFiltrosConBotones != "MFi-Normal") {
                        AplicarMaterialNormal_MFiEnMaterialesFiltrosConBotones();
                        ultimoAspectoMaterialFiltrosConBotones = "MFi-Normal";
                    }
                }

                //Dirección
                if (PlayerPrefs.GetInt("controlDireccionConBotones", 1) == 1) {
                    if (ultimoAspectoControlDireccion != "MFi-ConBotones") {
                        direccionConBotones.SetActive(false);
                        direccionConGestos.SetActive(true);
                        ultimoAspectoControlDireccion = "MFi-ConBotones";
                    }
                } else {
                    if (ultimoAspectoControlDireccion != "MFi-ConGestos") {
                        direccionConBotones.SetActive(false);
                        direccionConGestos.SetActive(true);
                        ultimoAspectoControlDireccion = "MFi-ConGestos";
                    }
                }

            } else {

                //BotonPause
                if (ultimoAspectoBotonPause != "SinMFi") {
                    if (imagenBotonPause != null) {
                        imagenBotonPause.DOKill();
                        // Fades the button back to fully opaque over 0.3 s, again after stopping
                        // any running tween.
                        imagenBotonPause.DOFade(1f, 0.3f);
                    }
                    ultimoAspectoBotonPause = "SinMFi";
                }


                //Filtro
                if (PlayerPrefs.GetInt("mostrarModoDaltonico", 0) == 1) {
                    if (ultimoAspectoMaterialFiltrosConBotones != "SinMFi-ModoDaltonico") {
                        AplicarMaterialCBEnMaterialesFiltrosConBotones();
                        ultimoAspectoMaterialFiltrosConBotones = "SinMFi-ModoDaltonico";
                    }
                } else {
                    if (ultimoAspectoMaterialFiltrosConBotones != "SinMFi-Normal") {
                        AplicarMaterialNormalEnMaterialesFiltrosConBotones();
                        ultimoAspectoMaterialFiltrosConBotones = "SinMFi-Normal";
                    }
                }

                //Dirección
                if (PlayerPrefs.GetInt("controlDireccionConBotones", 1) == 1) {
                    if (ultimoAspectoControlDireccion != "SinMFi-ConBotones") {
                        direccionConBotones.SetActive(true);
                        direccionConGestos.SetActive(false);
                        ultimoAspectoControlDireccion = "SinMFi-ConBotones";
                    }
                } else {
                    if (ultimoAspectoControlDireccion != "SinMFi-ConGestos") {
                        direccionConBotones.SetActive(false);
                        direccionConGestos.SetActive(true);
                        ultimoAspectoControlDireccion = "SinMFi-ConGestos";
                    }
                }
            }

            // Yielding the nested coroutine makes the loop resume only after
            // CoroutineUtilities.WaitForRealTime(1f) finishes, so a change in the flag or a
            // preference appears at the next pass, not at once.
            yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (1f));
        }
    }

    /// <summary>
    /// Sets each target material's shader before copying, so the copied property values apply to
    /// the source's shader. The targets are edited in place, so every renderer sharing one of them
    /// changes together; an empty array changes nothing.
    /// </summary>
    private void AplicarMaterialNormalEnMaterialesFiltrosConBotones () {
        Debug.Log("AplicarMaterialNormalEnMaterialesFiltrosConBotones ()");
        for (int i = 0; i < materialesFiltrosConBotones.Length; i++) {
            materialesFiltrosConBotones[i].material.shader = materialesFiltrosConBotones[i].materialNormal.shader;
            materialesFiltrosConBotones[i].material.CopyPropertiesFromMaterial(materialesFiltrosConBotones[i].materialNormal);
        }
    }

    /// <summary>
    /// Same procedure as the normal variant, with materialCB as the source.
    /// </summary>
    private void AplicarMaterialCBEnMaterialesFiltrosConBotones () {
        Debug.Log("AplicarMaterialCBEnMaterialesFiltrosConBotones ()");
        for (int i = 0; i < materialesFiltrosConBotones.Length; i++) {
            materialesFiltrosConBotones[i].material.shader = materialesFiltrosConBotones[i].materialCB.shader;
            materialesFiltrosConBotones[i].material.CopyPropertiesFromMaterial(materialesFiltrosConBotones[i].materialCB);
        }
    }

    /// <summary>
    /// Same procedure, with materialNormal_MFi as the source.
    /// </summary>
    private void AplicarMaterialNormal_MFiEnMaterialesFiltrosConBotones () {
        Debug.Log("AplicarMaterialNormal_MFiEnMaterialesFiltrosConBotones ()");
        for (int i = 0; i < materialesFiltrosConBotones.Length; i++) {
            materialesFiltrosConBotones[i].material.shader = materialesFiltrosConBotones[i].materialNormal_MFi.shader;
            materialesFiltrosConBotones[i].material.CopyPropertiesFromMaterial(materialesFiltrosConBotones[i].materialNormal_MFi);
        }
    }

    /// <summary>
    /// Same procedure, with materialCB_MFi as the source.
    /// </summary>
    private void AplicarMaterialCB_MFiEnMaterialesFiltrosConBotones () {
        Debug.Log("AplicarMaterialCB_MFiEnMaterialesFiltrosConBotones ()");
        for (int i = 0; i < materialesFiltrosConBotones.Length; i++) {
            materialesFiltrosConBotones[i].material.shader = materialesFiltrosConBotones[i].materialCB_MFi.shader;
            materialesFiltrosConBotones[i].material.CopyPropertiesFromMaterial(materialesFiltrosConBotones[i].materialCB_MFi);
        }
    }
}
