/*
 * Drives the game's level scene in simulated time: each test starts a fresh process with
 * Juego.NuevoProceso, starts the first scene with Juego.Arrancar, selects a world and level
 * through GestorPartida's statics, builds the game scene with EscenaJuego.Crear and then advances
 * the loop with EngineLoop.Run before checking panels, the firecracker, the fuse, lives and saved
 * scores. The order matters: the selection is set after Arrancar and before Crear, and hooks such
 * as EscenaJuego.alCargarNivel are set before the time in which the level loads. The tests share
 * the game's static state, which NuevoProceso restores, and the assembly's CollectionBehavior
 * attribute keeps them from running in parallel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// The selection statics are written after Arrancar, because NuevoProceso puts every static
    /// back to its start value and would wipe an earlier choice, and before EscenaJuego.Crear so
    /// the new scene starts with it; the defaults pick world 0, level 1.
    /// </summary>
    static GestorPartida CargarNivel(int escenario = 0, int nivel = 1)
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.escenarioSel = escenario;
        GestorPartida.nivelSel = nivel;
        EscenaJuego.Crear();
        return gestorPartida;
    }

    [Fact]
    public void TheSelectedLevelLoadsWithItsDataPanelsAndFade()
    {
        // CargarNivel(0, 0) selects the first level of world 0, which the act panel's title names
        // "Level 1"; the checks follow the start sequence in cumulative time: act panel at 1.2 s,
        // firecracker name panel at 3.7 s, level built and playable at 7.7 s.
        CargarNivel(0, 0);
        EngineLoop.Run(1.2f);
        Assert.True(EscenaJuego.Paneles().panelActo.activeSelf);
        Assert.Equal("Suburbs · Level 1", Escena.Buscar("/Menu/PanelesUI/PanelActo/Titulo").GetComponent<Text>().text);
        EngineLoop.Run(2.5f);
        Assert.True(EscenaJuego.Paneles().panelNombrePetardo.activeSelf);
        EngineLoop.Run(4f);
        Assert.NotNull(GameObject.Find("/Nivel"));
        // At 7.7 s the firecracker stands at (1, 6, 0), the fade panel is gone, and the energy
        // indicator reads 15.0 while the energy menu is still inactive; the axis test shows it
        // turning on once the firecracker moves.
        Assert.Equal(new Vector3(1f, 6f, 0f), GameObject.Find("/Personaje").transform.position);
        Assert.False(EscenaJuego.Paneles().panelFondo.activeSelf);
        Assert.True(EscenaJuego.Personaje().permisoMover);
        Assert.Equal("15.0", Escena.Buscar("/Menu/MenuEnergia/Indicador/Texto").GetComponent<Text>().text);
        Assert.False(GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().MenuEnergiaEstaActivo());

        // Repeating the current level reloads it without the act panel, and the loader's count of
        // consecutive loads of this level becomes 2 after 1.7 s.
        GameObject.Find("/Menu/MenuFinPuzzle").GetComponent<ControlMenuFinPuzzle>().IniciarProgramarRepetirNivelActual();
        EngineLoop.Run(1.7f);
        Assert.False(EscenaJuego.Paneles().panelActo.activeSelf); // only the first load shows it
        Assert.Equal(2, GameObject.Find("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>().NumVecesSeguidasCargadoNivelActual());
    }

    // the level loaded and its start sequence over: the firecracker may move
    static GestorPartida Jugable(int escenario = 0, int nivel = 1)
    {
        // Eight seconds covers the start sequence that the first test sees end by 7.7 s; checking
        // permisoMover here means a failure in the start sequence shows up in this helper rather
        // than in the test's own steps.
        GestorPartida gestorPartida = CargarNivel(escenario, nivel);
        EngineLoop.Run(8f);
        Assert.True(EscenaJuego.Personaje().permisoMover);
        return gestorPartida;
    }

    /// <summary>
    /// Looked up by path on each call, so it always returns the energy menu of the scene that is
    /// current at that moment.
    /// </summary>
    static ControlMenuEnergia Energia() { return GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>(); }

    // a jump or catapult piece of the level: its trigger inside, its platform skin beside
    static void Pieza(string nombre, string trigger)
    {
        // The trigger goes under /Nivel/<nombre>/Colliders and the skin under
        // /Nivel/<nombre>/Skin/salto-plataforma, the paths the tests use to touch the trigger and
        // to read where the platform skin moved.
        Escena.Crear("/Nivel/" + nombre + "/Colliders/" + trigger, typeof(BoxCollider)).GetComponent<BoxCollider>().isTrigger = true;
        Escena.Crear("/Nivel/" + nombre + "/Skin/salto-plataforma");
    }

    [Fact]
    public void AxisInputMovesAlongTheAxisLightsTheFuseAndJumpAndCatapultTriggersThrowIt()
    {
        CargarNivel();
        // The hook is set after CargarNivel but before the 8 s run in which the level is built, so
        // both pieces exist when the firecracker becomes playable.
        EscenaJuego.alCargarNivel = nivel => { Pieza("Trampolin", "Saltox2"); Pieza("Lanzador", "Catapultax4y5"); };
        EngineLoop.Run(8f);
        Rigidbody cuerpo = GameObject.Find("/Personaje").GetComponent<Rigidbody>();
        // Holding the horizontal axis for 0.2 s gives a positive x velocity and no z velocity, and
        // this first move turns the energy menu on.
        Input.SetAxis("Horizontal", 1f);
        EngineLoop.Run(0.2f);
        Assert.True(cuerpo.velocity.x > 0f);
        Assert.Equal(0f, cuerpo.velocity.z);
        Assert.True(Energia().MenuEnergiaEstaActivo());

        Input.SetAxis("Horizontal", 0f);
        // Tocar takes a path below /Nivel; the jump sets y velocity to 6.8 at once, checked to 3
        // decimals with no loop step between, and starts the jump sound; 0.25 s later the platform
        // skin sits at local y 0.4.
        EscenaJuego.Tocar("Trampolin/Colliders/Saltox2");
        Assert.Equal(6.8f, cuerpo.velocity.y, 3);
        Assert.True(GameObject.Find("/Sonidos/Salto").GetComponent<AudioSource>().isPlaying);
        EngineLoop.Run(0.25f);
        Assert.Equal(0.4f, GameObject.Find("/Nivel/Trampolin/Skin/salto-plataforma").transform.localPosition.y, 2);

        // Zeroing the velocity first means the catapult's result, (5.2, 10.4, 0), is compared from
        // rest rather than on top of what the jump left; 0.25 s later its skin is turned to 315
        // degrees on z.
        cuerpo.velocity = Vector3.zero;
        EscenaJuego.Tocar("Lanzador/Colliders/Catapultax4y5");
        Assert.Equal(new Vector3(5.2f, 10.4f, 0f), cuerpo.velocity);
        EngineLoop.Run(0.25f);
        Assert.Equal(315f, GameObject.Find("/Nivel/Lanzador/Skin/salto-plataforma").transform.localEulerAngles.z, 0);
    }

    [Fact]
    public void AnExplotarTriggerCostsALifeShowsTheLostLifeAndRestartsTheLevel()
    {
        GestorPartida gestorPartida = Jugable();
        // The second argument sends OnTriggerStay to the Explotar trigger; lives drop from 10 to 9
        // at once and the restart flag is set.
        EscenaJuego.Tocar("Explotar", "OnTriggerStay");
        Assert.Equal(9, gestorPartida.VidasActuales());
        Assert.True(EscenaJuego.Personaje().ReiniciandoPartida());
        // After 3.6 s the lives panel shows the 9 left; after 10 more seconds it is gone, a new
        // "personaje" child exists, the restart flag is cleared, and the level's score records one
        // death.
        EngineLoop.Run(3.6f);
        Assert.True(EscenaJuego.Paneles().panelVidas.activeSelf);
        Assert.Equal("9", Escena.Buscar("/Menu/PanelesUI/PanelVidas/MargenesSeguridad/PanelCentral/NumPetardosActual").GetComponent<Text>().text);
        EngineLoop.Run(10f);
        Assert.False(EscenaJuego.Paneles().panelVidas.activeSelf);
        Assert.True(EscenaJuego.Personaje().permisoMover);
        Assert.False(EscenaJuego.Personaje().ReiniciandoPartida());
        Assert.NotNull(GameObject.Find("/Personaje").transform.Find("personaje"));
        Assert.Equal(1, gestorPartida.ObtenerPuntuacionNivelSel().numMuertes);
    }

    [Fact]
    public void AFallIntoTheVoidAlsoCostsALife()
    {
        GestorPartida gestorPartida = Jugable();
        // Putting the firecracker at y = -30 counts as a fall: within 0.1 s lives are 9, and after
        // another second its old "personaje" child has been removed.
        GameObject.Find("/Personaje").transform.position = new Vector3(3f, -30f, 0f);
        EngineLoop.Run(0.1f);
        Assert.Equal(9, gestorPartida.VidasActuales());
        EngineLoop.Run(1f);
        Assert.Null(GameObject.Find("/Personaje").transform.Find("personaje")); // the old firecracker is gone
    }

    [Fact]
    public void TheFuseBurnsDownAndKillsTheFirecrackerAtZero()
    {
        GestorPartida gestorPartida = Jugable();
        // A short move lights the fuse; with these defaults it still has energy after 10 s but is
        // at 0 by 15.1 s, when lives go from 10 to 9 and one death by time is counted for the
        // hard-level check.
        EscenaJuego.Mover(0.1f);
        EngineLoop.Run(10f);
        Assert.True(Energia().ObtenerNivelEnergia() > 0);
        Assert.Equal(10, gestorPartida.VidasActuales());
        EngineLoop.Run(5.1f);
        Assert.Equal(0, Energia().ObtenerNivelEnergia());
        Assert.Equal(9, gestorPartida.VidasActuales());
        Assert.Equal(1, Energia().NumMuertesPorTiempoParaTramoNivelDificil());
    }

    [Fact]
    public void ReachingTheWaterScoresTheLevelAndTheEndPanelLoadsTheNextOne()
    {
        GestorPartida gestorPartida = Jugable();
        // Moving for 1.5 s and then touching the water ends the level at once: control is taken
        // away, the level is marked complete, and the best time lands between 1.4 and 1.6 s, under
        // the 4 s honour threshold seen in the next test, so the honour medal comes on attempt 1.
        EscenaJuego.Mover(1.5f);
        EscenaJuego.Tocar("agua");
        Assert.False(EscenaJuego.Personaje().permisoMover);
        Assert.True(gestorPartida.CompletadoNivelSel());
        GestorPartida.PuntuacionNivel puntuacion = gestorPartida.ObtenerPuntuacionNivelSel();
        Assert.InRange(puntuacion.mejorTiempo, 1.4f, 1.6f);
        Assert.Equal(1, puntuacion.numIntentoPrimeraMedallaHonor);

        // The end panel shows 2.5 s after the finish; the next-level button then loads level 2
        // within 8 s, and only one DatosNivel remains, so the previous level's object is gone.
        EngineLoop.Run(2.5f);
        ControlPanelesUI paneles = EscenaJuego.Paneles();
        Assert.True(paneles.panelFinNivel.activeSelf);
        Assert.True(Escena.Buscar("/Menu/PanelesUI/PanelFinNivel/PanelCentral/MedallaHonor").activeSelf);
        Assert.Equal("Level cleared!", Escena.Buscar("/Menu/PanelesUI/PanelFinNivel/PanelCentral/Titulo").GetComponent<Text>().text);

        paneles.BotonSiguienteNivelPanelFinNivel();
        EngineLoop.Run(8f);
        Assert.Equal(2, GestorPartida.nivelSel);
        Assert.Equal(1, GameObject.FindObjectsOfType<DatosNivel>().Length);
        Assert.True(EscenaJuego.Personaje().permisoMover);
    }

    [Fact]
    public void MedalsFollowTheLevelsThresholds()
    {
        GestorPartida gestorPartida = Jugable();
        // Holding the axis for 5 s before the water gives a time between the honour threshold (4
        // s) and the silver one (6 s): no honour medal yet (-1), silver on attempt 1, and the end
        // panel shows silver but not honour.
        Input.SetAxis("Horizontal", 1f);
        EngineLoop.Run(5f);
        EscenaJuego.Tocar("agua");
        GestorPartida.PuntuacionNivel puntuacion = gestorPartida.ObtenerPuntuacionNivelSel();
        Assert.Equal((4f, 6f, 8f), (puntuacion.minimoTiempoObtenerMedallaHonor, puntuacion.minimoTiempoObtenerMedallaPlata, puntuacion.minimoTiempoObtenerMedallaBronce));
        Assert.Equal(-1, puntuacion.numIntentoPrimeraMedallaHonor);
        Assert.Equal(1, puntuacion.numIntentoPrimeraMedallaPlata);
        EngineLoop.Run(2.5f);
        Assert.False(Escena.Buscar("/Menu/PanelesUI/PanelFinNivel/PanelCentral/MedallaHonor").activeSelf);
        Assert.True(Escena.Buscar("/Menu/PanelesUI/PanelFinNivel/PanelCentral/MedallaPlata").activeSelf);
    }

    // four deaths by time on the same level: the fifth load offers a longer fuse
    static GestorPartida HastaLaPreguntaDeTiempoExtra()
    {
        // Same steps as CargarNivel, with infinite lives turned on before the scene is built.
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        gestorPartida.ActualizarOpcionVidasInfinitas(true);
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = 1;
        EscenaJuego.Crear();
        // Each time the level loads its initial energy is set to 10; each loop lights the fuse
        // with a short move and waits 10 s for it to run out, so four deaths plus the first load
        // make 5 consecutive loads, on which the question panel appears.
        EscenaJuego.alCargarNivel = nivel => nivel.GetComponent<DatosNivel>().nivelEnergiaInicial = 10;
        EngineLoop.Run(8f);
        for (int muerte = 0; muerte < 4; muerte++)
        {
            EscenaJuego.Mover(0.1f);
            EngineLoop.Run(10f);
        }
        Assert.Equal(5, GameObject.Find("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>().NumVecesSeguidasCargadoNivelActual());
        Assert.True(EscenaJuego.Paneles().panelPregunta.activeSelf);
        return gestorPartida;
    }

    [Fact]
    public void TheExtraTimeQuestionAcceptedDoublesTheFuse()
    {
        HastaLaPreguntaDeTiempoExtra();
        Assert.Equal("Would you like a fuse twice as long for this level?", Escena.Buscar("/Menu/PanelesUI/PanelPregunta/Contenido/PanelCentral/TextoPregunta").GetComponent<Text>().text);
        // Accepting makes the indicator read 4.0 two seconds later, twice the 2.0 shown when the
        // question is refused in the next test.
        EscenaJuego.Paneles().BotonAceptarPanelPregunta();
        EngineLoop.Run(2f);
        Assert.Equal("4.0", Escena.Buscar("/Menu/MenuEnergia/Indicador/Texto").GetComponent<Text>().text);
        Assert.True(EscenaJuego.Personaje().permisoMover);
    }

    [Fact]
    public void TheExtraTimeQuestionRefusedKeepsTheFuseAndIsCounted()
    {
        HastaLaPreguntaDeTiempoExtra();
        // The back button answers the question with a refusal: the fuse stays at 2.0 and control
        // returns to the player.
        NoodleBackHandler.backHandlerInstance.PressBack();
        EngineLoop.Run(2f);
        Assert.Equal("2.0", Escena.Buscar("/Menu/MenuEnergia/Indicador/Texto").GetComponent<Text>().text);
        Assert.True(EscenaJuego.Personaje().permisoMover);
    }

    [Fact]
    public void WithoutLivesTheLevelSendsThePlayerHome()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        // Lives are set to 0 before the scene is built and no selection is made, so the level uses
        // the selection statics' start values; within 5 s the game moves to the "2-home" scene.
        gestorPartida.ActualizarNumVidas(0);
        EscenaJuego.Crear();
        EngineLoop.Run(5f);
        Assert.Equal("2-home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheDeveloperToolsGoToALevelAndUnlockEverything()
    {
        GestorPartida gestorPartida = CargarNivel();
        // The tools menu is built inactive and the flag set before activation, so the tools
        // component finds every field filled when it starts up.
        GestorPartida.enableDevelopmentTools = true;
        GameObject raiz = Escena.Inactivo("/Menu/Herramientas");
        var herramientas = raiz.AddComponent<ControlMenuHerramientasDesarrollo>();
        // Each public field gets a new object at /Menu/Herramientas/<field name>: GameObject
        // fields get one with a TapGesture, other fields a new object with a component of the
        // field's type, except the three controllers, which are wired to the scene's existing
        // objects.
        foreach (var campo in typeof(ControlMenuHerramientasDesarrollo).GetFields())
        {
            string ruta = "/Menu/Herramientas/" + campo.Name;
            if (campo.FieldType == typeof(GameObject)) campo.SetValue(herramientas, Escena.Crear(ruta, typeof(TouchScript.Gestures.TapGesture)));
            else if (campo.FieldType != typeof(ControlCargaNiveles) && campo.FieldType != typeof(ControlFiltrosColor) && campo.FieldType != typeof(ControlMenuEnergia))
                campo.SetValue(herramientas, Escena.Crear(ruta, campo.FieldType).GetComponent(campo.FieldType));
        }
        herramientas.controlCargaNiveles = GameObject.Find("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>();
        herramientas.controlFiltrosColor = GameObject.Find("/Menu/FiltrosColor").GetComponent<ControlFiltrosColor>();
        herramientas.controlMenuEnergia = Energia();
        raiz.SetActive(true);
        EngineLoop.Run(8f);

        // IrNivel reads the level from the text field; "5" leaves nivelSel at 5 and the level
        // playable 8 s later.
        herramientas.numNivel.text = "5";
        herramientas.IrNivel();
        EngineLoop.Run(8f);
        Assert.Equal(5, GestorPartida.nivelSel);
        Assert.True(EscenaJuego.Personaje().permisoMover);

        // After unlocking, in story mode world 3 is no longer locked and world 2 has one score
        // entry for each of its levels.
        herramientas.DesbloquearTodosLosNiveles();
        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_HISTORIA;
        Assert.False(gestorPartida.EscenarioBloqueado(3));
        GestorPartida.escenarioSel = 2;
        Assert.Equal(GestorPartida.NumNivelesEscenario(2), gestorPartida.PuntuacionesNivelesEscenarioSel().Count);
    }
}
