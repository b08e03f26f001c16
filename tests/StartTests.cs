/*
 * Checks the first moments of a start: the GDPR consent step and which analytics sessions it lets
 * open. Both tests run the assembly's load-time hooks before Juego.Arrancar.
 */
using System.IO;
using Noodle.Gdpr;
using Noodle.Gdpr.UI;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartAsksForConsentWhenTheGdprServiceIsUnreachableThenStartsTheSessionAndSavesOnQuit()
    {
        string datos = Juego.NuevoProceso();
        EngineLoop.RunInitializeOnLoadMethods(typeof(GestorPartida).Assembly);
        GestorPartida gestorPartida = Juego.Arrancar();

        // When the applicability check fails, GDPR is treated as applying and the popup opens,
        // holding the news session back until an answer.
        Juego.EsperarA(() => GdprConsentPopupWindow.IsOpen);
        Assert.True(Juego.Registrado("[GDPR] isgdpr failed"));
        Assert.True(Gdpr.IsGdprApplicable);
        Assert.False(Juego.Registrado("news session started"));

        // Declining keeps tracking off, and the news session then starts with limit tracking on.
        // The other analytics session does not start, and a new player has 10 lives.
        GdprConsentPopupWindow.Answer(false);
        EngineLoop.Run(0.1f);
        Assert.False(Gdpr.IsTrackingAllowed);
        Assert.True(Juego.Registrado("news session started (store google, limit tracking True)"));
        Assert.False(Juego.Registrado("[Flurry] session started"));
        Assert.Equal(10, gestorPartida.VidasActuales());

        EngineLoop.Quit();
        Assert.True(File.Exists(Path.Combine(datos, "SlotA0.dat")));
    }

    [Fact]
    public void ALaterStartAnswersWithTheCachedConsentWithoutAsking()
    {
        Juego.NuevoProceso();
        // A cached applicable-and-given consent skips the prompt.
        PlayerPrefs.SetInt("Gdpr.IsGdprApplicable", 1);
        PlayerPrefs.SetInt("Gdpr.IsGdprConsentGiven", 1);
        EngineLoop.RunInitializeOnLoadMethods(typeof(GestorPartida).Assembly);
        Juego.Arrancar();
        EngineLoop.Run(0.1f);

        Assert.False(Juego.Registrado("asking the user for consent"));
        Assert.True(Juego.Registrado("[Flurry] session started"));
    }
}
