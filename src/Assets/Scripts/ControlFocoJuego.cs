/*
 * Keeps a stack of open panel names and puts focus on the first usable option of whichever panel
 * is on top. Start pushes MenuPrincipal. NuevoPanelEntra takes focus from the current top,
 * activates the new panel and pushes it. PanelSale pops only when the given name is on top, then
 * reactivates the panel below. The Pause button clicks the pause button mapped to the top panel.
 * Panel names are matched as exact strings in three switches (Update, ActivarPanel,
 * DeseleccionarOpcionesPanel), so a new panel needs a case in each one plus its fields.
 */
using UnityEngine;
using UnityEngine.UI;

using Spine.Unity;
using Spine;

using SimpleJSON;
using UnityEngine.Events;

using ExitGames.Client.Photon;

using DG.Tweening;


public class ControlFocoJuego : MonoBehaviour {
	public 	Button				botonPauseEnMenuPrincipal;
	public 	ControlFocoBoton[]		opcionesMenuPrincipal;

	public 	Button				botonPauseEnPanelActo;
	public 	ControlFocoBoton[]		opcionesPanelActo;

	public 	Button				botonPauseEnPanelNombrePetardo;
	public 	ControlFocoBoton[]		opcionesPanelNombrePetardo;

	public 	Button				botonPauseEnPanelObtenerVidas;
	public 	ControlFocoBoton[]		opcionesPanelObtenerVidas;

	public 	Button				botonPauseEnPanelPregunta;
	public 	ControlFocoBoton[]		opcionesPanelPregunta;

	public 	Button				botonPauseEnPanelErrorObtenerVidas;
	public 	ControlFocoBoton[]		opcionesPanelErrorObtenerVidas;

	public 	Button				botonPauseEnPanelVidas;
	/// <summary>
	/// Private and always empty, so PanelVidas never gives focus to any option: PosicionarFocoPanel
	/// loops zero times.
	/// </summary>
	private	ControlFocoBoton[]		opcionesPanelVidas = new ControlFocoBoton[0];

	public 	Button				botonPauseEnPanelOpcionesConfiguracion;
	public 	ControlFocoBoton[]		opcionesPanelOpcionesConfiguracion;
	
	public 	Button				botonPauseEnPanelCompartirSparks;
	public 	ControlFocoBoton[]		opcionesPanelCompartirSparks;
	
	public 	Button				botonPauseEnPanelIdiomas;
	public 	ControlFocoBoton[]		opcionesPanelIdiomas;

	public 	Button				botonPauseEnPanelFinNivel;
	public 	ControlFocoBoton[]		opcionesPanelFinNivel;

	public 	Button				botonPauseEnPanelMenuPause;
	public 	ControlFocoBoton[]		opcionesPanelMenuPause;

	public Button			botonPauseEnPanelNuevoRetoDisponible;
	public ControlFocoBoton[]	opcionesPanelNuevoRetoDisponible;
	
	
	/// <summary>
	/// Stack storage. Index numPanelesAbiertos-1 is the top, and at most 10 panels can be open at
	/// once.
	/// </summary>
	private string[]			panelesAbiertos = new string[10];
	private int					numPanelesAbiertos;
	
	private ControlVerFocoOpcionSeleccionada controlVerFocoOpcionSeleccionada;
	
	
	/// <summary>
	/// True whenever anything is stacked over the first panel. For example, [MenuPrincipal,
	/// PanelPregunta] gives a count of 2, so the result is true.
	/// </summary>
	public bool EvitarInteraccionConElJuego(){
		bool evitarInteraccion = false;

		if (numPanelesAbiertos > 1){
			evitarInteraccion = true;
		}
		
		return evitarInteraccion;
	}
	
	void Start () {
		controlVerFocoOpcionSeleccionada = GameObject.Find("/GestorPartida").GetComponent<ControlVerFocoOpcionSeleccionada>();
		
		NuevoPanelEntra ("MenuPrincipal");
	}
	
	void Update () {
		// Acts only when a panel is open and ControlVerFocoOpcionSeleccionada allows Pause. It
		// invokes the mapped button's onClick, as if it had been clicked.
		if (Input.GetButtonDown("Pause") && numPanelesAbiertos > 0 && controlVerFocoOpcionSeleccionada.PermitirBotonPause()){
			Debug.Log ("Boton Pause en -> "+panelesAbiertos[numPanelesAbiertos-1]);
			
			Button auxButton;
			switch (panelesAbiertos[numPanelesAbiertos-1]){
			case "MenuPrincipal":					auxButton = botonPauseEnMenuPrincipal; break;
				
			case "PanelActo":						auxButton = botonPauseEnPanelActo; break;

			case "PanelNombrePetardo":				auxButton = botonPauseEnPanelNombrePetardo; break;
				
			case "PanelObtenerVidas":				auxButton = botonPauseEnPanelObtenerVidas; break;
				
			case "PanelPregunta":					auxButton = botonPauseEnPanelPregunta; break;
				
			case "PanelErrorObtenerVidas":			auxButton = botonPauseEnPanelErrorObtenerVidas; break;
				
			case "PanelVidas":						auxButton = botonPauseEnPanelVidas; break;
				
			case "PanelOpcionesConfiguracion":		auxButton = botonPauseEnPanelOpcionesConfiguracion; break;
				
			case "PanelCompartirSparks":			auxButton = botonPauseEnPanelCompartirSparks; break;
				
			case "PanelIdiomas":					auxButton = botonPauseEnPanelIdiomas; break;

			case "PanelFinNivel":					auxButton = botonPauseEnPanelFinNivel; break;

			case "PanelMenuPause":					auxButton = botonPauseEnPanelMenuPause; break;

			case "PanelNuevoRetoDisponible":		auxButton = botonPauseEnPanelNuevoRetoDisponible; break;
				
			default:								auxButton = null; break;
			}
			
			// A null mapping or an inactive button only logs a warning, and nothing else happens.
			if (auxButton != null){
				if (auxButton.gameObject.activeInHierarchy){
					auxButton.onClick.Invoke();
				}else{
					Debug.LogWarning ("El botonPause previsto para el panel '"+panelesAbiertos[numPanelesAbiertos-1]+"' no esta 'activeInHierarchy'");
				}
			}else{
				Debug.LogWarning ("No hay botonPause previsto para el panel '"+panelesAbiertos[numPanelesAbiertos-1]+"'");
			}
		}
	

	}
	
	public void NuevoPanelEntra(string nombrePanel){
		Debug.Log ("NuevoPanelEntra ("+nombrePanel+")");
		// The previous top loses focus but stays on the stack, so PanelSale can restore it later.
		if (numPanelesAbiertos > 0){
			DeseleccionarOpcionesPanel (panelesAbiertos[numPanelesAbiertos-1]);
		}
		
		// The panel is activated before it is pushed. Both use the count from before the push.
		ActivarPanel (nombrePanel);
		
		panelesAbiertos[numPanelesAbiertos] = nombrePanel;
		numPanelesAbiertos++;
	}
	/// <summary>
	/// Focus is removed from the named panel in every case, even when it is not on top. Example:
	/// [MenuPrincipal, PanelActo] with PanelSale("PanelActo") leaves [MenuPrincipal], which is
	/// reactivated. PanelSale("MenuPrincipal") on that same stack instead logs an error, strips
	/// MenuPrincipal's options, and leaves PanelActo on top with its focus.
	/// </summary>
	public void PanelSale(string nombrePanel){
		Debug.Log ("PanelSale ("+nombrePanel+")");
		DeseleccionarOpcionesPanel (nombrePanel);
		
		if (numPanelesAbiertos > 0){
			if (panelesAbiertos[numPanelesAbiertos-1] == nombrePanel){
				// Clears the popped slot so the array holds no stale name above the count.
				panelesAbiertos[numPanelesAbiertos-1] = string.Empty;
				numPanelesAbiertos--;
				if (numPanelesAbiertos > 0){
					ActivarPanel (panelesAbiertos[numPanelesAbiertos-1]);
				}else{
					// With the stack empty, Update no longer reacts to Pause.
					Debug.LogError ("*** ERROR **** No queda ningun foco activo");
				}
			}else{
				Debug.LogError ("*** ERROR **** PanelSale ("+nombrePanel+") no coincide con panelesAbiertos["+(numPanelesAbiertos-1)+"]="+panelesAbiertos[numPanelesAbiertos-1]);
			}
		}else{
			Debug.LogError ("*** ERROR **** No queda ningun panel abierto al intentar PanelSale ("+nombrePanel+")");
		}
	}
	
	/// <summary>
	/// Clears every option's focus before choosing one, so at most one option of the panel holds
	/// focus. A panel that returns to the top gets focus back on its first usable option, not on
	/// the one last focused.
	/// </summary>
	private void ActivarPanel(string nombrePanel){
		Debug.Log ("ActivarPanel ("+nombrePanel+")");
		switch (nombrePanel){
		case "MenuPrincipal":					DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesMenuPrincipal); break;
				
		case "PanelActo":						DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelActo); break;
			
		case "PanelNombrePetardo":				DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelNombrePetardo); break;
			
		case "PanelObtenerVidas":				DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelObtenerVidas); break;
			
		case "PanelPregunta":					DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelPregunta); break;
			
		case "PanelErrorObtenerVidas":			DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelErrorObtenerVidas); break;
			
		case "PanelVidas":						DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelVidas); break;
			
		case "PanelOpcionesConfiguracion":		DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelOpcionesConfiguracion); break;
			
		case "PanelCompartirSparks":			DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelCompartirSparks); break;
			
		case "PanelIdiomas":					DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelIdiomas); break;
			
		case "PanelFinNivel":					DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelFinNivel); break;
			
		case "PanelMenuPause":					DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelMenuPause); break;

		case "PanelNuevoRetoDisponible":		DeseleccionarOpcionesPanel(nombrePanel); PosicionarFocoPanel (opcionesPanelNuevoRetoDisponible); break;

		default:								Debug.LogError ("*** ERROR nombrePanel no contemplado ***   ActivarPanel("+nombrePanel+")"); break;
		}
	}
	/// <summary>
	/// Gives focus to the first option in array order that is activeSelf and has an enabled Button,
	/// and then stops. activeSelf ignores the parents' state. If no option qualifies, no option
	/// receives focus.
	/// </summary>
	private void PosicionarFocoPanel(ControlFocoBoton[] opciones){
		bool posicionarFoco = false;
		
		for (int i = 0; i < opciones.Length && !posicionarFoco; i++){
			if (opciones[i].gameObject.activeSelf){				
				Button auxButton = opciones[i].gameObject.GetComponent<Button>();
				
				if ((auxButton != null) && auxButton.enabled){
					opciones[i].DarElFoco();
					posicionarFoco = true;
				}
			}
		}
	}
	
	private void DeseleccionarOpcionesPanel(string nombrePanel){
		Debug.Log ("DeseleccionarOpcionesPanel ("+nombrePanel+")");
		switch (nombrePanel){
		case "MenuPrincipal":					QuitarFocoPanel (opcionesMenuPrincipal); break;
				
		case "PanelActo":						QuitarFocoPanel (opcionesPanelActo); break;
			
		case "PanelNombrePetardo":				QuitarFocoPanel (opcionesPanelNombrePetardo); break;
			
		case "PanelObtenerVidas":				QuitarFocoPanel (opcionesPanelObtenerVidas); break;
			
		case "PanelPregunta":					QuitarFocoPanel (opcionesPanelPregunta); break;
			
		case "PanelErrorObtenerVidas":			QuitarFocoPanel (opcionesPanelErrorObtenerVidas); break;
			
		case "PanelVidas":						QuitarFocoPanel (opcionesPanelVidas); break;
			
		case "PanelOpcionesConfiguracion":		QuitarFocoPanel (opcionesPanelOpcionesConfiguracion); break;
			
		case "PanelCompartirSparks":			QuitarFocoPanel (opcionesPanelCompartirSparks); break;
			
		case "PanelIdiomas":					QuitarFocoPanel (opcionesPanelIdiomas); break;
			
		case "PanelFinNivel":					QuitarFocoPanel (opcionesPanelFinNivel); break;
			
		case "PanelMenuPause":					QuitarFocoPanel (opcionesPanelMenuPause); break;

		case "PanelNuevoRetoDisponible":		QuitarFocoPanel (opcionesPanelNuevoRetoDisponible); break;
		
		default:								Debug.LogError ("*** ERROR nombrePanel no contemplado ***   DeseleccionarOpcionesPanel("+nombrePanel+")"); break;
		}
	}
	/// <summary>
	/// Only clears the flags. Each button removes its own pulse in its next Update.
	/// </summary>
	private void QuitarFocoPanel(ControlFocoBoton[] opciones){
		for (int i = 0; i < opciones.Length; i++){
			opciones[i].QuitarElFoco();
		}
	}
}
