/*
 * Plays the Final-3 intro story, but only on the first consecutive load of the level. Start moves
 * the controls and time indicator off-screen, points the camera at the character and loads phrase
 * 1 into a collapsed panel. A coroutine waits for the level's entry fade and for load permission,
 * then opens the panel and sets iniciado. Phrases advance through Submit in Update or through
 * TextosAvanzar, each fetched by number. When a phrase comes back empty, IrJuego restores the
 * camera and HUD and calls FinRetardarPermisoEncenderMecha, which closes the delay requested in
 * Start.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NivelFinal3ControlTextosHistoria : MonoBehaviour
{
	public	Canvas canvasUI;

	public	Text textoHistoria;
	public	GameObject panelTextoHistoria;

	private float yMinPositionObjetivoControlCamaraConPanelTextoHistoria;
	private bool iniciado;
	private bool avanzandoFrase; // el panel se esta ocultando para pasar a la siguiente frase
    private GameObject menuControles;
    private GameObject direccionConBotones;
	private float yInicialDireccionConBotones;
	private GameObject filtrosConBotones;
	private float xInicialFiltrosConBotones;
	private GameObject panelIndicadorTiempo;
	private float yInicialPanelIndicadorTiempo;
	private Transform personaje;
	private string nombrePetardo;
	private bool generoNombreEsMasculino;

	private ControlPanelesUI controlPanelesUI;

	private ControlCamara controlCamara;
	private DatosNivel datosNivel;
	private Vector3 offsetPosicionTargetRotacionInicial;
	private Vector3 offsetObjetivoInicial;
	private float yMinPositionObjetivoControlCamaraInicial;
	private Vector3 offsetPosicionTargetRotacionPersonajeInicial = new Vector3(0f, 1f, 0f);
	private Vector3 offsetObjetivoPersonajeInicial = new Vector3(-20f, 1f, -10f);

    private ControlCargaNiveles controlCargaNiveles;

    /// <summary>
    /// Added to the character offset for the first camera call only: (-20,1,-10) plus (7,0,3) gives
    /// (-13,1,-7) in Start, and the coroutine then switches to the plain (-20,1,-10).
    /// </summary>
    private Vector3 correccionOffsetObjetivoParaAnimacionInicial = new Vector3(7f, 0f, 3f);
    /// <summary>
    /// Added to the level's own offsetObjetivo for the first camera call in IrJuego. For example, a
    /// level offset of (0,5,-10) becomes (-7,12,-25) before the second call uses the plain value.
    /// </summary>
    private Vector3 correccionOffsetObjetivoParaAnimacionPetardo = new Vector3(-7f, 7f, -15f);

    /// <summary>
    /// One-based phrase index that is appended to the key, so the first phrase read is
    /// "Final-3Texto-1".
    /// </summary>
    private int numFraseActual = 1;

    private void Start ()
	{
		controlPanelesUI = GameObject.Find("/Menu/PanelesUI").GetComponent<ControlPanelesUI>();

        controlCamara = GameObject.Find("/PackCamara").GetComponent<ControlCamara>();
        datosNivel = GameObject.Find("/Nivel").GetComponent<DatosNivel>();
        // The level's camera settings are saved before Start overwrites the camera's values, so
        // IrJuego can put them back.
        offsetPosicionTargetRotacionInicial = datosNivel.offsetPosicionTargetRotacion;
        offsetObjetivoInicial = datosNivel.offsetObjetivo;
        yMinPositionObjetivoControlCamaraInicial = datosNivel.yMinPositionObjetivoControlCamara;

        personaje = GameObject.Find("/Personaje").transform;

        controlCargaNiveles = GameObject.Find("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>();

        // The story runs only when the level has been loaded at most once in a row. Otherwise the
        // panel and this object are deactivated, which also stops Update.
        if (controlCargaNiveles.NumVecesSeguidasCargadoNivelActual() <= 1)
        {
            // Paired with FinRetardarPermisoEncenderMecha, which runs when the HUD finishes
            // sliding back in IrJuego.
            controlCargaNiveles.RetardarPermisoEncenderMecha();
            controlCargaNiveles.AnularAnimacionInicialEstandard();
            nombrePetardo = personaje.GetComponent<IdentidadPetardo>().NombrePetardo();
            generoNombreEsMasculino = personaje.GetComponent<IdentidadPetardo>().GeneroNombreEsMasculino();

            menuControles = GameObject.Find("/Menu/MenuControles");
            direccionConBotones = GameObject.Find("/Menu/MenuControles/Direccion/DireccionConBotones");
            filtrosConBotones = GameObject.Find("/Menu/MenuControles/Filtros/FiltrosConBotones");

            yInicialDireccionConBotones = direccionConBotones.transform.localPosition.y;
            // Zero-duration tweens move the HUD at once: the buttons 700 down, the filters 450
            // right and the time indicator 700 up. The stored original values are the targets used
            // in IrJuego.
            direccionConBotones.transform.DOLocalMoveY(yInicialDireccionConBotones - 700f, 0f).SetEase(Ease.InQuad);
            xInicialFiltrosConBotones = filtrosConBotones.transform.localPosition.x;
            filtrosConBotones.transform.DOLocalMoveX(xInicialFiltrosConBotones + 450f, 0f).SetEase(Ease.InQuad);

            menuControles.SetActive(false);

            panelIndicadorTiempo = GameObject.Find("/Menu/PanelesUI/CanvasUI-MarcadorTiempo/PanelSup/PanelIndicadorTiempo");
            yInicialPanelIndicadorTiempo = panelIndicadorTiempo.transform.localPosition.y;
            panelIndicadorTiempo.transform.DOLocalMoveY(yInicialPanelIndicadorTiempo + 700f, 0f).SetEase(Ease.InQuad);

            personaje.GetComponent<ControlPersonaje>().RotacionPersonaje(90f, 0f);

            controlCamara.minPositionObjetivoY = yMinPositionObjetivoControlCamaraConPanelTextoHistoria;
            controlCamara.offsetPosicionTargetRotacion = offsetPosicionTargetRotacionPersonajeInicial;
            controlCamara.offsetObjetivo = offsetObjetivoPersonajeInicial + correccionOffsetObjetivoParaAnimacionInicial;
            // First camera call, using the corrected offset and true. The coroutine repeats the
            // call with the plain offset and false once the entry fade has begun.
            controlCamara.CambiarTipoCamara("nena", personaje.transform, true);

            canvasUI.worldCamera = GameObject.Find("/Menu/MenuCamera").GetComponent<Camera>();

            // Phrase 1 is loaded now, but the panel stays at zero height and fully transparent
            // until the coroutine opens it.
            textoHistoria.text = ProcesarTextoFraseActual();
			panelTextoHistoria.transform.localScale = new Vector3(1f, 0f, 1f);
			panelTextoHistoria.GetComponent<CanvasGroup>().alpha = 0f;
			
			StartCoroutine(ProgramarInicioCoordinadoConElFinDeLaCargaDelNivel());
		}
		else
		{
			panelTextoHistoria.SetActive(false);
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Polls every 0.1 s. It first waits until the entry fade has started, then until
	/// ControlCargaNiveles grants load permission.
	/// </summary>
	private IEnumerator ProgramarInicioCoordinadoConElFinDeLaCargaDelNivel()
	{
        while (!controlCargaNiveles.FadeEntradaEnElJuegoIniciado())
        {
            yield return new WaitForSeconds(0.1f);
        }

        controlCamara.offsetPosicionTargetRotacion = offsetPosicionTargetRotacionPersonajeInicial;
        controlCamara.offsetObjetivo = offsetObjetivoPersonajeInicial;
        controlCamara.CambiarTipoCamara("nena", personaje.transform, false);
        
        while (!iniciado)
        {
            yield return new WaitForSeconds(0.1f);

            if (controlCargaNiveles.PermisoCargarNivel())
            {
                panelTextoHistoria.transform.DOScaleY(1f, 0.1f).SetEase(Ease.InQuad);
                panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(1f, 0.1f).SetEase(Ease.InQuad);

                // Setting this together with opening the panel is what lets Update accept Submit.
                iniciado = true;
            }
        }
	}

	private void Update()
	{
		// Empty text means the last phrase has passed and IrJuego is running, so input is ignored.
		// avanzandoFrase blocks Submit while a hide tween is pending.
		if (iniciado && !avanzandoFrase && textoHistoria.text != string.Empty)
		{
			if (Input.GetButtonDown("Submit"))
			{
				// Submit moves straight to the next phrase, without the hide animation that
				// TextosAvanzar plays.
				SiguienteFrase();
			}
		}
	}

	public void TextosAvanzar() // Llamado por el botón de avanzar en el hud del móvil
	{
		// Taps made during the 0.1 s hide are dropped. SiguienteFrase clears the flag.
		if (avanzandoFrase) return;
		avanzandoFrase = true;
		// The next phrase is fetched only after the scale tween completes. The fade runs alongside
		// it with the same duration.
		panelTextoHistoria.transform.DOScaleY(0f, 0.1f).SetEase(Ease.OutQuad).OnComplete(() => {
            SiguienteFrase();
        });
		panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(0f, 0.1f).SetEase(Ease.OutQuad);
	}

	private void SiguienteFrase()
	{
        numFraseActual++;
        avanzandoFrase = false;

        textoHistoria.text = ProcesarTextoFraseActual();

        // An empty phrase ends the story. For example, after phrase 3 the index becomes 4, and if
        // "Final-3Texto-4" yields empty text, IrJuego starts.
        if (textoHistoria.text != string.Empty)
        {
            panelTextoHistoria.transform.DOScaleY(1f, 0.1f).SetEase(Ease.InQuad);
            panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(1f, 0.1f).SetEase(Ease.InQuad);
        }
        else
        {
            StartCoroutine(IrJuego());
        }
	}

	private string ProcesarTextoFraseActual()
	{
        // The name and gender flag read in Start are passed along with the key.
        return Idioma.TextoHistoria("Final-3Texto-" + numFraseActual, nombrePetardo, generoNombreEsMasculino);
	}
	
	private IEnumerator IrJuego()
	{
        panelTextoHistoria.SetActive(false);

        // This menu was deactivated in Start and is reactivated here before its buttons slide
        // back.
        menuControles.SetActive(true);

		controlPanelesUI.FadeInPanelFondo(1f, 0.5f);
		// Waits the same 0.5 s that was passed to FadeInPanelFondo before changing the camera.
		yield return new WaitForSeconds(0.5f);

        personaje.GetComponent<ControlPersonaje>().RotacionPersonaje(90f, 0f);

        controlCamara.minPositionObjetivoY = yMinPositionObjetivoControlCamaraInicial;
        controlCamara.offsetObjetivo = offsetObjetivoInicial + correccionOffsetObjetivoParaAnimacionPetardo;
		controlCamara.offsetPosicionTargetRotacion = offsetPosicionTargetRotacionInicial;
		// Same two-step camera pattern as the intro: the first call uses the corrected offset and
		// true, the second uses the level's plain offset and false.
		controlCamara.CambiarTipoCamara("nena", personaje.transform, true);

		controlCamara.offsetObjetivo = offsetObjetivoInicial;
		controlCamara.CambiarTipoCamara("nena", personaje.transform, false);
        controlPanelesUI.FadeOutPanelFondo(0f, 1f, false);

		panelIndicadorTiempo.transform.DOLocalMoveY(yInicialPanelIndicadorTiempo, 0.15f).SetEase(Ease.OutQuad);

		direccionConBotones.transform.DOLocalMoveY(yInicialDireccionConBotones, 0.15f).SetEase(Ease.OutQuad);
		// The delay requested in Start is lifted only when the filter buttons finish their 0.15 s
		// slide back.
		filtrosConBotones.transform.DOLocalMoveX(xInicialFiltrosConBotones, 0.15f).SetEase(Ease.OutQuad).OnComplete(() => {
            controlCargaNiveles.FinRetardarPermisoEncenderMecha();
        });
	}
}
