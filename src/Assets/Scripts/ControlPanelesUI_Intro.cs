/*
 * Runs the home screen's menus: the Play button, a set of modal panels for getting more lives, the
 * question, error and result dialogs around those panels, sharing, the settings toggles stored in
 * PlayerPrefs, and the language choice. The lives options are free lives, a rewarded video, an
 * interstitial opt-in, an infinite-lives purchase and a restore. The three home modals (get lives,
 * new-lives popup, settings) open only while Time.timeScale is not 0. Each one pauses the game by
 * setting timeScale to 0 and switches DOTween's default so new tweens ignore the time scale; its
 * closer puts both back after a 0.6 s exit. Opening a panel pushes its closer onto
 * NoodleBackHandler's back stack and closing pops it, while a full-screen blocker and a disabled
 * back button keep input out during transitions. Every grant of lives ends in one counting
 * animation, and the video-ad lock is kept in PlayerPrefs across sessions.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using Noodle.Gdpr;
using DG.Tweening;

/// <summary>
/// MonoBehaviour whose Awake, Start and Update drive the whole home UI. It needs its Inspector
/// references set and the scene objects it finds by absolute path (/GestorPartida, /Sonidos/...,
/// /GestorGameCenter) to exist, because most lookups are used without a null check.
/// </summary>
public class ControlPanelesUI_Intro : MonoBehaviour {


    // Variables que visualizan paneles
    public GameObject panelEvitarInteraccionUsuario;
    /// <summary>
    /// Dimming backdrop behind modals. FadeInPanelFondo and FadeOutPanelFondo tween its CanvasGroup
    /// alpha, and the fade-out deactivates the object once it finishes.
    /// </summary>
    public GameObject panelFondo;
    /// <summary>
    /// When true, the backdrop starts visible in Awake and Start schedules its fade-out, so the
    /// home screen appears out of a covered screen; when false, neither happens.
    /// </summary>
    public bool panelFondoActivadoEnAwake = true;
    //..
    // Variables del BotonPlay de la HOME
    private float esperaPermitirBotonPlay = 1.5f;
    public Text textoBotonPlay; //para animar ...usado con el DOTween (DOFade)
    //..
    // Variables del BotonObtenerVidas de la HOME
    public GameObject botonObtenerVidasHome; //para visualizarlo/ocultarlo ...usado con el SetActive()
    /// <summary>
    /// Shows the current life count. It is refreshed by ActualizarBotonObtenerVidasHome, not every
    /// frame.
    /// </summary>
    public Text numPetardos;
    public Text textoBotonObtenerMasPetardos;
    //..
    // Variables del PanelIdiomas
    public GameObject botonPlaySpanish;
    /// <summary>
    /// Both language shortcut buttons are optional (null-checked), and Awake hides them unless
    /// GestorPartida.modoDemoSparks is set.
    /// </summary>
    public GameObject botonPlayEnglish;
    public GameObject panelIdiomas;
    private Text panelIdiomas_titulo;
    //..
    // Variables del PanelCompartirSparks
    public GameObject panelCompartirSparks;
    /// <summary>
    /// Image handed to both the native share call and the Facebook share call.
    /// </summary>
    public Texture2D panelCompartirSparks_imagenCompartir;
    private string panelCompartirSparks_OrigenMostrarPanel;
    private Text panelCompartirSparks_titulo;
    /// <summary>
    /// Time.realtimeSinceStartup of the last accepted share; together with the 2 s minimum below it
    /// throttles MostrarPanelCompartirSparks against repeated taps.
    /// </summary>
    private float timeUltimoMostrarPanelCompartirSparks;
    private float segundosminimaEsperaEntreDistintosMostrarPanelCompartirSparks = 2f;
    //..
    // Variables del PanelOpcionesConfiguracion
    public GameObject panelOpcionesConfiguracion;
    private string panelOpcionesConfiguracion_OrigenMostrarPanel;
    private Text panelOpcionesConfiguracion_titulo;
    private Text panelOpcionesConfiguracion_textoBotonTipoControl;
    private Text panelOpcionesConfiguracion_textoBotonMusica;
    private Text panelOpcionesConfiguracion_textoBotonMarcadorTiempo;
    private Text panelOpcionesConfiguracion_textoBotonModoDaltonico;
    private Text panelOpcionesConfiguracion_textoBotonTransicionesRapidas;
    private Text panelOpcionesConfiguracion_textoBotonHapticFeedback;
    private Text panelOpcionesConfiguracion_textoBotonIdioma;
    private Text panelOpcionesConfiguracion_textGDPR;
    //..
    // Variables del PanelVidas (Panel Informativo de vidas obtenidas en el videopremiado, en el panelObtenerVidas, o en el panelErrorObtenerVidas)
    public GameObject panelVidas;
    private Text panelVidas_titulo;
    private Text panelVidas_numPetardosAnterior;
    private Text panelVidas_numPetardosActual;
    private GameObject panelVidas_botonContinuar;
    private Text panelVidas_textoBotonContinuar;
    /// <summary>
    /// Same colour as the NumPetardosActual label but with alpha 0, while the next field keeps the
    /// original alpha. The 'previous count' label is set to the transparent colour when the
    /// animation starts and to the opaque one before each fade step.
    /// </summary>
    private Color panelVidas_colorTextoSinAlpha;
    private Color panelVidas_colorTextoConAlpha;
    private int panelVidas_numVidasActuales;
    /// <summary>
    /// Handle of whichever life-count coroutine is running, so the Continue button can stop it.
    /// Each stage stores its successor here before starting it.
    /// </summary>
    private IEnumerator coroutineAnimacionPanelVidas;
    /// <summary>
    /// Checked by the Continue handler; while it is true the handler does nothing.
    /// </summary>
    private bool reiniciandoPartidaDesdePanelVidas;
    //..
    // Variables del panelObtenerVidas
    public GameObject panelObtenerVidas; //panel para obtener vidas
    public GameObject panelErrorObtenerVidas; //panel de aviso errores al conseguir mas vidas
    private string panelObtenerVidas_OrigenMostrarPanel;
    private Text panelObtenerVidas_numPetardosGratis;
    private GameObject panelObtenerVidas_proximoPetardo;
    private Image panelObtenerVidas_proximoPetardo_progreso;
    private Text panelObtenerVidas_LiteralPetardos_botonPetardosGratis;
    private Text panelObtenerVidas_precioBotonPetardosGratis;
    private Text panelObtenerVidas_numPetardosPropaganda;
    private Text panelObtenerVidas_LiteralPetardos_botonPropaganda;
    private Text panelObtenerVidas_precioBotonPropaganda;
    private Text panelObtenerVidas_numPetardosIntersitialAds;
    private Text panelObtenerVidas_LiteralPetardos_botonIntersitialAds;
    private Text panelObtenerVidas_precioBotonIntersitialAds;
    private Text panelObtenerVidas_numPetardosInfinitos;
    private Text panelObtenerVidas_LiteralPetardos_botonInfinitos;
    private Text panelObtenerVidas_precioBotonInfinitos;
    private Text panelObtenerVidas_textoBotonRestorePurchase;
    private GameObject panelObtenerVidas_BotonMasPetardosGratis;
    private GameObject panelObtenerVidas_BotonMasPetardosPropaganda;
    private GameObject panelObtenerVidas_PanelBloqueoAnuncios;
    private Text panelObtenerVidas_LiteralTiempoHastaDesbloqueoAnuncios;
    private Text panelObtenerVidas_LiteralLabelLockedPetardosAnuncios;
    /// <summary>
    /// True whenever the end time stored under PlayerPrefs 'hFBA' is non-empty. Update then counts
    /// down to that time and clears the flag once it has passed.
    /// </summary>
    private bool panelObtenerVidas_anunciosBloqueados;
    /// <summary>
    /// Number of rewarded ads counted in the current lock cycle, persisted as 'nAVPBA'.
    /// ContabilizarAnuncioVistoParaBloqueoAnunciosPanelObtenerVidas maps it to the length of the
    /// next lock.
    /// </summary>
    private int panelObtenerVidas_numAnunciosVistosParaBloqueoAnuncios;
    /// <summary>
    /// Remaining lock time, recomputed every frame in Update as the stored end time minus
    /// DateTime.Now.
    /// </summary>
    private TimeSpan panelObtenerVidas_tiempoHastaDesbloqueoAnuncios;
    private GameObject panelObtenerVidas_BotonMasPetardosIntersitialAds;
    private GameObject panelObtenerVidas_PanelBloqueoPetardosIntersitialAds;
    private Text panelObtenerVidas_LiteralLabelLockedPetardosIntersitialAds;
    /// <summary>
    /// Set by InicializarEstadoBloqueoIntersitialAdsPanelObtenerVidas when ControlIntersitialAds
    /// reports pending interstitial lives. It disables and dims the free-lives and video buttons as
    /// well as its own, and it stops the new-lives popup from opening.
    /// </summary>
    private bool panelObtenerVidas_petardosIntersitialAdsBloqueados;
    /// <summary>
    /// Set while an infinite-lives purchase is in flight. ConfirmarObtenerMasPetardosInfinitos
    /// lifts the input blocker and the question backdrop only when it finds this set, so a result
    /// callback with no pending purchase leaves them alone.
    /// </summary>
    private bool panelObtenerVidas_bloqueadoHastaConfirmarObtenerMasPetardosInfinitos;
    /// <summary>
    /// Same role as the purchase flag above, but for a restore awaiting
    /// ConfirmarFinRestorePurchases.
    /// </summary>
    private bool panelObtenerVidas_bloqueadoHastaConfirmarFinRestorePurchases;
    /// <summary>
    /// Lives granted per rewarded video; the number also appears on its button and, through
    /// [numPetardos], in the confirmation text. The interstitial opt-in on the next line grants 50
    /// and passes the same 50 to ControlIntersitialAds.
    /// </summary>
    private int panelObtenerVidas_numVidasObtenerMasPetardosPropaganda = 10;
    private int panelObtenerVidas_numVidasObtenerMasPetardosIntersitialAds = 50;
    /// <summary>
    /// Persisted lock end time as text, where empty means no lock. Update reads it back with
    /// DateTime.Parse, and a parse failure there resets the whole lock state.
    /// </summary>
    private string panelObtenerVidas_horaFinBloqueoAnuncios = string.Empty;
    private Text panelErrorObtenerVidas_titulo;
    private Text panelErrorObtenerVidas_texto;
    //..
    // Variables del PanelPopupNuevosPetardos (Panel Informativo)
    public GameObject panelPopupNuevosPetardos;
    private Text panelPopupNuevosPetardos_descripcion;
    private Text panelPopupNuevosPetardos_botonClaim;
    //..
    // Varaibles del PanelPregunta
    public GameObject panelPregunta;

    // Helpers
    private AudioSource sonidoCartelaEntra;
    /// <summary>
    /// Holds the life totals. It is found in Start, so nothing that reads or changes lives can run
    /// before Start.
    /// </summary>
    private GestorPartida gestorPartida;
    private ControlMusicaGeneral controlMusicaGeneral;
    /// <summary>
    /// Told the panel's name by every panel enter and leave animation.
    /// </summary>
    private ControlFocoHome controlFocoHome;
    private ControlVerFocoOpcionSeleccionada controlVerFocoOpcionSeleccionada;

    // Variables Awake
    private bool pulsadoBotonPlay = false;
    /// <summary>
    /// Time.time recorded in Awake; AccionesPlay compares against it to delay Play.
    /// </summary>
    private float timeAwake = 0;
    /// <summary>
    /// Second backdrop, used behind the question dialog and during purchase and restore waits. It
    /// starts transparent and is moved to last sibling before each fade-in, so it covers whatever
    /// panel asked the question.
    /// </summary>
    public GameObject panelFondoPanelPregunta; //Segundo panelFondo

    /// <summary>
    /// Shows the remaining video count stored under PlayerPrefs 'VideoGet50Times' (default 2).
    /// </summary>
    public Text TimesText;
    /// <summary>
    /// Shown only when the GDPR library reports that GDPR applies; ifShowPrivacyButton sets it
    /// once.
    /// </summary>
    public GameObject privacyButton;
    // Inicio
    private void Awake () {

        // Recorded first, so the Play delay counts from scene start.
        timeAwake = Time.time;

        // Matches the backdrop's active state to the Inspector flag before the first frame.
        panelFondo.SetActive (panelFondoActivadoEnAwake);
        // The question backdrop starts fully transparent; FadeInPanelFondoPanelPregunta raises its
        // alpha when it is needed.
        panelFondoPanelPregunta.GetComponent<CanvasGroup> ().alpha = 0f;

        //locale el controlMusicaGeneral y lanzar musica:
        GameObject gameObjectAux = GameObject.Find ("/Sonidos/MusicaGeneral");
        // The music object is optional. If it is absent, home music is skipped and the music
        // toggle only changes PlayerPrefs.
        if (gameObjectAux != null) {
            controlMusicaGeneral = gameObjectAux.GetComponent<ControlMusicaGeneral> ();
            controlMusicaGeneral.PlayMusicaHome ();
        }

        // The language shortcut buttons are used only in demo mode.
        if (!GestorPartida.modoDemoSparks) {
            if (botonPlaySpanish != null) {
                botonPlaySpanish.SetActive (false);
            }
            if (botonPlayEnglish != null) {
                botonPlayEnglish.SetActive (false);
            }
        }
        Debug.Log("[ControlPanelUI_Intro] Awake () -- Before ifShowPrivacyButton ");
        // Runs as a coroutine because GDPR initialisation may finish after Awake; Awake returns at
        // once and the button is set later.
        StartCoroutine(ifShowPrivacyButton());
        Debug.Log("[ControlPanelUI_Intro] Awake () -- After ifShowPrivacyButton ");
    }

    /// <summary>
    /// The coroutine stops without setting the button if this GameObject is deactivated or
    /// destroyed before GDPR is ready.
    /// </summary>
    private IEnumerator ifShowPrivacyButton()
    {
        // Polls once per frame until the GDPR library reports it is initialised.
        yield return new WaitUntil(() =>  Gdpr.IsInitialized);
        privacyButton.SetActive(Gdpr.IsGdprApplicable);
        
    }

    // Use this for initialization
    private void Start () {

        // OBTENCION DE INICIALIZACION DE VARIABLES:
        TimesText.text = PlayerPrefs.GetInt("VideoGet50Times", 2).ToString();

        // OBTENCION DE COMPONENTES GAMEOBJECT
        gestorPartida = GameObject.Find ("/GestorPartida").GetComponent<GestorPartida> ();
        // These lookups throw if /GestorPartida or /Sonidos/CartelaEntra is missing from the
        // scene. They must run before ObtenerDatosInicialesEnElIdiomaSeleccionado, which reads
        // gestorPartida through ActualizarBotonObtenerVidasHome.
        sonidoCartelaEntra = GameObject.Find ("/Sonidos/CartelaEntra").GetComponent<AudioSource> ();

        // ControlFocoHome must be on this same GameObject, because every panel animation calls it.
        controlFocoHome = this.gameObject.GetComponent<ControlFocoHome> ();
        controlVerFocoOpcionSeleccionada = GameObject.Find ("/GestorPartida").GetComponent<ControlVerFocoOpcionSeleccionada> ();


        // Caches the child Text references and fills every text in the current language. The lives
        // panels are skipped when panelObtenerVidas is not assigned.
        ObtenerDatosInicialesEnElIdiomaSeleccionado ();
        // Reads ControlVerFocoOpcionSeleccionada, so it runs after the component lookups above.
        InicializarAnimacionTextoBotonPlay ();


        // The popup check reads the lives panel's cached children, so it is scheduled only when
        // that panel exists.
        if (panelObtenerVidas != null) {
            StartCoroutine (ProgramarComprobarMostrarPanelPopupNuevosPetardos ());
        }


        // Only a backdrop that Awake activated is faded out.
        if (panelFondoActivadoEnAwake) {
            StartCoroutine (ProgramarFadeOutPanelFondo ());
        }


    }//..end-Start()..




    /// <summary>
    /// Waits esperaPermitirBotonPlay minus the 1 s fade, clamped at 0, then fades the backdrop out.
    /// With the default 1.5 s the wait is 0.5 s, so the backdrop finishes clearing at about 1.5 s,
    /// when AccionesPlay starts accepting taps. WaitForSeconds counts scaled time.
    /// </summary>
    private IEnumerator ProgramarFadeOutPanelFondo () {
        float esperaInicarFadeOutPanelFondo = esperaPermitirBotonPlay - 1.0f;
        if (esperaInicarFadeOutPanelFondo < 0) {
            esperaInicarFadeOutPanelFondo = 0f;
        }
        yield return new WaitForSeconds (esperaInicarFadeOutPanelFondo);
        FadeOutPanelFondo (0f, 1f);
    }



    /// <summary>
    /// Can be run again: Start calls it once and BotonSeleccionIdiomaPanelIdiomas calls it after a
    /// language change, so each step re-finds its children and rewrites its texts. Optional panels
    /// are null-checked. The lives group runs as a block under one check and assumes panelVidas,
    /// panelErrorObtenerVidas and panelPopupNuevosPetardos are assigned whenever panelObtenerVidas
    /// is.
    /// </summary>
    private void ObtenerDatosInicialesEnElIdiomaSeleccionado () {

        ObtenerDatosInicialesBotonPlay ();
        ObtenerDatosInicialesPanelCompartirSparks ();

        if (panelPregunta != null) {
            ObtenerDatosInicialesPanelPregunta ();
        }

        if (panelOpcionesConfiguracion != null) {
            ObtenerDatosInicialesPanelOpcionesConfiguracion ();
        }


        if (panelObtenerVidas != null) {
            ActualizarBotonObtenerVidasHome ();
            ObtenerDatosInicialesPanelVidas ();
            ObtenerDatosInicialesPanelObtenerVidas ();
            ObtenerDatosInicialesPanelErrorObtenerVidas ();
            ObtenerDatosInicialesPanelPopupNuevosPetardos ();
        }

        if (panelIdiomas != null) {
            ObtenerDatosInicialesPanelIdiomas ();
        }


    }


    /// <summary>
    /// Waits one second of scaled time, then decides whether to open the new-lives popup.
    /// </summary>
    private IEnumerator ProgramarComprobarMostrarPanelPopupNuevosPetardos () {
        yield return new WaitForSeconds (1.0f);
        ComprobarMostrarPanelPopupNuevosPetardos ();
    }




    /// <summary>
    /// Rewarded-video counter. Each completed video takes one off the stored count, and the video
    /// that brings the count to 0 resets it to 2 and grants 30 lives. Traced from the default 2:
    /// the first video takes it from 2 to 1 with no reward. The second takes it from 1 to 0, so it
    /// is reset to 2, 30 lives are added, the ad is counted toward the video lock, and the lives
    /// panel closes while the gain animates.
    /// </summary>
    public void VideoGet50Times() //函数加载视频
    {
        CytarenSdk.PlayVideo(() =>
        {
            if (PlayerPrefs.GetInt("VideoGet50Times", 2) >= 1) //获取次数大于等于1的时候
            {
                PlayerPrefs.SetInt("VideoGet50Times", PlayerPrefs.GetInt("VideoGet50Times", 2) - 1); //加载次数减1
                TimesText.text = PlayerPrefs.GetInt("VideoGet50Times", 2).ToString(); //轮盘内出现播放次数
            }
            if (PlayerPrefs.GetInt("VideoGet50Times", 2) == 0) //当播放次数等于0时
            {
                PlayerPrefs.SetInt("VideoGet50Times", 2); //设置再次可获取次数
                TimesText.text = PlayerPrefs.GetInt("VideoGet50Times", 2).ToString(); //轮盘内获取次数重新出现

                // Totals are read before and after the grant so the animation can count from the
                // old value to the new one.
                int numVidasAntesObtenerMasPetardosPropaganda = gestorPartida.VidasActuales();
                gestorPartida.IncrementarNumVidas(30); //获得30次游戏奖励
                int numVidasDespuesObtenerMasPetardosPropaganda = gestorPartida.VidasActuales();

                // Counts this as a rewarded ad, which writes a new lock end time for the video
                // button.
                ContabilizarAnuncioVistoParaBloqueoAnunciosPanelObtenerVidas(); //增加已经观看广告的信息

                // Back is disabled and the lives panel's back entry is popped before the panel
                // leaves. The result panel's enter animation turns back on again when it finishes.
                NoodleBackHandler.backHandlerInstance.backEnabled = false;
                NoodleBackHandler.backHandlerInstance.PopStack();
                AnimacionPanelSale(panelObtenerVidas, 1);
                MostrarVidasObtenidasYReiniciarPartida(numVidasAntesObtenerMasPetardosPropaganda, numVidasDespuesObtenerMasPetardosPropaganda);
            }
        });
    }

    // Update is called once per frame
    private void Update () {


        // Development builds only: pressing M grants the video amount (10 lives) with no ad, going
        // through the same steps as a successful EvaluarResultadoVerPropaganda.
        if (Debug.isDebugBuild && Input.GetKeyDown (KeyCode.M)) {
            int numVidasAntesObtenerMasPetardosPropaganda = gestorPartida.VidasActuales ();
            gestorPartida.IncrementarNumVidas (panelObtenerVidas_numVidasObtenerMasPetardosPropaganda);
            int numVidasDespuesObtenerMasPetardosPropaganda = gestorPartida.VidasActuales ();
            ContabilizarAnuncioVistoParaBloqueoAnunciosPanelObtenerVidas ();
            NoodleBackHandler.backHandlerInstance.backEnabled = false;
            NoodleBackHandler.backHandlerInstance.PopStack ();
            AnimacionPanelSale (panelObtenerVidas, 1f);
            MostrarVidasObtenidasYReiniciarPartida (numVidasAntesObtenerMasPetardosPropaganda, numVidasDespuesObtenerMasPetardosPropaganda);
        }



        // Hidden while infinite lives are owned. It is checked every frame, so a purchase or
        // restore shows up at once.
        botonObtenerVidasHome.SetActive (!(gestorPartida.HayVidasInfinitas ()));
        // The free-lives count and progress ring are refreshed every frame, but only while the
        // lives panel is on screen.
        if (panelObtenerVidas.activeInHierarchy) {
            ActualizarEstadoPetardosGratis ();
        }



        //Actualizacion del tiempo para desbloqueo de anuncios al conseguir mas vidas por medio de anuncios (masPetardosPropaganda)
        if (panelObtenerVidas_anunciosBloqueados && panelObtenerVidas.activeInHierarchy) {
            // The countdown runs only while the lives panel is shown. If the lock ends while the
            // panel is closed, the flag stays set until the panel is next on screen.
            try {

                // Remaining time is the stored end minus now; a stored value that does not parse
                // lands in the catch below.
                panelObtenerVidas_tiempoHastaDesbloqueoAnuncios = DateTime.Parse (panelObtenerVidas_horaFinBloqueoAnuncios) - DateTime.Now;
                if (panelObtenerVidas_tiempoHastaDesbloqueoAnuncios.TotalSeconds > 0) {

                    // Formatted as H:MM:SS from TimeSpan components. For example, 1 h 5 min 3 s
                    // left gives 1:05:03. Hours is the hours component, so whole days are left
                    // out.
                    panelObtenerVidas_LiteralTiempoHastaDesbloqueoAnuncios.text =
                        panelObtenerVidas_tiempoHastaDesbloqueoAnuncios.Hours + ":" +
                        panelObtenerVidas_tiempoHastaDesbloqueoAnuncios.Minutes.ToString ("00") + ":" +
                        panelObtenerVidas_tiempoHastaDesbloqueoAnuncios.Seconds.ToString ("00");


                } else {
                    Debug.Log ("ok");
                    // Lock over: only the flag is cleared. hFBA and nAVPBA stay stored, so the
                    // next counted ad still measures from the previous end time.
                    panelObtenerVidas_anunciosBloqueados = false;
                    ActualizarVisualizacionObtenerMasPetardosPropagandaPanelObtenerVidas ();


                }

            } catch {
                // Any failure here wipes the persisted count and end time and reloads the state,
                // which clears the lock.
                Debug.LogError ("..$$.. Ha surgido un error al evaluar el bloqueo de los anuncios (se resetea la gestion del bloqueo)");
                PlayerPrefs.SetInt ("nAVPBA", 0); //nAVPBA=numAnunciosVistosParaBloqueoAnuncios
                PlayerPrefs.SetString ("hFBA", string.Empty); //hFBA=horaFinBloqueoAnuncios
                InicializarEstadoBloqueoAnunciosPanelObtenerVidas ();

            }


        }


    }



    /// <summary>
    /// Rebuilds the video-lock state from PlayerPrefs. An empty stored end time means unlocked and
    /// anything else means locked, whether or not that time has passed; Update clears an expired
    /// lock. The video button is then refreshed.
    /// </summary>
    private void InicializarEstadoBloqueoAnunciosPanelObtenerVidas () {
        panelObtenerVidas_numAnunciosVistosParaBloqueoAnuncios = PlayerPrefs.GetInt ("nAVPBA", 0); //nAVPBA=numAnunciosVistosParaBloqueoAnuncios
        panelObtenerVidas_horaFinBloqueoAnuncios = PlayerPrefs.GetString ("hFBA", string.Empty); //hFBA=horaFinBloqueoAnuncios
        if (panelObtenerVidas_horaFinBloqueoAnuncios == string.Empty) {
            panelObtenerVidas_anunciosBloqueados = false;

        } else {
            panelObtenerVidas_anunciosBloqueados = true;
        }

        ActualizarVisualizacionObtenerMasPetardosPropagandaPanelObtenerVidas ();

    }


    /// <summary>
    /// Applies the lock state to the video button's overlay, Button.enabled flag and alpha. It is
    /// called on state load, after each counted ad, when the countdown expires and after
    /// interstitial changes, and it needs the button and overlay already cached.
    /// </summary>
    private void ActualizarVisualizacionObtenerMasPetardosPropagandaPanelObtenerVidas () {
        panelObtenerVidas_anunciosBloqueados = false;
        if (panelObtenerVidas_anunciosBloqueados) {

            panelObtenerVidas_PanelBloqueoAnuncios.SetActive (true); //visualizar el icono.contador. de bloqueado
            panelObtenerVidas_BotonMasPetardosPropaganda.GetComponent<Button> ().enabled = false; //inabilitar el boton
            panelObtenerVidas_BotonMasPetardosPropaganda.GetComponent<CanvasGroup> ().alpha = 0.25f; //visualizar el boton en modo inabilitado (por los anuncios)

        } else {
            panelObtenerVidas_PanelBloqueoAnuncios.SetActive (false); //ocultar el icono.contador. de bloqueado
            panelObtenerVidas_BotonMasPetardosPropaganda.GetComponent<Button> ().enabled = true; //habilitar el boton
            panelObtenerVidas_BotonMasPetardosPropaganda.GetComponent<CanvasGroup> ().alpha = 1.0f; //visualizar el boton en modo normal

        }


        //Prevalece el bloqueo por intersitialAds
        if (panelObtenerVidas_petardosIntersitialAdsBloqueados) {

            panelObtenerVidas_BotonMasPetardosPropaganda.GetComponent<Button> ().enabled = false; //inabilitar el boton
            panelObtenerVidas_BotonMasPetardosPropaganda.GetComponent<CanvasGroup> ().alpha = 0.25f; //visualizar el boton en modo inabilitado (por los anuncios)

        }

    }


    /// <summary>
    /// Advances the persisted ad counter and writes a new lock end. The first ad locks for 2 min.
    /// The second locks for 10 min, unless more than 358 min have passed since the last lock ended,
    /// in which case it restarts as a first ad. The third locks for 6 h unless more than 350 min
    /// have passed, which also restarts; any higher count restarts at 1. Example: ads at 10:00 and
    /// 10:05 give count 2 and an end of 10:15, and a third ad at 10:20 is only 5 min past that end,
    /// so count 3 and an end of 16:20.
    /// </summary>
    private void ContabilizarAnuncioVistoParaBloqueoAnunciosPanelObtenerVidas () {


        panelObtenerVidas_numAnunciosVistosParaBloqueoAnuncios = PlayerPrefs.GetInt ("nAVPBA", 0); //nAVPBA=numAnunciosVistosParaBloqueoAnuncios

        switch (panelObtenerVidas_numAnunciosVistosParaBloqueoAnuncios) {
        case 0:
            Debug.Log ("*** 1er anuncio ***");
            panelObtenerVidas_numAnunciosVistosParaBloqueoAnuncios = 1;
            PlayerPrefs.SetString ("hFBA", DateTime.Now.AddMinutes (2).ToString ()); //horaFinBloqueoAnuncios
            break;

        case 1:
            Debug.Log ("*** 2do anuncio ***");
            if (MinutosSobranDesdeUltimoFinBloqueoAnuncios () > 358) {
                panelObtenerVidas_numAnunciosVistosParaBloqueoAnuncios = 1;
                PlayerPrefs.SetString ("hFBA", DateTime.Now.AddMinutes (2).ToString ()); //horaFinBloqueoAnuncios

            } else {
                panelObtenerVidas_numAnunciosVistosParaBloqueoAnuncios = 2;
                PlayerPrefs.SetString ("hFBA", DateTime.Now.AddMinutes (10).ToString ()); //horaFinBloqueoAnuncios

            }
            break;

        case 2:
            Debug.Log ("*** 3r anuncio ***");
            if (MinutosSobranDesdeUltimoFinBloqueoAnuncios () > 350) {
                panelObtenerVidas_numAnunciosVistosParaBloqueoAnuncios = 1;
                PlayerPrefs.SetString ("hFBA", DateTime.Now.AddMinutes (2).ToString ()); //horaFinBloqueoAnuncios

            } else {
                panelObtenerVidas_numAnunciosVistosParaBloqueoAnuncios = 3;
                PlayerPrefs.SetString ("hFBA", DateTime.Now.AddHours (6).ToString ()); //horaFinBloqueoAnuncios
            }
            break;

        default:
            Debug.Log ("*** 4o anuncio *** (equivale a ver el 1er anuncio)");
            panelObtenerVidas_numAnunciosVistosParaBloqueoAnuncios = 1;
            PlayerPrefs.SetString ("hFBA", DateTime.Now.AddMinutes (2).ToString ()); //horaFinBloqueoAnuncios
            break;
        }

        // Persisted before the reload so InicializarEstadoBloqueoAnunciosPanelObtenerVidas reads
        // the new values and marks the lock active.
        PlayerPrefs.SetInt ("nAVPBA", panelObtenerVidas_numAnunciosVistosParaBloqueoAnuncios); //nAVPBA=numAnunciosVistosParaBloqueoAnuncios
        InicializarEstadoBloqueoAnunciosPanelObtenerVidas ();


    }



    /// <summary>
    /// Minutes elapsed since the stored lock end, or 0 if that time has not passed yet. When the
    /// key is absent, the default is now, which gives about 0. Example: an end of 10:02 read at
    /// 10:05 gives 3.
    /// </summary>
    private double MinutosSobranDesdeUltimoFinBloqueoAnuncios () {
        double totalMinutosSobrantes = 0;
        TimeSpan tiempoHastaDesbloqueoAnuncios = DateTime.Parse (PlayerPrefs.GetString ("hFBA", DateTime.Now.ToString ())) - DateTime.Now; //hFBA=horaFinBloqueoAnuncios
        if (tiempoHastaDesbloqueoAnuncios.TotalMinutes < 0) {
            totalMinutosSobrantes = 0 - tiempoHastaDesbloqueoAnuncios.TotalMinutes;
        }

        return totalMinutosSobrantes;
    }


    /// <summary>
    /// Refreshes the home lives counter, its label and its visibility. It is called at start, after
    /// language changes and whenever a lives panel closes.
    /// </summary>
    private void ActualizarBotonObtenerVidasHome () {
        numPetardos.text = gestorPartida.VidasActuales ().ToString ();
        textoBotonObtenerMasPetardos.text = Idioma.Texto ("Home-TextoBotonMasPetardos");
        botonObtenerVidasHome.SetActive (!(gestorPartida.HayVidasInfinitas ()));
    }


    /// <summary>
    /// Opens the get-lives panel only when nothing has paused the game, because a timeScale of 0
    /// marks another modal as open. Pausing also sets DOTween's default so tweens created from now
    /// on run on unscaled time.
    /// </summary>
    public void BotonObtenerVidasHome () {
        if (Time.timeScale != 0) {
            SonidosGUI_In ();
            Time.timeScale = 0f;
            DOTween.defaultTimeScaleIndependent = true;
            FadeInPanelFondo (1, 1);
            panelObtenerVidas_OrigenMostrarPanel = "DesdeHome";
            // The price is written raw first; ActualizarTextoPrecioBotonInfinitosPanelObtenerVidas
            // then replaces an empty price with the localized fallback text.
            panelObtenerVidas_precioBotonInfinitos.text = NoodleIAPHandler.instance.InfiniteLivesPrice ();
            ActualizarTextoPrecioBotonInfinitosPanelObtenerVidas ();
            AnimacionPanelEntra (panelObtenerVidas, 0, 1f);

            // Back will close this panel. Back stays off until the enter animation finishes and
            // turns it on.
            NoodleBackHandler.backHandlerInstance.PushToBackStack (BotonCerrarPanelObtenerVidas);
            NoodleBackHandler.backHandlerInstance.backEnabled = false;
        }
    }



    private void ObtenerDatosInicialesBotonPlay () {
        textoBotonPlay.text = Idioma.Texto ("Home-TextoBotonPlay");
    }

    /// <summary>
    /// Pulses the Play label in an endless loop (0.5 s pause, 1.25 s fade out, 1.25 s fade in), but
    /// only when ControlVerFocoOpcionSeleccionada.VerFoco() returns false; otherwise the label
    /// stays still.
    /// </summary>
    private void InicializarAnimacionTextoBotonPlay () {

        if (GameObject.Find ("/GestorPartida").GetComponent<ControlVerFocoOpcionSeleccionada> ().VerFoco () == false) {

            Sequence secuenciador = DOTween.Sequence ();
            secuenciador.SetLoops (-1);

            secuenciador.AppendInterval (0.5f);
            secuenciador.Append (textoBotonPlay.DOFade (0.0f, 1.25f).SetEase (Ease.OutQuad));
            secuenciador.Append (textoBotonPlay.DOFade (1.0f, 1.25f).SetEase (Ease.InQuad));
            secuenciador.Play ();
        }

    }


    /// <summary>
    /// DOKill runs first so a fade-out that is still running cannot reach its OnComplete and hide
    /// the backdrop after this fade-in. The object is activated before fading, since an inactive
    /// panel renders nothing.
    /// </summary>
    public void FadeInPanelFondo (float alphaPanel = 1.0f, float duracionFade = 1.0f) {

        panelFondo.GetComponent<CanvasGroup> ().DOKill ();

        panelFondo.SetActive (true);
        panelFondo.GetComponent<CanvasGroup> ().DOFade (alphaPanel, duracionFade).SetEase (Ease.OutQuad);


    }

    /// <summary>
    /// Fades to the given alpha and then deactivates the backdrop. A duration of 0, as the panel
    /// closers pass, hides it at once, and DOKill stops an unfinished fade-in from fighting this
    /// one.
    /// </summary>
    public void FadeOutPanelFondo (float alphaPanel = 0.0f, float duracionFade = 1.0f) {

        panelFondo.GetComponent<CanvasGroup> ().DOKill ();

        panelFondo.GetComponent<CanvasGroup> ().DOFade (alphaPanel, duracionFade).SetEase (Ease.InQuad).OnComplete (() => {
            panelFondo.SetActive (false);
        });


    }

    /// <summary>
    /// Caches the lives-result panel's children. Every path must exist under panelVidas, or
    /// GetComponent on the null Find result throws. Both colours start from the 'current' label's
    /// colour, and one of them gets alpha 0.
    /// </summary>
    private void ObtenerDatosInicialesPanelVidas () {
        panelVidas_titulo = panelVidas.transform.Find ("MargenesSeguridad/PanelCentral/Titulo").GetComponent<Text> ();

        panelVidas_numPetardosAnterior = panelVidas.transform.Find ("MargenesSeguridad/PanelCentral/NumPetardosAnterior").GetComponent<Text> ();
        panelVidas_numPetardosActual = panelVidas.transform.Find ("MargenesSeguridad/PanelCentral/NumPetardosActual").GetComponent<Text> ();

        panelVidas_botonContinuar = panelVidas.transform.Find ("MargenesSeguridad/BotonContinuar").gameObject;
        panelVidas_textoBotonContinuar = panelVidas_botonContinuar.transform.Find ("Text").GetComponent<Text> ();

        panelVidas_colorTextoConAlpha = panelVidas_numPetardosActual.color;
        panelVidas_colorTextoSinAlpha = panelVidas_numPetardosActual.color;
        panelVidas_colorTextoSinAlpha.a = 0.0f;

        panelVidas_titulo.text = Idioma.Texto ("PanelVidas-Titulo");
        panelVidas_textoBotonContinuar.text = Idioma.Texto ("PanelVidas-TextoBotonContinuarSinObtenerMasPertardos");


    }


    /// <summary>
    /// Continue button: cuts the counting short, shows the final total and starts the closing
    /// stage. Stopping by the stored handle works because every stage keeps
    /// coroutineAnimacionPanelVidas pointing at what is running now.
    /// </summary>
    public void CerrarAnimacionVidasObtenidasDesdeBotonContinuarPanelVidas () {

        if (!reiniciandoPartidaDesdePanelVidas) {
            StopCoroutine (coroutineAnimacionPanelVidas); //paramos la animacion

            panelVidas_botonContinuar.SetActive (false);
            MostrarVidasActualesEnPanelVidas ();

            coroutineAnimacionPanelVidas = CerrarAnimacionVidasObtenidas (); //lanzamos la propercha correcta de fin de la animacion
            StartCoroutine (coroutineAnimacionPanelVidas);
        }


    }


    /// <summary>
    /// Both labels get the same value, so the fading 'previous' label shows no change. With
    /// infinite lives, both show the localized infinite text instead of a number.
    /// </summary>
    private void MostrarVidasActualesEnPanelVidas () {
        if (gestorPartida.HayVidasInfinitas ()) {
            panelVidas_numPetardosAnterior.text = Idioma.Texto ("PanelObtenerVidas-LiteralNumPetardosInfinitos");
            panelVidas_numPetardosActual.text = Idioma.Texto ("PanelObtenerVidas-LiteralNumPetardosInfinitos");
        } else {
            panelVidas_numPetardosAnterior.text = gestorPartida.VidasActuales ().ToString ();
            panelVidas_numPetardosActual.text = gestorPartida.VidasActuales ().ToString ();
        }
    }


    /// <summary>
    /// Entry point after any grant. It stacks the transparent 'previous' label exactly on the
    /// 'current' one, both showing the old total, shows Continue and starts the counting coroutine.
    /// Callers pass totals read just before and just after IncrementarNumVidas.
    /// </summary>
    public void MostrarVidasObtenidasYReiniciarPartida (int numVidasAntes, int numVidasDespues) {

        panelVidas_numVidasActuales = gestorPartida.VidasActuales ();
        panelVidas_numPetardosAnterior.text = numVidasAntes.ToString ();
        panelVidas_numPetardosActual.text = numVidasAntes.ToString ();
        panelVidas_numPetardosAnterior.transform.localPosition = panelVidas_numPetardosActual.transform.localPosition;
        panelVidas_numPetardosAnterior.gameObject.SetActive (true);
        panelVidas_numPetardosAnterior.color = panelVidas_colorTextoSinAlpha;
        panelVidas_numPetardosActual.color = panelVidas_colorTextoConAlpha;



        panelVidas_botonContinuar.SetActive (true);
        coroutineAnimacionPanelVidas = AnimacionVidasObtenidasYReiniciarPartida (numVidasAntes, numVidasDespues);
        StartCoroutine (coroutineAnimacionPanelVidas);


    }



    /// <summary>
    /// Waits 0.5 s, slides the result panel in, then counts. With infinite lives, the shown total
    /// climbs from numVidasAntes by steps that grow ×1.5 rounded up (+1, +2, +3, +5, +8, +12, +18,
    /// +27...) until it exceeds 9999; from 0 that takes 23 steps and ends at 12137. It then shows
    /// the infinite text for 1.5 s. Otherwise it waits 1 s, counts one by one up to numVidasDespues
    /// and holds 1.5 s, and equal totals skip the count. Each wait starts at 0.1 s and is divided
    /// by 1.1 per step, so counting from 5 to 15 takes about 0.68 s.
    /// </summary>
    private IEnumerator AnimacionVidasObtenidasYReiniciarPartida (int numVidasAntes, int numVidasDespues) {

        float tiempoEsperaAlSumar = 0.1f;

        NoodleBackHandler.backHandlerInstance.backEnabled = false;

        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (0.5f));
        AnimacionPanelEntra (panelVidas, 0f, 1f);
        NoodleBackHandler.backHandlerInstance.backEnabled = false;

        //'gestorPartida.HayVidasInfinitas ()'
        if (gestorPartida.HayVidasInfinitas ()) {
            int vidasSumar = 1;
            int simulNumvidas = 0;


            do {
                simulNumvidas = numVidasAntes + vidasSumar;
                vidasSumar = Mathf.CeilToInt (vidasSumar * 1.5f);
                // Each step shows the old value fully opaque over the new one and fades it out in
                // half the step time, giving a cross-fade for every increment.
                panelVidas_numPetardosAnterior.text = (simulNumvidas - 1).ToString ();
                panelVidas_numPetardosActual.text = (simulNumvidas).ToString ();
                panelVidas_numPetardosAnterior.color = panelVidas_colorTextoConAlpha;
                panelVidas_numPetardosAnterior.DOFade (0f, tiempoEsperaAlSumar / 2);
                yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (tiempoEsperaAlSumar));
                tiempoEsperaAlSumar /= 1.1f;

            } while (simulNumvidas <= 9999);



            panelVidas_numPetardosAnterior.text = Idioma.Texto ("PanelObtenerVidas-LiteralNumPetardosInfinitos");
            panelVidas_numPetardosActual.text = Idioma.Texto ("PanelObtenerVidas-LiteralNumPetardosInfinitos");
            yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (1.5f));
        }



        //'gestorPartida.HayVidasInfinitas () == false'
        else {

            yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (1f));

            if (numVidasAntes < numVidasDespues) {
                for (int i = numVidasAntes + 1; i <= numVidasDespues; i++) {
                    panelVidas_numPetardosAnterior.text = (i - 1).ToString ();
                    panelVidas_numPetardosActual.text = (i).ToString ();
                    panelVidas_numPetardosAnterior.color = panelVidas_colorTextoConAlpha;
                    panelVidas_numPetardosAnterior.DOFade (0f, tiempoEsperaAlSumar / 2);
                    yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (tiempoEsperaAlSumar));
                    tiempoEsperaAlSumar /= 1.1f;
                }
                yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (1.5f));
            }

        }


        // The closing stage goes through the shared handle like the counting stage did.
        coroutineAnimacionPanelVidas = CerrarAnimacionVidasObtenidas ();
        StartCoroutine (coroutineAnimacionPanelVidas);


    }



    /// <summary>
    /// Updates the home counter, hides the backdrop at once and slides the result panel out. After
    /// the 0.6 s slide it unpauses the game and returns DOTween's default to scaled time, which
    /// ends the pause that BotonObtenerVidasHome began.
    /// </summary>
    private IEnumerator CerrarAnimacionVidasObtenidas () {

        ActualizarBotonObtenerVidasHome ();
        FadeOutPanelFondo (0f, 0f);

        AnimacionPanelSale (panelVidas, 1f);
        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (0.6f));
        Time.timeScale = 1.0f;
        DOTween.defaultTimeScaleIndependent = false;
    }




    /// <summary>
    /// Caches every child of the get-lives panel, writes its texts, then loads both lock states.
    /// Order matters: the video-lock load needs the video button and overlay found just above it.
    /// The interstitial state is loaded last, and it refreshes the video button again with the new
    /// interstitial flag.
    /// </summary>
    private void ObtenerDatosInicialesPanelObtenerVidas () {
        panelObtenerVidas_numPetardosGratis = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosGratis/NumPetardos").GetComponent<Text> ();
        panelObtenerVidas_proximoPetardo = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosGratis/ProximoPetardo").gameObject;
        panelObtenerVidas_proximoPetardo_progreso = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosGratis/ProximoPetardo/Progreso").GetComponent<Image> ();

        panelObtenerVidas_LiteralPetardos_botonPetardosGratis = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosGratis/LiteralPetardos").GetComponent<Text> ();
        panelObtenerVidas_precioBotonPetardosGratis = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosGratis/blue-box/Precio").GetComponent<Text> ();

        panelObtenerVidas_numPetardosPropaganda = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosPropaganda/NumPetardos").GetComponent<Text> ();
        panelObtenerVidas_LiteralPetardos_botonPropaganda = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosPropaganda/LiteralPetardos").GetComponent<Text> ();
        panelObtenerVidas_precioBotonPropaganda = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosPropaganda/blue-box/Precio").GetComponent<Text> ();

        panelObtenerVidas_numPetardosIntersitialAds = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosIntersitialAds/NumPetardos").GetComponent<Text> ();
        panelObtenerVidas_LiteralPetardos_botonIntersitialAds = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosIntersitialAds/LiteralPetardos").GetComponent<Text> ();
        panelObtenerVidas_precioBotonIntersitialAds = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosIntersitialAds/blue-box/Precio").GetComponent<Text> ();

        panelObtenerVidas_numPetardosInfinitos = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosInfinitos/NumPetardos").GetComponent<Text> ();
        panelObtenerVidas_LiteralPetardos_botonInfinitos = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosInfinitos/LiteralPetardos").GetComponent<Text> ();
        panelObtenerVidas_precioBotonInfinitos = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosInfinitos/blue-box/Precio").GetComponent<Text> ();

        panelObtenerVidas_textoBotonRestorePurchase = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonRestorePurchase/Text").GetComponent<Text> ();


        panelObtenerVidas_LiteralPetardos_botonPetardosGratis.text = Idioma.Texto ("PanelObtenerVidas-LiteralPetardos");
        panelObtenerVidas_precioBotonPetardosGratis.text = Idioma.Texto ("PanelObtenerVidas-BotonMasPetardosGratis-Precio");

        // The amounts on the buttons come from the per-option constants, so changing a constant
        // updates both the button and the confirmation text.
        panelObtenerVidas_numPetardosPropaganda.text = panelObtenerVidas_numVidasObtenerMasPetardosPropaganda.ToString ();
        panelObtenerVidas_LiteralPetardos_botonPropaganda.text = Idioma.Texto ("PanelObtenerVidas-LiteralPetardos");
        panelObtenerVidas_precioBotonPropaganda.text = Idioma.Texto ("PanelObtenerVidas-BotonMasPetardosPropaganda-Precio");

        panelObtenerVidas_numPetardosIntersitialAds.text = panelObtenerVidas_numVidasObtenerMasPetardosIntersitialAds.ToString ();
        panelObtenerVidas_LiteralPetardos_botonIntersitialAds.text = Idioma.Texto ("PanelObtenerVidas-LiteralPetardos");
        panelObtenerVidas_precioBotonIntersitialAds.text = Idioma.Texto ("PanelObtenerVidas-BotonMasPetardosIntersitialAds-Precio");


        panelObtenerVidas_numPetardosInfinitos.text = Idioma.Texto ("PanelObtenerVidas-LiteralNumPetardosInfinitos");
        panelObtenerVidas_LiteralPetardos_botonInfinitos.text = Idioma.Texto ("PanelObtenerVidas-LiteralPetardos");
        ActualizarTextoPrecioBotonInfinitosPanelObtenerVidas ();

        panelObtenerVidas_textoBotonRestorePurchase.text = Idioma.Texto ("PanelObtenerVidas-BotonRestorePurchase-Texto");



        panelObtenerVidas_BotonMasPetardosGratis = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosGratis").gameObject;

        panelObtenerVidas_BotonMasPetardosPropaganda = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosPropaganda").gameObject;
        panelObtenerVidas_PanelBloqueoAnuncios = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral-2/PanelBloqueoAnuncios").gameObject;
        panelObtenerVidas_LiteralTiempoHastaDesbloqueoAnuncios = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral-2/PanelBloqueoAnuncios/LiteralTiempoHastaDesbloqueo").GetComponent<Text> ();
        panelObtenerVidas_LiteralLabelLockedPetardosAnuncios = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral-2/PanelBloqueoAnuncios/Label-locked").GetComponent<Text> ();
        panelObtenerVidas_LiteralLabelLockedPetardosAnuncios.text = Idioma.Texto ("PanelObtenerVidas-LiteralLabelLocked");

        InicializarEstadoBloqueoAnunciosPanelObtenerVidas ();


        panelObtenerVidas_BotonMasPetardosIntersitialAds = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral/BotonMasPetardosIntersitialAds").gameObject;
        panelObtenerVidas_PanelBloqueoPetardosIntersitialAds = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral-2/PanelBloqueoIntersitialAds").gameObject;
        panelObtenerVidas_LiteralLabelLockedPetardosIntersitialAds = panelObtenerVidas.transform.Find ("MargenesSeguridad/PanelCentral-2/PanelBloqueoIntersitialAds/Label-locked").GetComponent<Text> ();

        InicializarEstadoBloqueoIntersitialAdsPanelObtenerVidas ();


    }


    /// <summary>
    /// An empty price string from NoodleIAPHandler switches the button to the localized 'no price'
    /// text.
    /// </summary>
    private void ActualizarTextoPrecioBotonInfinitosPanelObtenerVidas () {

        string precioIap = NoodleIAPHandler.instance.InfiniteLivesPrice ();
        if (precioIap == string.Empty) {
            panelObtenerVidas_precioBotonInfinitos.text = Idioma.Texto ("PanelObtenerVidas-PrecioBotonInfinitos-SinPrecio");
        } else {
            panelObtenerVidas_precioBotonInfinitos.text = precioIap;
        }

    }



    /// <summary>
    /// Lets ControlPetardosGratis update itself first, then shows its accumulated count. A negative
    /// progress hides the next-item ring; otherwise the ring's fillAmount takes the returned
    /// fraction. ComprobarMostrarPanelPopupNuevosPetardos later reads the ring's active state.
    /// </summary>
    private void ActualizarEstadoPetardosGratis () {
        ControlPetardosGratis.ActualizarEstado ();

        panelObtenerVidas_numPetardosGratis.text = ControlPetardosGratis.NumPetardosAcumulados ().ToString ();
        if (ControlPetardosGratis.ProgresoProximoPetardo () < 0f) {
            panelObtenerVidas_proximoPetardo.SetActive (false);
        } else {
            panelObtenerVidas_proximoPetardo_progreso.fillAmount = ControlPetardosGratis.ProgresoProximoPetardo ();
            panelObtenerVidas_proximoPetardo.SetActive (true);
        }

    }


    /// <summary>
    /// The free-lives button follows only the interstitial lock: it is disabled and dimmed to 0.25
    /// while that lock holds and normal otherwise.
    /// </summary>
    private void ActualizarVisualizacionObtenerMasPetardosGratisPanelObtenerVidas () {


        //Prevalece el bloqueo por intersitialAds
        if (panelObtenerVidas_petardosIntersitialAdsBloqueados) {

            panelObtenerVidas_BotonMasPetardosGratis.GetComponent<Button> ().enabled = false; //inabilitar el boton
            panelObtenerVidas_BotonMasPetardosGratis.GetComponent<CanvasGroup> ().alpha = 0.25f; //visualizar el boton en modo inabilitado (por los anuncios)

        } else {
            panelObtenerVidas_BotonMasPetardosGratis.GetComponent<Button> ().enabled = true; //habilitar el boton
            panelObtenerVidas_BotonMasPetardosGratis.GetComponent<CanvasGroup> ().alpha = 1.0f; //visualizar el boton en modo normal

        }



    }

    /// <summary>
    /// Reads how many interstitial lives are still pending, and any positive count locks; the
    /// label's [PetardosFaltan] placeholder is filled with that count. The three button refreshes
    /// run in this order, so the video button is refreshed after the interstitial flag is set.
    /// </summary>
    private void InicializarEstadoBloqueoIntersitialAdsPanelObtenerVidas () {
        int petardosPendientesIntersitialAdsActivo = ControlIntersitialAds.NumPetardosIntersitialAdsActivo ();

        panelObtenerVidas_LiteralLabelLockedPetardosIntersitialAds.text = Idioma.Texto ("PanelObtenerVidas-LiteralLabelLocked-IntersitialAds").Replace ("[PetardosFaltan]", petardosPendientesIntersitialAdsActivo.ToString ());

        if (petardosPendientesIntersitialAdsActivo > 0) {
            panelObtenerVidas_petardosIntersitialAdsBloqueados = true;

        } else {
            panelObtenerVidas_petardosIntersitialAdsBloqueados = false;

        }

        ActualizarVisualizacionObtenerMasPetardosIntersitialAdsPanelObtenerVidas ();
        ActualizarVisualizacionObtenerMasPetardosGratisPanelObtenerVidas ();
        ActualizarVisualizacionObtenerMasPetardosPropagandaPanelObtenerVidas ();


    }


    /// <summary>
    /// While locked, the interstitial button shows its lock overlay, is disabled and is dimmed to
    /// 0.25; otherwise all three are reversed.
    /// </summary>
    private void ActualizarVisualizacionObtenerMasPetardosIntersitialAdsPanelObtenerVidas () {
        if (panelObtenerVidas_petardosIntersitialAdsBloqueados) {

            panelObtenerVidas_PanelBloqueoPetardosIntersitialAds.SetActive (true); //visualizar el icono.contador. de bloqueado
            panelObtenerVidas_BotonMasPetardosIntersitialAds.GetComponent<Button> ().enabled = false; //inabilitar el boton
            panelObtenerVidas_BotonMasPetardosIntersitialAds.GetComponent<CanvasGroup> ().alpha = 0.25f; //visualizar el boton en modo inabilitado (por los anuncios)

        } else {
            panelObtenerVidas_PanelBloqueoPetardosIntersitialAds.SetActive (false); //ocultar el icono.contador. de bloqueado
            panelObtenerVidas_BotonMasPetardosIntersitialAds.GetComponent<Button> ().enabled = true; //habilitar el boton
            panelObtenerVidas_BotonMasPetardosIntersitialAds.GetComponent<CanvasGroup> ().alpha = 1.0f; //visualizar el boton en modo normal

        }
    }

    /// <summary>
    /// Only the title is set here; MostrarErrorObtenerVidas chooses the body text for each error.
    /// </summary>
    private void ObtenerDatosInicialesPanelErrorObtenerVidas () {
        panelErrorObtenerVidas_titulo = panelErrorObtenerVidas.transform.Find ("PanelCentral/Titulo").GetComponent<Text> ();
        panelErrorObtenerVidas_texto = panelErrorObtenerVidas.transform.Find ("PanelCentral/Texto").GetComponent<Text> ();

        panelErrorObtenerVidas_titulo.text = Idioma.Texto ("PanelErrorObtenerVidas-Titulo");
    }


    /// <summary>
    /// Back target pushed by MostrarErrorObtenerVidas. It pops that entry, slides the error panel
    /// away, refreshes the lock and price state, and brings the get-lives panel back after 0.5 s.
    /// </summary>
    public void MostrarPanelObtenerVidasDesdePanelErrorObtenerVidas () {

        NoodleBackHandler.backHandlerInstance.backEnabled = false;
        NoodleBackHandler.backHandlerInstance.PopStack ();

        AnimacionPanelSale (panelErrorObtenerVidas, 1);
        InicializarEstadoBloqueoIntersitialAdsPanelObtenerVidas ();
        ActualizarTextoPrecioBotonInfinitosPanelObtenerVidas ();
        AnimacionPanelEntra (panelObtenerVidas, 0.5f, 1f);
    }




    /// <summary>
    /// When the platform supports notifications but the user has not allowed them, the question
    /// dialog asks first; accepting enables permission and collects 0.25 s later. Otherwise the
    /// lives are collected now.
    /// </summary>
    public void ObtenerMasPetardosGratis () {
        if (GestorNotificaciones.PlatformPermission () && !GestorNotificaciones.UserPermission ()) {
            MostrarPanelPregunta ("ConfirmarPermisoNotificaciones", 2f);
            Debug.Log ("1");
        } else {
            MaterializarObtenerMasPetardosGratis ();
            Debug.Log ("2");
        }

    }

    private IEnumerator ProgramarConfirmarObtenerMasPetardosGratis (float espera) {
        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (espera));
        MaterializarObtenerMasPetardosGratis ();
    }

    /// <summary>
    /// Collects whatever free lives ControlPetardosGratis has stored. When 0 are collected nothing
    /// changes and the panel stays open. A positive amount is added, reported to
    /// GestorNotificaciones and animated like any other grant.
    /// </summary>
    private void MaterializarObtenerMasPetardosGratis () {
        Debug.Log ("*** Obener pertardos gratis ***");
        int petardosGratis = ControlPetardosGratis.RecogerPetardosGratis ();
        NoodleFlurryHandler.freeLivesClaimed (petardosGratis);

        Debug.Log ("<color=yellow>" + petardosGratis + "</color>");
        if (petardosGratis > 0) {
            int numVidasAntesObtenerMasPetardosGratis = gestorPartida.VidasActuales ();
            gestorPartida.IncrementarNumVidas (petardosGratis);
            int numVidasDespuesObtenerMasPetardosGratis = gestorPartida.VidasActuales ();
            GestorNotificaciones.FreeLives (petardosGratis);
            NoodleBackHandler.backHandlerInstance.backEnabled = false;
            NoodleBackHandler.backHandlerInstance.PopStack ();
            AnimacionPanelSale (panelObtenerVidas, 1f);
            MostrarVidasObtenidasYReiniciarPartida (numVidasAntesObtenerMasPetardosGratis, numVidasDespuesObtenerMasPetardosGratis);
        }
    }




    /// <summary>
    /// Only opens the confirmation dialog; the video and the grant happen from
    /// BotonAceptarPanelPregunta.
    /// </summary>
    public void ObtenerMasPetardosPropaganda () {

        MostrarPanelPregunta ("ConfirmarVideoObtenerPetardos", 2f);

    }

    /// <summary>
    /// Raises the input blocker, which is lowered when the result panel finishes entering. Because
    /// this runs from the CytarenSdk.PlayVideo callback, it registers onAdShown and grants straight
    /// away with a true result.
    /// </summary>
    private IEnumerator ProgramarConfirmarObtenerMasPetardosPropaganda (float espera) {
        EvitarInteraccionUsuario ();
        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (espera));
        NoodleAdHandler.setShownListener (onAdShown);
        EvaluarResultadoVerPropaganda (true);

    }

    public void ObtenerMasPetardosIntersitialAds () {

        MostrarPanelPregunta ("ConfirmarIntersitialAds", 2f);

    }



    /// <summary>
    /// After the delay it logs the event, adds 50 lives, starts ControlIntersitialAds with the same
    /// 50, closes the panel and animates the gain. The lock state is re-read 0.5 s later, after
    /// IniciarIntersitialAds, so the buttons reflect the new pending count when the panel next
    /// opens.
    /// </summary>
    private IEnumerator ProgramarConfirmarObtenerMasPetardosIntersitialAds (float espera) {

        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (espera));

        Analytics.CustomEvent (GestorPartida.prefijoAnalytics + "ObtenerMasPetardosIntersitialAds");

        int numVidasAntesObtenerMasPetardosPropaganda = gestorPartida.VidasActuales ();
        gestorPartida.IncrementarNumVidas (panelObtenerVidas_numVidasObtenerMasPetardosIntersitialAds);
        int numVidasDespuesObtenerMasPetardosPropaganda = gestorPartida.VidasActuales ();
        ControlIntersitialAds.IniciarIntersitialAds (panelObtenerVidas_numVidasObtenerMasPetardosIntersitialAds);

        NoodleBackHandler.backHandlerInstance.backEnabled = false;
        NoodleBackHandler.backHandlerInstance.PopStack ();
        AnimacionPanelSale (panelObtenerVidas, 1);
        MostrarVidasObtenidasYReiniciarPartida (numVidasAntesObtenerMasPetardosPropaganda, numVidasDespuesObtenerMasPetardosPropaganda);

        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (0.5f));
        InicializarEstadoBloqueoIntersitialAdsPanelObtenerVidas ();

    }


    private void MasPetardosSinUnityAds () {
        Debug.Log ("De momento, no se contempla obtener mas petardos en 'MasPetardosSinUnityAds ()'");

        panelErrorObtenerVidas_titulo.text = Idioma.Texto ("PanelErrorObtenerVidas-Titulo [no disponible en BETA]");
        panelErrorObtenerVidas_texto.text = Idioma.Texto ("PanelErrorObtenerVidas-Texto [no disponible en BETA]");
        AnimacionPanelSale (panelObtenerVidas, 1);
        AnimacionPanelEntra (panelErrorObtenerVidas, 0.5f, 1f);
    }


    /// <summary>
    /// Demo-only grant of the video amount (10) with no ad and no ad counting; outside demo mode it
    /// does nothing. Unlike the other grants, it leaves the back stack and back state untouched.
    /// </summary>
    public void MasPetardosModoDemoSparks () {
        if (GestorPartida.modoDemoSparks) {
            int numVidasAntesObtenerMasPetardosPropaganda = gestorPartida.VidasActuales ();
            gestorPartida.IncrementarNumVidas (panelObtenerVidas_numVidasObtenerMasPetardosPropaganda);
            int numVidasDespuesObtenerMasPetardosPropaganda = gestorPartida.VidasActuales ();
            AnimacionPanelSale (panelObtenerVidas, 1);
            MostrarVidasObtenidasYReiniciarPartida (numVidasAntesObtenerMasPetardosPropaganda, numVidasDespuesObtenerMasPetardosPropaganda);
        }
    }


    /// <summary>
    /// Pushes the way back to the get-lives panel, picks the texts by error type and swaps the
    /// panels. Any type other than PetardosInfinitos builds its body key from the type, so
    /// 'Skipped' reads the key 'PanelErrorObtenerVidas-Texto [Skipped]'.
    /// </summary>
    private void MostrarErrorObtenerVidas (string tipoError) {


        NoodleBackHandler.backHandlerInstance.PushToBackStack (MostrarPanelObtenerVidasDesdePanelErrorObtenerVidas);
        NoodleBackHandler.backHandlerInstance.backEnabled = false;

        switch (tipoError) {
        case "PetardosInfinitos":
            panelErrorObtenerVidas_titulo.text = Idioma.Texto ("PanelErrorObtenerVidas-PetardosInfinitos-Titulo");

            if (NoodleIAPHandler.instance.InfiniteLivesPrice () == string.Empty) {
                panelErrorObtenerVidas_texto.text = Idioma.Texto ("PanelErrorObtenerVidas-PetardosInfinitos-Texto-SinPrecio");
            } else {
                panelErrorObtenerVidas_texto.text = Idioma.Texto ("PanelErrorObtenerVidas-PetardosInfinitos-Texto");
            }

            break;

        default:
            panelErrorObtenerVidas_titulo.text = Idioma.Texto ("PanelErrorObtenerVidas-Titulo");
            panelErrorObtenerVidas_texto.text = Idioma.Texto ("PanelErrorObtenerVidas-Texto [" + tipoError + "]");
            break;
        }


        AnimacionPanelSale (panelObtenerVidas, 1);
        AnimacionPanelEntra (panelErrorObtenerVidas, 0.5f, 1f);

    }



    /// <summary>
    /// A true result grants the video amount, counts the ad toward the lock and animates the gain;
    /// a false result shows the Skipped error. The call in
    /// ProgramarConfirmarObtenerMasPetardosPropaganda passes true.
    /// </summary>
    private void EvaluarResultadoVerPropaganda (bool result) {

        if (result == true) {
            // Ad was watched in its entirety. Grant the user the reward.
            Debug.Log ("*** El anuncio se ha visto correctamente ***");

            int numVidasAntesObtenerMasPetardosPropaganda = gestorPartida.VidasActuales ();
            gestorPartida.IncrementarNumVidas (panelObtenerVidas_numVidasObtenerMasPetardosPropaganda);
            int numVidasDespuesObtenerMasPetardosPropaganda = gestorPartida.VidasActuales ();
            ContabilizarAnuncioVistoParaBloqueoAnunciosPanelObtenerVidas ();
            NoodleBackHandler.backHandlerInstance.backEnabled = false;
            NoodleBackHandler.backHandlerInstance.PopStack ();
            AnimacionPanelSale (panelObtenerVidas, 1);
            MostrarVidasObtenidasYReiniciarPartida (numVidasAntesObtenerMasPetardosPropaganda, numVidasDespuesObtenerMasPetardosPropaganda);
        } else {
            // Ad was skipped before reaching the end. Do not grant the user the reward.
            Debug.LogWarning ("*** No se ha visto todo el anuncio ***");

            MostrarErrorObtenerVidas ("Skipped");

        }
    }



    /// <summary>
    /// Listener registered before each video grant: a false report shows the Failed error, and a
    /// true one does nothing.
    /// </summary>
    private void onAdShown (bool shown) {
        if (!shown) {
            // The ad failed to be shown. [estaba preparado pero ha habido algun problema en la visualizacion]
            Debug.LogError ("..$$.. The ad failed to be shown. [estaba preparado pero ha habido algun problema en la visualizacion] ¿nos quedamos en esta pantalla?");
            MostrarErrorObtenerVidas ("Failed");

        }
    }



    public void ObtenerMasPetardosInfinitos () {
        MostrarPanelPregunta ("ConfirmarPetardosInfinitos", 2f);
    }

    /// <summary>
    /// Blocks input, dims the screen with the question backdrop at 0.7, marks a purchase as pending
    /// and starts it. The lives panel stays until ConfirmarObtenerMasPetardosInfinitos is called
    /// with the result.
    /// </summary>
    private IEnumerator ProgramarConfirmarObtenerMasPetardosInfinitos (float espera) {
        EvitarInteraccionUsuario ();
        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (espera));

        FadeInPanelFondoPanelPregunta (0.7f, 1f);
        panelObtenerVidas_bloqueadoHastaConfirmarObtenerMasPetardosInfinitos = true;

        Analytics.CustomEvent (GestorPartida.prefijoAnalytics + "ObtenerMasPetardosInfinitos");
        NoodleIAPHandler.instance.buyInfinite ();

        Debug.Log ("Falta salir del panel 'panelObtenerVidas' lo hara ConfirmarObtenerMasPetardosInfinitos() (segun el resultado de la compra)");

    }




    /// <summary>
    /// Purchase result callback; only a pending purchase lifts the blocker and the backdrop. On
    /// success, infinite lives are forced on in GestorPartida if not already set, and the lives
    /// panel closes. The result animation then runs with equal before and after totals and takes
    /// its infinite branch. On failure, the PetardosInfinitos error is shown.
    /// </summary>
    public void ConfirmarObtenerMasPetardosInfinitos (bool success) {


        if (panelObtenerVidas_bloqueadoHastaConfirmarObtenerMasPetardosInfinitos) {
            FadeOutPanelFondoPanelPregunta (0f, 0.5f);
            LiberarEvitarInteraccionUsuario ();
            panelObtenerVidas_bloqueadoHastaConfirmarObtenerMasPetardosInfinitos = false;
        }


        if (success) {
            if (!gestorPartida.HayVidasInfinitas ()) {
                Debug.LogError ("*** ERROR *** ConfirmarObtenerMasPetardosInfinitos (" + success + ") y gestorPartida.HayVidasInfinitas () == false");
                gestorPartida.ActualizarOpcionVidasInfinitas (true);
            }

            NoodleBackHandler.backHandlerInstance.backEnabled = false;
            NoodleBackHandler.backHandlerInstance.PopStack ();
            ActualizarBotonObtenerVidasHome ();
            AnimacionPanelSale (panelObtenerVidas, 1);
            MostrarVidasObtenidasYReiniciarPartida (gestorPartida.VidasActuales (), gestorPartida.VidasActuales ());
        } else {
            MostrarErrorObtenerVidas ("PetardosInfinitos");
        }

    }


    /// <summary>
    /// Same pending pattern as the purchase: it blocks input and dims the screen until
    /// ConfirmarFinRestorePurchases runs.
    /// </summary>
    public void ActionsRestorePurchases () {
        EvitarInteraccionUsuario ();
        FadeInPanelFondoPanelPregunta (0.7f, 1f);
        panelObtenerVidas_bloqueadoHastaConfirmarFinRestorePurchases = true;

        Analytics.CustomEvent (GestorPartida.prefijoAnalytics + "RestorePurchase");
        NoodleIAPHandler.instance.restore ();

        Debug.Log ("Falta salir del panel 'panelObtenerVidas' lo hara ConfirmarFinRestorePurchases() (segun el resultado del restore)");
    }


    /// <summary>
    /// Lifts the wait if one is pending. If the lives panel is open and infinite lives are now
    /// owned, it finishes as a successful purchase; otherwise the panel simply stays.
    /// </summary>
    public void ConfirmarFinRestorePurchases () {

        if (panelObtenerVidas_bloqueadoHastaConfirmarFinRestorePurchases) {
            FadeOutPanelFondoPanelPregunta (0f, 0.5f);
            LiberarEvitarInteraccionUsuario ();
            panelObtenerVidas_bloqueadoHastaConfirmarFinRestorePurchases = false;
        }

        if (panelObtenerVidas.activeInHierarchy == true && gestorPartida.HayVidasInfinitas ()) {
            ConfirmarObtenerMasPetardosInfinitos (true);
        }


    }






    public void BotonCerrarPanelObtenerVidas () {
        StartCoroutine (CerrarPanelObtenerVidas ());

    }

    /// <summary>
    /// Pops the back entry, refreshes the home counter, hides the backdrop at once and slides the
    /// panel out; the game is unpaused only after the 0.6 s slide.
    /// </summary>
    private IEnumerator CerrarPanelObtenerVidas () {

        NoodleBackHandler.backHandlerInstance.PopStack ();
        ActualizarBotonObtenerVidasHome ();

        FadeOutPanelFondo (0f, 0f);

        AnimacionPanelSale (panelObtenerVidas, 1f);
        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (0.6f));

        Time.timeScale = 1.0f;

        DOTween.defaultTimeScaleIndependent = false;

    }





    /// <summary>
    /// Caches and fills the popup's description and claim-button texts; both paths must exist under
    /// the popup.
    /// </summary>
    private void ObtenerDatosInicialesPanelPopupNuevosPetardos () {
        panelPopupNuevosPetardos_descripcion = panelPopupNuevosPetardos.transform.Find ("PanelCentral/Description").GetComponent<Text> ();
        panelPopupNuevosPetardos_botonClaim = panelPopupNuevosPetardos.transform.Find ("PanelCentral/Button CTA/Text").GetComponent<Text> ();

        panelPopupNuevosPetardos_descripcion.text = Idioma.Texto ("Home-PanelPopupNuevosPetardos-descripcion");
        panelPopupNuevosPetardos_botonClaim.text = Idioma.Texto ("Home-PanelPopupNuevosPetardos-botonClaim");

    }


    /// <summary>
    /// Shows the popup only when Play has not been pressed, lives are not infinite,
    /// ControlPetardosGratis allows it and no interstitial lock holds. After a refresh, the
    /// progress ring must also be hidden, which means the progress is negative.
    /// </summary>
    private void ComprobarMostrarPanelPopupNuevosPetardos () {
        if (!pulsadoBotonPlay && !gestorPartida.HayVidasInfinitas () && ControlPetardosGratis.PermitirPanelPopupNuevosPetardos () && !panelObtenerVidas_petardosIntersitialAdsBloqueados) {
            ActualizarEstadoPetardosGratis ();
            if (panelObtenerVidas_proximoPetardo.activeSelf == false) {
                MostrarPanelPopupNuevosPetardos ();
            }
        }


    }





    /// <summary>
    /// Same pause guard as the other home modals, but the backdrop dims to 0.7 instead of 1.
    /// </summary>
    public void MostrarPanelPopupNuevosPetardos () {
        if (Time.timeScale != 0) {
            NoodleBackHandler.backHandlerInstance.PushToBackStack (BotonCerrarPanelPopupNuevosPetardos);
            NoodleBackHandler.backHandlerInstance.backEnabled = false;


            Time.timeScale = 0f;
            DOTween.defaultTimeScaleIndependent = true;

            FadeInPanelFondo (0.7f, 1);
            AnimacionPanelEntra (panelPopupNuevosPetardos, 0f, 1f);
        }


    }


    /// <summary>
    /// Pops the popup's back entry and keeps back off until the close finishes.
    /// </summary>
    public void BotonCerrarPanelPopupNuevosPetardos () {
        NoodleBackHandler.backHandlerInstance.PopStack ();
        NoodleBackHandler.backHandlerInstance.backEnabled = false;
        StartCoroutine (CerrarPanelPopupNuevosPetardos ());
    }


    /// <summary>
    /// Fades the backdrop (0.6 s) and the popup (0.5 s) together, then unpauses and turns back on
    /// itself, since no enter animation follows to do it.
    /// </summary>
    private IEnumerator CerrarPanelPopupNuevosPetardos () {
        FadeOutPanelFondo (0f, 0.6f);

        AnimacionPanelFunde (panelPopupNuevosPetardos, 1);
        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (0.6f));

        Time.timeScale = 1.0f;
        DOTween.defaultTimeScaleIndependent = false;
        NoodleBackHandler.backHandlerInstance.backEnabled = true;

    }





    /// <summary>
    /// Claim closes the popup and opens the get-lives panel 0.7 s later. The wait must outlast the
    /// 0.6 s close that restores timeScale to 1, or BotonObtenerVidasHome would still see the game
    /// paused and do nothing.
    /// </summary>
    public void BotonClaimPanelPopupNuevosPetardos () {
        NoodleBackHandler.backHandlerInstance.PopStack ();
        NoodleBackHandler.backHandlerInstance.backEnabled = false;
        StartCoroutine (CerrarPanelPopupNuevosPetardos ());
        StartCoroutine (ProgramarBotonObtenerVidasHomeTrasCerrarPanelPopupNuevosPetardos ());
    }


    private IEnumerator ProgramarBotonObtenerVidasHomeTrasCerrarPanelPopupNuevosPetardos () {
        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (0.7f));
        BotonObtenerVidasHome ();
    }



    private void ObtenerDatosInicialesPanelCompartirSparks () {
        panelCompartirSparks_titulo = panelCompartirSparks.transform.Find ("PanelCentral/Titulo").GetComponent<Text> ();
        panelCompartirSparks_titulo.text = Idioma.Texto ("PanelCompartirSparks-Titulo");
    }


    /// <summary>
    /// Shares at most once per 2 s of real time: after a share at 10.0 s, taps are ignored until
    /// 12.0 s. Time.realtimeSinceStartup keeps counting while the game is paused.
    /// </summary>
    public void MostrarPanelCompartirSparks () {

        if (Time.realtimeSinceStartup >= timeUltimoMostrarPanelCompartirSparks + segundosminimaEsperaEntreDistintosMostrarPanelCompartirSparks) {

            Debug.Log ("BotonCompartirNativoPanelCompartirSparks ()");
            SonidosGUI_In ();
            NoodleShareHandler.Share (panelCompartirSparks_imagenCompartir);
            Analytics.CustomEvent (GestorPartida.prefijoAnalytics + "CompartirSparks-Simplificado");

            timeUltimoMostrarPanelCompartirSparks = Time.realtimeSinceStartup;

        }



    }




    /// <summary>
    /// Pops the share panel's back entry and keeps back off until the close coroutine turns it on.
    /// </summary>
    public void BotonCerrarPanelCompartirSparks () {
        NoodleBackHandler.backHandlerInstance.PopStack ();
        NoodleBackHandler.backHandlerInstance.backEnabled = false;
        StartCoroutine (CerrarPanelCompartirSparks ());

    }


    /// <summary>
    /// Hides the backdrop at once and slides the panel away; after 0.6 s it unpauses and turns back
    /// on.
    /// </summary>
    private IEnumerator CerrarPanelCompartirSparks () {
        FadeOutPanelFondo (0f, 0f);

        AnimacionPanelSale (panelCompartirSparks, 1f);
        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (0.6f));

        Time.timeScale = 1.0f;
        DOTween.defaultTimeScaleIndependent = false;
        NoodleBackHandler.backHandlerInstance.backEnabled = true;

    }


    /// <summary>
    /// Pops this panel's back entry, shares, logs which button was used and closes. The Facebook
    /// and native buttons follow the same sequence.
    /// </summary>
    public void BotonTwitterPanelCompartirSparks () {
        NoodleBackHandler.backHandlerInstance.PopStack ();
        NoodleBackHandler.backHandlerInstance.backEnabled = false;
        Debug.Log ("BotonTwitterPanelCompartirSparks ()");
        NoodleShareHandler.Share (panelCompartirSparks_imagenCompartir);
        Analytics.CustomEvent (GestorPartida.prefijoAnalytics + "CompartirSparks-Twitter");
        StartCoroutine (CerrarPanelCompartirSparks ());


    }


    public void BotonFacebookPanelCompartirSparks () {
        NoodleBackHandler.backHandlerInstance.PopStack ();
        NoodleBackHandler.backHandlerInstance.backEnabled = false;
        Debug.Log ("BotonFacebookPanelCompartirSparks ()");


        // The Facebook path also passes the localized share text along with the image.
        SPShareUtility.FacebookShare (Idioma.Texto ("PanelCompartirSparks-TextoCompartir"), panelCompartirSparks_imagenCompartir);

        Analytics.CustomEvent (GestorPartida.prefijoAnalytics + "CompartirSparks-Facebook");
        StartCoroutine (CerrarPanelCompartirSparks ());
    }

    public void BotonCompartirNativoPanelCompartirSparks () {
        NoodleBackHandler.backHandlerInstance.PopStack ();
        NoodleBackHandler.backHandlerInstance.backEnabled = false;
        Debug.Log ("BotonCompartirNativoPanelCompartirSparks ()");
        NoodleShareHandler.Share (panelCompartirSparks_imagenCompartir);
        Analytics.CustomEvent (GestorPartida.prefijoAnalytics + "CompartirSparks-Nativo");
        StartCoroutine (CerrarPanelCompartirSparks ());
    }




    /// <summary>
    /// Opens settings under the same pause guard, refreshing every toggle label from PlayerPrefs
    /// first so the panel reflects the stored values.
    /// </summary>
    public void MostrarPanelOpcionesConfiguracion () {
        if (Time.timeScale != 0) {
            SonidosGUI_In ();
            Time.timeScale = 0f;
            DOTween.defaultTimeScaleIndependent = true;
            FadeInPanelFondo (1, 1);
            ActualizarDatosPanelOpcionesConfiguracion ();
            AnimacionPanelEntra (panelOpcionesConfiguracion, 0f, 1f);

            NoodleBackHandler.backHandlerInstance.PushToBackStack (BotonCerrarPanelOpcionesConfiguracion);
            NoodleBackHandler.backHandlerInstance.backEnabled = false;
        }
    }


    /// <summary>
    /// Each option's label Text sits under PanelOpciones/&lt;button&gt;/Text, and a missing path
    /// throws. The plain labels written here are replaced with label plus state by the Actualizar
    /// methods each time the panel opens.
    /// </summary>
    private void ObtenerDatosInicialesPanelOpcionesConfiguracion () {
        panelOpcionesConfiguracion_titulo = panelOpcionesConfiguracion.transform.Find ("MargenesSeguridad/PanelCentral/Titulo").GetComponent<Text> ();
        panelOpcionesConfiguracion_textoBotonTipoControl = panelOpcionesConfiguracion.transform.Find ("MargenesSeguridad/PanelCentral/PanelOpciones").transform.Find ("BotonTipoControl").transform.Find ("Text").GetComponent<Text> ();
        panelOpcionesConfiguracion_textoBotonMusica = panelOpcionesConfiguracion.transform.Find ("MargenesSeguridad/PanelCentral/PanelOpciones").transform.Find ("BotonMusica").transform.Find ("Text").GetComponent<Text> ();
        panelOpcionesConfiguracion_textoBotonMarcadorTiempo = panelOpcionesConfiguracion.transform.Find ("MargenesSeguridad/PanelCentral/PanelOpciones").transform.Find ("BotonMarcadorTiempo").transform.Find ("Text").GetComponent<Text> ();
        panelOpcionesConfiguracion_textoBotonModoDaltonico = panelOpcionesConfiguracion.transform.Find ("MargenesSeguridad/PanelCentral/PanelOpciones").transform.Find ("BotonModoDaltonico").transform.Find ("Text").GetComponent<Text> ();
        panelOpcionesConfiguracion_textoBotonTransicionesRapidas = panelOpcionesConfiguracion.transform.Find ("MargenesSeguridad/PanelCentral/PanelOpciones").transform.Find ("BotonTransicionesRapidas").transform.Find ("Text").GetComponent<Text> ();
        panelOpcionesConfiguracion_textoBotonHapticFeedback = panelOpcionesConfiguracion.transform.Find ("MargenesSeguridad/PanelCentral/PanelOpciones").transform.Find ("BotonHapticFeedback").transform.Find ("Text").GetComponent<Text> ();
        panelOpcionesConfiguracion_textoBotonIdioma = panelOpcionesConfiguracion.transform.Find ("MargenesSeguridad/PanelCentral/PanelOpciones").transform.Find ("BotonIdioma").transform.Find ("Text").GetComponent<Text> ();
        panelOpcionesConfiguracion_textGDPR = panelOpcionesConfiguracion.transform.Find ("MargenesSeguridad/PanelCentral/PanelOpciones").transform.Find ("GDPR").transform.Find ("Text").GetComponent<Text> ();


        panelOpcionesConfiguracion_titulo.text = Idioma.Texto ("PanelOpcionesConfiguracion-Titulo");
        panelOpcionesConfiguracion_textoBotonTipoControl.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonTipoControl");
        panelOpcionesConfiguracion_textoBotonMusica.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonMusica");
        panelOpcionesConfiguracion_textoBotonMarcadorTiempo.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonMarcadorTiempo");
        panelOpcionesConfiguracion_textoBotonModoDaltonico.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonModoDaltonico");
        panelOpcionesConfiguracion_textoBotonTransicionesRapidas.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonTransicionesRapidas");
        panelOpcionesConfiguracion_textoBotonHapticFeedback.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonHapticFeedback");
        panelOpcionesConfiguracion_textoBotonIdioma.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonIdioma");
        panelOpcionesConfiguracion_textGDPR.text = Idioma.Texto ("PanelOpcionesConfiguracion-textGDPR");
    }

    /// <summary>
    /// Rewrites every toggle label from its stored preference; it runs on opening settings and
    /// after a language change.
    /// </summary>
    private void ActualizarDatosPanelOpcionesConfiguracion () {
        ActualizarTextoBotonTipoControlPanelOpcionesConfiguracion ();
        ActualizarTextoBotonMusicaPanelOpcionesConfiguracion ();
        ActualizarTextoBotonMarcadorTiempoPanelOpcionesConfiguracion ();
        ActualizarTextoBotonModoDaltonicoPanelOpcionesConfiguracion ();
        ActualizarTextoBotonTransicionesRapidasPanelOpcionesConfiguracion ();
        ActualizarTextoBotonHapticFeedbackPanelOpcionesConfiguracion ();
        ActualizarTextoBotonIdiomaPanelOpcionesConfiguracion ();
    }


    public void BotonCerrarPanelOpcionesConfiguracion () {
        StartCoroutine (CerrarPanelOpcionesConfiguracion ());
    }

    /// <summary>
    /// Same close pattern as the get-lives panel: pop, instant backdrop hide, 0.6 s slide, then
    /// unpause.
    /// </summary>
    private IEnumerator CerrarPanelOpcionesConfiguracion () {
        NoodleBackHandler.backHandlerInstance.PopStack ();
        FadeOutPanelFondo (0f, 0f);

        AnimacionPanelSale (panelOpcionesConfiguracion, 1f);
        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (0.6f));
        Time.timeScale = 1.0f;
        DOTween.defaultTimeScaleIndependent = false;
    }



    public void GdprPopUp()
    {
    }

    /// <summary>
    /// Flips 'controlDireccionConBotones' between 1 and 0. A missing key counts as 1, so the first
    /// tap stores 0.
    /// </summary>
    public void BotonTipoControlPanelOpcionesConfiguracion () {


        if (PlayerPrefs.GetInt ("controlDireccionConBotones", 1) == 1) {
            PlayerPrefs.SetInt ("controlDireccionConBotones", 0);
            ActualizarTextoBotonTipoControlPanelOpcionesConfiguracion ();

        } else {
            PlayerPrefs.SetInt ("controlDireccionConBotones", 1);
            ActualizarTextoBotonTipoControlPanelOpcionesConfiguracion ();
        }
    }


    private void ActualizarTextoBotonTipoControlPanelOpcionesConfiguracion () {

        if (PlayerPrefs.GetInt ("controlDireccionConBotones", 1) == 1) {
            panelOpcionesConfiguracion_textoBotonTipoControl.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonTipoControl") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonTipoControl-Botones");
        } else {
            panelOpcionesConfiguracion_textoBotonTipoControl.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonTipoControl") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonTipoControl-Stick");
        }
    }

    /// <summary>
    /// Music counts as on for any stored volume above 0, and toggling stores either 0 or 100. If
    /// the music object was found in Awake, it reapplies the preference with a 0.5 argument.
    /// </summary>
    public void BotonMusicaPanelOpcionesConfiguracion () {


        if (PlayerPrefs.GetInt ("volumenMusica", 100) > 0) {
            PlayerPrefs.SetInt ("volumenMusica", 0);
        } else {
            PlayerPrefs.SetInt ("volumenMusica", 100);
        }

        if (controlMusicaGeneral != null) {
            controlMusicaGeneral.ActualizarVolumenSegunPreferenciasUsuario (0.5f);
        }


        ActualizarTextoBotonMusicaPanelOpcionesConfiguracion ();
    }

    private void ActualizarTextoBotonMusicaPanelOpcionesConfiguracion () {

        if (PlayerPrefs.GetInt ("volumenMusica", 100) > 0) {

            panelOpcionesConfiguracion_textoBotonMusica.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonMusica") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonMusica-On");
        } else {
            panelOpcionesConfiguracion_textoBotonMusica.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonMusica") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonMusica-Off");
        }
    }


    /// <summary>
    /// Toggles 'mostrarMarcadorEnergia'. A missing key reads as 0 (off), and only exactly 1 counts
    /// as on.
    /// </summary>
    public void BotonMarcadorTiempoPanelOpcionesConfiguracion () {


        if (PlayerPrefs.GetInt ("mostrarMarcadorEnergia", 0) == 1) {
            PlayerPrefs.SetInt ("mostrarMarcadorEnergia", 0);
        } else {
            PlayerPrefs.SetInt ("mostrarMarcadorEnergia", 1);
        }

        ActualizarTextoBotonMarcadorTiempoPanelOpcionesConfiguracion ();
    }

    private void ActualizarTextoBotonMarcadorTiempoPanelOpcionesConfiguracion () {

        if (PlayerPrefs.GetInt ("mostrarMarcadorEnergia", 0) == 1) {

            panelOpcionesConfiguracion_textoBotonMarcadorTiempo.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonMarcadorTiempo") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonMarcadorTiempo-On");
        } else {
            panelOpcionesConfiguracion_textoBotonMarcadorTiempo.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonMarcadorTiempo") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonMarcadorTiempo-Off");
        }
    }


    /// <summary>
    /// Toggles 'mostrarModoDaltonico' with the same 0/1 rule, where a missing key means off.
    /// </summary>
    public void BotonModoDaltonicoPanelOpcionesConfiguracion () {


        if (PlayerPrefs.GetInt ("mostrarModoDaltonico", 0) == 1) {
            PlayerPrefs.SetInt ("mostrarModoDaltonico", 0);

        } else {
            PlayerPrefs.SetInt ("mostrarModoDaltonico", 1);

        }


        ActualizarTextoBotonModoDaltonicoPanelOpcionesConfiguracion ();
    }

    private void ActualizarTextoBotonModoDaltonicoPanelOpcionesConfiguracion () {

        if (PlayerPrefs.GetInt ("mostrarModoDaltonico", 0) == 1) {

            panelOpcionesConfiguracion_textoBotonModoDaltonico.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonModoDaltonico") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonModoDaltonico-On");
        } else {
            panelOpcionesConfiguracion_textoBotonModoDaltonico.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonModoDaltonico") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonModoDaltonico-Off");
        }
    }


    /// <summary>
    /// Toggles 'mostrarTransicionesRapidas' with the same 0/1 rule, where a missing key means off.
    /// </summary>
    public void BotonTransicionesRapidasPanelOpcionesConfiguracion () {


        if (PlayerPrefs.GetInt ("mostrarTransicionesRapidas", 0) == 1) {
            PlayerPrefs.SetInt ("mostrarTransicionesRapidas", 0);

        } else {
            PlayerPrefs.SetInt ("mostrarTransicionesRapidas", 1);

        }


        ActualizarTextoBotonTransicionesRapidasPanelOpcionesConfiguracion ();
    }

    private void ActualizarTextoBotonTransicionesRapidasPanelOpcionesConfiguracion () {

        if (PlayerPrefs.GetInt ("mostrarTransicionesRapidas", 0) == 1) {

            panelOpcionesConfiguracion_textoBotonTransicionesRapidas.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonTransicionesRapidas") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonTransicionesRapidas-On");
        } else {
            panelOpcionesConfiguracion_textoBotonTransicionesRapidas.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonTransicionesRapidas") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonTransicionesRapidas-Off");
        }
    }


    /// <summary>
    /// Haptics count as on for any type id of 0 or more (default 3). Turning off stores -1 and
    /// turning on again stores 3, so any other stored id is replaced by 3 after one off/on cycle.
    /// </summary>
    public void BotonHapticFeedbackPanelOpcionesConfiguracion () {


        if (PlayerPrefs.GetInt ("idHapticFeedbackExplosionType", 3) >= 0) {
            PlayerPrefs.SetInt ("idHapticFeedbackExplosionType", -1);

        } else {
            PlayerPrefs.SetInt ("idHapticFeedbackExplosionType", 3);

        }

        ActualizarTextoBotonHapticFeedbackPanelOpcionesConfiguracion ();
    }

    private void ActualizarTextoBotonHapticFeedbackPanelOpcionesConfiguracion () {

        if (PlayerPrefs.GetInt ("idHapticFeedbackExplosionType", 3) >= 0) {

            panelOpcionesConfiguracion_textoBotonHapticFeedback.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonHapticFeedback") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonHapticFeedback-On");
        } else {
            panelOpcionesConfiguracion_textoBotonHapticFeedback.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonHapticFeedback") + Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonHapticFeedback-Off");
        }
    }



    /// <summary>
    /// Swaps settings for the language list; back now closes the language list and returns to
    /// settings.
    /// </summary>
    public void BotonIdiomaPanelOpcionesConfiguracion () {

        NoodleBackHandler.backHandlerInstance.PushToBackStack (BotonCerrarPanelIdiomas);
        NoodleBackHandler.backHandlerInstance.backEnabled = false;
        AnimacionPanelSale (panelOpcionesConfiguracion, 1f);
        AnimacionPanelEntra (panelIdiomas, 0.5f, 1f);
    }



    /// <summary>
    /// The label shows the localized 'NombreIdioma' entry for the current language.
    /// </summary>
    private void ActualizarTextoBotonIdiomaPanelOpcionesConfiguracion () {
        panelOpcionesConfiguracion_textoBotonIdioma.text = Idioma.Texto ("PanelOpcionesConfiguracion-TextoBotonIdioma") + Idioma.Texto ("NombreIdioma");
    }


    private void ObtenerDatosInicialesPanelIdiomas () {
        panelIdiomas_titulo = panelIdiomas.transform.Find ("MargenesSeguridad/PanelCentral/Titulo").GetComponent<Text> ();
        panelIdiomas_titulo.text = Idioma.Texto ("PanelIdiomas-Titulo");


    }

    /// <summary>
    /// Forces the chosen language and rewrites every cached text. The settings labels are refreshed
    /// afterwards, because that rewrite reset them to plain labels without their On/Off suffixes.
    /// </summary>
    public void BotonSeleccionIdiomaPanelIdiomas (string nuevoIdioma) {
        Idioma.ForzarSystemLanguageActual (nuevoIdioma);
        ObtenerDatosInicialesEnElIdiomaSeleccionado ();
        ActualizarDatosPanelOpcionesConfiguracion ();



    }


    /// <summary>
    /// Reverse of BotonIdiomaPanelOpcionesConfiguracion: pops the entry, hides the list and brings
    /// settings back after 0.5 s.
    /// </summary>
    public void BotonCerrarPanelIdiomas () {

        NoodleBackHandler.backHandlerInstance.backEnabled = false;
        NoodleBackHandler.backHandlerInstance.PopStack ();
        AnimacionPanelSale (panelIdiomas, 1f);
        AnimacionPanelEntra (panelOpcionesConfiguracion, 0.5f, 1f);

    }






    /// <summary>
    /// Caches the question dialog's texts and buttons. It runs only when panelPregunta is assigned,
    /// which every MostrarPanelPregunta call relies on.
    /// </summary>
    private void ObtenerDatosInicialesPanelPregunta () {

        panelPregunta_TextoPregunta = panelPregunta.transform.Find ("Contenido/PanelCentral/TextoPregunta").GetComponent<Text> ();
        panelPregunta_TextoBotonCancelar = panelPregunta.transform.Find ("Contenido/Botones/Cancelar/Text").GetComponent<Text> ();
        panelPregunta_TextoBotonAceptar = panelPregunta.transform.Find ("Contenido/Botones/Aceptar/Text").GetComponent<Text> ();
        panelPregunta_VideoAdImage = panelPregunta.transform.Find ("Contenido/Botones/Aceptar/VideoAdImage").gameObject;
        panelPregunta_botonCancelar = panelPregunta.transform.Find ("Contenido/Botones/Cancelar").gameObject;
        panelPregunta_botonAceptar = panelPregunta.transform.Find ("Contenido/Botones/Aceptar").gameObject;

    }


    /// <summary>
    /// Fills the dialog for a known key and remembers the key for BotonAceptarPanelPregunta. The
    /// backdrop fade lasts 1/velocidad s and the panel animates at that speed, so the default 2
    /// gives a 0.5 s fade and a 0.4 s zoom. An unknown key logs an error, opens nothing and marks
    /// the exit as started, so code waiting in EsperarInicioAnimacionSalirPanelPregunta is not
    /// held.
    /// </summary>
    public void MostrarPanelPregunta (string pregunta, float velocidadVisualizarPanel = 2f) {

        bool continuarMostrarPanelPregunta = true;
        panelPregunta_preguntaSeleccionada = pregunta;

        switch (pregunta) {
        case "ConfirmarPermisoNotificaciones":
            panelPregunta_TextoPregunta.text = Idioma.Texto ("PanelPregunta-TextoPregunta-ConfirmarPermisoNotificaciones");
            panelPregunta_TextoBotonAceptar.text = Idioma.Texto ("PanelPregunta-TextoBotonAceptar-ConfirmarPermisoNotificaciones");
            panelPregunta_VideoAdImage.SetActive (false);
            panelPregunta_TextoBotonCancelar.text = Idioma.Texto ("PanelPregunta-TextoPregunta-TextoBotonCancelar");
            break;


        case "ConfirmarIntersitialAds":
            panelPregunta_TextoPregunta.text = Idioma.Texto ("PanelPregunta-TextoPregunta-ConfirmarIntersitialAds").Replace ("[numPetardos]", panelObtenerVidas_numVidasObtenerMasPetardosIntersitialAds.ToString ());
            panelPregunta_TextoBotonAceptar.text = Idioma.Texto ("PanelPregunta-TextoBotonAceptar-ConfirmarIntersitialAds");
            panelPregunta_VideoAdImage.SetActive (false);
            panelPregunta_TextoBotonCancelar.text = Idioma.Texto ("PanelPregunta-TextoPregunta-TextoBotonCancelar");
            break;


        case "ConfirmarVideoObtenerPetardos":
            panelPregunta_TextoPregunta.text = Idioma.Texto ("PanelPregunta-TextoPregunta-ConfirmarVideoObtenerPetardos").Replace ("[numPetardos]", panelObtenerVidas_numVidasObtenerMasPetardosPropaganda.ToString ());
            // The video option shows the ad icon in place of button text.
            panelPregunta_TextoBotonAceptar.text = "";
            panelPregunta_VideoAdImage.SetActive (true);
            panelPregunta_TextoBotonCancelar.text = Idioma.Texto ("PanelPregunta-TextoPregunta-TextoBotonCancelar");
            break;

        case "ConfirmarPetardosInfinitos":

            // With no store price the dialog uses the 'no price' wording; otherwise the price
            // fills [PrecioActualTienda].
            string texto_precioVidasInfinitas = NoodleIAPHandler.instance.InfiniteLivesPrice ();

            if (texto_precioVidasInfinitas == string.Empty) {
                panelPregunta_TextoPregunta.text = Idioma.Texto ("PanelPregunta-TextoPregunta-ConfirmarPetardosInfinitos-SinPrecio");
            } else {
                panelPregunta_TextoPregunta.text = Idioma.Texto ("PanelPregunta-TextoPregunta-ConfirmarPetardosInfinitos").Replace ("[PrecioActualTienda]", texto_precioVidasInfinitas);
            }


            panelPregunta_TextoBotonAceptar.text = Idioma.Texto ("PanelPregunta-TextoBotonAceptar-ConfirmarPetardosInfinitos");
            panelPregunta_VideoAdImage.SetActive (false);
            panelPregunta_TextoBotonCancelar.text = Idioma.Texto ("PanelPregunta-TextoPregunta-TextoBotonCancelar");
            break;

        default:
            Debug.LogError ("*** ERROR *** pregunta='" + pregunta + "' no contemplada en MostrarPanelPregunta()");
            continuarMostrarPanelPregunta = false;
            iniciarSalirPanelPregunta = true;
            panelPregunta_preguntaSeleccionada = string.Empty;
            break;
        }



        if (continuarMostrarPanelPregunta) {
            // Back will cancel the dialog; back stays off until the enter animation turns it on.
            NoodleBackHandler.backHandlerInstance.PushToBackStack (CerrarPanelPregunta);
            NoodleBackHandler.backHandlerInstance.backEnabled = false;
            iniciarSalirPanelPregunta = false;
            FadeInPanelFondoPanelPregunta (0.7f, 1f / velocidadVisualizarPanel);
            AnimacionPanelEntra (panelPregunta, 0f, velocidadVisualizarPanel);
        }
    }


    private void FadeInPanelFondoPanelPregunta (float alphaPanel = 1.0f, float duracionFade = 1.0f) {

        panelFondoPanelPregunta.transform.SetAsLastSibling (); //..lo colocamos último para que se visualice el primero

        panelFondoPanelPregunta.GetComponent<CanvasGroup> ().DOKill ();
        panelFondoPanelPregunta.SetActive (true);
        panelFondoPanelPregunta.GetComponent<CanvasGroup> ().DOFade (alphaPanel, duracionFade).SetEase (Ease.OutQuad);


    }

    /// <summary>
    /// Ends by setting the object's active state to panelActivoAlfinalDelFade, which by default
    /// hides it.
    /// </summary>
    private void FadeOutPanelFondoPanelPregunta (float alphaPanel = 0.0f, float duracionFade = 1.0f, bool panelActivoAlfinalDelFade = false) {

        panelFondoPanelPregunta.GetComponent<CanvasGroup> ().DOKill ();
        panelFondoPanelPregunta.GetComponent<CanvasGroup> ().DOFade (alphaPanel, duracionFade).SetEase (Ease.InQuad).OnComplete (() => {
            panelFondoPanelPregunta.SetActive (panelActivoAlfinalDelFade);
        });


    }




    public void BotonCancelarPanelPregunta () {
        CerrarPanelPregunta ();
    }


    private void CerrarPanelPregunta () {
        CerrarPanelPreguntaEnDosPasos (0, 2f);

    }


    /// <summary>
    /// Pops the dialog's back entry and shrinks and fades the dialog (0.25 s at speed 2). After the
    /// extra wait it fades the backdrop (0.5 s at speed 2).
    /// </summary>
    private void CerrarPanelPreguntaEnDosPasos (float esperaExtraFadeOutPanelFondo = 0f, float velocidadVisualizarPanel = 2f) {
        NoodleBackHandler.backHandlerInstance.backEnabled = false;
        NoodleBackHandler.backHandlerInstance.PopStack ();

        AnimacionPanelFunde (panelPregunta, velocidadVisualizarPanel);

        StartCoroutine (ProgramarFadeOutPanelFondoEnCerrarPanelPregunta (esperaExtraFadeOutPanelFondo, velocidadVisualizarPanel));
    }


    /// <summary>
    /// Marks the exit as started and clears the remembered key once the backdrop fade begins, so a
    /// later Accept with no open question falls to the default branch.
    /// </summary>
    private IEnumerator ProgramarFadeOutPanelFondoEnCerrarPanelPregunta (float espera, float velocidadVisualizarPanel = 2f) {

        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (espera));

        FadeOutPanelFondoPanelPregunta (0f, 1f / velocidadVisualizarPanel, false);

        iniciarSalirPanelPregunta = true;
        panelPregunta_preguntaSeleccionada = string.Empty;

    }



    /// <summary>
    /// Each accept closes the dialog and runs its action 0.25 s later, once the close has begun.
    /// The video option differs: both the close and the grant wait for CytarenSdk.PlayVideo to call
    /// back, so the dialog stays open until then.
    /// </summary>
    public void BotonAceptarPanelPregunta () {


        switch (panelPregunta_preguntaSeleccionada) {
        case "ConfirmarPermisoNotificaciones":
            GestorNotificaciones.EnableUserPermission ();
            CerrarPanelPregunta ();
            StartCoroutine (ProgramarConfirmarObtenerMasPetardosGratis (0.25f));
            break;



        case "ConfirmarIntersitialAds":
            NoodleFlurryHandler.adsEnabled ();
            CerrarPanelPregunta ();
            StartCoroutine (ProgramarConfirmarObtenerMasPetardosIntersitialAds (0.25f));
            break;


        case "ConfirmarVideoObtenerPetardos":
            CytarenSdk.PlayVideo(() =>
            {
                NoodleFlurryHandler.incentivizedLivesButtonPressed();
                CerrarPanelPregunta();
                StartCoroutine(ProgramarConfirmarObtenerMasPetardosPropaganda(0.25f));
            }); 
            break;

        case "ConfirmarPetardosInfinitos":
            NoodleFlurryHandler.purchaseInfiniteButtonPressed ();
            CerrarPanelPregunta ();
            StartCoroutine (ProgramarConfirmarObtenerMasPetardosInfinitos (0.25f));
            break;

        default:
            Debug.LogError ("*** ERROR *** panelPregunta_preguntaSeleccionada='" + panelPregunta_preguntaSeleccionada + "' no contemplada en BotonAceptarPanelPregunta ()");
            CerrarPanelPregunta ();
            break;

        }


    }

    /// <summary>
    /// Lets other code yield until the question dialog has begun leaving, checking once per frame.
    /// </summary>
    public IEnumerator EsperarInicioAnimacionSalirPanelPregunta () {
        while (!iniciarSalirPanelPregunta) {
            yield return 0;
        }
    }



    private Text panelPregunta_TextoPregunta;
    private Text panelPregunta_TextoBotonCancelar;
    private Text panelPregunta_TextoBotonAceptar;
    private GameObject panelPregunta_VideoAdImage;
    /// <summary>
    /// True from when the dialog starts leaving, or refuses to open, until it is shown again.
    /// </summary>
    private bool iniciarSalirPanelPregunta;
    private GameObject panelPregunta_botonCancelar;
    private GameObject panelPregunta_botonAceptar;
    /// <summary>
    /// Key of the open question; it is empty when no question is pending.
    /// </summary>
    private string panelPregunta_preguntaSeleccionada = string.Empty;

    //..Fin de las variables de panelPregunta





    // LANZAMIENTO DE LOS PANELES MEDIANTE ANIMACIONES .Inicios.
    private void AnimacionPanelEntra (GameObject panel, float esperaInicioAnimacion = 0.0f, float velocidadVisualizarPanel = 1) {

        // Undoes what a previous exit left behind: the panel is made transparent, returned to the
        // local origin (AnimacionPanelSale moved it down) and scaled to 0.85, then put on top. The
        // grow-and-fade starts after the delay, but ControlFocoHome is told immediately.
        panel.GetComponent<CanvasGroup> ().alpha = 0;
        panel.transform.localPosition = Vector3.zero;
        panel.transform.localScale = new Vector3 (0.85f, 0.85f, 0.85f);
        panel.transform.SetAsLastSibling ();
        StartCoroutine (LanzarAnimacionPanelEntra (panel, esperaInicioAnimacion, velocidadVisualizarPanel));

        controlFocoHome.NuevoPanelEntra (panel.name);
    }



    /// <summary>
    /// Timings scale inversely with speed: at 1 the zoom and fade take 0.8 s and input stays
    /// blocked for 0.3 s, and at 2 they take 0.4 s and 0.15 s. Back is turned on at the end, which
    /// is how callers that disabled it get it back.
    /// </summary>
    private IEnumerator LanzarAnimacionPanelEntra (GameObject panel, float esperaInicioAnimacion, float velocidadVisualizarPanel = 1) {

        float tiempoVisualizarPanel = 0.8f / velocidadVisualizarPanel;
        float tiempoEvitarInteraccionUsuario = 0.3f / velocidadVisualizarPanel;



        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (esperaInicioAnimacion));
        EvitarInteraccionUsuario ();
        panel.SetActive (true);
        sonidoCartelaEntra.Play ();


        panel.transform.DOScale (new Vector3 (1, 1, 1), tiempoVisualizarPanel).SetEase (Ease.OutQuad);
        panel.GetComponent<CanvasGroup> ().DOFade (1, tiempoVisualizarPanel).SetEase (Ease.OutQuad);



        yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (tiempoEvitarInteraccionUsuario));
        LiberarEvitarInteraccionUsuario ();
        NoodleBackHandler.backHandlerInstance.backEnabled = true;
    }



    /// <summary>
    /// Slides the panel to world Y -768 while fading it over 0.6/speed s, and deactivates it when
    /// the move ends. The fade ignores timeScale explicitly, while the move follows DOTween's
    /// default, which the openers set to time-scale independent while paused.
    /// </summary>
    private void AnimacionPanelSale (GameObject panel, float velocidadVisualizarPanel = 1) {

        float tiempoVisualizarPanel = 0.6f / velocidadVisualizarPanel;

        panel.transform.DOMoveY (-768, tiempoVisualizarPanel).SetEase (Ease.InQuad).OnComplete (() => {
            panel.SetActive (false);
        });
        panel.GetComponent<CanvasGroup> ().DOFade (0, tiempoVisualizarPanel).SetUpdate (true).SetEase (Ease.InQuad);


        controlFocoHome.PanelSale (panel.name);

    }




    /// <summary>
    /// Shrinks the panel back to 0.85 and fades it out over 0.5/speed s with input blocked. The
    /// fade's completion releases the blocker and the scale's completion deactivates the panel.
    /// </summary>
    private void AnimacionPanelFunde (GameObject panel, float velocidadVisualizarPanel = 1) {

        float tiempoVisualizarPanel = 0.5f / velocidadVisualizarPanel;


        EvitarInteraccionUsuario ();
        panel.transform.DOScale (new Vector3 (0.85f, 0.85f, 0.85f), tiempoVisualizarPanel).SetEase (Ease.InQuad).OnComplete (() => {
            panel.SetActive (false);
        });
        panel.GetComponent<CanvasGroup> ().DOFade (0, tiempoVisualizarPanel).SetEase (Ease.InQuad).OnComplete (() => {
            LiberarEvitarInteraccionUsuario ();
        });



        controlFocoHome.PanelSale (panel.name);

    }



    // LANZAMIENTO DE LOS PANELES MEDIANTE ANIMACIONES .Fin.


    private void EvitarInteraccionUsuario () {
        // Moved to last sibling before it is activated, so it covers any panel that was just put
        // on top.
        panelEvitarInteraccionUsuario.transform.SetAsLastSibling ();
        panelEvitarInteraccionUsuario.SetActive (true);

        // The focus controller gets the same block and release calls, keeping both in step.
        controlVerFocoOpcionSeleccionada.EvitarInteraccionUsuario ();
    }

    private void LiberarEvitarInteraccionUsuario () {
        panelEvitarInteraccionUsuario.SetActive (false);

        controlVerFocoOpcionSeleccionada.LiberarEvitarInteraccionUsuario ();
    }


    /// <summary>
    /// Plays the GUI sound only if /Sonidos/GUI_In exists.
    /// </summary>
    private void SonidosGUI_In () {
        GameObject auxSonidoGUI_In = GameObject.Find ("/Sonidos/GUI_In");
        if (auxSonidoGUI_In != null) {
            auxSonidoGUI_In.GetComponent<AudioSource> ().Play ();
        }
    }

    private void SonidosGUI_Out () {
        GameObject auxSonidoGUI_Out = GameObject.Find ("/Sonidos/GUI_Out");
        if (auxSonidoGUI_Out != null) {
            auxSonidoGUI_Out.GetComponent<AudioSource> ().Play ();
        }
    }




    //--
    //Acciones siguientes a las pulsaciones de los botones

    public void AccionesPlay () {
        Debug.Log ("AccionesPlay ()");
        // Accepted once, and only after esperaPermitirBotonPlay seconds since Awake. Setting
        // pulsadoBotonPlay also stops the new-lives popup from opening.
        if (pulsadoBotonPlay == false && Time.time > timeAwake + esperaPermitirBotonPlay) {
            Debug.Log ("Ir a la seleccion del escenario");
            pulsadoBotonPlay = true;


            GameObject auxSonidoGUI_In = GameObject.Find ("/Sonidos/GUI_In");
            if (auxSonidoGUI_In != null) {
                auxSonidoGUI_In.GetComponent<AudioSource> ().Play ();
            }


            GestorPartida.tipoJuegoSel = 0; //0=Todos

            StartCoroutine (ProgramarIrEscena ("2.1-seleccion tipo juego"));

        }

    }

    /// <summary>
    /// Fades the backdrop to opaque and the music out together over 0.5 s, switches to menu music,
    /// then loads the scene. WaitForSeconds counts scaled time, so this wait does not advance while
    /// Time.timeScale is 0.
    /// </summary>
    private IEnumerator ProgramarIrEscena (string nombreEscena) {

        float duracionFade = 0.5f;

        GameObject musicaGeneral = GameObject.Find ("/Sonidos/MusicaGeneral");

        FadeInPanelFondo (1f, duracionFade);

        if (musicaGeneral != null) {
            musicaGeneral.GetComponent<ControlMusicaGeneral> ().FadeOut (duracionFade);
        }

        yield return new WaitForSeconds (duracionFade);

        if (musicaGeneral != null) {
            musicaGeneral.GetComponent<ControlMusicaGeneral> ().PlayMusicaMenus ();
        }
        SceneManager.LoadScene (nombreEscena);
    }



    /// <summary>
    /// Only the Play label is refreshed after forcing the language; other cached texts keep the old
    /// language until ObtenerDatosInicialesEnElIdiomaSeleccionado runs again.
    /// </summary>
    public void ForzarIdiomaSpanish () {
        Idioma.ForzarSystemLanguageActual ("Spanish");
        textoBotonPlay.text = Idioma.Texto ("Home-TextoBotonPlay");

    }

    public void ForzarIdiomaEnglish () {
        Idioma.ForzarSystemLanguageActual ("English");
        textoBotonPlay.text = Idioma.Texto ("Home-TextoBotonPlay");
    }







    /// <summary>
    /// Plays the GUI sound and asks /GestorGameCenter to show achievements. That object must exist,
    /// or GetComponent is called on a null Find result and throws.
    /// </summary>
    public void BotonLogros () {

        SonidosGUI_In ();

        GameObject.Find ("/GestorGameCenter").GetComponent<GestorGameCenter> ().VerLogros ();

    }

    public void BotonLeaderboard () {

        SonidosGUI_In ();

        GameObject.Find ("/GestorGameCenter").GetComponent<GestorGameCenter> ().VerLeaderboard ();

    }

    public void ButtonMoreGamesZalmevel () {
        Debug.Log ("Pressed Button More Games Zalmevel");
        NoodleNewsClient.ShowMoreGames ();
    }


}
