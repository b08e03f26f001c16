/*
 * Shows a run of story phrases at the start of a level in story mode, then hands the scene back to
 * normal play. Start decides whether to run at all. If it runs, it saves the camera and UI values
 * it is about to change, moves the control widgets off screen and points the camera at
 * ovejaEnfocarCamara. It then starts a coroutine that waits for the load fade and load permission
 * before showing the text panel. Each advance, from the button or from Submit, loads the next
 * numbered phrase. The first empty phrase starts IrJuego, which restores the camera and UI and
 * releases the delayed permission.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class Nivel0x70ControlTextosHistoria : MonoBehaviour {//Control Textos Historia

    //Personajes en juego
    private Transform personaje;

    //Control Textos Historia
    [Header("Componentes UI Nivel")]
    public Canvas canvasUI;
    public Text textoHistoria; //Texto de la historia del nivel
    public GameObject panelTextoHistoria; //Panel contenedor del texto + panel fondo para la historia del nivel

    [Header("Configurar Cámara Animación")]
    public Transform ovejaEnfocarCamara;

    /// <summary>
    /// Camera offsets used while the story is shown. In Start the objective offset gets
    /// correccionOffsetObjetivoParaAnimacionOvejas added, so (-2.39, 2.3, -14.26) + (2, -5, 8) =
    /// (-0.39, -2.7, -5.74). Once the load fade has begun, the coroutine sets the plain offset.
    /// </summary>
    private Vector3 offsetPosicionTargetRotacionOveja = new Vector3(0, -0.42f, -0.21f);
    private Vector3 offsetObjetivoOveja = new Vector3(-2.39f, 2.3f, -14.26f);
    private Vector3 correccionOffsetObjetivoParaAnimacionOvejas = new Vector3(2, -5, 8);

    /// <summary>
    /// Lower limits written into ControlCamara only while the story panel is up. Start saves the
    /// level's own limits first, and IrJuego writes them back.
    /// </summary>
    private float yMinPosicionTargetRotacionControlCamaraConPanelTextoHistoria = 12;
    private float yMinPositionObjetivoControlCamaraConPanelTextoHistoria = 2;

    /// <summary>
    /// Added to the level's saved objective offset in IrJuego for the first CambiarTipoCamara call,
    /// before the plain offset is set for the second call.
    /// </summary>
    private Vector3 correccionOffsetObjetivoParaAnimacionPetardo = new Vector3(-7, 7, -15);

    /// <summary>
    /// Set to true once the panel is first shown; until then Update ignores Submit.
    /// </summary>
    private bool iniciado = false;
    /// <summary>
    /// Stops a second advance while the hide tween started by TextosAvanzar is still running.
    /// </summary>
    private bool avanzandoFrase; // el panel se esta ocultando para pasar a la siguiente frase

    //Panel Menú-Controles
    private GameObject menuControles;
    /// <summary>
    /// Widgets moved off screen during the story. Their saved starting coordinates are where
    /// IrJuego slides them back to.
    /// </summary>
    private GameObject direccionConBotones;
    private float yInicialDireccionConBotones;
    private GameObject filtrosConBotones;
    private float xInicialFiltrosConBotones;
    private GameObject panelIndicadorTiempo;
    private float yInicialPanelIndicadorTiempo;

    //Control Textos Historia
    private int numFraseActual = 1;
    private string nombrePetardo; //Ejemplo: "Pippa", "Isaías"
    private bool generoNombreEsMasculino;

    //Control Gameobjects interactuables
    private ControlPanelesUI controlPanelesUI;
    private ControlCamara controlCamara;
    private DatosNivel datosNivel;
    /// <summary>
    /// Level camera settings read from DatosNivel before this script overwrites ControlCamara, so
    /// IrJuego can restore them.
    /// </summary>
    private Vector3 offsetPosicionTargetRotacionInicial;
    private Vector3 offsetObjetivoInicial;
    private float yMinPosicionTargetRotacionControlCamaraInicial;
    private float yMinPositionObjetivoControlCamaraInicial;
    private ControlCargaNiveles controlCargaNiveles;
    private GestorPartida gestorPartida;

    void Start() {

        gestorPartida = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>();

        // Three branches disable the panel and this object: the game is not in story mode, neither
        // extra-diamond condition holds, or the level has been loaded consecutively more than
        // once. Only the remaining path shows the story.
        if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_HISTORIA) { //Tipo de juego Normal

            //Activar el Game object bajo ciertas condiciones
            if (gestorPartida.DiamantesExtraBloqueadosEnEscenarioSel() || gestorPartida.DiamanteExtraRecogidoNivelSel()) {

                controlPanelesUI = GameObject.Find("/Menu/PanelesUI").GetComponent<ControlPanelesUI>();
                controlCamara = GameObject.Find("/PackCamara").GetComponent<ControlCamara>();
                datosNivel = GameObject.Find("/Nivel").GetComponent<DatosNivel>();
                offsetPosicionTargetRotacionInicial = datosNivel.offsetPosicionTargetRotacion;
                offsetObjetivoInicial = datosNivel.offsetObjetivo;
                yMinPosicionTargetRotacionControlCamaraInicial = datosNivel.yMinPosicionTargetRotacionControlCamara;
                yMinPositionObjetivoControlCamaraInicial = datosNivel.yMinPositionObjetivoControlCamara;
                personaje = GameObject.Find("/Personaje").transform;
                controlCargaNiveles = GameObject.Find("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>();

                if (controlCargaNiveles.NumVecesSeguidasCargadoNivelActual() <= 1) {//Mostrar el texto de historia si el nivel NO se ha cargado anteriormente de manera consecutiva
                    // The permission delayed here is released only by
                    // FinRetardarPermisoEncenderMecha, when the last tween in IrJuego completes.
                    controlCargaNiveles.RetardarPermisoEncenderMecha();
                    controlCargaNiveles.AnularAnimacionInicialEstandard();
                    // Name and gender must be read before the first phrase is built below, because
                    // ProcesarTextoFraseActual passes them to every lookup.
                    nombrePetardo = personaje.GetComponent<IdentidadPetardo>().NombrePetardo();
                    generoNombreEsMasculino = personaje.GetComponent<IdentidadPetardo>().GeneroNombreEsMasculino();

                    menuControles = GameObject.Find("/Menu/MenuControles");
                    //Colocar figuras fuera de la pantalla «MenùControles»
                    direccionConBotones = GameObject.Find("/Menu/MenuControles/Direccion/DireccionConBotones");
                    filtrosConBotones = GameObject.Find("/Menu/MenuControles/Filtros/FiltrosConBotones");
                    yInicialDireccionConBotones = direccionConBotones.transform.localPosition.y;
                    // A zero-duration tween places each widget at once: the direction buttons 700
                    // units down, the filters 450 right and the time indicator 700 up, each
                    // measured from its saved start value.
                    direccionConBotones.transform.DOLocalMoveY(yInicialDireccionConBotones - 700, 0).SetEase(Ease.OutQuart);
                    xInicialFiltrosConBotones = filtrosConBotones.transform.localPosition.x;
                    filtrosConBotones.transform.DOLocalMoveX(xInicialFiltrosConBotones + 450, 0).SetEase(Ease.OutQuart);
                    menuControles.SetActive(false);//Desactivar «MenùControles»

                    //Colocar el indicador tiempo fuera de la pantalla
                    panelIndicadorTiempo = GameObject.Find("/Menu/PanelesUI/CanvasUI-MarcadorTiempo/PanelSup/PanelIndicadorTiempo");
                    yInicialPanelIndicadorTiempo = panelIndicadorTiempo.transform.localPosition.y;
                    panelIndicadorTiempo.transform.DOLocalMoveY(yInicialPanelIndicadorTiempo + 700, 0).SetEase(Ease.OutQuart);

                    // Rotation used for the story view; IrJuego later sets it to (90, 0).
                    personaje.GetComponent<ControlPersonaje>().RotacionPersonaje(0, 0);
                    controlCamara.minPosicionTargetRotacionY = yMinPosicionTargetRotacionControlCamaraConPanelTextoHistoria;
                    controlCamara.minPositionObjetivoY = yMinPositionObjetivoControlCamaraConPanelTextoHistoria;
                    controlCamara.offsetPosicionTargetRotacion = offsetPosicionTargetRotacionOveja;
                    controlCamara.offsetObjetivo = offsetObjetivoOveja + correccionOffsetObjetivoParaAnimacionOvejas;
                    controlCamara.CambiarTipoCamara("nena", ovejaEnfocarCamara, true);

                    canvasUI.worldCamera = GameObject.Find("/Menu/MenuCamera").GetComponent<Camera>();
                    // Phrase 1 is built now, while the panel is still hidden.
                    textoHistoria.text = ProcesarTextoFraseActual();
                    //«panelTextoHistoria» totalmente invisible
                    panelTextoHistoria.transform.localScale = new Vector3(1, 0, 1);
                    panelTextoHistoria.GetComponent<CanvasGroup>().alpha = 0;
                    StartCoroutine(ProgramarInicioCoordinadoConElFinDeLaCargaDelNivel());//MostrarTextoHistoria tras terminar el FadeInPanelFondo
                } else {
                    panelTextoHistoria.SetActive(false);
                    gameObject.SetActive(false);
                }

            } else { //Desactivar este contenido de nivel si el diamante extra no se ha recogido
                panelTextoHistoria.SetActive(false);
                gameObject.SetActive(false);
            }

        } else { //No se inicia este script si el tipo de juego es cualquier otro al Normal
            panelTextoHistoria.SetActive(false);
            gameObject.SetActive(false);
        }

    }

    void Update() {

        // Submit calls SiguienteFrase directly, so the 0.1 s hide played by TextosAvanzar is not
        // shown. The empty-text check stops input after the last phrase.
        if (iniciado && !avanzandoFrase && textoHistoria.text != string.Empty && Input.GetButtonDown("Submit")) {
            SiguienteFrase();
        }

    }

    //El texto de la historia aparece tras terminar el FadeInPanelFondo
    private IEnumerator ProgramarInicioCoordinadoConElFinDeLaCargaDelNivel() {
        // Polls every 0.1 s until the load fade has begun, then switches the camera from the
        // corrected offset to the plain one.
        while (!controlCargaNiveles.FadeEntradaEnElJuegoIniciado()) {
            yield return new WaitForSeconds(0.1f);
        }
        controlCamara.offsetPosicionTargetRotacion = offsetPosicionTargetRotacionOveja;
        controlCamara.offsetObjetivo = offsetObjetivoOveja;
        controlCamara.CambiarTipoCamara("nena", ovejaEnfocarCamara, false);
        // A second poll, also every 0.1 s, waits for PermisoCargarNivel before revealing the panel
        // and setting iniciado.
        while (!iniciado) {
            yield return new WaitForSeconds(0.1f);
            if (controlCargaNiveles.PermisoCargarNivel()) {
                panelTextoHistoria.transform.DOScaleY(1, 0.1f).SetEase(Ease.OutQuart);
                panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(1, 0.1f).SetEase(Ease.OutQuart);
                iniciado = true;
            }
        }
    }

    //Botón Textos Avanzar
    public void TextosAvanzar() {
        // Blocks a second press, and Submit in Update, while the 0.1 s hide runs. SiguienteFrase
        // clears the flag when the scale tween completes.
        if (avanzandoFrase) return;
        avanzandoFrase = true;
        panelTextoHistoria.transform.DOScaleY(0, 0.1f).SetEase(Ease.InQuart).OnComplete(() => SiguienteFrase());
        panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(0, 0.1f).SetEase(Ease.InQuart);
    }

    //Métodos privados
    private void SiguienteFrase() {
        // After phrase 1 the key becomes "Nivel0x70Texto-2". An empty result ends the story and
        // starts IrJuego instead of showing the panel.
        numFraseActual += 1;
        avanzandoFrase = false;
        textoHistoria.text = ProcesarTextoFraseActual();
        if (textoHistoria.text != string.Empty) {
            panelTextoHistoria.transform.DOScaleY(1, 0.1f).SetEase(Ease.OutQuart);
            panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(1, 0.1f).SetEase(Ease.OutQuart);
        } else {
            StartCoroutine(IrJuego());
        }
    }

    private string ProcesarTextoFraseActual() {
        return Idioma.TextoHistoria("Nivel0x70Texto-" + numFraseActual, nombrePetardo, generoNombreEsMasculino);
    }

    /// <summary>
    /// Hides the panel, fades the background in over 0.5 s and waits that same 0.5 s. It then
    /// restores the rotation, camera limits and offsets, fades the background out and slides the
    /// widgets back over 0.15 s.
    /// </summary>
    private IEnumerator IrJuego() {
        panelTextoHistoria.SetActive(false);
        menuControles.SetActive(true);
        controlPanelesUI.FadeInPanelFondo(1, 0.5f);
        yield return new WaitForSeconds(0.5f);

        personaje.GetComponent<ControlPersonaje>().RotacionPersonaje(90, 0);
        controlCamara.minPosicionTargetRotacionY = yMinPosicionTargetRotacionControlCamaraInicial;
        controlCamara.minPositionObjetivoY = yMinPositionObjetivoControlCamaraInicial;
        controlCamara.offsetObjetivo = offsetObjetivoInicial + correccionOffsetObjetivoParaAnimacionPetardo;
        controlCamara.offsetPosicionTargetRotacion = offsetPosicionTargetRotacionInicial;
        // Called twice in a row: first with the corrected offset and true, then with the level's
        // plain offset and false.
        controlCamara.CambiarTipoCamara("nena", personaje.transform, true);
        controlCamara.offsetObjetivo = offsetObjetivoInicial;
        controlCamara.CambiarTipoCamara("nena", personaje.transform, false);

        //Mostrar menú controles
        controlPanelesUI.FadeOutPanelFondo(0, 1, false);
        panelIndicadorTiempo.transform.DOLocalMoveY(yInicialPanelIndicadorTiempo, 0.15f).SetEase(Ease.InQuart);
        direccionConBotones.transform.DOLocalMoveY(yInicialDireccionConBotones, 0.15f).SetEase(Ease.InQuart);
        // Only the filters tween carries the completion callback. It has the same 0.15 s duration
        // as the other two, so the permission is released as all three finish.
        filtrosConBotones.transform.DOLocalMoveX(xInicialFiltrosConBotones, 0.15f).SetEase(Ease.InQuart).OnComplete(() => controlCargaNiveles.FinRetardarPermisoEncenderMecha());
    }

}
