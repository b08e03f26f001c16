using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class NivelFinal2ControlTextosHistoria : MonoBehaviour {
	
	/// <summary>
	/// Becomes true when the panel first opens; Update checks it before acting on Submit.
	/// </summary>
	private bool iniciado;
	/// <summary>
	/// Lets TextosAvanzar drop presses that arrive while the panel is still collapsing.
	/// </summary>
	private bool avanzandoFrase; // el panel se esta ocultando para pasar a la siguiente frase

	
	public Canvas canvasUI;
	
	private GameObject menuControles;
	private GameObject direccionConBotones;
	/// <summary>
	/// Saved coordinates, restored in IrJuego after the zero-duration tweens in Start move the
	/// controls away.
	/// </summary>
	private float yInicialDireccionConBotones;
	private GameObject filtrosConBotones;
	private float xInicialFiltrosConBotones;
	private GameObject panelIndicadorTiempo;
	private float yInicialPanelIndicadorTiempo;
	
	public Text textoHistoria;
	public GameObject panelTextoHistoria;
	
	private Transform personaje;
	
	private string nombrePetardo;
	private bool generoNombreEsMasculino;
	
	private ControlPanelesUI controlPanelesUI;
	private ControlCamara controlCamara;
	private DatosNivel datosNivel;
	private float yMinPositionObjetivoControlCamaraConPanelTextoHistoria;
	/// <summary>
	/// Dialogue camera offsets; the level's values from DatosNivel go into the Inicial fields and
	/// come back in IrJuego.
	/// </summary>
	private Vector3 offsetPosicionTargetRotacionPersonajeInicial = new Vector3(0.1f,0f,0f);
	private Vector3 offsetObjetivoPersonajeInicial = new Vector3(-3f,1f,-10f);
	private Vector3 offsetPosicionTargetRotacionInicial;
	private Vector3 offsetObjetivoInicial;
	/// <summary>
	/// Level's minimum objective height, read from DatosNivel and written back to
	/// controlCamara.minPositionObjetivoY in IrJuego.
	/// </summary>
	private float yMinPositionObjetivoControlCamaraInicial;
	/// <summary>
	/// Used only for the first switch in Start: (-3,1,-10)+(1,0,5) = (-2,1,-5); the coroutine
	/// reverts to (-3,1,-10).
	/// </summary>
	private Vector3 correccionOffsetObjetivoParaAnimacionInicial = new Vector3(1f,0f,5f);
	private Vector3 correccionOffsetObjetivoParaAnimacionPetardo = new Vector3(-7f,7f,-15f);
	
	private ControlCargaNiveles controlCargaNiveles;
	
	private GestorPartida gestorPartida;
	
	/// <summary>
	/// Starts at 1 and grows by one per advance; it is part of the text key.
	/// </summary>
	private int numFraseActual = 1;
	
	
	// Use this for initialization
	void Start () {
	
		gestorPartida = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>();
		// Both else branches below disable the panel and this object, so no dialogue runs.
		if ( GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_HISTORIA) {
			if (gestorPartida.DiamantesExtraBloqueadosEnEscenarioSel() || gestorPartida.DiamanteExtraRecogidoNivelSel()) {

				controlPanelesUI = GameObject.Find("/Menu/PanelesUI").GetComponent<ControlPanelesUI>();
				controlCamara = GameObject.Find("/PackCamara").GetComponent<ControlCamara>();
				datosNivel = GameObject.Find("/Nivel").GetComponent<DatosNivel>();
				offsetPosicionTargetRotacionInicial = datosNivel.offsetPosicionTargetRotacion;
				offsetObjetivoInicial = datosNivel.offsetObjetivo;
				yMinPositionObjetivoControlCamaraInicial = datosNivel.yMinPositionObjetivoControlCamara;
				personaje = GameObject.Find("/Personaje").transform;
				
				controlCargaNiveles = GameObject.Find ("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>();
				
				// Fix Bug de que vuelve a aparecer este panel cuando se resetea el juego pero no se rearranca el Android.
				if (controlCargaNiveles.NumVecesSeguidasCargadoNivelActual() <= 1) {
					
					// Antes del cálculo de esta booleana en ControlReglasNivel.cs
					controlCargaNiveles.RetardarPermisoEncenderMecha();
					
					// Requested with RetardarPermisoEncenderMecha before the UI changes; only
					// IrJuego ends the delay.
					controlCargaNiveles.AnularAnimacionInicialEstandard();
					
					nombrePetardo = personaje.GetComponent<IdentidadPetardo>().NombrePetardo();
					// Read once and sent with every key to Idioma.TextoHistoria.
					generoNombreEsMasculino = personaje.GetComponent<IdentidadPetardo>().GeneroNombreEsMasculino();
					
					menuControles = GameObject.Find ("/Menu/MenuControles");
					direccionConBotones = GameObject.Find ("/Menu/MenuControles/Direccion/DireccionConBotones");
					filtrosConBotones = GameObject.Find ("/Menu/MenuControles/Filtros/FiltrosConBotones");
					yInicialDireccionConBotones = direccionConBotones.transform.localPosition.y;
					// Direction buttons go 700 down, filter buttons 450 right and the time
					// indicator 700 up, each with a zero-length tween.
					direccionConBotones.transform.DOLocalMoveY(yInicialDireccionConBotones-700, 0).SetEase(Ease.InQuad);
					xInicialFiltrosConBotones = filtrosConBotones.transform.localPosition.x;
					filtrosConBotones.transform.DOLocalMoveX(xInicialFiltrosConBotones+450, 0).SetEase(Ease.InQuad);
					
					// Stays inactive for the whole dialogue; IrJuego reactivates it first.
					menuControles.SetActive(false);
					
					panelIndicadorTiempo = GameObject.Find ("/Menu/PanelesUI/CanvasUI-MarcadorTiempo/PanelSup/PanelIndicadorTiempo");
					yInicialPanelIndicadorTiempo = panelIndicadorTiempo.transform.localPosition.y;
					panelIndicadorTiempo.transform.DOLocalMoveY(yInicialPanelIndicadorTiempo +700, 0).SetEase(Ease.InQuad);
					
					personaje.GetComponent<ControlPersonaje>().RotacionPersonaje(90f,0);
					controlCamara.minPositionObjetivoY = yMinPositionObjetivoControlCamaraConPanelTextoHistoria;
					controlCamara.offsetPosicionTargetRotacion = offsetPosicionTargetRotacionPersonajeInicial;
					controlCamara.offsetObjetivo = offsetObjetivoPersonajeInicial + correccionOffsetObjetivoParaAnimacionInicial;
					controlCamara.CambiarTipoCamara("nena",personaje,true);
					
					// Para que se vea en la cámara
					canvasUI.worldCamera = GameObject.Find("/Menu/MenuCamera").GetComponent<Camera>();
					
					textoHistoria.text = ProcesarTextoFraseActual();
					
					panelTextoHistoria.transform.localScale = new Vector3(1,0,1);
					// Collapsed and transparent, so the coroutine can unfold it.
					panelTextoHistoria.GetComponent<CanvasGroup>().alpha = 0f;

					// Start ends here; the panel remains hidden until the coroutine sees both
					// loader conditions.
					StartCoroutine(ProgramarInicioCoordinadoConElFinDeLaCargaDelNivel());
					
				// Sólo sucede en el raro caso de tener diamantes extra fijos y que se reinicie el juego sin rearrancar el Android.
				} else {
					panelTextoHistoria.SetActive(false);
					gameObject.SetActive(false);
				}
				
			} else {
				panelTextoHistoria.SetActive(false);
				gameObject.SetActive(false);
			}
		} else {
			panelTextoHistoria.SetActive(false);
			gameObject.SetActive(false);
		}
	}
	
	void Update() {
		// Requires the panel to be open, no hide tween running and a non-empty line; this path
		// calls SiguienteFrase without the hide tween.
		if (iniciado && !avanzandoFrase && textoHistoria.text != string.Empty && Input.GetButtonDown("Submit")) {
			SiguienteFrase();
		}
	}
	

	IEnumerator ProgramarInicioCoordinadoConElFinDeLaCargaDelNivel() {
		// Polled every 0.1 s; only after the entry fade starts does the camera lose the animation
		// correction.
		while(!controlCargaNiveles.FadeEntradaEnElJuegoIniciado()) {
			yield return new WaitForSeconds(0.1f);
		}
		// Hacemos de nuevo el offset sin el de la animación (entrada petardo o Nessa)
		controlCamara.offsetPosicionTargetRotacion = offsetPosicionTargetRotacionPersonajeInicial;
		controlCamara.offsetObjetivo = offsetObjetivoPersonajeInicial;
		controlCamara.CambiarTipoCamara("nena",personaje,false);
		
		while(!iniciado) {
			yield return new WaitForSeconds(0.1f);
			// Loops until the loader grants permission, then unfolds the panel in 0.1 s and sets
			// iniciado.
			if (controlCargaNiveles.PermisoCargarNivel()) {
				panelTextoHistoria.transform.DOScaleY(1, 0.1f).SetEase(Ease.InQuad);
				panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(1, 0.1f).SetEase(Ease.InQuad);
				iniciado = true;
			}
		}
	}
	
	
	
	// Llamado desde el panel de este script
	public void TextosAvanzar(){
		if (avanzandoFrase) return;
		avanzandoFrase = true;
		// OnComplete calls SiguienteFrase once the panel has fully collapsed, which clears
		// avanzandoFrase.
		panelTextoHistoria.transform.DOScaleY(0, 0.1f).SetEase(Ease.OutQuad).OnComplete(() => SiguienteFrase());
		panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(0, 0.1f).SetEase(Ease.OutQuad);
	}	
	
	// Se llama desde TextosAvanzar() y desde Update()
	private void SiguienteFrase() {
		// After the increment the key names the next line, e.g. 5 gives "Final-2Texto-5"; an empty
		// text starts IrJuego.
		numFraseActual++;
		avanzandoFrase = false;
		textoHistoria.text = ProcesarTextoFraseActual();
		if (textoHistoria.text != string.Empty) {
			panelTextoHistoria.transform.DOScaleY(1, 0.1f).SetEase(Ease.InQuad);
			panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(1, 0.1f).SetEase(Ease.InQuad);
		} else {
			StartCoroutine(IrJuego());
		}
	}
	
	
	private string ProcesarTextoFraseActual () {
		// Key is the fixed prefix followed by the unpadded number.
		return Idioma.TextoHistoria("Final-2Texto-"+numFraseActual,nombrePetardo,generoNombreEsMasculino);
	}
	
	
	// Se llama cuando se termina el diálogo
	IEnumerator IrJuego() {
		// Controls return while still offset; the background fade-in covers the 0.5 s wait.
		panelTextoHistoria.SetActive(false);
		menuControles.SetActive(true);
		controlPanelesUI.FadeInPanelFondo(1,0.5f);
		
		yield return new WaitForSeconds(0.5f);
		
		personaje.GetComponent<ControlPersonaje>().RotacionPersonaje(90f,0);
		// Level's minimum height returns before the camera switches back.
		controlCamara.minPositionObjetivoY = yMinPositionObjetivoControlCamaraInicial;
		// Level objective offset plus (-7,7,-15) for one switch, then the plain level offset.
		controlCamara.offsetObjetivo = offsetObjetivoInicial + correccionOffsetObjetivoParaAnimacionPetardo;
		controlCamara.offsetPosicionTargetRotacion = offsetPosicionTargetRotacionInicial;
		controlCamara.CambiarTipoCamara("nena",personaje,true);
		
		// Fin animación, restaurando el foco de la cámara en el jugador.
		controlCamara.offsetObjetivo = offsetObjetivoInicial;
		controlCamara.CambiarTipoCamara("nena",personaje,false);
		
		controlPanelesUI.FadeOutPanelFondo(0f, 1f, false);
		panelIndicadorTiempo.transform.DOLocalMoveY(yInicialPanelIndicadorTiempo, 0.15f).SetEase(Ease.OutQuad);
		direccionConBotones.transform.DOLocalMoveY(yInicialDireccionConBotones, 0.15f).SetEase(Ease.OutQuad);
		// Ends the delay from Start on the filter tween's completion, once the controls are back.
		filtrosConBotones.transform.DOLocalMoveX(xInicialFiltrosConBotones, 0.15f).SetEase(Ease.OutQuad).OnComplete(() => controlCargaNiveles.FinRetardarPermisoEncenderMecha());
	}
}
