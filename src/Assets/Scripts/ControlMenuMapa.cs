using UnityEngine;
using System.Collections;
using DG.Tweening;
using TouchScript.Gestures;
using System;

/// <summary>
/// Horizontal scenario map. posXCamaraEscenariosCentrados must decrease: index 0 holds the highest
/// X and the last entry the lowest. Every limit check below relies on that order.
/// </summary>
public class ControlMenuMapa : MonoBehaviour {

	private GestorPartida gestorPartida;
	public UnityEngine.UI.Button botonPauseEnMenuMapa;
	public ControlFocoBoton botonAuxFocoMapa;

	public GameObject[] escenarios;
	public float[] posXCamaraEscenariosCentrados;
	public GameObject panelScroll;
	public Transform transformCamaraDesplazar;
	private float movimientoHorizontalTouch;
	private Vector3 nuevaPosicionCamara;
	private static int anchoPantallaEditor = 1024, altoPantallaEditor = 768;
	private float velocidadFlick;
	private int numEscenarioDestino;
	private Sequence sequenceIrEscenarioDestino;
	private float factorConversionEscala;
	private float ultimaSeleccionInputAxis;
	private bool contabilizarSeleccionInputAxis = true;
	private float esperaVolverContabilizarSeleccionInputAxis = 0.5f;
	private int ultimoEscenarioDesbloqueado;


	void Awake () {

		AspectoPantalla.TipoDispositivo tipoDispositivo = AspectoPantalla.ObtenerTipoDispositivo();
		switch(tipoDispositivo){
			case AspectoPantalla.TipoDispositivo.Grande4_3:
				// Retoque de la posición inicial de la cámara
				transformCamaraDesplazar.localPosition = transformCamaraDesplazar.localPosition + new Vector3(0, 6f, 10.7f)*CalcularFactorCorreccionSegunPulgadasDispositivo();

				// Retoque de la posición final de la cámara
				for(int idEscenario = 0; idEscenario<posXCamaraEscenariosCentrados.Length; idEscenario++){
					// The same offset is added to every entry, so the decreasing order is kept.
					posXCamaraEscenariosCentrados[idEscenario] += 3f*CalcularFactorCorreccionSegunPulgadasDispositivo();
				}					

				break;
			default:
				break;
		}

		gestorPartida = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>();

		// Mantener el foco inicial para gestionar el encajado de todos los botones
		botonAuxFocoMapa.DarElFoco();
		
		for(int idEscenario = 0; idEscenario < escenarios.Length; idEscenario++){
			Transform nombreEscenario = escenarios[idEscenario].transform.Find("nombreEscenario");
			if(nombreEscenario!=null){
				// Texto del nombre de cada escenario
				nombreEscenario.GetComponent<TextMesh>().text = "   "+Idioma.Texto("SeleccionEscenario-NombreEscenario-"+idEscenario, true)+"   ";

				// Collider adaptado al tamaño del texto
				nombreEscenario.gameObject.AddComponent<BoxCollider>();

			}else{
				Debug.LogError("*** ERROR *** No se encuentra 'nombreEscenario' en el escenario "+idEscenario);
			}
		}
	}


	private float CalcularFactorCorreccionSegunPulgadasDispositivo(){
		
		// Screen diagonal in inches. For example, 1536x2048 at 264 dpi gives about 9.7 in, so
		// (9.7-6)/3.5 = 1.06, clamped to 1. An 8 in screen gives 0.57. If dpi reports 0 the
		// division yields infinity and the factor clamps to 1.
		float diagonalDispositivoPulgadas = Mathf.Sqrt(Mathf.Pow(Screen.width / Screen.dpi, 2f) + Mathf.Pow(Screen.height / Screen.dpi, 2f));
		
		// Factor que saldrá en un rango entre [0.0 - 1.0]
		return Mathf.Max(Mathf.Min((diagonalDispositivoPulgadas - 6f)/3.5f, 1f), 0f);
	}

	// Use this for initialization
	void Start () {
		
		// El botón back empuja la misma función que si se pulsara el botón volver antes de empezar el juego en la escena del mapa
		NoodleBackHandler.backHandlerInstance.PushToBackStack(IrHome);

		// Cargar niveles
		for(int idEscenario = 0; idEscenario < escenarios.Length; idEscenario++){
			// Scenario 0 is never locked. ultimoEscenarioDesbloqueado ends at the highest unlocked
			// index that has a "candado" child, and it caps navigation to the right.
			if(idEscenario!=0){
				if(!gestorPartida.EscenarioBloqueado(idEscenario)){

					Transform candado = escenarios[idEscenario].transform.Find("candado");
					if(candado!=null){
						candado.gameObject.SetActive(false);
						ultimoEscenarioDesbloqueado = idEscenario;

					}else{
						Debug.LogError("*** ERROR *** No se encuentra 'candado' en el escenario "+idEscenario);
					}
				}else{
					// Inhabilitar la pulsación en los botones para desbloquear más escenarios
					escenarios[idEscenario].GetComponent<TapGesture>().enabled = false;
				}
			}
		}

		// Posición X de la cámara en el escenario seleccionado
		if(GestorPartida.escenarioSel<posXCamaraEscenariosCentrados.Length){

			// Escenarios con la marca de nivel completado en TODOS los niveles: vuelvo a la selección anterior
			IrPosXCamara(posXCamaraEscenariosCentrados[GestorPartida.escenarioSel], 0);

		}else{

			// Nivel THE END (o escenarios con nombreEscena en Unity diferente de "the-end")
			IrPosXCamara(posXCamaraEscenariosCentrados[posXCamaraEscenariosCentrados.Length-1], 0);

			// Comprobación: no acceder a escenarios del juego para ir al the-end en las pruebas con distintos escenarios
			Debug.Log("GestorPartida.escenarioSel="+GestorPartida.escenarioSel);
			if(GestorPartida.escenarioSel>=GestorPartida.NumEscenarios()){
				Debug.LogError("*** ERROR *** Se intenta acceder a un escenario inexistente GestorPartida.escenarioSel="+GestorPartida.escenarioSel);
			}else if(GestorPartida.NombreEscenaEnUnityDel(0, GestorPartida.escenarioSel)!="the-end"){
				Debug.LogError("*** ERROR *** El menu actual, para la seleccion de escenarios, no permite acceder a GestorPartida.escenarioSel="+GestorPartida.escenarioSel);
			}
		}


		// Las pulsaciones en el panel de scroll (recuperada del código para test desktop production)
		panelScroll.GetComponent<PressGesture>().StateChanged += onPress;
		panelScroll.GetComponent<TransformGesture>().Transformed += panelScrollHandleTransformed;
		panelScroll.GetComponent<TransformGesture>().TransformCompleted += panelScrollHandleTransformCompleted;
		panelScroll.GetComponent<FlickGesture>().StateChanged += FlickHandler;

		// Gestión de la pulsación de los escenarios, accediendo al script y el nivel seleccionado
		foreach(GameObject escenario in escenarios){
			escenario.GetComponent<TapGesture>().Tapped += TappedHandler;
		}

		// Screen aspect relative to 4:3. For example, 2048x1536 gives 1, and 1920x1080 gives
		// 1440/1080 = 1.33.
		factorConversionEscala = (float)Screen.width*altoPantallaEditor/anchoPantallaEditor/Screen.height;
	}


	void Update(){
		
		// Todo lo que tenga que ver con la pulsación de botones se filtra por el foco del botón
		if(botonAuxFocoMapa.TieneElFoco()){
			
			// Tecla Submit
			if(Input.GetButtonDown("Submit")){

				IrEscenarioSel();
			}

			// Tecla Pause
			if(Input.GetButtonDown("Pause") && botonPauseEnMenuMapa!=null){
				botonPauseEnMenuMapa.onClick.Invoke();
				
			}

			// Bloqueo derecha e izquierda: botón Down - no acepta nuevo input hasta que no se suelte la tecla que genera el input
			// https://docs.unity3d.com/Manual/class-InputManager.html
			if(Input.GetAxisRaw("Vertical")<=0.3f){
				// Key repeat: the first step is immediate. While the key is held, the wait starts
				// at 0.5 s and drops by 0.075 per step until it reaches about 0.2 s. Releasing the
				// axis resets it. A vertical axis above 0.3 blocks horizontal moves.
				if(Input.GetAxisRaw("Horizontal")==0){
					contabilizarSeleccionInputAxis = true;
					esperaVolverContabilizarSeleccionInputAxis = 0.5f;
				}else{

					if(Time.time > ultimaSeleccionInputAxis + esperaVolverContabilizarSeleccionInputAxis){
						contabilizarSeleccionInputAxis = true;
						// Reducir la espera entre pasos, hasta llegar a 0.2f
						if(esperaVolverContabilizarSeleccionInputAxis > 0.2f){
							esperaVolverContabilizarSeleccionInputAxis -= 0.075f;
						} 
					}
					
					if(contabilizarSeleccionInputAxis && Mathf.Abs(Input.GetAxisRaw("Horizontal"))>0.05f){
						
						if(Input.GetAxisRaw("Horizontal")<0){
							
							// Escenario previo
							if(GestorPartida.escenarioSel > 0){
								GestorPartida.escenarioSel--;
								IrPosXCamara(posXCamaraEscenariosCentrados[GestorPartida.escenarioSel], 0.5f);
							}

						}else{

							// Escenario posterior: sólo a escenarios desbloqueados
							if(GestorPartida.escenarioSel < ultimoEscenarioDesbloqueado){
								GestorPartida.escenarioSel++;
								IrPosXCamara(posXCamaraEscenariosCentrados[GestorPartida.escenarioSel], 0.5f);
							}
						}

						ultimaSeleccionInputAxis = Time.time;
						contabilizarSeleccionInputAxis = false;
					}
				}
			}
		}
	}



	/// <summary>
	/// Mover la cámara a la posición X necesaria
	/// </summary>

	public void IrPosXCamara(float xDestinoCamara, float duracionTween=0.5f){

		// Killing the previous sequence stops two tweens from fighting over X. Passing false
		// leaves the camera where it is instead of jumping to that tween's end.
		if(sequenceIrEscenarioDestino!=null){
			sequenceIrEscenarioDestino.Kill(false);
		}
		
		sequenceIrEscenarioDestino = DOTween.Sequence().SetLoops(1);

		// Mover la cámara hasta la posición adecuada
		sequenceIrEscenarioDestino.Append(
			transformCamaraDesplazar.DOLocalMoveX(xDestinoCamara, duracionTween, false).SetEase(Ease.OutQuad)
			);

		// Empezar animación
		sequenceIrEscenarioDestino.Play();

	}



	/// <summary>
	/// Comprobar que la cámara no se sale del rango permitido de su posición en X del escenario
	/// </summary>

	public void RevisarLimitesEscenario(){

		if(transformCamaraDesplazar!=null){

			// An overshoot past either end of the range tweens the camera back to that end.
			if(transformCamaraDesplazar.localPosition.x > posXCamaraEscenariosCentrados[0]){
				// Si la posición actual en X es superior al valor de la posición inicial del personaje : que vuelva al centro
				IrPosXCamara(posXCamaraEscenariosCentrados[0], 0.5f);

			}else if(transformCamaraDesplazar.localPosition.x < posXCamaraEscenariosCentrados[posXCamaraEscenariosCentrados.Length-1]){
				// Si la posición actual en X es inferior al valor de la posición final del personaje : que vuelva al centro
				IrPosXCamara(posXCamaraEscenariosCentrados[posXCamaraEscenariosCentrados.Length-1], 0.5f);
			}
		}
	}	



	
	void onPress(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs) {

		// Parar la animación del movimiento de la cámara cuando el jugador deja de tocar
		// Si pulsa entre dos escenarios y se le ha hecho focus en uno: para la animación
		if (gestureStateChangeEventArgs.State == Gesture.GestureState.Ended) {

			if(sequenceIrEscenarioDestino!=null)
				sequenceIrEscenarioDestino.Kill(false);

		}

	}

		
	void panelScrollHandleTransformed(object sender, EventArgs e) {


		TransformGesture gesture = sender as TransformGesture;

		// Transformaciones en el eje X de la posición del cursor (movimiento con el dedo)
		movimientoHorizontalTouch = (gesture.NormalizedScreenPosition.x - gesture.PreviousNormalizedScreenPosition.x) * 37 /* No sé el porqué, pero está mucho más lento respecto a las apps de movimiento en X del tipo Flappy Bird */ * factorConversionEscala;

		// Devolverá el valor modificado proporcional al movimiento en el título
		nuevaPosicionCamara = transformCamaraDesplazar.localPosition + new Vector3(movimientoHorizontalTouch, 0, 0);

		// Que no se salga por la izquierda
		if(nuevaPosicionCamara.x > posXCamaraEscenariosCentrados[0] && movimientoHorizontalTouch>0 ){

			// Primer escenario
			nuevaPosicionCamara = transformCamaraDesplazar.localPosition + new Vector3 (movimientoHorizontalTouch/(1.01f*Math.Max(1,((nuevaPosicionCamara.x-posXCamaraEscenariosCentrados[0])/2f))), 0, 0);

		}else if(nuevaPosicionCamara.x < posXCamaraEscenariosCentrados[posXCamaraEscenariosCentrados.Length-1] && movimientoHorizontalTouch<0 ){

			// Último escenario (está al revés en el array posXCamaraEscenariosCentrados[])
			nuevaPosicionCamara = transformCamaraDesplazar.localPosition + new Vector3 (movimientoHorizontalTouch/(1.01f*Math.Max(1,((posXCamaraEscenariosCentrados[posXCamaraEscenariosCentrados.Length-1]-nuevaPosicionCamara.x)/2f))), 0, 0);

		}

		// No salirse de los límites
		nuevaPosicionCamara.x = PosicionXCamaraValidada(nuevaPosicionCamara.x);

		transformCamaraDesplazar.localPosition = nuevaPosicionCamara;
	}


	void panelScrollHandleTransformCompleted(object sender, EventArgs e) {

		RevisarLimitesEscenario();
	}


	/// <summary>
	/// Clamps to the scenario range plus a margin. Dragging uses 20, and the flick passes 0 so its
	/// target never leaves the range.
	/// </summary>
	private float PosicionXCamaraValidada(float posicionX, float margenDesplazamiento=20f){
		
		if(posicionX > posXCamaraEscenariosCentrados[0] + margenDesplazamiento){
			posicionX = posXCamaraEscenariosCentrados[0] + margenDesplazamiento;
		}
		if(posicionX < posXCamaraEscenariosCentrados[posXCamaraEscenariosCentrados.Length-1] - margenDesplazamiento){
			posicionX = posXCamaraEscenariosCentrados[posXCamaraEscenariosCentrados.Length-1] - margenDesplazamiento;
		}

		return posicionX;
	}


	private void FlickHandler(object sender, GestureStateChangeEventArgs e){
		
		if (e.State == Gesture.GestureState.Ended) {
			
			FlickGesture gesture = sender as FlickGesture;
			
			// Transformaciones en el eje X de la posición del cursor (movimiento con el dedo)
			velocidadFlick = gesture.ScreenFlickVector.x/gesture.ScreenFlickTime * factorConversionEscala;

			// Que el barrido este no lleve una velocidad muy elevada, que en poca distancia llegue al destino
			IrPosXCamara(PosicionXCamaraValidada(transformCamaraDesplazar.localPosition.x + velocidadFlick / 100f , 0f), Math.Min(1.2f, Math.Max(0.4f, 1700f/Math.Abs(velocidadFlick)) ) );
			
		}
	}


	void TappedHandler (object sender, EventArgs e) {

		TapGesture gesture = sender as TapGesture;

		// Pulsación en uno de los escenarios
		for(int idEscenario=0; idEscenario<escenarios.Length; idEscenario++){
			// Only unlocked scenarios can reach this point, because locked ones have TapGesture
			// disabled.
			if (gesture.gameObject == escenarios[idEscenario]) {
				
				// Buscar el escenario seleccionado y cargar su nivel correspondiente
				GestorPartida.escenarioSel = idEscenario;
				
				IrEscenarioSel();
				
			}
		}

	}
	

	/// <summary>
	/// PopStack removes the IrHome entry pushed in Start. Back stays disabled until
	/// ProgramarIrEscena re-enables it just before loading.
	/// </summary>
	private void IrEscenarioSel(){
		
		// Eliminar la función del menú back que se gestiona en el GestorPartida
        NoodleBackHandler.backHandlerInstance.PopStack();

        // Bloquear el botón back mientras se cambia de escena
        NoodleBackHandler.backHandlerInstance.backEnabled = false;

        // Sonido de seleccionar
        GameObject sonidoGUIIn = GameObject.Find("/Sonidos/GUI_In");
		if(sonidoGUIIn!=null){
			sonidoGUIIn.GetComponent<AudioSource>().Play();
		}

		// Reactivar el nivel a cargar (está desactivado por si no se carga progresivamente)
		GestorPartida.nivelSel = -1;

		StartCoroutine(ProgramarIrEscena("4-seleccion niveles"));
	}
	

	private void RestaurarEstadoInicialDeLosBotonesDeLasPaginas(){
		
		BotonComportamientoPressReleaseTap[] botonesEscenarios = panelScroll.transform.GetComponentsInChildren<BotonComportamientoPressReleaseTap>();
		
		for(int index=0; index<botonesEscenarios.Length; index++){
			// Botones activados en todos los escenarios
			botonesEscenarios[index].RestaurarEstadoInicial();
		}
	}
	
	// Sólo se utiliza en un estado del juego concreto
	public void HomeAd(){
	}
	
	// Cuando no hay coins se envía al método, tanto desde la pulsación s.o.s. como desde la Pausa
	public void IrHome(){

		// Eliminar la función del menú back que se gestiona en el GestorPartida
        NoodleBackHandler.backHandlerInstance.PopStack();

        // Bloquear el botón back mientras se cambia de escena
        NoodleBackHandler.backHandlerInstance.backEnabled = false;

        // Sonido de descargar escenario
        GameObject sonidoGUIOut = GameObject.Find("/Sonidos/GUI_Out");
		if(sonidoGUIOut!=null){
			sonidoGUIOut.GetComponent<AudioSource>().Play();
		}

		// Ir a escena inicio
		StartCoroutine(ProgramarIrEscena("2-home"));
	}

	
	IEnumerator ProgramarIrEscena(string nombreEscena){
		
		float duracionFade = 0.5f;
		
		// transform.Find is used because it also finds the panel while it is inactive, which
		// GameObject.Find does not.
		GameObject panelFadeOut = GameObject.Find("/Menu/Canvas").transform.Find("PanelFadeInOut").gameObject;
		panelFadeOut.SetActive(true);
		panelFadeOut.GetComponent<CanvasGroup>().DOFade(1f, duracionFade).SetEase(Ease.OutQuad);

		// Parar la música al acabar el nivel si la siguiente escena es la del home
		if(nombreEscena=="2-home"){
			GameObject musicaGeneral = GameObject.Find("/Sonidos/MusicaGeneral");
			if(musicaGeneral!=null){
				musicaGeneral.GetComponent<ControlMusicaGeneral>().FadeOut(duracionFade);
			}
		}

		// Cargar la escena que interese dependiendo del estado actual de la partida al finalizar el nivel
		yield return new WaitForSeconds(duracionFade);

		// Back is re-enabled right before the load, so it stays blocked for the whole fade.
		NoodleBackHandler.backHandlerInstance.backEnabled = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene(nombreEscena);
	}
	
}
