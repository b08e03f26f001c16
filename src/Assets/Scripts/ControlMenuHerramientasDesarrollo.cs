using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using TouchScript.Gestures;

/// <summary>
/// Developer tools panel. While the panel is open it pauses the game through Time.timeScale, and it
/// stores each setting in PlayerPrefs so the next session starts with the same values.
/// </summary>
public class ControlMenuHerramientasDesarrollo : MonoBehaviour {

    public GameObject botonVerHerramientasDesarrollo;
	public GameObject canvasPanelHerramientasDesarrollo;
	public GameObject canvasModificarTimeScale;
	public GameObject canvasModificarDuracionFiltroIn;
	public ControlCargaNiveles controlCargaNiveles;
	public InputField numNivel;
	public Text numerosNivelesValidos;
	public Text nombreNivelEscenaUnity;
	public Toggle controlDireccionConBotones;
	public GameObject direccionConBotones;
	public GameObject direccionConGestos;
	public ControlFiltrosColor controlFiltrosColor;
	public ControlMenuEnergia controlMenuEnergia;
	public Toggle vidasInfinitas;
	public InputField numVidas;
	public Toggle mostrarFPS;
	public GameObject visorFPS;
	public Toggle filtroArribaInventario;
	public Toggle filtroAbajoInventario;
	public Toggle filtroDerechaInventario;
	public Slider volumenMusica;
    public InputField numVidasResetPartida;
    public InputField idHapticFeedbackExplosionType;

    private ControlPanelesUI controlPanelesUI;
    private ControlMusicaGeneral controlMusicaGeneral;


    void Awake () {

		// Deberá ser lo mismo en todas las escenas que no sean la del menú Home
		controlPanelesUI = GameObject.Find("/Menu/PanelesUI").GetComponent<ControlPanelesUI>();

		// Música general
		GameObject musicaGeneral = GameObject.Find("/Sonidos/MusicaGeneral");
		// The music object may be missing from this scene. In that case the volume is only stored,
		// not applied.
		if(musicaGeneral!=null){
			controlMusicaGeneral = musicaGeneral.GetComponent<ControlMusicaGeneral>();
		}

    }


	void Start(){

		// Si estoy poniendo el proyecto en plan desarollo o pruebas activamos el botón pero no visibilizamos el canvas entero en el Start
		canvasPanelHerramientasDesarrollo.SetActive(false);
		// Both canvases follow the visibility of the dev button.
		// CambiarVisibilidadBotonHerramientasDesarrollo keeps the same pairing.
		canvasModificarTimeScale.SetActive(botonVerHerramientasDesarrollo.activeSelf);
		canvasModificarDuracionFiltroIn.SetActive(botonVerHerramientasDesarrollo.activeSelf);

		// El menú de desarrollo puede empezar en un estado u otro según los valores recogidos de las preferencias de la aplicación
		RefrescarValoresMenuHerramientasDesarrollo();

		// Refuerzo para todos los botones que redirigen desde el menú al onclick correspondiente
		botonVerHerramientasDesarrollo.GetComponent<TapGesture>().Tapped += TappedHandler;

		// Actualizaciones de todos los comportamientos por si se ha modificado algo y se ha pasado por alto
		ActualizarControlDireccion();
		// These run after the refresh so the restored toggle values reach the scene objects and
		// are written back to PlayerPrefs.
		ActualizarMostrarFPS();

		// Si no está creado el GestorPartida todavía cargará todas las herramientas de desarrollo
		gameObject.SetActive(GestorPartida.enableDevelopmentTools);

	}

	
	/// <summary>
	/// Copies the stored state into the widgets. Defaults when nothing is saved: direction buttons
	/// on, FPS off, volume 100, reset lives 30, haptic type 3. Assigning isOn raises the toggle's
	/// onValueChanged whenever the value actually changes.
	/// </summary>
	void RefrescarValoresMenuHerramientasDesarrollo(){

		// Setting del formato de dirección de movimiento con controles táctiles
		controlDireccionConBotones.isOn = PlayerPrefs.GetInt("controlDireccionConBotones", 1)==1;

		// Setting de vidas infinitas
		vidasInfinitas.isOn = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().HayVidasInfinitas();

		// Bloqueo de editar el número de vidas
		numVidas.text = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().VidasActuales().ToString();
		// The lives count cannot be edited while infinite lives are on.
		numVidas.interactable = !vidasInfinitas.isOn;

		// Setting de mostrar FPS
		mostrarFPS.isOn = PlayerPrefs.GetInt("mostrarFPS", 0)==1;

		// Checks de qué filtros de color aparecen visibles en el inventario del personaje
		if(GestorPartida.tipoJuegoSel!=GestorPartida.LVL_TIPO_PINYATA){
			// Pinyata mode keeps its own set of keys. The same three toggles show whichever set
			// matches the current tipoJuegoSel.
			filtroArribaInventario.isOn  = PlayerPrefs.GetInt("filtroArribaEnInventario", 0)==1;
			filtroAbajoInventario.isOn  = PlayerPrefs.GetInt("filtroAbajoEnInventario", 0)==1;
			filtroDerechaInventario.isOn  = PlayerPrefs.GetInt("filtroDerechaEnInventario", 0)==1;
		}else{
			filtroArribaInventario.isOn  = PlayerPrefs.GetInt("filtroArribaPinyataEnInventario", 0)==1;
			filtroAbajoInventario.isOn  = PlayerPrefs.GetInt("filtroAbajoPinyataEnInventario", 0)==1;
			filtroDerechaInventario.isOn  = PlayerPrefs.GetInt("filtroDerechaPinyataEnInventario", 0)==1;
		}

		// Actualización del número que indica el nivel actual del escenario seleccionado
		numNivel.text = GestorPartida.nivelSel.ToString();
		// If the scenario has 12 levels this shows "[0-11]". It is the same range that IrNivel
		// accepts.
		numerosNivelesValidos.text = "[0-"+(GestorPartida.NumNivelesEscenarioSel()-1)+"]";

		// Volumen de MusicaGeneral
		volumenMusica.value = PlayerPrefs.GetInt("volumenMusica", 100);

        // Num vidas a las que vuelve el jugador cuando el número de vidas llega a cero
        numVidasResetPartida.text = PlayerPrefs.GetInt("numVidasResetPartida", 30).ToString();

        // Haptic feedback explosion type
        idHapticFeedbackExplosionType.text = PlayerPrefs.GetInt("idHapticFeedbackExplosionType", 3).ToString();
        
    }


	void TappedHandler(object sender, EventArgs e) {

		TapGesture gesture = sender as TapGesture;
		
		// Pulsación en el icono situado inicialmente en pantalla que hace aparecer el menú de desarrollo
		if (gesture.gameObject == botonVerHerramientasDesarrollo) {
			ActivarPanelConfig();
		}
	}
		
	
    /// <summary>
    /// Values are re-read before showing the panel because they may have changed during play.
    /// </summary>
    public void ActivarPanelConfig(){
		
		RefrescarValoresMenuHerramientasDesarrollo();

		// Bloqueo el TS mientras se está en el menú de desarrollo (pausar juego)
        Time.timeScale = 0;

		canvasPanelHerramientasDesarrollo.SetActive(true);
	}


	public void DesactivarPanelConfig(){

		canvasPanelHerramientasDesarrollo.SetActive(false);

		// This always resumes at 1, not at whatever scale was in effect before the panel opened.
		Time.timeScale = 1;
	}


	//
	// OPCION: elección del formato control direccion del personaje
	//

	public void ActualizarControlDireccion(){

		if(controlDireccionConBotones.isOn){
			// Activar control de dirección con botones
			PlayerPrefs.SetInt("controlDireccionConBotones", 1);

			direccionConBotones.SetActive(true);
			direccionConGestos.SetActive(false);

		}else{
			// Activar control de dirección con gestos
			PlayerPrefs.SetInt("controlDireccionConBotones", 0);

			direccionConBotones.SetActive(false);
			direccionConGestos.SetActive(true);

		}

	}


	//
	// OPCION: vidas infinitas
	//

	public void ActualizarVidasInfinitas(){

		GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().ActualizarOpcionVidasInfinitas(vidasInfinitas.isOn);
		numVidas.interactable = !vidasInfinitas.isOn;
	}
	

	public void ActualizarNumeroVidas(){

		Debug.Log("ControlMenuHerramientasDesarrollo => ActualizarNumeroVidas ()");

		int numVidasAsignar = 0;
		// Text that is not a number is ignored and stays as typed. Zero is accepted. A negative
		// value is replaced by the current lives.
		if(int.TryParse(numVidas.text, out numVidasAsignar)){
			if(numVidasAsignar>=0){
				GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().ActualizarNumVidas(numVidasAsignar);
			}else{
			// Valor por debajo de los permitidos: vuelvo a poner el valor permitido más bajo o el que hay actualmente si no se han modificado las vidas
			numVidas.text = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().VidasActuales().ToString();
			}
		}

	}


    public void ActualizarNumeroVidasResetPartida() {

        int numVidasResetPartidaOld = PlayerPrefs.GetInt("numVidasResetPartida", 30);

        int numVidasResetPartidaInt = 0;

        if (int.TryParse(numVidasResetPartida.text, out numVidasResetPartidaInt)) {
            if (numVidasResetPartidaInt >= 0) {
                PlayerPrefs.SetInt("numVidasResetPartida", numVidasResetPartidaInt);
            } else {
                // Valor por debajo de los permitidos: vuelvo a poner el valor permitido más bajo o el que hay actualmente si no se han modificado las vidas
                numVidasResetPartida.text = PlayerPrefs.GetInt("numVidasResetPartida", numVidasResetPartidaOld).ToString();
            }
        }
    }


    public void ActualizarIdHapticFeedbackExplosionType() {

        int idHapticFeedbackExplosionTypeInt = 0;

        if (int.TryParse(idHapticFeedbackExplosionType.text, out idHapticFeedbackExplosionTypeInt)) {
            // Only values below 7 are stored. Anything 7 or above brings back the saved value, or
            // 3 if none.
            if (idHapticFeedbackExplosionTypeInt < 7) {
                PlayerPrefs.SetInt("idHapticFeedbackExplosionType", idHapticFeedbackExplosionTypeInt);
            } else {
                // Valor por encima de los permitidos: vuelvo a poner el valor guardado
                idHapticFeedbackExplosionType.text = PlayerPrefs.GetInt("idHapticFeedbackExplosionType", 3).ToString();
            }
        }
    }


    //
    // OPCION: mostrar FPS
    //

    public void ActualizarMostrarFPS(){
		
		if(mostrarFPS.isOn){
			PlayerPrefs.SetInt("mostrarFPS", 1);
		}else{
			PlayerPrefs.SetInt("mostrarFPS", 0);
		}

		// The preference is saved either way, but the viewer only appears when development tools
		// are enabled.
		visorFPS.SetActive(mostrarFPS.isOn && GestorPartida.enableDevelopmentTools);
	}


	//
	// OPCIONES: visualizar iconos en las esquinas del personaje
	//

	public void ActualizarFiltroArribaInventario(){
		
		// Writes to the normal key or the Pinyata key depending on game type, then refreshes the
		// inventory buttons. The Abajo and Derecha handlers follow the same pattern.
		if(GestorPartida.tipoJuegoSel!=GestorPartida.LVL_TIPO_PINYATA){
			if(filtroArribaInventario.isOn){
				PlayerPrefs.SetInt("filtroArribaEnInventario", 1);
			}else{
				PlayerPrefs.SetInt("filtroArribaEnInventario", 0);
			}
		}else{
			if(filtroArribaInventario.isOn){
				PlayerPrefs.SetInt("filtroArribaPinyataEnInventario", 1);
			}else{
				PlayerPrefs.SetInt("filtroArribaPinyataEnInventario", 0);
			}
		}

		controlFiltrosColor.ActualizarBotonesInventario();

	}


	public void ActualizarFiltroAbajoInventario(){

		if(GestorPartida.tipoJuegoSel!=GestorPartida.LVL_TIPO_PINYATA){
			if(filtroAbajoInventario.isOn){
				PlayerPrefs.SetInt("filtroAbajoEnInventario", 1);
			}else{
				PlayerPrefs.SetInt("filtroAbajoEnInventario", 0);
			}
		}else{
			if(filtroAbajoInventario.isOn){
				PlayerPrefs.SetInt("filtroAbajoPinyataEnInventario", 1);
			}else{
				PlayerPrefs.SetInt("filtroAbajoPinyataEnInventario", 0);
			}
		}
		
		controlFiltrosColor.ActualizarBotonesInventario();

	}


	public void ActualizarFiltroDerechaInventario(){
		
		if(GestorPartida.tipoJuegoSel!=GestorPartida.LVL_TIPO_PINYATA){
			if(filtroDerechaInventario.isOn){
				PlayerPrefs.SetInt("filtroDerechaEnInventario", 1);
			}else{
				PlayerPrefs.SetInt("filtroDerechaEnInventario", 0);
			}
		}else{
			if(filtroDerechaInventario.isOn){
				PlayerPrefs.SetInt("filtroDerechaPinyataEnInventario", 1);
			}else{
				PlayerPrefs.SetInt("filtroDerechaPinyataEnInventario", 0);
			}
		}

		controlFiltrosColor.ActualizarBotonesInventario();

	}


	//
	// OPCIONES DE TESTEO: ver escena Id concreto
	//
	
	public void IrHome(){
		
		// Reactivar el 'TS' que ha podido pararse mientras se estaba en este menú
		Time.timeScale = 1;

		// Ir a escena home
		StartCoroutine(ProgramarIrEscena("2-home"));

	}


	/// <summary>
	/// WaitForSeconds runs on scaled time, so Time.timeScale must already be above 0 when this
	/// starts. With timeScale at 0 the wait never ends. Every caller restores it to 1 first.
	/// </summary>
	IEnumerator ProgramarIrEscena(string nombreEscena){

		float duracionFade = 0.5f;
		
		// Empezar a pintar el fondo de negro
		controlPanelesUI.FadeInPanelFondo(1f, duracionFade);

		// Cargar la escena que interese dependiendo del estado actual de la partida al finalizar el nivel
		yield return new WaitForSeconds(duracionFade);
		UnityEngine.SceneManagement.SceneManager.LoadScene(nombreEscena); 
	}


	public void IrNivel(){

		int idNivelSel = 0;
		if(int.TryParse(numNivel.text, out idNivelSel)){
			if(idNivelSel>=0 && idNivelSel<GestorPartida.NumNivelesEscenarioSel()){

				// Quitar todos los canvas del menú y mostrar el panel de fondo			
				GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().ForzarParadaMenuEnergia();
				// This closes the panel and sets timeScale back to 1. It has to happen before the
				// coroutine below, whose wait would otherwise stall.
				DesactivarPanelConfig();
				
				// Reestablecer nivel actual
				GestorPartida.nivelSel = idNivelSel;

				// Volver a cargar nivel reestableciendo los scripts
				StartCoroutine(ProgramarCargarNivelActual());
				
			}
		}

	}

	public void ActualizarNombreNivelEscenaUnity(){

		int idNivelSel = 0;
		nombreNivelEscenaUnity.text = string.Empty;

		if(int.TryParse(numNivel.text, out idNivelSel)){
			if(idNivelSel>=0 && idNivelSel<GestorPartida.NumNivelesEscenarioSel()){
				// The text is cleared first, so an unparsable or out-of-range number leaves the
				// label empty.
				nombreNivelEscenaUnity.text = '"'+GestorPartida.NombreEscenaEnUnityDel(idNivelSel, GestorPartida.escenarioSel)+'"';
			}
		}

	}

	public void IncrementarNivel(){
		
		int idNivelSel = 0;
		if(int.TryParse(numNivel.text, out idNivelSel)){

			// Incrementar el valor en uno y hacer comprobaciones	
			idNivelSel++;
				
			// Going past the last valid index, or parsing fails, leaves the text unchanged. For
			// example, with 12 levels, 11 stays 11.
			if(idNivelSel>=0 && idNivelSel<GestorPartida.NumNivelesEscenarioSel()){
				numNivel.text = idNivelSel.ToString();
					
			}
		}
	}

	public void DecrementarNivel(){
		
		int idNivelSel = 0;
		if(int.TryParse(numNivel.text, out idNivelSel)){

			// Decrementar el valor en uno y hacer comprobaciones	
			idNivelSel--;
				
			// Below 0 the text stays unchanged, so 0 stays 0.
			if(idNivelSel>=0 && idNivelSel<GestorPartida.NumNivelesEscenarioSel()){
				numNivel.text = idNivelSel.ToString();
					
			}
		}

	}

	
	//
	// OPCIONES DE DESARROLLO/TESTEO: (1) borrar datos de progreso partida y (2) desbloquear todos los niveles en todos los escenarios
	//
	
	public void BorrarDatosNivelActual(){
		
		// Quitar todos los canvas del menú y mostrar el panel de fondo			
		GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().ForzarParadaMenuEnergia();
		// Order matters here: stop the energy menu, delete the level data, close the panel (which
		// sets timeScale to 1), and only then reload.
		GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().BorrarDatosNivelSel();
		DesactivarPanelConfig();
		// Volver a cargar nivel reestableciendo los scripts
		StartCoroutine(ProgramarCargarNivelActual());

	}


	IEnumerator ProgramarCargarNivelActual () {

		float duracionFade = 0.5f;
		
		// Empezar a pintar el fondo de negro
		controlPanelesUI.FadeInPanelFondo(1f, duracionFade);
		
		// Cargar la escena que interese dependiendo del estado actual de la partida al finalizar el nivel
		yield return new WaitForSeconds(duracionFade);
		controlCargaNiveles.CargarNivelActual();
	}


	public void TestAds(){
		
		NoodleAdHandler.test();

	}


	public void DesbloquearTodosLosNiveles(){
		
		GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().DesbloquearTodosLosNiveles();

		// Reactivar el 'TS' que ha podido pararse mientras se estaba en este menú
		Time.timeScale = 1;
		
		// Ir a escena de selección de escenario
		StartCoroutine(ProgramarIrEscena("3-seleccion escenario"));

	}


	//
	// OPCIÓN: volumen de la música general
	//

	public void ActualizarVolumenMusica(){
		
		// The slider value is truncated to an int before it is stored.
		PlayerPrefs.SetInt("volumenMusica", (int)volumenMusica.value);

		// controlMusicaGeneral is null when Awake found no MusicaGeneral.
		if(controlMusicaGeneral!=null){
			controlMusicaGeneral.ActualizarVolumenSegunPreferenciasUsuario();
		}
	}


    public void CambiarVisibilidadBotonHerramientasDesarrollo() {

        Debug.Log("*********************si****************");

        // Flips the button first. The two canvases then copy its new state.
        botonVerHerramientasDesarrollo.SetActive(!botonVerHerramientasDesarrollo.activeSelf);
        canvasModificarTimeScale.SetActive(botonVerHerramientasDesarrollo.activeSelf);
        canvasModificarDuracionFiltroIn.SetActive(botonVerHerramientasDesarrollo.activeSelf);


    }

}
