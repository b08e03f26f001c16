/*
 * Loads each game level and runs its intro until the player gets control. At start it shows the
 * out-of-lives panel when lives are finite and none remain; otherwise it loads the selected level,
 * and later loads come through CargarNivelActual or CargarSiguienteNivel. The load coroutine loads
 * the level scene additively, merges it into the active scene and replaces the previous "/Nivel"
 * object. It then reads the level's DatosNivel to set energy, medals, camera, character and
 * skybox, shows the act and name panels, fades in, may offer extra time, and finally enables
 * movement. The permisoNuevaCargaNivel flag is cleared at the start of the coroutine and restored
 * at its end, so a load requested while another is running is only logged. Other components shape
 * the sequence with calls such as RetardarPermisoEncenderMecha, AnularAnimacionInicialEstandard
 * and RegistrarActividadUsuario, which act through flags that the coroutine reads.
 */
using System.Collections;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ControlCargaNiveles : MonoBehaviour
{
    /// <summary>
    /// True when the preference mostrarTransicionesRapidas is 1. The full name panel is then
    /// skipped, and a mini panel is shown after the fade instead.
    /// </summary>
    private bool utilizarMiniPanelNombrePetardo;
    private GestorPartida gestorPartida;
    private ControlFiltrosColor controlFiltrosColor;
    private ControlMenuEnergia controlMenuEnergia;
    private ControlDiamanteExtra controlDiamanteExtra;
    private ControlPanelesUI controlPanelesUI;
    private IdentidadPetardo identidadPetardo;
    private GameObject camaraSet;
    private GameObject fondoSkybox;
    private int nivelEnergiaInicial;  // (sin contar la energia extra del diamante por recogerlo)
    /// <summary>
    /// Extra energy collected from level elements through sumaEnergiaExtraAlNivel. It is added to
    /// nivelEnergiaInicial whenever the energy menu is updated, and CargarNivelActual resets it to
    /// zero before each load unless an editor-placed level is in use.
    /// </summary>
    private int nivelEnergiaExtraPorElementosDelNivel = 0;
    private float segundosObtenerMedallaHonor;
    private float segundosObtenerMedallaPlata;
    private float segundosObtenerMedallaBronce;
    /// <summary>
    /// Set in Awake when a "/Nivel" object already exists. The first load then uses that object
    /// instead of loading a scene, and the coroutine clears the flag once it is done.
    /// </summary>
    private bool nivelPrecargadoEnEscena = false;
    /// <summary>
    /// Set after the editor-placed level has been used once, so the next CargarNivelActual reloads
    /// the whole active scene instead of loading additively.
    /// </summary>
    private bool reiniciarSiCargarNivelActualPorNivelPrecargadoEnEscena = false;
    private Transform controlDireccion;
    /// <summary>
    /// Saved in Awake. During a load the direction control is moved to z = -198, and it is put back
    /// at this position when the player gets control.
    /// </summary>
    private Vector3 posInicialControlDireccion;

    /// <summary>
    /// Static so that other scripts can read them; each load overwrites all three from the level's
    /// DatosNivel.
    /// </summary>
    public static bool renderSkin = true;
    public static bool renderCollidersParaSkin = false;
    public static bool renderAciones = false;

    private bool actividadUsuario = false;  // true si el jugador toca o pulsa
    /// <summary>
    /// Guards against overlapping loads. It is false from the start of the load coroutine until its
    /// last step.
    /// </summary>
    private bool permisoNuevaCargaNivel = true;
    /// <summary>
    /// Reset to true at each load. RetardarPermisoEncenderMecha clears it, so the end of the
    /// coroutine skips enabling movement, and FinRetardarPermisoEncenderMecha grants it later.
    /// </summary>
    private bool permisoEncenderMecha = true;
    /// <summary>
    /// Chooses how the coroutine ends. True leaves the energy menu to start on the first user
    /// activity; false starts it after a fixed delay.
    /// </summary>
    private bool retardarEncenderMechaHastaActividadUsuario = true;
    private bool animacionInicialEstandard = true;
    /// <summary>
    /// Temporary camera offset, added to offsetObjetivo for the intro animation and subtracted
    /// again after the fade. For example it is (-7, 7, -15) for any level other than 0x0.
    /// </summary>
    private Vector3 correccionOffsetObjetivoParaAnimacionInicial = Vector3.zero;
    private bool fadeEntradaEnElJuegoIniciado = false;

    /// <summary>
    /// Counts consecutive loads of the same escenario/nivel pair. It starts at 1, so reloading the
    /// same level twice after its first load gives 3, and loading a different level resets it to 1.
    /// </summary>
    private int numVezCargaMismoNivel = 1;
    private int ultimoEscenarioCargado = -1;
    private int ultimoNivelCargado = -1;

    /// <summary>
    /// Extra time is only considered on loads that are a multiple of this count, e.g. the 5th, 10th
    /// and 15th consecutive load.
    /// </summary>
    private int numNivelesInARow = 5;
    /// <summary>
    /// Both counters apply only to the current level and are reset to zero when a different level
    /// is loaded.
    /// </summary>
    private int vecesCumplePrimeraParteRequisitosTiempoExtraNivelDificilInARow = 0;
    private int rechazosAcumuladosInARowAlOfrecerTiempoExtraNivelDificil = 0;

    /// <summary>
    /// One-shot flag: it skips a single reset of the debug text and then clears itself.
    /// </summary>
    private bool evitarResetTextoDebug = false;

    public void EvitarResetTextoDebug () { evitarResetTextoDebug = true; }

    void Awake ()
    {
        // Every lookup below uses an absolute scene path and assumes the object exists; a missing
        // object gives a NullReferenceException here or at first use.
        controlDireccion = GameObject.Find ("/Menu/MenuControles").transform.Find ("Direccion");
        posInicialControlDireccion = controlDireccion.position;
        gestorPartida = GameObject.Find ("/GestorPartida").GetComponent<GestorPartida> ();
        controlFiltrosColor = GameObject.Find ("/Menu/FiltrosColor").GetComponent<ControlFiltrosColor> ();
        controlMenuEnergia = GameObject.Find ("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia> ();
        controlDiamanteExtra = gameObject.GetComponent<ControlDiamanteExtra> ();
        controlPanelesUI = GameObject.Find("/Menu/PanelesUI").GetComponent<ControlPanelesUI> ();
        identidadPetardo = GameObject.Find("/Personaje").GetComponent<IdentidadPetardo>();
        camaraSet = GameObject.Find ("/PackCamara");
        fondoSkybox = GameObject.Find ("/PackCamara/FondoSkyBox");

        // A "/Nivel" object present before any load can only have come from the scene itself, so
        // loading is bypassed for it.
        if (GameObject.Find ("/Nivel") != null)
        {
            Debug.LogWarning ("..$$.. ¡¡IMPORTANTE!! ..$$.. Hay un 'Nivel' precargado en el editor por lo que se elimina el proceso de carga para probar el del editor");
            nivelPrecargadoEnEscena = true;
        }

        AplicarTransicionesRapidasSegunSelecionConfiguracion ();
    }

    public void AplicarTransicionesRapidasSegunSelecionConfiguracion ()
    {
        if (PlayerPrefs.GetInt ("mostrarTransicionesRapidas", 0) == 1)
        {
            utilizarMiniPanelNombrePetardo = true;
        }
        else
        {
            utilizarMiniPanelNombrePetardo = false;
        }
    }

    void Start()
    {
        Debug.LogWarning ("..$$.. falta confirmar que el caso en el que no hay vidas funciona 100% ok ..$$..");
        // Both arguments receive the same current lives count.
        if (!gestorPartida.HayVidasInfinitas () && gestorPartida.VidasActuales() <= 0)
        {
            controlPanelesUI.MostrarVidasObtenidasYReiniciarPartida (gestorPartida.VidasActuales (), gestorPartida.VidasActuales ());
        }
        else
        {
            CargarNivelActual ();
        }
    }

    IEnumerator CargaAsincronaMasInicioNivel ()
    {
        // A call made while a load is running falls through to the error log and does nothing
        // else.
        if (permisoNuevaCargaNivel)
        {
            permisoNuevaCargaNivel = false;
            permisoEncenderMecha = true;
            actividadUsuario = false;
            animacionInicialEstandard = true;
            fadeEntradaEnElJuegoIniciado = false;
            float timeInicioCarga = Time.time;
            // Compares against the static selection in GestorPartida to tell a retry from a new
            // level.
            if (ultimoEscenarioCargado == GestorPartida.escenarioSel && ultimoNivelCargado == GestorPartida.nivelSel)
            {
                numVezCargaMismoNivel += 1;
            }
            else
            {
                ultimoEscenarioCargado = GestorPartida.escenarioSel;
                ultimoNivelCargado = GestorPartida.nivelSel;
                numVezCargaMismoNivel = 1;
                // A new level clears the hard-level death count and both extra-time counters, so
                // the extra-time offer starts again from zero.
                controlMenuEnergia.ResetNumMuertesPorTiempoParaTramoNivelDificil ();
                vecesCumplePrimeraParteRequisitosTiempoExtraNivelDificilInARow = 0;
                rechazosAcumuladosInARowAlOfrecerTiempoExtraNivelDificil = 0;
            }

            GameObject personaje = GameObject.Find("/Personaje");
            ControlPersonaje controlPersonaje = GameObject.Find("/Personaje").GetComponent<ControlPersonaje>();
            // Movement stays blocked until the end of the coroutine, or until
            // FinRetardarPermisoEncenderMecha when delayed.
            controlPersonaje.permisoMover = false;
            controlPersonaje.ResetMovimientoPorCargaNivel ();
            Debug.LogWarning("..$$.. revisar el inicio pudiendo tocar los botones de direccion (sin verlos) ...ahora los tapa el panel del fade ..$$..");
            controlFiltrosColor.permisoAplicarFiltros = false;

            // Pushes the direction control out of view at z = -198 while loading; the x and y
            // values are kept.
            controlDireccion.position = new Vector3 (posInicialControlDireccion.x, posInicialControlDireccion.y, -198);

            AsyncOperation async;

            // Borrar el nivel actual y cargar un nuevo nivel (si no hay nada precargado en escena desde editor)
            GameObject nivelObsoleto = null;
            if (!nivelPrecargadoEnEscena)
            {
                // Renombrarlo y guardarlo para destruirlo después de que haya completado la carga de el nuevo nivel
                nivelObsoleto = GameObject.Find("/Nivel");
                if (nivelObsoleto != null)
                {
                    // Renaming it lets GameObject.Find("/Nivel") below find only the new level.
                    // Deactivating it keeps it out of play until it is destroyed after the new
                    // level is set up.
                    nivelObsoleto.name = "NivelObsoleto";
                    nivelObsoleto.SetActive(false);
                }

                // The additive load keeps the persistent objects (character, camera, menus).
                // Merging then moves the level's objects into the active scene so that they live
                // there.
                async = SceneManager.LoadSceneAsync(GestorPartida.NombreEscenaEnUnityDelNivelSel(), LoadSceneMode.Additive);
                yield return async;
                SceneManager.MergeScenes(SceneManager.GetSceneByName(GestorPartida.NombreEscenaEnUnityDelNivelSel()), SceneManager.GetActiveScene());
            }

            // If the level scene has no "/Nivel" root, nuevoNivel is null and the next line
            // throws.
            GameObject nuevoNivel = GameObject.Find("/Nivel");
            DatosNivel datosNivel = nuevoNivel.GetComponent<DatosNivel>();
            if (datosNivel == null)
            {
                Debug.LogError("*** ERROR *** el nivel " + GestorPartida.escenarioSel + "x" + GestorPartida.nivelSel + " no tiene componente <DatosNivel>.  (OBLIGATORIO)");
                // Without DatosNivel all level settings are skipped, but the intro panels, fade
                // and permissions still run.
                correccionOffsetObjetivoParaAnimacionInicial = Vector3.zero;
            }
            else
            {
                renderSkin = datosNivel.renderSkin;
                renderCollidersParaSkin = datosNivel.renderCollidersParaSkin;
                renderAciones = datosNivel.renderAciones;

                nivelEnergiaInicial = datosNivel.nivelEnergiaInicial;
                segundosObtenerMedallaHonor = datosNivel.segundosObtenerMedallaHonor * 2;          // el  *2  es solo temporal mientras esten pensados los segundos por medalla
                segundosObtenerMedallaPlata = datosNivel.segundosObtenerMedallaPlata * 2;
                segundosObtenerMedallaBronce = datosNivel.segundosObtenerMedallaBronce * 2;
                // The energy shown is the initial energy plus any extra already collected, e.g. 10
                // + 2 gives 12.
                controlMenuEnergia.ActualizarValoresMenuEnergiaDelNivel(nivelEnergiaInicial + nivelEnergiaExtraPorElementosDelNivel, segundosObtenerMedallaHonor, segundosObtenerMedallaPlata, segundosObtenerMedallaBronce);

                // Inicializar el diamante/llama del prefab
                switch (GestorPartida.tipoJuegoSel)
                {
                    case GestorPartida.LVL_TIPO_HISTORIA:
                        controlDiamanteExtra.InicializarDiamanteExtra();
                        break;
                    case GestorPartida.LVL_TIPO_PINYATA:
                        ControlLlamaDiamante controlLlamaDiamante = gameObject.GetComponent<ControlLlamaDiamante>();
                        controlLlamaDiamante.InicializarLlamaDiamante();
                        break;
                }

                Debug.Log("..$$.. falta revisar el proceso de inicializacion de los elementos del juego que 'dependen' del nivel cargado");
                controlFiltrosColor.InicializarNivel ();

                // Positions the character before ReiniciarPersonaje and before the camera is
                // pointed at it.
                personaje.transform.position = datosNivel.posicionInicialPersonaje;
                controlPersonaje.ReiniciarPersonaje ();
                controlPersonaje.avanceX = datosNivel.avanceX;
                controlPersonaje.avanceZ = datosNivel.avanceZ;

                // AnularAnimacionInicialEstandard turns this off for the current load only,
                // because each load resets the flag to true.
                if (animacionInicialEstandard)
                {
                    camaraSet.GetComponent<ControlCamara>().offsetPosicionTargetRotacion = datosNivel.offsetPosicionTargetRotacion;

                    // ^^^^^
                    // Esto es un apaño para no tener que redefinir todos los niveles dando valores al offsetObjetivo de los niveles por defecto
                    if (GestorPartida.escenarioSel == 0 && GestorPartida.nivelSel == 0)
                    {
                        correccionOffsetObjetivoParaAnimacionInicial = Vector3.zero;
                    }
                    else
                    {
                        correccionOffsetObjetivoParaAnimacionInicial = new Vector3(-7, 7, -15);
                    }
                    // ^^^^^
                    camaraSet.GetComponent<ControlCamara>().offsetObjetivo = datosNivel.offsetObjetivo;
                    // The correction is added here and subtracted after the fade, so
                    // offsetObjetivo ends equal to datosNivel.offsetObjetivo.
                    camaraSet.GetComponent<ControlCamara>().offsetObjetivo += correccionOffsetObjetivoParaAnimacionInicial;

                    Debug.LogWarning("..$$.. CambiarTipoCamara usa 'nena' hay que adaptar la funcion (buscar todos los sitios donde se utiliza)");
                    camaraSet.GetComponent<ControlCamara>().CambiarTipoCamara("nena", personaje.transform, true);
                }
                camaraSet.GetComponent<ControlCamara>().aplicarNuevoOffset = false;
                camaraSet.GetComponent<ControlCamara>().minPosicionTargetRotacionY = datosNivel.yMinPosicionTargetRotacionControlCamara;
                camaraSet.GetComponent<ControlCamara>().minPositionObjetivoY = datosNivel.yMinPositionObjetivoControlCamara;
                // The colour-blind mode preference always hides the skybox. Otherwise it is shown
                // with a random rotation only for escenarios 3 and 4 and the scene "final-2" of
                // escenario 2.
                if (PlayerPrefs.GetInt("mostrarModoDaltonico", 0) == 1) {
                    fondoSkybox.SetActive(false);
                } else if (GestorPartida.escenarioSel == 3 || GestorPartida.escenarioSel == 4 || (GestorPartida.escenarioSel == 2 && GestorPartida.NombreEscenaEnUnityDelNivelSel() == "final-2")) {
                    fondoSkybox.transform.localRotation = Quaternion.Euler(UnityEngine.Random.Range(275f, 360f), UnityEngine.Random.Range(318f, 380f), 0f);
                    fondoSkybox.SetActive(true);
                } else {
                    fondoSkybox.SetActive(false);
                }
            }

            // Destruir el nivel obsoleto
            if (!nivelPrecargadoEnEscena)
            {
                if (nivelObsoleto != null)
                {
                    Destroy(nivelObsoleto);
                }
            }
            else
            {
                Debug.LogWarning("..$$.. ¡¡IMPORTANTE!! ..$$.. Ha finalizado la carga del 'Nivel' precargado en el editor (tener en cuenta que solo se puede utilizar una vez por lo que se fuerza 'nivelPrecargadoEnEscena = false;' para no reutilizarlo si no se para el juego y se vuelve a empezar");
                nivelPrecargadoEnEscena = false;
                reiniciarSiCargarNivelActualPorNivelPrecargadoEnEscena = true;
            }

            //=====================
            // Presentación inicio
            //=====================
            Debug.Log("..$$.. falta afinar las acciones de la presentacion del inicio de la partida ..$$..");

            // Rellenar el tiempo de carga (si es muy rapida la carga) para dar tiempo a que se vea alguna animación que requiera estar un tiempo mínimo en pantalla
            float tiempoCarga = Time.time - timeInicioCarga;
            // Pads short loads to half a second: a load that took 0.2 s waits another 0.3 s.
            if (tiempoCarga < 0.5f)
            {
                yield return new WaitForSeconds(0.5f - tiempoCarga);
            }

            Debug.LogWarning("-####- ajustar los casos en que se han de mostrar los paneles Acto y NombrePetardo -####-");

            // acto/nivel
            Debug.Log("PanelActo[" + GestorPartida.escenarioSel.ToString() + "," + GestorPartida.nivelSel.ToString() + "]-Titulo");
            float tiempoDeEsperaPendientePorMostrarPaneles = 0f;
            // The act panel is shown only on the first load of a level, and only when a localized
            // title exists for this escenario/nivel pair.
            if (numVezCargaMismoNivel <= 1 && Idioma.Texto("PanelActo[" + GestorPartida.escenarioSel.ToString() + "," + GestorPartida.nivelSel.ToString() + "]-Titulo", false) != string.Empty)
            {
                controlPanelesUI.MostrarPanelActo();
                yield return StartCoroutine (controlPanelesUI.EsperarInicioAnimacionSalirPanelActo ());
                // This half second is spent either before the name panel or on its own below,
                // never twice.
                tiempoDeEsperaPendientePorMostrarPaneles = 0.5f;
            }

            // nombre petardo
            if (!utilizarMiniPanelNombrePetardo && !(identidadPetardo.VerificarSeMostradoEnElPanelNombrePetardo () ))
            {
                yield return new WaitForSeconds (tiempoDeEsperaPendientePorMostrarPaneles);
                controlPanelesUI.MostrarPanelNombrePetardo ();
                yield return StartCoroutine (controlPanelesUI.EsperarInicioAnimacionSalirPanelNombrePetardo ());
                tiempoDeEsperaPendientePorMostrarPaneles = 0;
            }

            // espera en su caso
            if (tiempoDeEsperaPendientePorMostrarPaneles > 0)
            {
                yield return new WaitForSeconds (tiempoDeEsperaPendientePorMostrarPaneles);
            }

            // hacer FadeOut
            Debug.Log("..$$.. falta afinar las acciones de la presentacion del inicio de la partida ..$$..");
            // Starts the fade from the background panel into the game;
            // fadeEntradaEnElJuegoIniciado lets other code know the entry has begun.
            controlPanelesUI.FadeOutPanelFondo(0f, 1f, false);
            fadeEntradaEnElJuegoIniciado = true;

            // Anulación del offset usado para animación inicial
            if (animacionInicialEstandard)
            {
                camaraSet.GetComponent<ControlCamara>().offsetObjetivo -= correccionOffsetObjetivoParaAnimacionInicial;
                camaraSet.GetComponent<ControlCamara>().CambiarTipoCamara("nena", personaje.transform, false);
            }

            // comprobar si merece la pena un 'tiempoExtra' en el nivel dificil que acaba de entrar
            if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_HISTORIA && CondicionesTiempoExtraNivelDificil ())
            {
                yield return new WaitForSeconds (0.5f);
                controlPanelesUI.MostrarPanelPregunta ("TiempoExtraNivelDificil", 1.5f);
                yield return StartCoroutine (controlPanelesUI.EsperarInicioAnimacionSalirPanelPregunta ()); 
                yield return new WaitForSeconds (0.5f);
            }

            Debug.Log("CargaAsincronaMasInicioNivel () => Espera FadeOutPanelFondo");
            // The 0.35 s and 0.15 s waits split the time after the fade so that the mini name
            // panel appears between them.
            yield return new WaitForSeconds(0.35f);
            if (utilizarMiniPanelNombrePetardo && !(identidadPetardo.VerificarSeMostradoEnElPanelNombrePetardo()))
            {
                controlPanelesUI.MostrarMiniPanelNombrePetardo();
            }
            yield return new WaitForSeconds(0.15f);

            if (!evitarResetTextoDebug)
            {
                GameObject.Find("/Menu/PanelesUI/CanvasUIAux").transform.Find("PanelDebug").GetComponent<ControlPanelDebug>().ResetTextoDebug();
            }
            else
            {
                evitarResetTextoDebug = false;
            }

            // Both branches restore the direction control. Only the second starts the energy menu
            // directly, because the first leaves that to RegistrarActividadUsuario.
            if (retardarEncenderMechaHastaActividadUsuario)
            {
                Debug.Log("CargaAsincronaMasInicioNivel () => Fin espera FadeOutPanelFondo (Nota: no esta completado al 100% pero se permite que el jugador empiece)");
                if (permisoEncenderMecha)
                {
                    // The background panel's collider is off for 0.55 s and then on again.
                    controlPanelesUI.DesactivarBoxColliderPanelFondo();
                    if (GestorPartida.NombreEscenaEnUnityDelNivelSel() != "the-end")
                    {
                        controlFiltrosColor.permisoAplicarFiltros = true;
                    }
                    controlPersonaje.permisoMover = true;
                    controlDireccion.position = posInicialControlDireccion;
                    yield return new WaitForSeconds(0.55f);
                    controlPanelesUI.ActivarBoxColliderPanelFondo();
                }
            }
            else
            {
                yield return new WaitForSeconds(0.5f);   // espera para que del tiempo a ver el nombre del petardo
                Debug.Log("CargaAsincronaMasInicioNivel () => Fin espera FadeOutPanelFondo");
                if (permisoEncenderMecha)
                {
                    if (GestorPartida.NombreEscenaEnUnityDelNivelSel() != "the-end")
                    {
                        controlFiltrosColor.permisoAplicarFiltros = true;
                    }
                }
                yield return new WaitForSeconds(0.4f);

                if (permisoEncenderMecha)
                {
                    controlMenuEnergia.IniciarMenuEnergia();
                    controlPersonaje.permisoMover = true;
                }
                controlDireccion.position = posInicialControlDireccion;
            }
            // Only now can another load start, so any load requested during the intro is rejected.
            permisoNuevaCargaNivel = true;
        }
        else
        {
            Debug.LogError("*** ERROR *** Se intenta cargar un nivel cuando no se terminado de cargar el anterior.");
        }
    }


    private bool CondicionesTiempoExtraNivelDificil ()
    {
        bool condiciones = false;

        // Three conditions: the load count is a multiple of numNivelesInARow, the level is not
        // completed, and there are enough time deaths. The needed deaths are ceil(max(1, n/10)): 1
        // for n = 5 or 10, 2 for n = 15 or 20, 3 for n = 25.
        if ((numVezCargaMismoNivel % numNivelesInARow == 0) && (!gestorPartida.CompletadoNivelSel ()) && (controlMenuEnergia.NumMuertesPorTiempoParaTramoNivelDificil () >= Mathf.CeilToInt (Mathf.Max (1f, (numVezCargaMismoNivel/10f) ))))
        {
            bool textoPreguntaConTiempoExtraAplica = true;
            vecesCumplePrimeraParteRequisitosTiempoExtraNivelDificilInARow += 1;
            // Two or more rejections in a row stop the offer for the rest of this level.
            if (rechazosAcumuladosInARowAlOfrecerTiempoExtraNivelDificil >= 2)
            {
                textoPreguntaConTiempoExtraAplica = false;
            }
            else if (rechazosAcumuladosInARowAlOfrecerTiempoExtraNivelDificil == 1)
            {
                // After one rejection the next qualifying time is skipped. Later, Random.Range(0,
                // k) gives 0 to k-1 and values below 2 skip, so on the 4th qualifying time the
                // offer shows with probability 2/4.
                if (vecesCumplePrimeraParteRequisitosTiempoExtraNivelDificilInARow == 2)
                {
                    textoPreguntaConTiempoExtraAplica = false;
                }
                else if (UnityEngine.Random.Range (0, vecesCumplePrimeraParteRequisitosTiempoExtraNivelDificilInARow) < 2)
                {
                    textoPreguntaConTiempoExtraAplica = false;
                }
            }

            // Even when the offer applies, it needs infinite lives or an available video ad;
            // otherwise the result stays false.
            if (textoPreguntaConTiempoExtraAplica)
            {
                if (gestorPartida.HayVidasInfinitas ())
                {
                    condiciones = true;
                }
                else if (NoodleAdHandler.isVideoAdAvailable()) 
                {
                    condiciones = true;
                }
            }
        }

        return condiciones;
    }

    /// <summary>
    /// Raises the rejection count read by CondicionesTiempoExtraNivelDificil; loading a different
    /// level resets it.
    /// </summary>
    public void RechazarTiempoExtraNivelDificil ()
    {
        rechazosAcumuladosInARowAlOfrecerTiempoExtraNivelDificil += 1;
    }

    /// <summary>
    /// Equals 1 on the first load of a level and grows with each consecutive reload.
    /// </summary>
    public int NumVecesSeguidasCargadoNivelActual ()
    {
        return numVezCargaMismoNivel;
    }

    /// <summary>
    /// Must be called before the camera step of the current load, because each load resets the flag
    /// to true.
    /// </summary>
    public void AnularAnimacionInicialEstandard ()
    {
        animacionInicialEstandard = false;
    }

    /// <summary>
    /// Has an effect only when called before the end of the load coroutine; the player then stays
    /// blocked until FinRetardarPermisoEncenderMecha.
    /// </summary>
    public void RetardarPermisoEncenderMecha ()
    {
        permisoEncenderMecha = false;
    }

    /// <summary>
    /// Does nothing unless the permission was withheld, so calling it twice has no further effect.
    /// </summary>
    public void FinRetardarPermisoEncenderMecha ()
    {
        if (!permisoEncenderMecha)
        {
            permisoEncenderMecha = true;
            if (GestorPartida.NombreEscenaEnUnityDelNivelSel() != "the-end")
            {
                controlFiltrosColor.permisoAplicarFiltros = true;
            }
            ControlPersonaje controlPersonaje = GameObject.Find("/Personaje").GetComponent<ControlPersonaje>();
            controlPersonaje.permisoMover = true;
            controlDireccion.position = posInicialControlDireccion;
            // In activity-wait mode the energy menu is left for RegistrarActividadUsuario to
            // start.
            if (!retardarEncenderMechaHastaActividadUsuario)
            {
                controlMenuEnergia.IniciarMenuEnergia();
            }
        }
    }

    /// <summary>
    /// Starts the energy menu only on the first activity after a load and only while the permission
    /// is granted; later calls do nothing until the next load resets actividadUsuario.
    /// </summary>
    public void RegistrarActividadUsuario ()
    {
        if (!actividadUsuario && permisoEncenderMecha)
        {
            controlMenuEnergia.IniciarMenuEnergia();
            actividadUsuario = true;
        }
    }
    /// <summary>
    /// True while the game waits for the first touch or press after a load.
    /// </summary>
    public bool EsperandoActividadUsuario ()
    {
        return (retardarEncenderMechaHastaActividadUsuario && !actividadUsuario);
    }

    public bool PermisoCargarNivel ()
    {
        return permisoNuevaCargaNivel;
    }

    public bool FadeEntradaEnElJuegoIniciado ()
    {
        return fadeEntradaEnElJuegoIniciado;
    }

    /// <summary>
    /// Rejected with an error while a load is running.
    /// </summary>
    public void CargarNivelActual()
    {
        if (permisoNuevaCargaNivel)
        {
            if (reiniciarSiCargarNivelActualPorNivelPrecargadoEnEscena)
            {
                // Reloads the whole scene so that a level placed in the editor is not reused after
                // it was consumed.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                return;
            }

            // The extra energy is kept for the editor-placed level.
            if (!nivelPrecargadoEnEscena)
            {
                nivelEnergiaExtraPorElementosDelNivel = 0;  // reiniciando por nivel y no por intento
            }

            StartCoroutine(CargaAsincronaMasInicioNivel());
        }
        else
        {
            Debug.LogError("*** ERROR *** Se intenta 'CargarNivelActual ()' cuando no se terminado de cargar un nivel pedido anteriormente.");
        }
    }

    /// <summary>
    /// Returns whether GestorPartida found a next level; when it did not, the game goes to "2-home"
    /// and false is returned.
    /// </summary>
    public bool CargarSiguienteNivel()
    {
        bool nivelSiguienteCargado = false;
        if (permisoNuevaCargaNivel)
        {
            Debug.Log("CargarSiguienteNivel ()");
            int sigEscenario, sigNivel;
            nivelSiguienteCargado = gestorPartida.SiguienteEscenarioNivel(out sigEscenario, out sigNivel);
            if (nivelSiguienteCargado)
            {
                // Either branch ends with the selection equal to sigEscenario/sigNivel.
                if (sigEscenario == GestorPartida.escenarioSel)
                {
                    GestorPartida.nivelSel = sigNivel;
                }
                else
                {
                    GestorPartida.escenarioSel = sigEscenario;
                    GestorPartida.nivelSel = sigNivel;
                }

                CargarNivelActual();
            }
            else
            {
                Debug.LogError("*** ERROR *** En la version final esto no debe pasar nunca. No hay siguiente nivel por haber hecho el ultimo de un escenario y haber acabado los de los otros escenarios. Si pasa, se dirije a la escena '2-home'");
                // Moves to the next escenario and wraps to 0 after the last one, e.g. with 5
                // escenarios 4 becomes 0.
                GestorPartida.escenarioSel++;
                if (GestorPartida.escenarioSel >= GestorPartida.NumEscenarios())
                {
                    GestorPartida.escenarioSel = 0;
                }
                StartCoroutine(ProgramarIrEscena("2-home"));
            }
        }
        else
        {
            Debug.LogError("*** ERROR *** Se intenta 'CargarSiguienteNivel()' cuando no se terminado de cargar un nivel pedido anteriormente.");
        }

        return nivelSiguienteCargado;
    }

    /// <summary>
    /// Fades the background panel in over duracionFade and only then loads the named scene, so the
    /// switch happens behind the panel.
    /// </summary>
    IEnumerator ProgramarIrEscena(string nombreEscena)
    {
        float duracionFade = 0.5f;
        controlPanelesUI.FadeInPanelFondo(1f, duracionFade);
        yield return new WaitForSeconds(duracionFade);
        SceneManager.LoadScene(nombreEscena);
    }

    /// <summary>
    /// Adds to the level's extra energy and pushes the new total to the energy menu at once, with
    /// the current medal times.
    /// </summary>
    public void sumaEnergiaExtraAlNivel (int nivelEnergiaExtra)
    {
        nivelEnergiaExtraPorElementosDelNivel += nivelEnergiaExtra;
        controlMenuEnergia.ActualizarValoresMenuEnergiaDelNivel(nivelEnergiaInicial + nivelEnergiaExtraPorElementosDelNivel, segundosObtenerMedallaHonor, segundosObtenerMedallaPlata, segundosObtenerMedallaBronce);
    }

}
