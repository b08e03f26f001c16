/*
 * Runs a level's time limit and shows it through the character's lit fuse, a slider, a text
 * readout, countdown visuals and medal markers with stars. ActualizarValoresMenuEnergiaDelNivel
 * sets the duration and medal thresholds, and IniciarMenuEnergia then records the start time and
 * starts the countdown. While the countdown runs, Update turns elapsed time into an energy level
 * counted in tenths of a second and refreshes every display. Time running out calls
 * ControlPersonaje.FinTiempo, and finishing in time passes the rounded elapsed seconds to
 * GestorPartida. ConectarConAspectoPersonaje must run before the values are set, because every
 * refresh drives the fuse animator layer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ControlMenuEnergia : MonoBehaviour
{
    public GameObject cuentaAtras;
    public GameObject efectoVisualCuentaAtras;
    public GameObject panelIndicadorTiempo;
    public Slider indicadorTiempo;
    public Transform marcadorMedallaHonor;
    public Transform marcadorMedallaPlata;
    public Transform marcadorMedallaBronce;
    public GameObject estrellaMedallaHonor;
    public GameObject estrellaMedallaPlata;
    public GameObject estrellaMedallaBronce;
    public Text textoTiempoMarcador;
    /// <summary>
    /// Added to the starting energy level when it is not zero, and logged as an error each time it
    /// is used.
    /// </summary>
    public int incrementoTiempoParaPruebas;

    // Para el aspecto de mecha encendida con tiempo extra en el tramo Nivel dificil
    private int numEnergiasExtraRecogidas;

    private Transform personaje;
    private Animator animatorPersonaje;
    /// <summary>
    /// Index of the "Mecha" layer on the character animator, used to set the fuse burn-down pose
    /// directly.
    /// </summary>
    private int indiceLayerMecha;
    /// <summary>
    /// Total time limit in seconds, which can grow during play through the two extra-time methods.
    /// </summary>
    private float segundosDuraMecha;
    private float segundosTranscurridos;
    private float minimoSegundosObtenerMedallaHonor;
    private float minimoSegundosObtenerMedallaPlata;
    private float minimoSegundosObtenerMedallaBronce;

    private bool menuEnergiaActivo;
    /// <summary>
    /// Time.time at the moment the countdown started; elapsed time is always measured from here,
    /// including after extra time is added.
    /// </summary>
    private float inicioDescensoEnergia;
    private GameObject mechaEncendida;
    private ParticleSystem.EmissionModule emisionMechaEncendida;
    private GameObject humillo;

    /// <summary>
    /// True while the fuse particles show the extra-time look, so its saved values still need
    /// restoring.
    /// </summary>
    private bool modificadoAspectoMechaConTiempoExtraNivelDificil;
    private ParticleSystem.MinMaxCurve startSizeMainAntesAspectoMechaConTiempoExtraNivelDificil;
    private ParticleSystem.MinMaxGradient startColorMainAntesAspectoMechaConTiempoExtraNivelDificil;
    private ParticleSystem.MinMaxCurve gravityModifierMainAntesAspectoMechaConTiempoExtraNivelDificil;
    private float simulationSpeedMainAntesAspectoMechaConTiempoExtraNivelDificil;

    /// <summary>
    /// Counts time-outs since the last call to ResetNumMuertesPorTiempoParaTramoNivelDificil.
    /// </summary>
    private int numMuertesPorTiempoParaTramoNivelDificil;

    #region Conf
    /// <summary>
    /// Width in local units of the medal marker strip; marker X positions are scaled against it.
    /// </summary>
    public int anchoMarcadoresMedallas = 180;
    public TipoMarcadorEnergia tipoMarcadorEnergia = TipoMarcadorEnergia.TiempoTranscurrido;
    #endregion

    public enum TipoMarcadorEnergia
    {
        CuentaAtras, TiempoTranscurrido
    }

    /// <summary>
    /// Remaining time in tenths of a second, recalculated every frame while the countdown runs.
    /// </summary>
    private int nivelEnergia = 10;
    /// <summary>
    /// Each energy level is 0.1 s, so a nivelEnergia of 295 means 29.5 s remain.
    /// </summary>
    private float segundosDuraUnNivelEnergia = 0.1f;

    /// <summary>
    /// Cached from PlayerPrefs by EvaluarSiSeMuestraElMarcadorDeEnergia and read by Update.
    /// </summary>
    private bool mostrarMarcadorEnergia = true;

    void Awake()
    {
        // Requires a root object named "Personaje" in the scene; all fuse and smoke lookups go
        // through this transform.
        personaje = GameObject.Find("/Personaje").transform;
        EvaluarSiSeMuestraElMarcadorDeEnergia();
    }

    /// <summary>
    /// Must be called before ActualizarValoresMenuEnergiaDelNivel and before any Update with the
    /// countdown running, because both drive this animator.
    /// </summary>
    public void ConectarConAspectoPersonaje(Transform nuevoPersonaje)
    {
        animatorPersonaje = nuevoPersonaje.GetComponentInChildren<Animator>();
        indiceLayerMecha = animatorPersonaje.GetLayerIndex("Mecha");
    }

    void Start()
    {
    }

    private void Update()
    {
        // Controlar contador segundos
        if (menuEnergiaActivo)
        {
            segundosTranscurridos = Time.time - inicioDescensoEnergia;
            // Remaining time in tenths, rounded up: with a 60 s limit and 57.05 s elapsed, (2.95 /
            // 0.1) = 29.5 gives 30, which enters the warning range.
            nivelEnergia = Mathf.CeilToInt((segundosDuraMecha - segundosTranscurridos) / segundosDuraUnNivelEnergia);
            if (nivelEnergia <= 0)
            {
                nivelEnergia = 0;
                // nivelEnergia is set to 0 before stopping, so PararMenuEnergia sees a time-out
                // and starts the final text blink.
                PararMenuEnergia();

                personaje.GetComponent<ControlPersonaje>().FinTiempo();

                numMuertesPorTiempoParaTramoNivelDificil++;
            }
            else
            {
                // The warning phase covers the last 3 s, from level 30 down to level 1.
                if (nivelEnergia <= 30 && nivelEnergia > 0)
                {
                    // presentación de alerta pre agotamiento de tiempo

                    if (!cuentaAtras.activeSelf)
                    {
                        cuentaAtras.SetActive(true);
                    }

                    if (mostrarMarcadorEnergia)
                    {
                        // Hides the text on every whole second (levels 30, 20, 10), so it blinks
                        // once per second.
                        textoTiempoMarcador.gameObject.SetActive(!(nivelEnergia % 10 == 0));
                    }

                    // The fuse flickers faster as time runs out: on for even tenths above 1.5 s,
                    // every third tenth from 1.1 to 1.5 s, then every fourth tenth with smoke
                    // shown.
                    if (nivelEnergia > 15)
                    {
                        emisionMechaEncendida.enabled = (nivelEnergia % 2 == 0);
                    }
                    else if (nivelEnergia > 10)
                    {
                        emisionMechaEncendida.enabled = (nivelEnergia % 3 == 0);
                    }
                    else
                    {
                        emisionMechaEncendida.enabled = (nivelEnergia % 4 == 0);
                        humillo.SetActive(true);
                    }
                }
            }
            // Also runs on the frame of the time-out, so the displays show the final zero state.
            MostrarNivelEnergiaActual();
        }
    }

    /// <summary>
    /// Sets the level's time limit and medal thresholds and redraws the displays at full time, but
    /// does not start counting; IniciarMenuEnergia does that. A threshold of -1 hides that medal's
    /// marker.
    /// </summary>
    public void ActualizarValoresMenuEnergiaDelNivel(int nivelEnergiaInicial, float segundosObtenerMedallaHonor, float segundosObtenerMedallaPlata, float segundosObtenerMedallaBronce)
    {
        if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_PINYATA) // Los Piñatapuzzle no tienen tiempo límite
        {
            // Piñata levels get 9990 levels, which gives 9990 * 0.1 * 2 = 1998 s.
            nivelEnergiaInicial = 9990;
        }

        Debug.Log("ActualizarValoresMenuEnergiaDelNivel=> IniciarMenuEnergia (nivelEnergiaInicial=" + nivelEnergiaInicial + ""
            + ", segundosObtenerMedallaHonor=" + segundosObtenerMedallaHonor + ", segundosObtenerMedallaPlata=" + segundosObtenerMedallaPlata + ", segundosObtenerMedallaBronce=" + segundosObtenerMedallaBronce + ")");

        nivelEnergia = nivelEnergiaInicial;
        if (incrementoTiempoParaPruebas != 0)
        {
            Debug.LogError("*** ATENCION *** se esta utilizando incrementoTiempoParaPruebas=" + incrementoTiempoParaPruebas + " (esto solo es correcto si se estan realizando pruebas especificas en el editor)");
            nivelEnergia += incrementoTiempoParaPruebas;
        }
        // The duration doubles the given level: an initial value of 300 gives 300 * 0.1 * 2 = 60
        // s, and Update then starts counting from level 600.
        segundosDuraMecha = nivelEnergia * segundosDuraUnNivelEnergia * 2;

        segundosTranscurridos = 0;

        minimoSegundosObtenerMedallaHonor = segundosObtenerMedallaHonor;
        minimoSegundosObtenerMedallaPlata = segundosObtenerMedallaPlata;
        minimoSegundosObtenerMedallaBronce = segundosObtenerMedallaBronce;

        if (menuEnergiaActivo)
        {
            Debug.LogError("*** ERROR *** IniciarMenuEnergia con menuEnergiaActivo=" + menuEnergiaActivo);
            // Stops counting so the new values start from a stopped state; the fuse particles are
            // left as they are.
            ForzarParadaMenuEnergia();
        }

        RestaurarMecha();
    }

    /// <summary>
    /// Starts the countdown from the current Time.time and resets the fuse visuals to fully lit
    /// with no smoke or countdown. It must follow ActualizarValoresMenuEnergiaDelNivel, and it is
    /// what assigns emisionMechaEncendida and humillo, which Update and
    /// TiempoExtraSiMenuEnergiaActivo use.
    /// </summary>
    public void IniciarMenuEnergia()
    {
        Debug.Log("IniciarMenuEnergia()");

        mechaEncendida = personaje.Find("personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida").gameObject;
        emisionMechaEncendida = mechaEncendida.GetComponent<ParticleSystem>().emission;
        mechaEncendida.SetActive(true);
        emisionMechaEncendida.enabled = true;
        humillo = personaje.Find("personaje/Armature/espalda0/espalda1/cabeza/mecha1/humillo").gameObject;
        humillo.SetActive(false);
        cuentaAtras.SetActive(false);

        inicioDescensoEnergia = Time.time;
        menuEnergiaActivo = true;
    }

    public void EvaluarSiSeMuestraElMarcadorDeEnergia()
    {
        // Missing or any value other than 1 means the marker is hidden, so the default is hidden.
        mostrarMarcadorEnergia = PlayerPrefs.GetInt("mostrarMarcadorEnergia", 0) == 1;
        if (mostrarMarcadorEnergia)
        {
            // With the marker shown, the countdown effect is turned off; with it hidden, that
            // effect takes its place except on piñata levels, which have no limit.
            panelIndicadorTiempo.SetActive(true);
            efectoVisualCuentaAtras.SetActive(false);

            if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_PINYATA) // Los Piñatapuzzle no tienen tiempo límite
            {
                indicadorTiempo.gameObject.SetActive(false);
                marcadorMedallaHonor.gameObject.SetActive(false);
                marcadorMedallaPlata.gameObject.SetActive(false);
                marcadorMedallaBronce.gameObject.SetActive(false);
            }
        }
        else
        {
            panelIndicadorTiempo.SetActive(false);

            if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_PINYATA) // Los Piñatapuzzle no tienen tiempo límite
            {
                efectoVisualCuentaAtras.SetActive(false);
            }
            else
            {
                efectoVisualCuentaAtras.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Redraws the fuse, slider and medal markers for the current segundosDuraMecha at full time.
    /// It is called on setup and after extra time.
    /// </summary>
    private void RestaurarMecha()
    {
        // Resets the fuse animation to its start on the "Mecha" layer.
        animatorPersonaje.Play("Consumo mecha", indiceLayerMecha, 0);
        indicadorTiempo.maxValue = segundosDuraMecha;
        indicadorTiempo.value = indicadorTiempo.maxValue;

        if (GestorPartida.tipoJuegoSel != GestorPartida.LVL_TIPO_PINYATA) // Los Piñatapuzzle no tienen tiempo límite
        {
            // Marker X is the threshold's share of the strip: a 20 s threshold in a 60 s level
            // with width 180 gives 20 * 180 / 60 = 60.
            marcadorMedallaHonor.localPosition = new Vector3(minimoSegundosObtenerMedallaHonor * anchoMarcadoresMedallas / segundosDuraMecha, marcadorMedallaHonor.localPosition.y, marcadorMedallaHonor.localPosition.z);
            marcadorMedallaPlata.localPosition = new Vector3(minimoSegundosObtenerMedallaPlata * anchoMarcadoresMedallas / segundosDuraMecha, marcadorMedallaPlata.localPosition.y, marcadorMedallaPlata.localPosition.z);
            marcadorMedallaBronce.localPosition = new Vector3(minimoSegundosObtenerMedallaBronce * anchoMarcadoresMedallas / segundosDuraMecha, marcadorMedallaBronce.localPosition.y, marcadorMedallaBronce.localPosition.z);
            // Stars start on; the first MostrarNivelEnergiaActual turns off any star whose
            // threshold is already exceeded, including every -1 threshold.
            estrellaMedallaHonor.SetActive(true);
            estrellaMedallaPlata.SetActive(true);
            estrellaMedallaBronce.SetActive(true);
            if (minimoSegundosObtenerMedallaHonor == -1)
            {
                marcadorMedallaHonor.gameObject.SetActive(false);
            }
            else
            {
                marcadorMedallaHonor.gameObject.SetActive(true);
            }
            if (minimoSegundosObtenerMedallaPlata == -1)
            {
                marcadorMedallaPlata.gameObject.SetActive(false);
            }
            else
            {
                marcadorMedallaPlata.gameObject.SetActive(true);
            }
            if (minimoSegundosObtenerMedallaBronce == -1)
            {
                marcadorMedallaBronce.gameObject.SetActive(false);
            }
            else
            {
                marcadorMedallaBronce.gameObject.SetActive(true);
            }
        }

        ActualizarTextoNivelEnergia(true);
        textoTiempoMarcador.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stops counting, stops the fuse particles and shows the smoke. It serves both the time-out
    /// path and level completion.
    /// </summary>
    private void PararMenuEnergia()
    {
        menuEnergiaActivo = false;
        if (mechaEncendida && mechaEncendida.GetComponent<ParticleSystem>())
        {
            mechaEncendida.GetComponent<ParticleSystem>().Stop();
        }
        if (humillo)
        {
            humillo.SetActive(true);
        }
        cuentaAtras.SetActive(false);

        // Finalización por tiempo (para fallo de nivel)
        if (nivelEnergia <= 0)
        {
            IniciarParpadeoFinalTextoTiempoMarcador();
        }
    }

    #region ParpadeoFinalTextoTiempoMarcador
    private void IniciarParpadeoFinalTextoTiempoMarcador()
    {
        StartCoroutine(ParpadeoFinalTextoTiempoMarcador());
    }

    /// <summary>
    /// Toggles the text every 0.25 s for 8 steps (2 s in all): shown on even steps and hidden on
    /// odd ones, so it ends hidden.
    /// </summary>
    private IEnumerator ParpadeoFinalTextoTiempoMarcador()
    {
        for (int i = 0; i < 8; i++)
        {
            yield return new WaitForSeconds(0.25f);
            textoTiempoMarcador.gameObject.SetActive(i % 2 == 0);
        }
    }
    #endregion

    public float ObtenerSegundosTranscurridos()
    {
        // Truncates to tenths rather than rounding: 12.37 s becomes 12.3. Both the medal stars and
        // the saved score use this value.
        return Mathf.Floor(segundosTranscurridos * 10) / 10;
    }

    public int ObtenerNivelEnergia()
    {
        return nivelEnergia;
    }

    /// <summary>
    /// Refreshes the fuse pose, slider, text and medal stars from nivelEnergia and
    /// segundosTranscurridos.
    /// </summary>
    private void MostrarNivelEnergiaActual(bool forzarTextoTotalEnergia = false)
    {
        // Actualizar marca mecha
        animatorPersonaje.Play("Consumo mecha", indiceLayerMecha, (segundosDuraMecha - nivelEnergia * segundosDuraUnNivelEnergia) / (segundosDuraMecha - 2));

        indicadorTiempo.value = (segundosDuraMecha - segundosTranscurridos);

        ActualizarTextoNivelEnergia(forzarTextoTotalEnergia);

        // Each star stays lit while the truncated elapsed time is within its threshold; a -1
        // threshold never passes this check, so that star is off.
        estrellaMedallaHonor.SetActive(ObtenerSegundosTranscurridos() <= minimoSegundosObtenerMedallaHonor);
        estrellaMedallaPlata.SetActive(ObtenerSegundosTranscurridos() <= minimoSegundosObtenerMedallaPlata);
        estrellaMedallaBronce.SetActive(ObtenerSegundosTranscurridos() <= minimoSegundosObtenerMedallaBronce);
    }

    private void ActualizarTextoNivelEnergia(bool forzarTextoTotalEnergia = false)
    {
        if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_PINYATA) // Los Piñatapuzzle no tienen tiempo límite
        {
            forzarTextoTotalEnergia = false;
        }
        if (forzarTextoTotalEnergia)
        {
            // Forced mode shows the whole time limit, for example "60.0", and is never used on
            // piñata levels.
            textoTiempoMarcador.text = segundosDuraMecha.ToString("0.0");
        }
        else
        {
            if (tipoMarcadorEnergia == TipoMarcadorEnergia.CuentaAtras)
            {
                // Countdown mode inserts a decimal point before the last digit of the tenths
                // count: 295 becomes "29.5" and a single digit 7 becomes "0.7".
                textoTiempoMarcador.text = nivelEnergia.ToString();
                //Para simular decimales => escribir siempre un decimal
                if (textoTiempoMarcador.text.Length > 1)
                {
                    textoTiempoMarcador.text = textoTiempoMarcador.text.Substring(0, textoTiempoMarcador.text.Length - 1) + "." + textoTiempoMarcador.text.Substring(textoTiempoMarcador.text.Length - 1);
                }
                else
                {
                    textoTiempoMarcador.text = "0." + textoTiempoMarcador.text;
                }
            }
            else
            {
                // Elapsed mode shows the truncated elapsed seconds with one decimal.
                textoTiempoMarcador.text = ObtenerSegundosTranscurridos().ToString("0.0");
            }
        }
    }

    /// <summary>
    /// Stops the clock and hands the result to GestorPartida and the end menu. It only acts for
    /// story and piñata level types; for any other type it does nothing.
    /// </summary>
    public void FinNivelOk()
    {
        if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_HISTORIA) // Comprobado que es Nivel Puzzle no piñata
        {
            PararMenuEnergia();

            // The earlier best score is read before the update, so the end menu can compare the
            // old result with the new one.
            GestorPartida.PuntuacionNivel puntuacionNivelPartidasAnteriores = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().ObtenerPuntuacionNivelSel();

            GestorPartida.PuntuacionNivel puntuacionNivel = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().ActualizarPuntuacionNivelSel
            (ObtenerSegundosTranscurridos(), minimoSegundosObtenerMedallaHonor, minimoSegundosObtenerMedallaPlata, minimoSegundosObtenerMedallaBronce, personaje.GetComponent<ControlPersonaje>().ConseguidoEnElPrimerIntento(),
                GameObject.Find("/ControlCargaNiveles").GetComponent<ControlDiamanteExtra>().ConsultarDiamanteExtraRecogido());

            GameObject.Find("/Menu/MenuFinPuzzle").GetComponent<ControlMenuFinPuzzle>().IniciarMenuFinPuzzle(puntuacionNivel, puntuacionNivelPartidasAnteriores);
            // Puts the fuse particle settings back if extra time on a hard level changed them.
            // Only the story branch does this.
            if (modificadoAspectoMechaConTiempoExtraNivelDificil)
            {
                RestaurarAspectoMechaAntesAspectoMechaConTiempoExtraNivelDificil();
            }
        }
        if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_PINYATA) // Comprobado que es Piñata no Nivel Puzzle 
        {
            PararMenuEnergia();

            GestorPartida.PuntuacionNivelPinyata puntuacionNivelPinyataPartidasAnteriores = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().ObtenerPuntuacionPinyataNivelSel();

            GestorPartida.PuntuacionNivelPinyata puntuacionNivelPinyata = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().ActualizarPuntuacionNivelSelPinyata
                (ObtenerSegundosTranscurridos());

            GameObject.Find("/Menu/MenuFinPuzzle").GetComponent<ControlMenuFinPuzzle>().IniciarMenuFinPuzzlePinyata(puntuacionNivelPinyata, puntuacionNivelPinyataPartidasAnteriores);
        }

    }

    /// <summary>
    /// Stops counting and hides the countdown without stopping the particles or showing smoke.
    /// </summary>
    public void ActivarEstadoNivelFinal()
    {
        menuEnergiaActivo = false;
        cuentaAtras.SetActive(false);
    }

    public void PararMenuEnergiaSinContabilizarResultado()
    {
        PararMenuEnergia();
    }

    public void ForzarParadaMenuEnergia()
    {
        menuEnergiaActivo = false;
        cuentaAtras.SetActive(false);
    }

    public bool MenuEnergiaEstaActivo()
    {
        return menuEnergiaActivo;
    }

    #region Actualizar aspecto mecha ante tiempo extra en nivel dificil
    /// <summary>
    /// PORCENTAJE_TIEMPO_EXTRA of 1 adds 100%, doubling the limit: 60 s becomes 120 s. The start
    /// time is kept, so after 58 s elapsed the next Update computes level ceil(62 / 0.1) = 620.
    /// </summary>
    public void TiempoExtraNivelDificil()
    {
        const float PORCENTAJE_TIEMPO_EXTRA = 1f;
        segundosDuraMecha += segundosDuraMecha * PORCENTAJE_TIEMPO_EXTRA;
        RestaurarMecha();

        AspectoMechaConTiempoExtraNivelDificil();

    }
    /// <summary>
    /// Saves the fuse particle system's start size, start color, gravity modifier and simulation
    /// speed, sets the flag, and then gives the fuse a new look: small random sizes, colors sampled
    /// from a fixed blue-to-red gradient, extra gravity and half speed.
    /// </summary>
    private void AspectoMechaConTiempoExtraNivelDificil()
    {
        GameObject humo = personaje.Find("personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida").gameObject;
        ParticleSystem particleSystem = humo.GetComponent<ParticleSystem>();

        // Guardar para luego restaurar
        ParticleSystem.MainModule main = particleSystem.main;
        // MainModule is a struct-like accessor; assigning its properties applies straight to the
        // particle system, which is why the local copies are assigned back below.
        ParticleSystem.MinMaxCurve startSize = main.startSize;
        ParticleSystem.MinMaxGradient startColor = main.startColor;
        ParticleSystem.MinMaxCurve gravityModifier = main.gravityModifier;
        //
        this.startSizeMainAntesAspectoMechaConTiempoExtraNivelDificil = main.startSize;
        this.startColorMainAntesAspectoMechaConTiempoExtraNivelDificil = main.startColor;
        this.gravityModifierMainAntesAspectoMechaConTiempoExtraNivelDificil = main.gravityModifier;
        this.simulationSpeedMainAntesAspectoMechaConTiempoExtraNivelDificil = main.simulationSpeed;
        modificadoAspectoMechaConTiempoExtraNivelDificil = true;

        // Aplicar los cambios en el sistema de partículas
        startSize.mode = ParticleSystemCurveMode.TwoConstants;
        startSize.constantMin = 0.05f;
        startSize.constantMax = 0.2f;
        main.startSize = startSize;


        Gradient degradado = new Gradient();
        degradado.mode = GradientMode.Fixed;
        GradientColorKey[] colorKeys = new GradientColorKey[5];
        colorKeys[0].color = new Color32(0, 158, 255, 255);
        colorKeys[0].time = 0.197f;
        colorKeys[1].color = new Color32(0, 255, 160, 255);
        colorKeys[1].time = 0.359f;
        colorKeys[2].color = new Color32(30, 255, 0, 255);
        colorKeys[2].time = 0.579f;
        colorKeys[3].color = new Color32(255, 248, 0, 255);
        colorKeys[3].time = 0.794f;
        colorKeys[4].color = new Color32(255, 0, 0, 255);
        colorKeys[4].time = 1.0f;

        GradientAlphaKey[] alphaKeys = new GradientAlphaKey[2];
        alphaKeys[0].alpha = 1.0f;
        alphaKeys[0].time = 0.0f;
        alphaKeys[1].alpha = 1.0f;
        alphaKeys[1].time = 1.0f;

        degradado.SetKeys(colorKeys, alphaKeys);
        //
        startColor.mode = ParticleSystemGradientMode.RandomColor;
        startColor.gradient = degradado;
        main.startColor = startColor;

        //
        gravityModifier.mode = ParticleSystemCurveMode.TwoConstants;
        gravityModifier.constantMin = 0.25f;
        gravityModifier.constantMax = 0.45f;
        main.gravityModifier = gravityModifier;
        //
        main.simulationSpeed = 0.5f;
    }
    /// <summary>
    /// Writes the saved particle values back only when the flag is set, then clears the flag so a
    /// second call changes nothing.
    /// </summary>
    private void RestaurarAspectoMechaAntesAspectoMechaConTiempoExtraNivelDificil()
    {
        GameObject humo = personaje.Find("personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida").gameObject;
        ParticleSystem particleSystem = humo.GetComponent<ParticleSystem>();

        ParticleSystem.MainModule main = particleSystem.main;
        if (modificadoAspectoMechaConTiempoExtraNivelDificil)
        {
            main.startSize = this.startSizeMainAntesAspectoMechaConTiempoExtraNivelDificil;
            main.startColor = this.startColorMainAntesAspectoMechaConTiempoExtraNivelDificil;
            main.gravityModifier = this.gravityModifierMainAntesAspectoMechaConTiempoExtraNivelDificil;
            main.simulationSpeed = this.simulationSpeedMainAntesAspectoMechaConTiempoExtraNivelDificil;
            modificadoAspectoMechaConTiempoExtraNivelDificil = false;
        }
    }
    #endregion

    #region Muertes por tiempo para tramo nivel dificil
    public void ResetNumMuertesPorTiempoParaTramoNivelDificil()
    {
        numMuertesPorTiempoParaTramoNivelDificil = 0;
    }
    public int NumMuertesPorTiempoParaTramoNivelDificil()
    {
        return numMuertesPorTiempoParaTramoNivelDificil;
    }
    #endregion

    /// <summary>
    /// Adds seconds to the running limit and clears the warning visuals. It does nothing when the
    /// countdown is stopped or the amount is zero or negative.
    /// </summary>
    public void TiempoExtraSiMenuEnergiaActivo(float segundosExtra)
    {
        Debug.LogError("..$$.. ¿falta alguna cosa? (detener cuenta atras 3,2,1 ...)");

        if (menuEnergiaActivo)
        {
            if (segundosExtra > 0)
            {
                cuentaAtras.SetActive(false);
                emisionMechaEncendida.enabled = true;
                humillo.SetActive(false);
                // The start time is kept, so 10 extra seconds on a 60 s limit make 70 s, and the
                // remaining time grows by exactly 10 s.
                segundosDuraMecha += segundosExtra;
                RestaurarMecha();
            }
        }
    }
}
