/*
 * Runs the closing story of The End level. Start hides the filter buttons and time indicator and
 * loads phrase 1 into a collapsed panel, but nothing appears until a trigger calls
 * IniciarTextosHistoriaFinal. That call stops the character, slides the direction buttons away and
 * opens the panel three seconds later. Phrases advance as in the other story controllers until an
 * empty one starts FinJuego. FinJuego walks the character off, fades the music and screen, stores
 * the name and gender for the results scene and loads that scene.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NivelTheEndControlTextosHistoria : MonoBehaviour
{
	public	Canvas canvasUI;

	public	Text textoHistoria;
	public	GameObject panelTextoHistoria;
	
	public	GameObject explosionFinal;

	private bool iniciado;
	private bool avanzandoFrase; // el panel se esta ocultando para pasar a la siguiente frase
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

	private int numFraseActual = 1;

	private void Start ()
	{
		controlPanelesUI = GameObject.Find("/Menu/PanelesUI").GetComponent<ControlPanelesUI>();

		controlCamara = GameObject.Find("/PackCamara").GetComponent<ControlCamara>();

        personaje = GameObject.Find("/Personaje").transform;
        // Read in Start so that both the phrase texts and the saved results can use them.
        nombrePetardo = personaje.GetComponent<IdentidadPetardo>().NombrePetardo();
        generoNombreEsMasculino = personaje.GetComponent<IdentidadPetardo>().GeneroNombreEsMasculino();

		direccionConBotones = GameObject.Find("/Menu/MenuControles/Direccion/DireccionConBotones");
		filtrosConBotones = GameObject.Find("/Menu/MenuControles/Filtros/FiltrosConBotones");
		// Only the filters' X is stored here. The direction buttons stay in place until the ending
		// starts, and their Y is stored then.
		xInicialFiltrosConBotones = filtrosConBotones.transform.localPosition.x;
		filtrosConBotones.transform.DOLocalMoveX(xInicialFiltrosConBotones + 450f, 0f).SetEase(Ease.InQuad);

		panelIndicadorTiempo = GameObject.Find("/Menu/PanelesUI/CanvasUI-MarcadorTiempo/PanelSup/PanelIndicadorTiempo");
		yInicialPanelIndicadorTiempo = panelIndicadorTiempo.transform.localPosition.y;
		panelIndicadorTiempo.transform.DOLocalMoveY(yInicialPanelIndicadorTiempo + 700f, 0f).SetEase(Ease.InQuad);

		canvasUI.worldCamera = GameObject.Find("/Menu/MenuCamera").GetComponent<Camera>();

		textoHistoria.text = ProcesarTextoFraseActual();
		panelTextoHistoria.transform.localScale = new Vector3(1f, 0f, 1f);
		panelTextoHistoria.GetComponent<CanvasGroup>().alpha = 0f;
	}

	private void Update()
	{
		// iniciado is set only by ProgramarTextosHistoriaFinal, so Submit does nothing before the
		// ending trigger fires.
		if (iniciado && !avanzandoFrase && textoHistoria.text != string.Empty)
		{
			if (Input.GetButtonDown("Submit"))
			{
				SiguienteFrase();
			}
		}
	}

	/// <summary>
	/// Entry point for the end trigger. It starts the 3 s wait that ends with the panel opening.
	/// </summary>
	public void IniciarTextosHistoriaFinal()
	{
        personaje.GetComponent<ControlPersonaje>().PararPersonajeYNoPermitirMover();

		yInicialDireccionConBotones = direccionConBotones.transform.localPosition.y;
		direccionConBotones.transform.DOLocalMoveY(yInicialDireccionConBotones - 700f, 1f).SetEase(Ease.InQuad);

		StartCoroutine(ProgramarTextosHistoriaFinal());
	}

	private IEnumerator ProgramarTextosHistoriaFinal()
	{
		yield return new WaitForSeconds(3f);

		panelTextoHistoria.transform.DOScaleY(1f, 0.1f).SetEase(Ease.InQuad);
		panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(1f, 0.1f).SetEase(Ease.InQuad);

		iniciado = true;
	}

	public void TextosAvanzar() // Llamado por el botón de avanzar en el hud del móvil
	{
		// Taps made during the 0.1 s hide are ignored until SiguienteFrase clears the flag.
		if (avanzandoFrase) return;
		avanzandoFrase = true;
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

        // An empty text for the next "The-EndTexto-" number ends the story and starts FinJuego.
        if (textoHistoria.text != string.Empty)
        {
            panelTextoHistoria.transform.DOScaleY(1f, 0.1f).SetEase(Ease.InQuad);
            panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(1f, 0.1f).SetEase(Ease.InQuad);
        }
        else
        {
            StartCoroutine(FinJuego());
        }
	}

	private string ProcesarTextoFraseActual()
	{
        return Idioma.TextoHistoria("The-EndTexto-" + numFraseActual, nombrePetardo, generoNombreEsMasculino);
	}
	
	private IEnumerator FinJuego()
	{
		// Back handling stays off for the whole sequence and is turned back on just before the
		// scene change.
		NoodleBackHandler.backHandlerInstance.backEnabled = false;
		NoodleBackHandler.backHandlerInstance.PopStack();

		panelTextoHistoria.SetActive(false);
		// Disabling the ControlCamara component stops its per-frame callbacks while the character
		// walks away.
		controlCamara.enabled = false;
        personaje.GetComponent<ControlPersonaje>().GirarYMarcharEnTheEnd();

		yield return new WaitForSeconds(2f);

		GameObject musicaGeneral = GameObject.Find("/Sonidos/MusicaGeneral");
		// The music object may be absent. Without it the sequence still waits 1.5 s.
		if (musicaGeneral != null)
		{
			musicaGeneral.GetComponent<ControlMusicaGeneral>().FadeOut(1.5f);
		}

		yield return new WaitForSeconds(1.5f);
		
		// Each wait matches the 1.5 s duration of the fade before it, so the scene loads after the
		// fade has run.
		controlPanelesUI.FadeInPanelFondo(1f, 1.5f);
		yield return new WaitForSeconds(1.5f);

		NoodleBackHandler.backHandlerInstance.backEnabled = true;
        PlayerPrefs.SetString("10-resultados The End-nombrePetardo", nombrePetardo);
        // Stored as the string form of the bool, "True" or "False", under keys prefixed with the
        // results scene name.
        PlayerPrefs.SetString("10-resultados The End-generoNombreEsMasculino", generoNombreEsMasculino.ToString());
        SceneManager.LoadScene("10-resultados The End");
	}
}
