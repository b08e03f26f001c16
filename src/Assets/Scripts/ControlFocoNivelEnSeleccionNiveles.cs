/*
 * Each frame, colours this level button's label with the focus helper button's image colour while
 * its level is the selected one, the helper has focus and focus display is on; otherwise the
 * label's original colour is restored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlFocoNivelEnSeleccionNiveles : MonoBehaviour {

	[HideInInspector]
	public int numNivel;
	public Text texto;

	public ControlFocoBoton botonAuxFocoPanelNiveles;
	public bool estaMarcandoElFoco; //NO SE USA

	Color colorInicialTexto;
	ControlVerFocoOpcionSeleccionada controlVerFocoOpcionSeleccionada;

	void Awake(){
		controlVerFocoOpcionSeleccionada = GameObject.Find ("/GestorPartida").GetComponent<ControlVerFocoOpcionSeleccionada> ();

		// Captured in Awake, before any Update recolours the label, so it keeps the colour set in
		// the scene.
		colorInicialTexto = texto.color;
	}

	void Start(){
		numNivel = gameObject.GetComponent<InfoBotonNivel> ().numNivelSelBoton;
		botonAuxFocoPanelNiveles = GameObject.Find ("/Canvas/MargenesSeguridad/BotonAuxFocoNiveles").GetComponent<ControlFocoBoton> ();
	}

	//ponemos el color en el texto
	void Update(){
		if (numNivel == GestorPartida.nivelSel && botonAuxFocoPanelNiveles.TieneElFoco () && controlVerFocoOpcionSeleccionada.VerFoco()) {
			texto.color = botonAuxFocoPanelNiveles.image.color;
		} else {
			texto.color = colorInicialTexto;
		}
	}
}
