/*
 * Exercises menu, music, settings, debug, banner, fade and button components inside a simulated
 * engine loop. Each test first calls Juego.NuevoProceso so that it starts from a new process
 * state. Helpers such as SeleccionTipoJuego and PanelDebug build a hierarchy while it is inactive,
 * assign the component's fields, and only then activate it. Time moves forward with
 * EngineLoop.Step for one frame or EngineLoop.Run for a number of simulated seconds. The
 * assertions then read back the active scene name, static fields on GestorPartida, PlayerPrefs
 * values and component state.
 */
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Creates the sound objects and an inactive fade panel with a CanvasGroup, then builds the
    /// selection canvas inactive. The canvas is activated only after all six Text fields are
    /// assigned, because Unity runs Awake and OnEnable on activation and they would otherwise see
    /// null references. One Step lets the first frame run before the control is returned.
    /// </summary>
    static ControlSeleccionTipoJuego SeleccionTipoJuego()
    {
        Escena.Sonidos();
        Escena.Inactivo("/Canvas/PanelFadeInOut").AddComponent<CanvasGroup>();
        GameObject canvas = Escena.Inactivo("/Seleccion");
        var control = canvas.AddComponent<ControlSeleccionTipoJuego>();
        control.classic_titulo = Escena.Con<Text>("/Seleccion/Classic/Titulo");
        control.classic_subtitulo = Escena.Con<Text>("/Seleccion/Classic/Subtitulo");
        control.classic_descripcion = Escena.Con<Text>("/Seleccion/Classic/Descripcion");
        control.pinyata_titulo = Escena.Con<Text>("/Seleccion/Pinyata/Titulo");
        control.pinyata_subtitulo = Escena.Con<Text>("/Seleccion/Pinyata/Subtitulo");
        control.pinyata_descripcion = Escena.Con<Text>("/Seleccion/Pinyata/Descripcion");
        canvas.SetActive(true);
        EngineLoop.Step();
        return control;
    }

    [Fact]
    public void PinyataIsChosenOnTheLastOpenWorldAndLoadsTheWorldMapWithItsMusic()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.escenarioSel = 0;
        // Selects the last level of scenario 0. For example, if NumNivelesEscenario(0) is 5,
        // nivelSel becomes 4, and the story choice below is expected to move the selection to
        // scenario 1, level 0.
        GestorPartida.nivelSel = GestorPartida.NumNivelesEscenario(0) - 1;
        gestorPartida.ActualizarPuntuacionNivelSel(16f, 15f, 16.5f, 18f, true, false);
        ControlSeleccionTipoJuego control = SeleccionTipoJuego();
        // With a result recorded for that last level, the piñata column is expected to show its
        // title.
        Assert.Equal("Piñata", control.pinyata_titulo.text);

        control.SeleccionarTipoJuegoHistoria();
        // The 0.6 simulated seconds cover the transition before the scene-selection scene becomes
        // active.
        EngineLoop.Run(0.6f);
        Assert.Equal("3-seleccion escenario", SceneManager.GetActiveScene().name);
        Assert.Equal(GestorPartida.LVL_TIPO_HISTORIA, GestorPartida.tipoJuegoSel);
        Assert.Equal(1, GestorPartida.escenarioSel);
        Assert.Equal(0, GestorPartida.nivelSel);

        // A new control is built through the helper, because the previous one belonged to the
        // scene that was just replaced.
        control = SeleccionTipoJuego();
        control.SeleccionarTipoJuegoPinyata();
        EngineLoop.Run(0.6f);
        Assert.Equal(GestorPartida.LVL_TIPO_PINYATA, GestorPartida.tipoJuegoSel);
        // Choosing piñata resets the scenario selection to 0, even though the story choice had
        // advanced it to 1.
        Assert.Equal(0, GestorPartida.escenarioSel);
    }

    [Fact]
    public void TheBackKeyLeavesTheGameTypeSelectionForTheHome()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        SeleccionTipoJuego();
        // A back press while the game-type selection is open is expected to return to the home
        // scene within 0.6 seconds.
        NoodleBackHandler.backHandlerInstance.PressBack();
        EngineLoop.Run(0.6f);
        Assert.Equal("2-home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EachSceneGetsItsTrackAtTheSavedVolumeAndFadesOut()
    {
        Juego.NuevoProceso();
        Escena.Sonidos();
        var musica = GameObject.Find("/Sonidos/MusicaGeneral").GetComponent<ControlMusicaGeneral>();
        var fuente = musica.GetComponent<AudioSource>();
        // With the same saved setting of 50, the home track is expected at 0.4 and the menus track
        // at 0.3, so each track applies its own level to the saved value.
        PlayerPrefs.SetInt("volumenMusica", 50);

        musica.PlayMusicaHome();
        EngineLoop.Step();
        Assert.Equal("home", fuente.clip.name);
        Assert.Equal(0.4f, fuente.volume, 4);

        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_HISTORIA;
        musica.PlayMusicaMenus();
        EngineLoop.Step();
        Assert.Equal("menus", fuente.clip.name);
        Assert.Equal(0.3f, fuente.volume, 4);
        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_PINYATA;
        // In piñata mode the menus request plays the home clip. The assertion follows without a
        // Step, so the clip is swapped inside the call itself.
        musica.PlayMusicaMenus();
        Assert.Equal("home", fuente.clip.name);

        musica.PlayMusicaJuego();
        AudioClip pista = fuente.clip;
        Assert.StartsWith("juego", pista.name);
        musica.PlayMusicaJuego(); // within 30 s the track goes on
        // Assert.Same checks that the very same clip object is kept, not just one with a matching
        // name.
        Assert.Same(pista, fuente.clip);

        musica.FadeOut(1f);
        EngineLoop.Run(0.5f);
        // Halfway through the 1-second fade, the volume has dropped from 0.3 to somewhere between
        // 0.1 and 0.2.
        Assert.InRange(fuente.volume, 0.1f, 0.2f);
        EngineLoop.Run(0.6f);
        Assert.Equal(0f, fuente.volume);
        // After the fade the source sits at zero volume but keeps playing; FadeOut does not stop
        // it.
        Assert.True(fuente.isPlaying);
    }

    [Fact]
    public void TheSettingsPanelPausesAndSwitchesBetweenGesturesAndButtons()
    {
        Juego.NuevoProceso();
        GameObject raiz = Escena.Inactivo("/Menu");
        var config = raiz.AddComponent<ControlPanelConfig>();
        config.botonConfig = Escena.Crear("/Menu/BotonConfig");
        config.panelConfig = Escena.Crear("/Menu/PanelConfig");
        config.controlesDireccionGestos = Escena.Crear("/Menu/Direccion/Gestos");
        config.controlesDireccionBotones = Escena.Crear("/Menu/Direccion/Botones");
        config.controlesFiltrosGestos = Escena.Crear("/Menu/Filtros/Gestos");
        config.controlesFiltrosBotones = Escena.Crear("/Menu/Filtros/Botones");
        config.sliderDireccion = Escena.Con<Slider>("/Menu/PanelConfig/Direccion");
        config.sliderFiltros = Escena.Con<Slider>("/Menu/PanelConfig/Filtros");
        // A stored 0 for filtrosConGestos makes the filter controls start as buttons. No direction
        // key is set, so the direction controls start as gestures.
        PlayerPrefs.SetFloat("filtrosConGestos", 0f);
        raiz.SetActive(true);
        Assert.True(config.controlesDireccionGestos.activeSelf);
        Assert.True(config.controlesFiltrosBotones.activeSelf);
        Assert.False(config.panelConfig.activeSelf);

        config.ActivarPanelConfig();
        // Opening the settings panel pauses the game by setting timeScale to 0.
        Assert.Equal(0f, Time.timeScale);
        config.sliderDireccion.value = 0f;
        config.CambioControlesDireccion();
        Assert.True(config.controlesDireccionBotones.activeSelf);
        Assert.False(config.controlesDireccionGestos.activeSelf);
        // A default of 1 is passed to GetFloat, so this check fails if CambioControlesDireccion
        // never saved the key.
        Assert.Equal(0f, PlayerPrefs.GetFloat("direccionConGestos", 1f));
        config.DesactivarPanelConfig();
        // Closing the panel restores timeScale to 1 and shows the config button again.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(config.botonConfig.activeSelf);
    }

    /// <summary>
    /// Builds the debug panel inactive, assigns its content, scroll view and text, and then
    /// activates it. No frame is run, so the checks see the state right after activation.
    /// </summary>
    static ControlPanelDebug PanelDebug()
    {
        GameObject panel = Escena.Inactivo("/Menu/PanelesUI/CanvasUIAux/PanelDebug");
        var debug = panel.AddComponent<ControlPanelDebug>();
        debug.contenidoPanelDebug = Escena.Crear("/Menu/PanelesUI/CanvasUIAux/PanelDebug/Contenido");
        debug.scrollRectDebug = Escena.Con<ScrollRect>("/Menu/PanelesUI/CanvasUIAux/PanelDebug/Contenido/Scroll");
        debug.textoDebug = Escena.Con<Text>("/Menu/PanelesUI/CanvasUIAux/PanelDebug/Contenido/Scroll/Texto");
        panel.SetActive(true);
        return debug;
    }

    [Fact]
    public void TheDebugConsoleShowsLoggedLinesOnlyWithDevelopmentToolsOn()
    {
        Juego.NuevoProceso();
        ControlPanelDebug apagado = PanelDebug();
        // With development tools off, the panel deactivates its own GameObject as soon as it is
        // activated.
        Assert.False(apagado.gameObject.activeSelf);

        Juego.NuevoProceso();
        // The flag is set after the second NuevoProceso and before the panel is built, because the
        // first case shows the panel decides this on activation.
        GestorPartida.enableDevelopmentTools = true;
        ControlPanelDebug debug = PanelDebug();
        Debug.LogWarning("una linea");
        // A logged warning reaches the panel text with the prefix "Warning - ".
        Assert.Contains("Warning - una linea", debug.textoDebug.text);
        debug.CambiarVisibilidadContenidoPanelDebug();
        Assert.True(debug.contenidoPanelDebug.activeSelf);
        debug.ResetTextoDebug();
        Assert.Equal(string.Empty, debug.textoDebug.text);
    }

    [Fact]
    public void TheFirstRunTurnsTheTimeMarkerOnOnlyOnce()
    {
        Juego.NuevoProceso();
        Escena.Crear("/Opciones", typeof(ChangeOptions));
        EngineLoop.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("mostrarMarcadorEnergia"));

        PlayerPrefs.SetInt("mostrarMarcadorEnergia", 0);
        Escena.Crear("/Opciones2", typeof(ChangeOptions));
        EngineLoop.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("mostrarMarcadorEnergia"));
    }

    [Fact]
    public void TheBootSceneLoadsTheHome()
    {
        Juego.NuevoProceso();
        Escena.Crear("/Cargar", typeof(CargarEscenaHome));
        // A single frame is enough to switch to the home scene, and the loader object does not
        // survive the switch.
        EngineLoop.Step();
        Assert.Equal("2-home", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("/Cargar"));
    }

    [Fact]
    public void TheBigBannerReplacesTheBannerAndClosesOnlyAfterASecond()
    {
        Juego.NuevoProceso();
        Escena.Crear("/Banner", typeof(ChangeBanner), typeof(LoadBigBanner));
        // One frame after creation, ChangeBanner and LoadBigBanner have both logged their SDK
        // calls.
        EngineLoop.Step();
        Assert.True(Juego.Registrado("[CytarenSdk] banner shown"));
        Assert.True(Juego.Registrado("[CytarenSdk] big native ad loaded"));

        // The log is cleared so that the checks below see only the entries produced by creating
        // BigBannerManager.
        Juego.Log.Clear();
        var grande = Escena.Crear("/BigBanner", typeof(BigBannerManager)).GetComponent<BigBannerManager>();
        // No frame runs in between, so closing the banner and showing the big ad both happen while
        // the manager is being created.
        Assert.True(Juego.Registrado("[CytarenSdk] banner closed"));
        Assert.True(Juego.Registrado("[CytarenSdk] big native ad shown"));
        EngineLoop.Run(0.5f);
        // Close is ignored 0.5 seconds after the ad opens; it only takes effect after a total of
        // 1.1 seconds.
        grande.Close();
        Assert.True(grande.gameObject.activeSelf);
        EngineLoop.Run(0.6f);
        grande.Close();
        Assert.False(grande.gameObject.activeSelf);
        Assert.True(Juego.Registrado("[CytarenSdk] big native ad closed"));

        Escena.Crear("/SinBanner", typeof(CloseBanner));
        // The log is cleared after CloseBanner is created but before the Step, so this check
        // passes only if the banner is closed during that frame.
        Juego.Log.Clear();
        EngineLoop.Step();
        Assert.True(Juego.Registrado("[CytarenSdk] banner closed"));
    }

    [Fact]
    public void ThePanelFadeOutRevealsTheSceneThenHidesItself()
    {
        Juego.NuevoProceso();
        var fade = Escena.Crear("/Canvas/PanelFadeInOut", typeof(CanvasGroup), typeof(ControlPanelFadeInOut));
        EngineLoop.Run(0.6f);
        // At 0.6 seconds the panel is partway through its fade, with alpha between 0.1 and 0.9.
        Assert.InRange(fade.GetComponent<CanvasGroup>().alpha, 0.1f, 0.9f);
        EngineLoop.Run(0.5f);
        Assert.False(fade.activeSelf);
    }

    [Fact]
    public void TheGestureCoverFadesInAndOutAndBlocksGesturesOnlyWhenOpaque()
    {
        Juego.NuevoProceso();
        GameObject raiz = Escena.Inactivo("/Fade");
        var fade = raiz.AddComponent<ControlFadeInOut>();
        // fadeOutInicial is false, so the cover starts hidden rather than fading out on
        // activation. The material begins fully transparent.
        fade.fadeOutInicial = false;
        fade.taparGestosCapasInferiores = Escena.Crear("/Fade/Tapar", typeof(MeshRenderer), typeof(BoxCollider));
        fade.taparGestosCapasInferiores.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent")) { color = new Color(0f, 0f, 0f, 0f) };
        raiz.SetActive(true);
        Assert.False(fade.taparGestosCapasInferiores.activeSelf);

        fade.RealizarFadeIn(-100f, 0f, 0.5f);
        EngineLoop.Run(0.6f);
        Assert.True(fade.taparGestosCapasInferiores.activeSelf);
        // The first argument of RealizarFadeIn ends up as the cover's z position. Once the cover
        // is opaque, its collider is enabled, which is what blocks gestures on the layers
        // underneath.
        Assert.Equal(-100f, fade.taparGestosCapasInferiores.transform.position.z);
        Assert.Equal(1f, fade.taparGestosCapasInferiores.GetComponent<Renderer>().material.color.a);
        Assert.True(fade.taparGestosCapasInferiores.GetComponent<BoxCollider>().enabled);

        fade.RealizarFadeOut(0f, 0.5f);
        EngineLoop.Run(0.6f);
        // After the fade-out, the collider is disabled and the cover is hidden, so gestures reach
        // the lower layers again.
        Assert.False(fade.taparGestosCapasInferiores.GetComponent<BoxCollider>().enabled);
        Assert.False(fade.taparGestosCapasInferiores.activeSelf);

        fade.ForzarAlphaTaparGestosCapasInferiores(-100f); // covered at once, then the scene's first fade-out
        Assert.Equal(1f, fade.taparGestosCapasInferiores.GetComponent<Renderer>().material.color.a);
        fade.RealizarFadeOut(0f, 0.5f);
        EngineLoop.Run(0.25f);
        // 0.25 seconds into a 0.5-second fade, the alpha is somewhere in the middle, confirming
        // that it fades gradually rather than jumping.
        Assert.InRange(fade.taparGestosCapasInferiores.GetComponent<Renderer>().material.color.a, 0.1f, 0.9f);
    }

    [Fact]
    public void SeparatorLinesShowOnlyAtFullScale()
    {
        Juego.NuevoProceso();
        var auto = Escena.Crear("/Panel", typeof(AutoOcultarFiletesSeparadores)).GetComponent<AutoOcultarFiletesSeparadores>();
        auto.fileteSeparadorIzq = Escena.Crear("/Panel/Izq");
        auto.fileteSeparadorDer = Escena.Crear("/Panel/Der");
        auto.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        EngineLoop.Run(0.1f);
        // At a scale of 0.85 both separators are hidden within 0.1 seconds. Only the left one is
        // checked here, and only the right one after the return to full scale.
        Assert.False(auto.fileteSeparadorIzq.activeSelf);
        auto.transform.localScale = Vector3.one;
        EngineLoop.Step();
        Assert.True(auto.fileteSeparadorDer.activeSelf);
    }

    [Fact]
    public void APressedButtonShrinksKeepingItsTouchAreaAndATapPlaysItsSound()
    {
        Juego.NuevoProceso();
        Escena.Sonidos();
        var boton = Escena.Crear("/Boton", typeof(BoxCollider), typeof(PressGesture), typeof(ReleaseGesture), typeof(TapGesture), typeof(BotonComportamientoPressReleaseTap));
        boton.GetComponent<BoxCollider>().size = new Vector3(2f, 1f, 1f);
        EngineLoop.Step();

        boton.GetComponent<PressGesture>().Press();
        Assert.Equal(0.9f, boton.transform.localScale.x, 4);
        // While the button is pressed, the collider size is divided by the 0.9 scale so the touch
        // area stays the same. For example, 2 / 0.9 ≈ 2.222, and 2.222 × 0.9 = 2.
        Assert.Equal(2f, boton.GetComponent<BoxCollider>().size.x * boton.transform.localScale.x, 4);
        boton.GetComponent<ReleaseGesture>().Release();
        Assert.Equal(1f, boton.transform.localScale.x);
        // Releasing restores both the scale and the original collider size exactly.
        Assert.Equal(2f, boton.GetComponent<BoxCollider>().size.x);
        Escena.Tocar(boton);
        Assert.True(GameObject.Find("/Sonidos/GUI_In").GetComponent<AudioSource>().isPlaying);
    }
}
