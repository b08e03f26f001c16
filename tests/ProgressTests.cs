/*
 * Checks saved progress as a fresh process sees it. Each test starts a clean process with
 * Juego.NuevoProceso and boots the game with Juego.Arrancar. It then sets the static level
 * selection (escenarioSel, nivelSel, tipoJuegoSel) before scoring through the returned
 * GestorPartida. Tests that need a restart quit the engine loop, which writes the slot file, and
 * pass the returned data folder to the next NuevoProceso, so the second start reads what the first
 * one saved.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void ProgressIsSavedEncryptedAndRestoredByTheNextStart()
    {
        string datos = Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = 0;
        // The failed attempt comes first, so the win below is attempt 2 and the lives drop from 10
        // to 9.
        gestorPartida.ActualizarIntentoFallidoNivelSel();
        // Time 4 is within the first threshold of 4.4, so the honor medal is first won on attempt
        // 2. The last argument, true, is what DiamanteExtraRecogidoNivelSel reports after the
        // restart.
        gestorPartida.ActualizarPuntuacionNivelSel(4f, 4.4f, 9f, 15f, false, true);
        EngineLoop.Quit();
        // The saved slot must not hold the field names as plain text.
        Assert.DoesNotContain("mejorTiempo", File.ReadAllText(Path.Combine(datos, "SlotA0.dat")));

        Juego.NuevoProceso(datos);
        gestorPartida = Juego.Arrancar();
        // The second start must log that it restored the saved state rather than starting blank.
        Assert.True(Juego.Registrado("RecuperarEstado"));
        GestorPartida.PuntuacionNivel nivel = gestorPartida.ObtenerPuntuacionNivelSel();
        Assert.Equal(4f, nivel.mejorTiempo);
        Assert.Equal(2, nivel.numIntentos);
        Assert.Equal(2, nivel.numIntentoPrimeraMedallaHonor);
        Assert.True(gestorPartida.DiamanteExtraRecogidoNivelSel());
        Assert.Equal(9, gestorPartida.VidasActuales());
    }

    [Fact]
    public void InfiniteLivesAreKeptOnlyOnTheInstallationThatSavedThem()
    {
        string datos = Juego.NuevoProceso();
        Juego.Arrancar().ActualizarOpcionVidasInfinitas(true);
        EngineLoop.Quit();

        Juego.NuevoProceso(datos);
        Assert.True(Juego.Arrancar().HayVidasInfinitas());
        EngineLoop.Quit();

        Juego.NuevoProceso(datos);
        // Changing the stored "cIn" value before the third start is enough for the saved
        // infinite-lives option to be dropped.
        PlayerPrefs.SetInt("cIn", PlayerPrefs.GetInt("cIn") + 1);
        Assert.False(Juego.Arrancar().HayVidasInfinitas());
    }

    [Fact]
    public void ALevelWonScoresItsMedalsAndOpensTheNextLevel()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = 0;
        Assert.False(gestorPartida.CompletadoNivelSel());

        // Time 5 misses the 4.4 honor threshold, giving -1, but is within 9 and 15, so silver and
        // bronze are first won on attempt 1. With the fifth argument true, the one-attempt counter
        // records attempt 1.
        GestorPartida.PuntuacionNivel nivel = gestorPartida.ActualizarPuntuacionNivelSel(5f, 4.4f, 9f, 15f, true, false);
        Assert.Equal(-1, nivel.numIntentoPrimeraMedallaHonor);
        Assert.Equal(1, nivel.numIntentoPrimeraMedallaPlata);
        Assert.Equal(1, nivel.numIntentoPrimeraMedallaBronce);
        Assert.Equal(1, nivel.numIntentoPrimeraVezEnUnIntento);
        Assert.True(gestorPartida.CompletadoNivelSel());
        // Winning level 0 opens level 1 of the same world.
        Assert.True(gestorPartida.SiguienteEscenarioNivel(out int escenario, out int siguiente));
        Assert.Equal((0, 1), (escenario, siguiente));

        // On the retry, 4 is within 4.4, so honor is first won on attempt 2 and the best time
        // drops to 4, while silver keeps its attempt-1 record.
        nivel = gestorPartida.ActualizarPuntuacionNivelSel(4f, 4.4f, 9f, 15f, false, false);
        Assert.Equal(2, nivel.numIntentos);
        Assert.Equal(4f, nivel.mejorTiempo);
        Assert.Equal(2, nivel.numIntentoPrimeraMedallaHonor);
        Assert.Equal(1, nivel.numIntentoPrimeraMedallaPlata);
    }

    [Fact]
    public void AFailedAttemptCostsALifeUnlessLivesAreInfiniteAndShowsAnInterstitial()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        gestorPartida.ActualizarIntentoFallidoNivelSel();
        Assert.Equal(9, gestorPartida.VidasActuales());
        Assert.Equal(1, gestorPartida.ObtenerPuntuacionNivelSel().numMuertes);
        // The interstitial log is checked only after 0.6 s of frames, not right after the failure.
        EngineLoop.Run(0.6f);
        Assert.True(Juego.Registrado("[CytarenSdk] interstitial shown"));

        gestorPartida.ActualizarOpcionVidasInfinitas(true);
        // With infinite lives the failure still counts as a death (now 2), but the lives stay at
        // 9.
        gestorPartida.ActualizarIntentoFallidoNivelSel();
        Assert.Equal(9, gestorPartida.VidasActuales());
        Assert.Equal(2, gestorPartida.ObtenerPuntuacionNivelSel().numMuertes);
    }

    [Fact]
    public void AWorldOpensWhenTheLastLevelOfThePreviousOneIsWon()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        Assert.False(gestorPartida.EscenarioBloqueado(0));
        Assert.True(gestorPartida.EscenarioBloqueado(1));

        GestorPartida.escenarioSel = 0;
        // This is the last level of world 0; the levels before it are never played.
        GestorPartida.nivelSel = GestorPartida.NumNivelesEscenario(0) - 1;
        // Time 16 misses the 15 honor time but is within 16.5 and 18, and winning this level alone
        // unlocks world 1.
        gestorPartida.ActualizarPuntuacionNivelSel(16f, 15f, 16.5f, 18f, true, false);
        Assert.False(gestorPartida.EscenarioBloqueado(1));
        Assert.True(gestorPartida.CompletadoNivelEscenario(GestorPartida.nivelSel, 0));
        Assert.False(gestorPartida.CompletadoNivelEscenario(0, 0)); // skipped levels are open but not won
        // After the last level of world 0, the next one is level 0 of world 1.
        Assert.True(gestorPartida.SiguienteEscenarioNivel(out int escenario, out int nivel));
        Assert.Equal((1, 0), (escenario, nivel));
    }

    [Fact]
    public void PinyataModeKeepsItsOwnResultsAndHasNoLevelsInTheLastWorld()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_PINYATA;
        GestorPartida.escenarioSel = 3;
        GestorPartida.nivelSel = 0;
        // Pinyata results are read back through their own getter. Switching back to story mode
        // below shows that level 0 is still not completed there.
        gestorPartida.ActualizarPuntuacionNivelSelPinyata(12f);
        Assert.True(gestorPartida.CompletadoNivelSel());
        Assert.Equal(12f, gestorPartida.ObtenerPuntuacionPinyataNivelSel().mejorTiempo);
        // World 3 has 18 pinyata levels and world 4 has none. So from level 17, the last one,
        // SiguienteEscenarioNivel finds no next level.
        Assert.Equal(18, GestorPartida.NumNivelesEscenario(3));
        Assert.Equal(0, GestorPartida.NumNivelesEscenario(4));
        GestorPartida.nivelSel = 17;
        Assert.False(gestorPartida.SiguienteEscenarioNivel(out int escenario, out int nivel));

        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_HISTORIA;
        GestorPartida.nivelSel = 0;
        Assert.False(gestorPartida.CompletadoNivelSel());
    }

    [Fact]
    public void GameCenterTotalsCountTheStarsAndDiamondsOfAllLevels()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = 0;
        gestorPartida.ActualizarPuntuacionNivelSel(4f, 4.4f, 9f, 15f, true, true);
        GestorPartida.nivelSel = 1;
        gestorPartida.ActualizarPuntuacionNivelSel(7f, 3.7f, 6f, 8f, true, false);

        // The 4 stars are three medals on level 0 (4 is within 4.4, 9 and 15) plus one on level 1
        // (7 is within 8 only). The one diamond comes from level 0's last argument, true.
        Assert.Equal(4, PlayerPrefs.GetInt("ultimoAnalyticsEstrellasGameCenter"));
        Assert.Equal(1, PlayerPrefs.GetInt("ultimoAnalyticsDiamantesGameCenter"));

        GameObject.Find("/GestorGameCenter").GetComponent<GestorGameCenter>().VerLogros();
        Assert.True(Juego.Registrado("[Social] ShowAchievementsUI"));

        // A later copy with the same name and tag must not leave the static instance pointing
        // anywhere other than the object that Find returns after one frame.
        new GameObject("GestorGameCenter") { tag = "GestorGameCenter" }.AddComponent<GestorGameCenter>(); // a scene's own copy
        EngineLoop.Step();
        Assert.Same(GameObject.Find("/GestorGameCenter").GetComponent<GestorGameCenter>(), GestorGameCenter.instance);
    }
}
