/*
 * Runs the in-level UI panels: a background fader, informational panels that close by themselves
 * (act title and firecracker name), a yes/no question panel, end-of-level panels for story and
 * pinyata modes, and a lives panel that leads either to restarting the level or to the "2-home"
 * scene. Except for the background and the mini name panel, each panel enters through
 * AnimacionPanelEntra and leaves through AnimacionPanelSale. These tween scale and CanvasGroup
 * alpha with DOTween and report the panel's name to ControlFocoJuego. Callers that must wait for a
 * panel to start leaving yield on the Esperar... coroutines, which poll flags set when the exit
 * begins.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

// Paneles de la escena del juego (fondo, acto, nombre del petardo, pregunta, fin de nivel y vidas),
// equivalente a ControlPanelesUI_Intro en la escena de la home
public class ControlPanelesUI : MonoBehaviour {

    // Variables que visualizan paneles
    public GameObject panelEvitarInteraccionUsuario;
    public GameObject panelFondo;
    public GameObject panelActo;
    public GameObject panelNombrePetardo;
    public GameObject miniPanelNombrePetardo;
    public GameObject panelPregunta;
    public GameObject panelFinNivel;
    public GameObject panelFinNivelPinyata;
    public GameObject panelVidas;

    /// <summary>
    /// Seconds an informational panel stays on screen before its exit starts. It is also the delay
    /// before the mini name panel fades.
    /// </summary>
    public float segundosVisualizarPanelInformativo = 2f;

    /// <summary>
    /// Set to true by the ProgramarSalirPanelInformativo callback when the act panel starts
    /// leaving. MostrarPanelActo clears it again.
    /// </summary>
    private bool iniciarSalirPanelActo;
    private bool iniciarSalirPanelNombrePetardo;
    /// <summary>
    /// Starts true, so EsperarInicioAnimacionSalirPanelPregunta returns at once when no question
    /// has been shown. Only a known question clears it.
    /// </summary>
    private bool iniciarSalirPanelPregunta = true;
    /// <summary>
    /// Key of the question on screen. The accept and cancel buttons branch on it, and
    /// CerrarPanelPregunta empties it.
    /// </summary>
    private string panelPregunta_preguntaSeleccionada = string.Empty;
    /// <summary>
    /// Blocks a second press of an end-of-level button until the next end-of-level panel is shown,
    /// which resets it.
    /// </summary>
    private bool botonPanelPulsado;

    // Helpers
    private GestorPartida gestorPartida;
    private ControlFocoJuego controlFocoJuego;
    private ControlVerFocoOpcionSeleccionada controlVerFocoOpcionSeleccionada;


    private void Awake () {
        // The object is looked up by its absolute path. If no root object named "GestorPartida"
        // exists, GetComponent is called on null and Awake throws.
        gestorPartida = GameObject.Find ("/GestorPartida").GetComponent<GestorPartida> ();
        controlVerFocoOpcionSeleccionada = GameObject.Find ("/GestorPartida").GetComponent<ControlVerFocoOpcionSeleccionada> ();
        // ControlFocoJuego must sit on this same GameObject, because the enter and exit animations
        // call it with no null check.
        controlFocoJuego = this.gameObject.GetComponent<ControlFocoJuego> ();

        // El nivel empieza tapado por el panelFondo (lo destapa ControlCargaNiveles con FadeOutPanelFondo)
        panelFondo.SetActive (true);
        // Starting fully opaque lets FadeOutPanelFondo reveal the level from black.
        panelFondo.GetComponent<CanvasGroup> ().alpha = 1f;
    }


    public void FadeInPanelFondo (float alphaPanel = 1.0f, float duracionFade = 1.0f) {
        // Killing the running tween drops a pending fade-out OnComplete. Without it, that callback
        // could deactivate the panel partway through this fade-in.
        panelFondo.GetComponent<CanvasGroup> ().DOKill ();
        panelFondo.SetActive (true);
        panelFondo.GetComponent<CanvasGroup> ().DOFade (alphaPanel, duracionFade).SetEase (Ease.OutQuad);
    }

    /// <summary>
    /// The panel is deactivated only when the fade completes, and only if panelActivoAlfinalDelFade
    /// is false. Passing true with alpha 0.3, for example, leaves it visible as a partial veil.
    /// </summary>
    public void FadeOutPanelFondo (float alphaPanel = 0.0f, float duracionFade = 1.0f, bool panelActivoAlfinalDelFade = false) {
        panelFondo.GetComponent<CanvasGroup> ().DOKill ();
        panelFondo.GetComponent<CanvasGroup> ().DOFade (alphaPanel, duracionFade).SetEase (Ease.InQuad).OnComplete (() => {
            panelFondo.SetActive (panelActivoAlfinalDelFade);
        });
    }

    public void ActivarBoxColliderPanelFondo () {
        panelFondo.GetComponent<BoxCollider> ().enabled = true;
    }

    public void DesactivarBoxColliderPanelFondo () {
        panelFondo.GetComponent<BoxCollider> ().enabled = false;
    }


    // Paneles informativos: entran, se ven un tiempo y salen solos
    public void MostrarPanelActo () {
        // The flag is cleared before the panel shows. Otherwise a waiter would slip through on a
        // value left from an earlier showing.
        iniciarSalirPanelActo = false;
        // The key is built from the scenario and the level. For example, escenarioSel 1 and
        // nivelSel 3 give "PanelActo[1,3]-Titulo". A key with no text logs a warning and shows an
        // empty title.
        panelActo.transform.Find ("Titulo").GetComponent<Text> ().text = Idioma.Texto ("PanelActo[" + GestorPartida.escenarioSel + "," + GestorPartida.nivelSel + "]-Titulo");
        AnimacionPanelEntra (panelActo, 0f, 1f);
        // Entry starts at once. After segundosVisualizarPanelInformativo (2 s by default) the flag
        // is set and the exit runs at speed 1, which takes 0.6 s.
        StartCoroutine (ProgramarSalirPanelInformativo (panelActo, () => iniciarSalirPanelActo = true));
    }

    /// <summary>
    /// Yields once per frame until the act panel starts leaving.
    /// </summary>
    public IEnumerator EsperarInicioAnimacionSalirPanelActo () {
        while (!iniciarSalirPanelActo) {
            yield return 0;
        }
    }

    public void MostrarPanelNombrePetardo () {
        iniciarSalirPanelNombrePetardo = false;
        // The name text comes from the player's current IdentidadPetardo, so it changes after each
        // new identity.
        panelNombrePetardo.transform.Find ("Nombre").GetComponent<Text> ().text = TextoNombrePetardo ();
        AnimacionPanelEntra (panelNombrePetardo, 0f, 1f);
        StartCoroutine (ProgramarSalirPanelInformativo (panelNombrePetardo, () => iniciarSalirPanelNombrePetardo = true));
    }

    public IEnumerator EsperarInicioAnimacionSalirPanelNombrePetardo () {
        while (!iniciarSalirPanelNombrePetardo) {
            yield return 0;
        }
    }

    /// <summary>
    /// Shown at full alpha with no entry tween and no focus change. After the display delay it
    /// fades for 0.5 s, then it is deactivated.
    /// </summary>
    public void MostrarMiniPanelNombrePetardo () {
        miniPanelNombrePetardo.transform.Find ("Nombre").GetComponent<Text> ().text = TextoNombrePetardo ();
        miniPanelNombrePetardo.SetActive (true);
        miniPanelNombrePetardo.GetComponent<CanvasGroup> ().alpha = 1f;
        miniPanelNombrePetardo.GetComponent<CanvasGroup> ().DOFade (0f, 0.5f).SetDelay (segundosVisualizarPanelInformativo).OnComplete (() => {
            miniPanelNombrePetardo.SetActive (false);
        });
    }

    private string TextoNombrePetardo () {
        IdentidadPetardo identidadPetardo = GameObject.Find ("/Personaje").GetComponent<IdentidadPetardo> ();
        // TextoHistoria puts the name in place of {nombre} and picks the masculine or feminine
        // form of each {a|b} group.
        return Idioma.TextoHistoria ("PanelNombrePetardo-Texto", identidadPetardo.NombrePetardo (), identidadPetardo.GeneroNombreEsMasculino ());
    }

    private IEnumerator ProgramarSalirPanelInformativo (GameObject panel, System.Action alIniciarSalir) {
        yield return new WaitForSeconds (segundosVisualizarPanelInformativo);
        // The callback runs before the exit tween starts. This lets waiters resume as the panel
        // begins to leave, not after it has gone.
        alIniciarSalir ();
        AnimacionPanelSale (panel, 1f);
    }


    // PanelPregunta
    public void MostrarPanelPregunta (string pregunta, float velocidadVisualizarPanel = 2f) {
        // Only "TiempoExtraNivelDificil" is handled. Any other key logs an error, shows nothing
        // and sets the exit flag, so waiters do not hang.
        switch (pregunta) {
        case "TiempoExtraNivelDificil":
            panelPregunta.transform.Find ("Contenido/PanelCentral/TextoPregunta").GetComponent<Text> ().text = Idioma.Texto ("PanelPregunta-TextoPregunta-TiempoExtraNivelDificil");
            panelPregunta.transform.Find ("Contenido/Botones/Aceptar/Text").GetComponent<Text> ().text = Idioma.Texto ("PanelPregunta-TextoBotonAceptar-TiempoExtraNivelDificil");
            panelPregunta.transform.Find ("Contenido/Botones/Cancelar/Text").GetComponent<Text> ().text = Idioma.Texto ("PanelPregunta-TextoPregunta-TextoBotonCancelar");
            panelPregunta_preguntaSeleccionada = pregunta;
            iniciarSalirPanelPregunta = false;
            // The back action is made to cancel the question. CerrarPanelPregunta pops this entry
            // when either button closes the panel.
            NoodleBackHandler.backHandlerInstance.PushToBackStack (BotonCancelarPanelPregunta);
            // The default speed of 2 makes the entry tween 0.8 / 2 = 0.4 s long.
            AnimacionPanelEntra (panelPregunta, 0f, velocidadVisualizarPanel);
            break;

        default:
            Debug.LogError ("*** ERROR *** pregunta='" + pregunta + "' no contemplada en MostrarPanelPregunta()");
            iniciarSalirPanelPregunta = true;
            break;
        }
    }

    /// <summary>
    /// With infinite lives, extra time is granted directly. Otherwise it is granted in the callback
    /// of the SDK video call. Either way the panel closes at once, without waiting for the video.
    /// </summary>
    public void BotonAceptarPanelPregunta () {
        if (panelPregunta_preguntaSeleccionada == "TiempoExtraNivelDificil") {
            ControlMenuEnergia controlMenuEnergia = GameObject.Find ("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia> ();
            if (gestorPartida.HayVidasInfinitas ()) {
                controlMenuEnergia.TiempoExtraNivelDificil ();
            } else {
                CytarenSdk.PlayVideo (() => controlMenuEnergia.TiempoExtraNivelDificil ());
            }
        }
        CerrarPanelPregunta ();
    }

    /// <summary>
    /// Also reached by the back action. It tells ControlCargaNiveles that the extra time was
    /// refused.
    /// </summary>
    public void BotonCancelarPanelPregunta () {
        if (panelPregunta_preguntaSeleccionada == "TiempoExtraNivelDificil") {
            GameObject.Find ("/ControlCargaNiveles").GetComponent<ControlCargaNiveles> ().RechazarTiempoExtraNivelDificil ();
        }
        CerrarPanelPregunta ();
    }

    /// <summary>
    /// Closes at speed 2 (0.6 / 2 = 0.3 s). Emptying the question key makes later accept or cancel
    /// calls skip the question-specific step.
    /// </summary>
    private void CerrarPanelPregunta () {
        NoodleBackHandler.backHandlerInstance.PopStack ();
        panelPregunta_preguntaSeleccionada = string.Empty;
        iniciarSalirPanelPregunta = true;
        AnimacionPanelSale (panelPregunta, 2f);
    }

    public IEnumerator EsperarInicioAnimacionSalirPanelPregunta () {
        while (!iniciarSalirPanelPregunta) {
            yield return 0;
        }
    }


    // Paneles de fin de nivel (modo historia y modo pinyata)
    public void MostrarPanelFinNivel (GestorPartida.PuntuacionNivel puntuacionNivel, GestorPartida.PuntuacionNivel puntuacionNivelPartidasAnteriores) {
        // The time shown is the elapsed-seconds count kept by ControlMenuEnergia.
        float segundos = GameObject.Find ("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia> ().ObtenerSegundosTranscurridos ();
        Transform panelCentral = panelFinNivel.transform.Find ("PanelCentral");
        panelCentral.Find ("Titulo").GetComponent<Text> ().text = Idioma.Texto ("PanelFinNivel-Titulo");
        // One decimal place: 12.34 s shows as "12.3" followed by the localized unit.
        panelCentral.Find ("Tiempo").GetComponent<Text> ().text = segundos.ToString ("0.0") + Idioma.Texto ("PanelNiveles-segundos");
        // Each medal shows when the time is at or below its threshold. With thresholds of 10 s
        // (honour), 15 s (silver) and 20 s (bronze), a time of 14 s shows silver and bronze but
        // not honour.
        panelCentral.Find ("MedallaHonor").gameObject.SetActive (segundos <= puntuacionNivel.minimoTiempoObtenerMedallaHonor);
        panelCentral.Find ("MedallaPlata").gameObject.SetActive (segundos <= puntuacionNivel.minimoTiempoObtenerMedallaPlata);
        panelCentral.Find ("MedallaBronce").gameObject.SetActive (segundos <= puntuacionNivel.minimoTiempoObtenerMedallaBronce);
        // "New record" shows when the best time differs from the best of earlier games.
        panelCentral.Find ("NuevoRecord").gameObject.SetActive (puntuacionNivelPartidasAnteriores.mejorTiempo != puntuacionNivel.mejorTiempo);
        botonPanelPulsado = false;
        // The panel waits 0.5 s before entering.
        AnimacionPanelEntra (panelFinNivel, 0.5f, 1f);
    }

    /// <summary>
    /// Pinyata variant: it shows only the title, the time and the new-record mark, with no medals.
    /// </summary>
    public void MostrarPanelFinNivelPinyata (GestorPartida.PuntuacionNivelPinyata puntuacionNivelPinyata, GestorPartida.PuntuacionNivelPinyata puntuacionNivelPinyataPartidasAnteriores) {
        float segundos = GameObject.Find ("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia> ().ObtenerSegundosTranscurridos ();
        Transform panelCentral = panelFinNivelPinyata.transform.Find ("PanelCentral");
        panelCentral.Find ("Titulo").GetComponent<Text> ().text = Idioma.Texto ("PanelFinNivelPinyata-Titulo");
        panelCentral.Find ("Tiempo").GetComponent<Text> ().text = segundos.ToString ("0.0") + Idioma.Texto ("PanelNiveles-segundos");
        panelCentral.Find ("NuevoRecord").gameObject.SetActive (puntuacionNivelPinyataPartidasAnteriores.mejorTiempo != puntuacionNivelPinyata.mejorTiempo);
        botonPanelPulsado = false;
        AnimacionPanelEntra (panelFinNivelPinyata, 0.5f, 1f);
    }

    public void BotonSiguienteNivelPanelFinNivel () {
        if (!botonPanelPulsado) {
            botonPanelPulsado = true;
            CerrarPanelesFinNivel ();
            int escenarioSiguiente, nivelSiguiente;
            // In pinyata mode, when SiguienteEscenarioNivel reports no further level, play goes to
            // the pinyata ending scene. In every other case ControlMenuFinPuzzle schedules the
            // next level. The out values are not used here.
            if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_PINYATA && !gestorPartida.SiguienteEscenarioNivel (out escenarioSiguiente, out nivelSiguiente)) {
                StartCoroutine (ProgramarIrEscena ("10-resultados The End Pinyata"));   // tras el ultimo nivel pinyata, su final
            } else {
                GameObject.Find ("/Menu/MenuFinPuzzle").GetComponent<ControlMenuFinPuzzle> ().IniciarProgramarIrNivelSiguiente ();
            }
        }
    }

    /// <summary>
    /// Fades the background to opaque over 0.5 s and waits that long, so the scene load happens
    /// behind a fully covered screen.
    /// </summary>
    private IEnumerator ProgramarIrEscena (string nombreEscena) {
        FadeInPanelFondo (1f, 0.5f);
        yield return new WaitForSeconds (0.5f);
        SceneManager.LoadScene (nombreEscena);
    }

    public void BotonRepetirNivelPanelFinNivel () {
        if (!botonPanelPulsado) {
            botonPanelPulsado = true;
            CerrarPanelesFinNivel ();
            GameObject.Find ("/Menu/MenuFinPuzzle").GetComponent<ControlMenuFinPuzzle> ().IniciarProgramarRepetirNivelActual (true);
        }
    }

    /// <summary>
    /// Only an active panel is animated out. This avoids tweening a hidden panel and telling
    /// ControlFocoJuego about a panel that is not showing.
    /// </summary>
    private void CerrarPanelesFinNivel () {
        if (panelFinNivel.activeSelf) {
            AnimacionPanelSale (panelFinNivel, 1f);
        }
        if (panelFinNivelPinyata.activeSelf) {
            AnimacionPanelSale (panelFinNivelPinyata, 1f);
        }
    }


    // PanelVidas: vida perdida o vidas obtenidas, y despues se reinicia el nivel (sin vidas se vuelve a la home)
    public void MostrarVidaPerdidaYReiniciarPartida (GameObject efectoExplosion) {
        int numVidasDespues = gestorPartida.VidasActuales ();
        // The life is already gone when this runs, so one is added back for the "before" count: 2
        // lives now means 3 before. With infinite lives both counts are equal.
        int numVidasAntes = gestorPartida.HayVidasInfinitas () ? numVidasDespues : numVidasDespues + 1;
        if (ControlIntersitialAds.PermisoMostrarInterstitialAd ()) {
            ControlIntersitialAds.MostrarInterstitialAd ();
        }
        StartCoroutine (AnimacionVidasYReiniciarPartida (numVidasAntes, numVidasDespues, efectoExplosion));
    }

    /// <summary>
    /// The caller supplies both counts. There is no explosion to hide afterwards.
    /// </summary>
    public void MostrarVidasObtenidasYReiniciarPartida (int numVidasAntes, int numVidasDespues) {
        StartCoroutine (AnimacionVidasYReiniciarPartida (numVidasAntes, numVidasDespues, null));
    }

    /// <summary>
    /// Timeline: both labels show the old count, the background dims to alpha 0.7 and the panel
    /// enters after 0.5 s. At 1.5 s the current label changes and the old one fades. At 3 s the
    /// panel leaves.
    /// </summary>
    private IEnumerator AnimacionVidasYReiniciarPartida (int numVidasAntes, int numVidasDespues, GameObject efectoExplosion) {
        Text numPetardosAnterior = panelVidas.transform.Find ("MargenesSeguridad/PanelCentral/NumPetardosAnterior").GetComponent<Text> ();
        Text numPetardosActual = panelVidas.transform.Find ("MargenesSeguridad/PanelCentral/NumPetardosActual").GetComponent<Text> ();
        panelVidas.transform.Find ("MargenesSeguridad/PanelCentral/Titulo").GetComponent<Text> ().text = Idioma.Texto ("PanelVidas-Titulo");
        numPetardosAnterior.text = numVidasAntes.ToString ();
        numPetardosActual.text = numVidasAntes.ToString ();

        FadeInPanelFondo (0.7f, 0.5f);
        AnimacionPanelEntra (panelVidas, 0.5f, 1f);
        yield return new WaitForSeconds (1.5f);

        // With infinite lives, a localized literal replaces the number.
        numPetardosActual.text = gestorPartida.HayVidasInfinitas () ? Idioma.Texto ("PanelObtenerVidas-LiteralNumPetardosInfinitos") : numVidasDespues.ToString ();
        numPetardosAnterior.DOFade (0f, 0.5f);
        yield return new WaitForSeconds (1.5f);

        AnimacionPanelSale (panelVidas, 1f);
        if (efectoExplosion != null) {
            efectoExplosion.SetActive (false);
        }

        // The level restarts while any life is left or lives are infinite. Otherwise interstitial
        // ads are ended and the nested ProgramarIrEscena coroutine fades out and loads "2-home".
        if (gestorPartida.HayVidasInfinitas () || gestorPartida.VidasActuales () > 0) {
            GameObject.Find ("/Menu/MenuFinPuzzle").GetComponent<ControlMenuFinPuzzle> ().IniciarProgramarRepetirNivelActual (false);
        } else {
            ControlIntersitialAds.FinalizarIntersitialAdsPorFinVidas ();
            yield return ProgramarIrEscena ("2-home");
        }
    }


    // LANZAMIENTO DE LOS PANELES MEDIANTE ANIMACIONES (como en ControlPanelesUI_Intro)
    private void AnimacionPanelEntra (GameObject panel, float esperaInicioAnimacion = 0.0f, float velocidadVisualizarPanel = 1) {
        // Alpha and scale are reset immediately, so the panel appears small and transparent even
        // after a start delay. SetAsLastSibling draws it above its siblings.
        panel.GetComponent<CanvasGroup> ().alpha = 0;
        panel.transform.localScale = new Vector3 (0.85f, 0.85f, 0.85f);
        panel.transform.SetAsLastSibling ();
        StartCoroutine (LanzarAnimacionPanelEntra (panel, esperaInicioAnimacion, velocidadVisualizarPanel));

        // Focus moves to the new panel immediately, before any start delay.
        controlFocoJuego.NuevoPanelEntra (NombrePanelFoco (panel));
    }

    private IEnumerator LanzarAnimacionPanelEntra (GameObject panel, float esperaInicioAnimacion, float velocidadVisualizarPanel = 1) {
        // Durations scale inversely with speed. At speed 2 the tween lasts 0.4 s and input is
        // blocked for 0.15 s.
        float tiempoVisualizarPanel = 0.8f / velocidadVisualizarPanel;

        yield return new WaitForSeconds (esperaInicioAnimacion);
        // Blocking starts when the panel is activated and ends after 0.3/speed seconds. That is
        // sooner than the 0.8/speed tween, so input comes back while the panel is still settling.
        EvitarInteraccionUsuario ();
        panel.SetActive (true);
        panel.transform.DOScale (new Vector3 (1, 1, 1), tiempoVisualizarPanel).SetEase (Ease.OutQuad);
        panel.GetComponent<CanvasGroup> ().DOFade (1, tiempoVisualizarPanel).SetEase (Ease.OutQuad);

        yield return new WaitForSeconds (0.3f / velocidadVisualizarPanel);
        LiberarEvitarInteraccionUsuario ();
    }

    private void AnimacionPanelSale (GameObject panel, float velocidadVisualizarPanel = 1) {
        // At speed 1 the exit takes 0.6 s. The panel is deactivated only when the fade completes.
        float tiempoVisualizarPanel = 0.6f / velocidadVisualizarPanel;

        panel.transform.DOScale (new Vector3 (0.85f, 0.85f, 0.85f), tiempoVisualizarPanel).SetEase (Ease.InQuad);
        panel.GetComponent<CanvasGroup> ().DOFade (0, tiempoVisualizarPanel).SetEase (Ease.InQuad).OnComplete (() => {
            panel.SetActive (false);
        });

        // Focus is released as soon as the exit starts, not when it ends.
        controlFocoJuego.PanelSale (NombrePanelFoco (panel));
    }

    // El panel de fin de nivel pinyata lleva el foco del panel de fin de nivel (ControlFocoJuego no tiene otro)
    private string NombrePanelFoco (GameObject panel) {
        return panel == panelFinNivelPinyata ? "PanelFinNivel" : panel.name;
    }

    private void EvitarInteraccionUsuario () {
        // Paired with LiberarEvitarInteraccionUsuario. Both the blocking panel and
        // ControlVerFocoOpcionSeleccionada are switched together.
        panelEvitarInteraccionUsuario.SetActive (true);
        controlVerFocoOpcionSeleccionada.EvitarInteraccionUsuario ();
    }

    private void LiberarEvitarInteraccionUsuario () {
        panelEvitarInteraccionUsuario.SetActive (false);
        controlVerFocoOpcionSeleccionada.LiberarEvitarInteraccionUsuario ();
    }
}
