/*
 * Tints a scenario's map label with the pulsing colour of a focus button's image. This happens
 * only when this scenario is GestorPartida.escenarioSel, that button has focus, and VerFoco is
 * true; otherwise the label goes back to its colour read at Awake.
 */
using UnityEngine;

public class ControlFocoEscenarioEnMapaSeleccionEscenario : MonoBehaviour {
	public int numEscenario;
	public TextMesh texto;
	public ControlFocoBoton botonAuxFocoMapa;
	public bool estaMarcandoElFoco;

	private Color colorInicialTexto;
	private ControlVerFocoOpcionSeleccionada controlVerFocoOpcionSeleccionada;

	void Awake () {
		controlVerFocoOpcionSeleccionada = GameObject.Find("/GestorPartida").GetComponent<ControlVerFocoOpcionSeleccionada>();
		colorInicialTexto = texto.color;
	}

	void Update(){
		if (numEscenario == GestorPartida.escenarioSel && botonAuxFocoMapa.TieneElFoco() && controlVerFocoOpcionSeleccionada.VerFoco()){
			texto.color = botonAuxFocoMapa.image.color;
		}else{
			texto.color = colorInicialTexto;
		}
	}
}
