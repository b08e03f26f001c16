/*
 * Checks the texts served by Idioma: the language a start picks, the English fallback, name and
 * gender filling in story sentences, and that every key the game asks for has a text in Spanish
 * and in English. Languages are forced through Application.systemLanguage or
 * Idioma.ForzarSystemLanguageActual.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TextTests
{
    [Fact]
    public void TheHomeSpeaksTheDeviceLanguageAndAChosenLanguageStaysForTheNextStart()
    {
        string datos = Juego.NuevoProceso();
        Application.systemLanguage = SystemLanguage.Spanish;
        Juego.Arrancar();
        ControlPanelesUI_Intro ui = Escena.Home();
        // One frame lets the home screen fill in its button texts.
        EngineLoop.Step();
        Assert.Equal("Jugar", ui.textoBotonPlay.text);

        // Forcing English changes the button at once and is saved, so the next start ignores the
        // Spanish device language.
        ui.ForzarIdiomaEnglish();
        Assert.Equal("Play", ui.textoBotonPlay.text);
        EngineLoop.Quit();

        Juego.NuevoProceso(datos);
        Application.systemLanguage = SystemLanguage.Spanish;
        Assert.Equal("Play", Idioma.Texto("Home-TextoBotonPlay"));
    }

    [Fact]
    public void ALanguageWithoutTextsFallsBackToEnglish()
    {
        Juego.NuevoProceso();
        Application.systemLanguage = SystemLanguage.Chinese;
        Assert.Equal("Play", Idioma.Texto("Home-TextoBotonPlay"));
    }

    [Fact]
    public void AStorySentenceCarriesTheNameAndGenderAndTheOneAfterTheLastIsEmpty()
    {
        Juego.NuevoProceso();
        Idioma.ForzarSystemLanguageActual("Spanish");
        // One key yields both gendered forms, with the name filled in: false gives "agotada pero
        // contenta", true gives "agotado pero contento".
        Assert.Equal("Chispa, agotada pero contenta, sigue hacia la cueva.", Idioma.TextoHistoria("Final-1Texto-2", "Chispa", false));
        Assert.Equal("Petardín, agotado pero contento, sigue hacia la cueva.", Idioma.TextoHistoria("Final-1Texto-2", "Petardín", true));
        // The key after the last sentence, and a title for a level world 4 does not have, both
        // come back as an empty string.
        Assert.Equal(string.Empty, Idioma.TextoHistoria("Final-1Texto-3", "Chispa", false));
        Assert.Equal(string.Empty, Idioma.Texto("PanelActo[4,1]-Titulo", false));
    }

    [Fact]
    public void EveryKeyTheGameAsksForIsInBothLanguages()
    {
        string src = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(src, "PetardoHero.csproj"))) src = Path.GetDirectoryName(src);
        var claves = new HashSet<string>();
        // The pattern only catches a literal first argument followed by a comma or parenthesis.
        // Keys built from pieces are therefore added by hand below: world names, level titles,
        // both error variants and the first sentence of each dialogue.
        foreach (string fichero in Directory.GetFiles(Path.Combine(src, "src"), "*.cs", SearchOption.AllDirectories))
            foreach (Match m in Regex.Matches(File.ReadAllText(fichero), "Idioma\\.Texto(?:Historia)? *\\( *\"([^\"]+)\" *[,)]"))
                claves.Add(m.Groups[1].Value);
        for (int e = 0; e < GestorPartida.NumEscenarios(); e++)
        {
            claves.Add("SeleccionEscenario-NombreEscenario-" + e);
            for (int n = 0; n < GestorPartida.NumNivelesEscenario(e); n++) claves.Add("PanelActo[" + e + "," + n + "]-Titulo");
        }
        claves.Add("PanelErrorObtenerVidas-Texto [Skipped]");
        claves.Add("PanelErrorObtenerVidas-Texto [Failed]");
        foreach (string prefijo in new[] { "Nivel0x0Texto-", "Nivel0x70Texto-", "Final-0Texto-", "Final-1Texto-", "Final-2Texto-", "Final-3Texto-", "The-EndTexto-" })
            claves.Add(prefijo + "1");
        // Requiring more than 150 keys guards against a pattern that matches nothing.
        Assert.True(claves.Count > 150);

        foreach (string idioma in new[] { "Spanish", "English" })
        {
            Juego.NuevoProceso();
            Idioma.ForzarSystemLanguageActual(idioma);
            // A missing key comes back as an empty string, so any empty result means a missing
            // text.
            Assert.Empty(claves.Where(c => Idioma.Texto(c, false) == string.Empty));
        }
    }
}
