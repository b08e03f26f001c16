/*
 * Tests that drive story and pinyata levels through Juego, EscenaJuego and EngineLoop, checking
 * the extra diamond and the diamond-flame node with the colour balls it places. Each setup calls
 * Juego.NuevoProceso, then Juego.Arrancar. It writes the static selection fields of GestorPartida
 * (scenario, level, game type), creates the game scene and runs eight seconds so the /Nivel
 * objects exist before any lookup. The tests then touch objects with
 * EscenaJuego.TocadoPorPersonaje, advance time with EngineLoop.Run and assert positions,
 * colliders, HUD colours and saved flags. The level is finished by touching "agua", after which
 * the GestorPartida returned by Arrancar reports the result.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DiamondTests
{
    // story mode with the first world won with honour medals (so the second world's diamonds are open)
    static GestorPartida HistoriaConDiamantes(bool conMedallaHonorEnElNivel = true)
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        // Infinite lives is switched on in every setup of this file, the pinyata helper included.
        gestorPartida.ActualizarOpcionVidasInfinitas(true);
        GestorPartida.escenarioSel = 0;
        // The loop uses the static nivelSel itself as its counter, so ActualizarPuntuacionNivelSel
        // records a score for whichever level is selected at each step; with the flag false, level
        // 1 alone is left unscored.
        for (GestorPartida.nivelSel = 0; GestorPartida.nivelSel < GestorPartida.NumNivelesEscenario(0); GestorPartida.nivelSel++)
            if (GestorPartida.nivelSel != 1 || conMedallaHonorEnElNivel)
                gestorPartida.ActualizarPuntuacionNivelSel(1f, 20f, 21f, 22f, false, false);
        // The loop leaves nivelSel equal to NumNivelesEscenario(0), so it must be set back to a
        // real level before the scene is created.
        GestorPartida.nivelSel = 1;
        EscenaJuego.Crear();
        // Eight seconds of engine time pass after every scene creation or level repeat in these
        // tests before /Nivel objects are looked up.
        EngineLoop.Run(8f);
        return gestorPartida;
    }

    [Fact]
    public void TheExtraDiamondMovesOnEachTouchAndFinishingTheLevelSavesIt()
    {
        GestorPartida gestorPartida = HistoriaConDiamantes();
        GameObject diamante = GameObject.Find("/Nivel/DiamanteExtra");
        // Starting spot of the diamond, checked before any touch.
        Assert.Equal(new Vector3(2f, 6f, 0f), diamante.transform.localPosition);
        Assert.Equal("9.0", Escena.Buscar("/Menu/MenuEnergia/Indicador/Texto").GetComponent<Text>().text); // 75 - 30 energy

        // The five spots the diamond must visit, in order; each touch is followed by 1.5 s so the
        // move has ended before its position is compared.
        Vector3[] siguientes = { new Vector3(0f, 6f, 0f), new Vector3(4f, 7f, 0f), new Vector3(-1f, 6f, 0f), new Vector3(6f, 6f, 0f), new Vector3(9f, 6f, 0f) };
        foreach (Vector3 siguiente in siguientes)
        {
            EscenaJuego.TocadoPorPersonaje(diamante);
            EngineLoop.Run(1.5f);
            Assert.Equal(siguiente, diamante.transform.localPosition);
            // The collider stays enabled after every move, so each later touch in the loop still
            // reaches the diamond.
            Assert.True(diamante.GetComponent<SphereCollider>().enabled);
        }
        // After the fifth move the child "Final" is shown, yet ControlDiamanteExtra still reports
        // the diamond as not collected; the sixth touch collects it and starts the
        // RecogerDiamanteFinal sound.
        Assert.True(diamante.transform.Find("Final").gameObject.activeSelf);
        Assert.False(GameObject.Find("/ControlCargaNiveles").GetComponent<ControlDiamanteExtra>().ConsultarDiamanteExtraRecogido());
        EscenaJuego.TocadoPorPersonaje(diamante);
        Assert.True(GameObject.Find("/ControlCargaNiveles").GetComponent<ControlDiamanteExtra>().ConsultarDiamanteExtraRecogido());
        Assert.True(GameObject.Find("/Sonidos/RecogerDiamanteFinal").GetComponent<AudioSource>().isPlaying);

        // Collecting reaches GestorPartida only after the level is finished by touching "agua".
        EscenaJuego.Tocar("agua");
        Assert.True(gestorPartida.DiamanteExtraRecogidoNivelSel());
    }

    [Fact]
    public void NoDiamondWithoutTheHonourMedalOrOnceCollectedOrOnALevelWithoutDiamondData()
    {
        // With level 1 unscored there is no DiamanteExtra, and the energy indicator reads 15.0
        // instead of the 9.0 seen when the diamond is present.
        HistoriaConDiamantes(conMedallaHonorEnElNivel: false);
        Assert.Null(GameObject.Find("/Nivel/DiamanteExtra"));
        Assert.Equal("15.0", Escena.Buscar("/Menu/MenuEnergia/Indicador/Texto").GetComponent<Text>().text);

        GestorPartida gestorPartida = HistoriaConDiamantes();
        // Re-records the score with the last argument true; after the repeat below no diamond is
        // placed, which is the "once collected" case in the test's name.
        gestorPartida.ActualizarPuntuacionNivelSel(1f, 20f, 21f, 22f, false, true);
        // Repeating the level through ControlMenuFinPuzzle reloads it under the current selection,
        // so the new score is read on load.
        GameObject.Find("/Menu/MenuFinPuzzle").GetComponent<ControlMenuFinPuzzle>().IniciarProgramarRepetirNivelActual();
        EngineLoop.Run(8f);
        Assert.Null(GameObject.Find("/Nivel/DiamanteExtra"));

        // Scores every level of scenarios 1 to 3, so on the level below
        // DiamantesExtraBloqueadosEnEscenarioSel is false and the missing diamond cannot come from
        // a lock.
        for (GestorPartida.escenarioSel = 1; GestorPartida.escenarioSel < 4; GestorPartida.escenarioSel++)
            for (GestorPartida.nivelSel = 0; GestorPartida.nivelSel < GestorPartida.NumNivelesEscenario(GestorPartida.escenarioSel); GestorPartida.nivelSel++)
                gestorPartida.ActualizarPuntuacionNivelSel(1f, 20f, 21f, 22f, false, false);
        GestorPartida.escenarioSel = 3;
        GestorPartida.nivelSel = 18; // "final-3" has no diamond data
        GameObject.Find("/Menu/MenuFinPuzzle").GetComponent<ControlMenuFinPuzzle>().IniciarProgramarRepetirNivelActual();
        EngineLoop.Run(8f);
        Assert.False(gestorPartida.DiamantesExtraBloqueadosEnEscenarioSel());
        Assert.Null(GameObject.Find("/Nivel/DiamanteExtra"));
        // Same 15.0 reading as the no-diamond case at the start of this test.
        Assert.Equal("15.0", Escena.Buscar("/Menu/MenuEnergia/Indicador/Texto").GetComponent<Text>().text);
    }

    static GestorPartida Pinyata(int nivel, System.Action<GameObject> alCargarNivel = null)
    {
        // Same setup as the story helper, but the game type is set to LVL_TIPO_PINYATA before the
        // scene is created.
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        gestorPartida.ActualizarOpcionVidasInfinitas(true);
        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_PINYATA;
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = nivel;
        EscenaJuego.Crear();
        // The hook is assigned after Crear but before the run, so it is in place when the level
        // loads during EngineLoop.Run.
        EscenaJuego.alCargarNivel = alCargarNivel;
        EngineLoop.Run(8f);
        return gestorPartida;
    }

    static ControlBolaSecuenciaColor Bola(ControlBolaSecuenciaColor.ColorBola color)
    {
        // First throws InvalidOperationException when no ball has that colour, so a missing ball
        // fails the test at the lookup.
        return GameObject.FindObjectsOfType<ControlBolaSecuenciaColor>().First(b => b.colorBola == color);
    }

    static Color[] Hud()
    {
        // Reads slots Color0 to Color5 in order; a missing slot gives null through ?. and is
        // dropped, as is a disabled image, so the result lists the shown colours front to back,
        // e.g. four at the start of a level.
        return Enumerable.Range(0, 6).Select(i => GameObject.Find("/Menu/SecuenciaColores/Color" + i)?.GetComponent<Image>())
            .Where(i => i != null && i.enabled).Select(i => i.color).ToArray();
    }

    [Fact]
    public void TheDiamondFlamePlacesTheBallsAndTheNextColourAdvancesTheSequence()
    {
        GestorPartida gestorPartida = Pinyata(1);
        GameObject nodo = GameObject.Find("/Nivel/NodoLlamaDiamante");
        Assert.Equal(new Vector3(2f, 6f, 0f), nodo.transform.localPosition);
        Assert.Equal(new[] { Color.green, Color.red, Color.yellow, Color.cyan }, Hud());

        // The pickup effect shows at once; 0.2 s later the red ball's trail clone is emitting with
        // its skin hidden, and after 0.5 s more the node is gone and four balls exist.
        EscenaJuego.TocadoPorPersonaje(nodo);
        Assert.True(GameObject.Find("/Nivel/EfectoAlCoger").activeSelf);
        EngineLoop.Run(0.2f);
        var rastro = GameObject.Find("/Nivel/prefabRastroBolaFiltroDerecha(Clone)").GetComponent<ControlParticulasMoverQuedarQuieto>();
        Assert.True(rastro.rastroMover.emission.enabled);
        Assert.False(rastro.skinOcultarMientrasRastroMover.activeSelf);
        EngineLoop.Run(0.5f);
        Assert.Null(GameObject.Find("/Nivel/NodoLlamaDiamante"));
        Assert.Equal(4, GameObject.FindObjectsOfType<ControlBolaSecuenciaColor>().Length);
        // The red ball lands at (4.12, 7, 0) with its pickup collider off and its exploding
        // collider on, while the FiltroAbajo ball can be collected.
        Assert.Equal(new Vector3(4.12f, 7f, 0f), Bola(ControlBolaSecuenciaColor.ColorBola.FiltroDerecha).transform.localPosition);
        Assert.True(Bola(ControlBolaSecuenciaColor.ColorBola.FiltroAbajo).colliderRecoger.enabled);
        Assert.False(Bola(ControlBolaSecuenciaColor.ColorBola.FiltroDerecha).colliderRecoger.enabled);
        Assert.True(Bola(ControlBolaSecuenciaColor.ColorBola.FiltroDerecha).colliderExplotar.enabled);

        // Collected in this order the HUD empties from the front: after three balls only cyan is
        // left and the SinFiltro ball becomes collectable.
        foreach (var color in new[] { ControlBolaSecuenciaColor.ColorBola.FiltroAbajo, ControlBolaSecuenciaColor.ColorBola.FiltroDerecha, ControlBolaSecuenciaColor.ColorBola.FiltroArriba })
        {
            EscenaJuego.TocadoPorPersonaje(Bola(color).gameObject);
            EngineLoop.Run(0.8f);
        }
        Assert.Equal(new[] { Color.cyan }, Hud());
        Assert.True(Bola(ControlBolaSecuenciaColor.ColorBola.SinFiltro).colliderRecoger.enabled);
        EscenaJuego.TocadoPorPersonaje(Bola(ControlBolaSecuenciaColor.ColorBola.SinFiltro).gameObject);
        EngineLoop.Run(0.8f);
        Assert.Empty(Hud());
        // Once the last ball is taken the HUD is empty and the sequence panel held by
        // ControlLlamaDiamante is hidden.
        Assert.False(GameObject.Find("/ControlCargaNiveles").GetComponent<ControlLlamaDiamante>().panelSecuenciaColores.activeSelf);

        EscenaJuego.Tocar("agua");
        Assert.True(gestorPartida.CompletadoNivelSel());
    }

    [Fact]
    public void ABallOfAnotherColourIsNotCollectedAndItsExplodingSideKillsTheFirecracker()
    {
        GestorPartida gestorPartida = Pinyata(1);
        EscenaJuego.TocadoPorPersonaje(GameObject.Find("/Nivel/NodoLlamaDiamante"));
        // 0.7 s covers the 0.2 s and 0.5 s waits of the previous test, so the balls are in place.
        EngineLoop.Run(0.7f);
        ControlBolaSecuenciaColor roja = Bola(ControlBolaSecuenciaColor.ColorBola.FiltroDerecha);
        Assert.False(roja.colliderRecoger.enabled);
        // The exploding side is fed straight to the character's OnTriggerStay; the run restarts,
        // one death is counted in the pinyata score and the HUD still holds all four colours.
        GameObject.Find("/Personaje").SendMessage("OnTriggerStay", roja.colliderExplotar);
        Assert.True(EscenaJuego.Personaje().ReiniciandoPartida());
        Assert.Equal(1, gestorPartida.ObtenerPuntuacionPinyataNivelSel().numMuertes);
        Assert.Equal(4, Hud().Length);
    }

    // the firecracker takes the flame's node at that place
    static void Tomar(Vector3 posicion)
    {
        // Compares with Unity's Vector3 ==, which allows a tiny difference; First throws when no
        // node is at that spot, and the 0.7 s wait lets the placement end.
        EscenaJuego.TocadoPorPersonaje(GameObject.FindObjectsOfType<RecogerLlamaDiamante>().First(r => r.transform.localPosition == posicion).gameObject);
        EngineLoop.Run(0.7f);
    }

    [Fact]
    public void PiecesAndBallsTheFlamePlacesObeyTheirFilterAndAPieceItDestroysLeavesIt()
    {
        Pinyata(17, nivel => // "0x73": the red spike that the flame destroys and another red block
        {
            // The hook runs at level load, handing the red spike and the red block to
            // FilterTests.PiezaFiltro.
            FilterTests.PiezaFiltro("/Nivel/EscenarioFiltroDerecha/PinchoVertical-FiltroDerecha");
            FilterTests.PiezaFiltro("/Nivel/EscenarioFiltroDerecha/Bloque");
        });
        // Puts the red filter in the inventory and refreshes the inventory buttons before the
        // filter is pressed below.
        PlayerPrefs.SetInt("filtroDerechaPinyataEnInventario", 1);
        GameObject.Find("/Menu/FiltrosColor").GetComponent<ControlFiltrosColor>().ActualizarBotonesInventario();
        // Found before the nodes are taken, because the spike is later gone from its scene path
        // while this component is still checked at the end.
        ControlAparecerDesaparecer pincho = GameObject.FindObjectsOfType<ControlAparecerDesaparecer>().First(c => c.objetoAparecerDesaparecer.name == "PinchoVertical-FiltroDerecha");
        // The four nodes are taken in this order, each with its 0.7 s wait.
        foreach (Vector3 nodo in new[] { new Vector3(-2f, 6f, 0f), new Vector3(0f, 6f, 0f), new Vector3(-5f, 8f, 0f), new Vector3(-6f, 6f, 0f) }) Tomar(nodo);
        Assert.Null(GameObject.Find("/Nivel/EscenarioFiltroDerecha/PinchoVertical-FiltroDerecha"));
        // Gathers the red objects: the jump tiles, the block and the red ball; four in all, of
        // which two are tiles at x -6 and -4.
        GameObject[] rojos = GameObject.FindObjectsOfType<ControlAparecerDesaparecer>().Select(c => c.objetoAparecerDesaparecer)
            .Where(o => o.name == "BaldosaSaltarx2_FiltroDerecha" || o.name == "Bloque").Append(Bola(ControlBolaSecuenciaColor.ColorBola.FiltroDerecha).gameObject).ToArray();
        Assert.Equal(4, rojos.Length);
        Assert.Equal(new[] { -6f, -4f }, rojos.Where(o => o.name.StartsWith("Baldosa")).Select(o => o.transform.localPosition.x).OrderBy(x => x));

        // Each filter change gets 0.6 s; red hides every red object and no filter shows them
        // again.
        Input.Press("RedFilter");
        EngineLoop.Run(0.6f);
        Assert.All(rojos, o => Assert.False(o.activeSelf));
        Input.Press("NoFilters");
        EngineLoop.Run(0.6f);
        Assert.All(rojos, o => Assert.True(o.activeSelf));
        // The destroyed spike plays neither its appear nor its disappear particles during these
        // changes.
        Assert.False(pincho.transform.Find("EfectoAparecer/Particulas").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(pincho.transform.Find("EfectoDesaparecer/Particulas").GetComponent<ParticleSystem>().isPlaying);
    }
}
