/*
 * Tests the colour filters and their pickup. A filter in the inventory hides the scenery of its
 * side and lets the scenery of the filter it replaces reappear. A filter that isn't owned has no
 * button and no effect, and a filter that is picked up enters the inventory and opens its
 * tutorial. Most tests start a new process, build the game scene with EscenaJuego.Crear, set
 * EscenaJuego.alCargarNivel to add filter pieces or a pickup, and then let eight seconds of engine
 * time pass while the level loads. PiezaFiltro is shared with EscenaJuego for the coloured balls
 * and the filter-scenery prefabs. The last test checks the layout of the filter buttons and the
 * tutorial panel on a tablet-sized screen and a phone-sized screen.
 */
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FilterTests
{
    // a piece of scenery of a filter: the block and, inside it, its appear/vanish control with both effects
    public static GameObject PiezaFiltro(string ruta)
    {
        // The piece itself is the block with a BoxCollider, and it is what callers get back. The
        // effects are made before the control above them, so they already exist when the control
        // is added.
        GameObject pieza = Escena.Crear(ruta, typeof(BoxCollider));
        Escena.Crear(ruta + "/AparecerDesaparecer/EfectoAparecer/Particulas", typeof(ParticleSystem));
        Escena.Crear(ruta + "/AparecerDesaparecer/EfectoAparecer", typeof(EfectoAparecerEjecutar));
        Escena.Crear(ruta + "/AparecerDesaparecer/EfectoDesaparecer/Particulas", typeof(ParticleSystem));
        Escena.Crear(ruta + "/AparecerDesaparecer/EfectoDesaparecer", typeof(EfectoDesaparecerEjecutar));
        Escena.Crear(ruta + "/AparecerDesaparecer", typeof(ControlAparecerDesaparecer));
        return pieza;
    }

    static void NivelConFiltros(params string[] enInventario)
    {
        // A new process and game start, then level 1 of scenery 0 is selected.
        Juego.NuevoProceso();
        Juego.Arrancar();
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = 1;
        // Each listed side sets its inventory key to 1; for example, "Derecha" sets
        // "filtroDerechaEnInventario".
        foreach (string f in enInventario) PlayerPrefs.SetInt("filtro" + f + "EnInventario", 1);
        EscenaJuego.Crear();
        // Set after Crear, which clears it. Once the level is built, it puts a Bloque under the
        // Derecha scenery and a Puente under the Abajo scenery.
        EscenaJuego.alCargarNivel = nivel =>
        {
            PiezaFiltro("/Nivel/EscenarioFiltroDerecha/Bloque");
            PiezaFiltro("/Nivel/EscenarioFiltroAbajo/Puente");
        };
        // Eight seconds of engine time for the level scene to load. Only an additive load makes
        // EscenaJuego build the "Nivel" these tests search.
        EngineLoop.Run(8f);
    }

    static ParticleSystem Efecto(string pieza, string efecto)
    {
        // Finds the active appear/vanish control whose target object is named pieza and returns
        // the Particulas of its child effect. First throws if no control matches.
        return GameObject.FindObjectsOfType<ControlAparecerDesaparecer>().First(c => c.objetoAparecerDesaparecer.name == pieza)
            .transform.Find(efecto + "/Particulas").GetComponent<ParticleSystem>();
    }

    [Fact]
    public void AFilterInTheInventoryMakesItsSceneryVanishAndThePreviousOneComeBack()
    {
        NivelConFiltros("Derecha", "Abajo");
        GameObject bloque = Escena.Buscar("/Nivel/EscenarioFiltroDerecha/Bloque");
        GameObject puente = Escena.Buscar("/Nivel/EscenarioFiltroAbajo/Puente");
        var filtros = GameObject.Find("/Menu/FiltrosColor").GetComponent<ControlFiltrosColor>();

        // "RedFilter" switches on the Derecha filter. Its Bloque vanishes with the vanish effect,
        // and filtroDerecha grows to an x scale of 2700, compared to one decimal place.
        Input.Press("RedFilter");
        EngineLoop.Run(0.5f);
        Assert.False(bloque.activeSelf);
        Assert.True(Efecto("Bloque", "EfectoDesaparecer").isPlaying);
        Assert.Equal(2700f, filtros.filtroDerecha.transform.localScale.x, 1);

        // Pressing the Abajo button directly swaps filters. Derecha goes off (scale 0) and Bloque
        // comes back with the appear effect, while Abajo hides the Puente and plays its switch-on
        // sound.
        filtros.botonFiltroAbajoOnOff.GetComponent<PressGesture>().Press();
        EngineLoop.Run(0.5f);
        Assert.True(bloque.activeSelf);
        Assert.True(Efecto("Bloque", "EfectoAparecer").isPlaying);
        Assert.False(puente.activeSelf);
        Assert.Equal(0f, filtros.filtroDerecha.transform.localScale.x);
        Assert.True(GameObject.Find("/Sonidos/FiltroAbajoOn").GetComponent<AudioSource>().isPlaying);

        // "NoFilters" turns the active filter off, so within 0.1 s the Puente returns and
        // filtroAbajo's scale is 0.
        Input.Press("NoFilters");
        EngineLoop.Run(0.1f);
        Assert.True(puente.activeSelf);
        Assert.Equal(0f, filtros.filtroAbajo.transform.localScale.x);
    }

    [Fact]
    public void AFilterNotInTheInventoryDoesNothingAndItsButtonIsHidden()
    {
        NivelConFiltros("Abajo");
        var filtros = GameObject.Find("/Menu/FiltrosColor").GetComponent<ControlFiltrosColor>();
        // With only Abajo owned, the Derecha button is hidden from the start. "RedFilter" then
        // leaves Bloque shown and filtroDerecha at scale 0.
        Assert.False(filtros.botonFiltroDerechaOnOff.activeSelf);
        Assert.True(filtros.botonFiltroAbajoOnOff.activeSelf);
        Input.Press("RedFilter");
        EngineLoop.Run(0.5f);
        Assert.True(Escena.Buscar("/Nivel/EscenarioFiltroDerecha/Bloque").activeSelf);
        Assert.Equal(0f, filtros.filtroDerecha.transform.localScale.x);
    }

    [Fact]
    public void SceneryThatAppearsWhileItsFilterIsOnVanishesAtOnceAndCollectedSceneryStaysGone()
    {
        NivelConFiltros("Derecha");
        // The Puente prefab lives under the inactive "/Prefabs" root. Calling PiezaFiltro on the
        // same path gives it the block collider and the appear/vanish control.
        GameObject prefab = EscenaJuego.Prefab("Puente");
        PiezaFiltro("/Prefabs/Puente");
        var instanciar = GameObject.Find("/ControlCargaNiveles").GetComponent<InstanciarPrefabEscenario>();
        // Only the Puente_FiltroDerecha slot is filled; the other slots stay null.
        instanciar.prefabsEscenario = new Transform[9];
        instanciar.prefabsEscenario[(int)InstanciarPrefabEscenario.TipoPrefabEscenario.Puente_FiltroDerecha] = prefab.transform;

        Input.Press("RedFilter");
        EngineLoop.Run(0.5f);
        // Spawned while the Derecha filter is on, the bridge is inactive 0.1 s later, yet it keeps
        // the position it was given, (4, 5, 0).
        Transform puente = instanciar.Instanciar(InstanciarPrefabEscenario.TipoPrefabEscenario.Puente_FiltroDerecha, new Vector3(4f, 5f, 0f));
        EngineLoop.Run(0.1f);
        Assert.False(puente.gameObject.activeSelf);
        Assert.Equal(new Vector3(4f, 5f, 0f), puente.localPosition);

        // Clearing activo on Bloque's control marks Bloque as collected. After "RedFilter"
        // switches the filter off, the spawned bridge reappears but Bloque stays hidden.
        GameObject.FindObjectsOfType<ControlAparecerDesaparecer>().First(c => c.objetoAparecerDesaparecer.name == "Bloque").activo = false;
        Input.Press("RedFilter");
        EngineLoop.Run(0.1f);
        Assert.True(puente.gameObject.activeSelf);
        Assert.False(Escena.Buscar("/Nivel/EscenarioFiltroDerecha/Bloque").activeSelf);
    }

    // a filter pickup in the level with the tutorial canvas it opens
    static RecogerFiltro Recogida(GameObject nivel)
    {
        GameObject tutorial = Escena.Crear("/Nivel/Tutorial", typeof(Canvas));
        GameObject panel = Escena.Crear("/Nivel/Tutorial/MargenesSeguridad/PanelScalePanelTutorialFiltroColor/PanelTutorialFiltroColor", typeof(CanvasGroup));
        // Hidden before its control is added, so the tutorial starts closed and only the pickup
        // opens it.
        panel.SetActive(false);
        var control = panel.AddComponent<NivelxControlTutorialFiltroColor>();
        control.canvasUI = tutorial.GetComponent<Canvas>();
        control.panelInstruccionesFiltro = Escena.Crear("/Nivel/Tutorial/MargenesSeguridad/PanelScalePanelTutorialFiltroColor/PanelTutorialFiltroColor/Instrucciones");
        Escena.Crear("/Nivel/Tutorial/MargenesSeguridad/PanelScalePanelTutorialFiltroColor/PanelTutorialFiltroColor/Instrucciones/Flecha", typeof(NivelxMoverFlechaInstruccionesFiltro));
        // The pickup's root stays inactive while RecogerFiltro is set to the Derecha filter, given
        // 10 extra seconds and linked to the tutorial canvas. It is activated only once those
        // fields are set.
        GameObject raiz = Escena.Inactivo("/Nivel/Filtro");
        var recoger = Escena.Crear("/Nivel/Filtro/Recoger", typeof(SphereCollider), typeof(RecogerFiltro)).GetComponent<RecogerFiltro>();
        recoger.tipoFiltroRecoger = ControlFiltrosColor.TipoFiltrosColor.Derecha;
        recoger.tiempoExtraDelNivelParaCogerElFiltro = 10;
        recoger.canvasTutorial = tutorial;
        raiz.SetActive(true);
        return recoger;
    }

    [Fact]
    public void PickingUpAFilterAddsItToTheInventoryAndTheTutorialClosesWithItsKey()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = 2;
        PlayerPrefs.SetInt("filtroDerechaEnInventario", 1); // from an earlier try: taken away until the level is won
        EscenaJuego.Crear();
        EscenaJuego.alCargarNivel = nivel => Recogida(nivel);
        EngineLoop.Run(8f);
        var filtros = GameObject.Find("/Menu/FiltrosColor").GetComponent<ControlFiltrosColor>();
        // Although the key was 1 before the scene was built, the Derecha filter reads as not in
        // the inventory once the level is running, and the energy text shows "17.0".
        Assert.False(filtros.ComprobarFiltroEnElInventario(ControlFiltrosColor.TipoFiltrosColor.Derecha));
        Assert.Equal("17.0", Escena.Buscar("/Menu/MenuEnergia/Indicador/Texto").GetComponent<Text>().text);

        // The pickup receives OnTriggerEnter with the character's collider. 0.6 s later the key is
        // 1 again and the Derecha button is shown.
        EscenaJuego.TocadoPorPersonaje(GameObject.Find("/Nivel/Filtro/Recoger"));
        EngineLoop.Run(0.6f);
        Assert.Equal(1, PlayerPrefs.GetInt("filtroDerechaEnInventario"));
        Assert.True(filtros.botonFiltroDerechaOnOff.activeSelf);
        // GameObject.Find also returns null for inactive objects, so this passes whether the
        // pickup root was destroyed or only hidden.
        Assert.Null(GameObject.Find("/Nivel/Filtro"));
        GameObject panel = Escena.Buscar("/Nivel/Tutorial/MargenesSeguridad/PanelScalePanelTutorialFiltroColor/PanelTutorialFiltroColor");
        Assert.True(panel.activeSelf);

        // "RedFilter" closes the tutorial within 0.3 s.
        Input.Press("RedFilter");
        EngineLoop.Run(0.3f);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void AFilterAlreadyWonHidesItsPickupAndPinyataKeepsItsOwnInventory()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        // tipoJuegoSel is LVL_TIPO_PINYATA, and ActualizarPuntuacionNivelSelPinyata is given 10
        // for level 2. The Derecha filter is set only in the pinyata inventory key.
        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_PINYATA;
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = 2;
        gestorPartida.ActualizarPuntuacionNivelSelPinyata(10f);
        PlayerPrefs.SetInt("filtroDerechaPinyataEnInventario", 1);
        EscenaJuego.Crear();
        EscenaJuego.alCargarNivel = nivel => Recogida(nivel);
        EngineLoop.Run(8f);
        // The pickup and the tutorial are both hidden. The non-pinyata key stays unset, since
        // PlayerPrefs.GetInt gives 0 for a missing key, while the Derecha button shows from the
        // pinyata inventory.
        Assert.False(Escena.Buscar("/Nivel/Filtro").activeSelf);
        Assert.False(Escena.Buscar("/Nivel/Tutorial").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("filtroDerechaEnInventario"));
        Assert.True(GameObject.Find("/Menu/FiltrosColor").GetComponent<ControlFiltrosColor>().botonFiltroDerechaOnOff.activeSelf);
    }

    [Fact]
    public void TheTutorialsContinueButtonClosesIt()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        EscenaJuego.Crear();
        EscenaJuego.alCargarNivel = nivel => Recogida(nivel);
        EngineLoop.Run(8f);
        GameObject panel = Escena.Buscar("/Nivel/Tutorial/MargenesSeguridad/PanelScalePanelTutorialFiltroColor/PanelTutorialFiltroColor");
        // The panel is opened by hand, and after 0.6 s the instructions have slid to x = 0.
        // Continuar then closes the panel within 0.2 s.
        panel.SetActive(true);
        EngineLoop.Run(0.6f);
        Assert.Equal(0f, panel.transform.Find("Instrucciones").localPosition.x, 3);
        panel.GetComponent<NivelxControlTutorialFiltroColor>().Continuar();
        EngineLoop.Run(0.2f);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void OnATabletTheFilterButtonsAndTheTutorialPanelShrinkAndMoveAndOnASmallPhoneTheyStay()
    {
        // Each pass starts a new process and sets the screen before the components are enabled.
        // The tablet is 2048x1536 at 264 dpi; the phone is 640x1136 at 326 dpi.
        foreach (bool tableta in new[] { true, false })
        {
            Juego.NuevoProceso();
            Screen.width = tableta ? 2048 : 640;
            Screen.height = tableta ? 1536 : 1136;
            Screen.dpi = tableta ? 264f : 326f;
            GameObject raiz = Escena.Inactivo("/Filtros");
            var adaptar = raiz.AddComponent<AdaptarFiltrosConBotonesSegunTipoDispositivo>();
            adaptar.tranformDerechaOnOff = Escena.Crear("/Filtros/Derecha", typeof(BoxCollider)).transform;
            adaptar.tranformArribaOnOff = Escena.Crear("/Filtros/Arriba", typeof(BoxCollider)).transform;
            adaptar.tranformAbajoOnOff = Escena.Crear("/Filtros/Abajo", typeof(BoxCollider)).transform;
            adaptar.boxColliderDerechaOnOff = adaptar.tranformDerechaOnOff.GetComponent<BoxCollider>();
            adaptar.boxColliderArribaOnOff = adaptar.tranformArribaOnOff.GetComponent<BoxCollider>();
            adaptar.boxColliderAbajoOnOff = adaptar.tranformAbajoOnOff.GetComponent<BoxCollider>();
            GameObject panel = Escena.Inactivo("/Tutorial");
            var tutorial = panel.AddComponent<AdaptarPosicionPanelTutorialFiltroColorSegunTipoDispositivo>();
            tutorial.mindesplazamientoVerticalGrande4_3 = 10f;
            tutorial.maxdesplazamientoVerticalGrande4_3 = 50f;
            tutorial.rectTransformBotonContinuar = Escena.Con<RectTransform>("/Tutorial/Continuar");
            // The asserts follow activation with no engine step, so the adjustment has to happen
            // as the components are enabled. On the tablet the buttons shrink to 0.8, Derecha
            // moves to y = -150 and Abajo's collider grows to 2.55 high. The panel also moves to y
            // = 50, the value given as maxdesplazamientoVerticalGrande4_3, and the Continue button
            // widens to 360. The phone keeps every default.
            raiz.SetActive(true);
            panel.SetActive(true);

            Assert.Equal(tableta ? 0.8f : 1f, raiz.transform.localScale.x, 3);
            Assert.Equal(tableta ? -150f : 0f, adaptar.tranformDerechaOnOff.localPosition.y);
            Assert.Equal(tableta ? 2.55f : 1f, adaptar.boxColliderAbajoOnOff.size.y, 3);
            Assert.Equal(tableta ? 50f : 0f, panel.transform.localPosition.y, 2);
            Assert.Equal(tableta ? 360f : 0f, tutorial.rectTransformBotonContinuar.sizeDelta.x);
        }
    }
}
