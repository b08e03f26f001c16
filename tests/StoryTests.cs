/*
 * Checks the story dialogues shown over a level. Each test builds the game scene with
 * EscenaJuego.Crear, and the alCargarNivel hook adds the dialogue under test through Dialogo.
 * Dialogo wires the component's public fields by reflection, as the level scene would. Tests then
 * feed Submit presses or TextosAvanzar calls and advance time with EngineLoop. They read the shown
 * text, the controls menu, permisoMover and the camera to see when control passes from the
 * dialogue back to the game.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    // a story dialogue of the level, as the level scene holds it (canvas, text and its panel)
    static MonoBehaviour Dialogo(Type tipo, string idTextosNivel = null)
    {
        // The root stays inactive while fields are set, so the component's Awake and OnEnable run
        // only on the activation below, with every reference in place.
        GameObject raiz = Escena.Inactivo("/Nivel/Historia");
        var dialogo = (MonoBehaviour)raiz.AddComponent(tipo);
        // Fields are looked up by name, so a field missing from the type makes GetField return
        // null and this call throw.
        tipo.GetField("canvasUI").SetValue(dialogo, Escena.Con<Canvas>("/Nivel/Historia/Canvas"));
        tipo.GetField("panelTextoHistoria").SetValue(dialogo, Escena.Crear("/Nivel/Historia/Canvas/Panel", typeof(CanvasGroup)));
        tipo.GetField("textoHistoria").SetValue(dialogo, Escena.Con<Text>("/Nivel/Historia/Canvas/Panel/Texto"));
        // The ?. skips fields a dialogue type does not declare, such as the camera target or the
        // text id.
        tipo.GetField("ovejaEnfocarCamara")?.SetValue(dialogo, Escena.Crear("/Nivel/Oveja").transform);
        tipo.GetField("idTextosNivel")?.SetValue(dialogo, idTextosNivel);
        raiz.SetActive(true);
        return dialogo;
    }

    static Text TextoHistoria() { return Escena.Buscar("/Nivel/Historia/Canvas/Panel/Texto").GetComponent<Text>(); }

    static void Nivel(int escenario, int nivel, Type dialogo, string idTextosNivel = null)
    {
        Juego.NuevoProceso();
        Juego.Arrancar().ActualizarOpcionVidasInfinitas(true);
        GestorPartida.escenarioSel = escenario;
        GestorPartida.nivelSel = nivel;
        EscenaJuego.Crear();
        // The 8 s of frames below cover the level load that calls this hook.
        EscenaJuego.alCargarNivel = n => Dialogo(dialogo, idTextosNivel);
        EngineLoop.Run(8f);
    }

    [Fact]
    public void AStoryDialogueHoldsTheFuseShowsItsSentencesWithTheNameThenGivesTheControlsBack()
    {
        Nivel(0, 1, typeof(ControlTextosHistoria), "Nivel0x0Texto");
        // The first sentence embeds the firecracker's name from IdentidadPetardo.
        string nombre = GameObject.Find("/Personaje").GetComponent<IdentidadPetardo>().NombrePetardo();
        Assert.Equal("Hello! My name is " + nombre + ".", TextoHistoria().text);
        Assert.False(Escena.Buscar("/Menu/MenuControles").activeSelf);
        Assert.False(EscenaJuego.Personaje().permisoMover);
        Assert.Equal(1f, Escena.Buscar("/Nivel/Historia/Canvas/Panel").GetComponent<CanvasGroup>().alpha);

        Input.Press("Submit");
        EngineLoop.Step();
        Assert.Equal("I have to reach the water before my fuse burns down.", TextoHistoria().text);
        // A TextosAvanzar call advances one sentence, just as Submit does.
        GameObject.Find("/Nivel/Historia").GetComponent<ControlTextosHistoria>().TextosAvanzar();
        EngineLoop.Run(0.2f);
        Assert.Equal("Here I go!", TextoHistoria().text);
        Input.Press("Submit");
        EngineLoop.Run(0.3f);
        // After the third sentence the text is cleared, and both the controls menu and movement
        // come back.
        Assert.Equal(string.Empty, TextoHistoria().text);
        Assert.True(Escena.Buscar("/Menu/MenuControles").activeSelf);
        Assert.True(EscenaJuego.Personaje().permisoMover);

        // Repeating the level reloads it, but the dialogue root stays inactive, so the story is
        // told only on the first load.
        GameObject.Find("/Menu/MenuFinPuzzle").GetComponent<ControlMenuFinPuzzle>().IniciarProgramarRepetirNivelActual();
        EngineLoop.Run(8f);
        Assert.False(Escena.Buscar("/Nivel/Historia").activeSelf); // a repeated load does not tell it again
        Assert.True(EscenaJuego.Personaje().permisoMover);
    }

    [Fact]
    public void DialoguesAreForStoryModeOnly()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_PINYATA;
        GestorPartida.nivelSel = 1;
        EscenaJuego.Crear();
        EscenaJuego.alCargarNivel = n => Dialogo(typeof(ControlTextosHistoria), "Nivel0x0Texto");
        EngineLoop.Run(8f);
        // In pinyata mode the added dialogue ends up inactive and the player can move right away.
        Assert.False(Escena.Buscar("/Nivel/Historia").activeSelf);
        Assert.True(EscenaJuego.Personaje().permisoMover);
    }

    [Theory]
    [InlineData(0, 15, typeof(Nivel0x70ControlTextosHistoria), 3)]
    [InlineData(0, 20, typeof(NivelFinal0ControlTextosHistoria), 3)]
    [InlineData(1, 17, typeof(NivelFinal1ControlTextosHistoria), 2)]
    [InlineData(2, 20, typeof(NivelFinal2ControlTextosHistoria), 3)]
    [InlineData(3, 18, typeof(NivelFinal3ControlTextosHistoria), 3)]
    public void EachLevelsDialogueRunsToItsEndAndFadesBackToTheGame(int escenario, int nivel, Type dialogo, int frases)
    {
        Nivel(escenario, nivel, dialogo);
        Assert.False(EscenaJuego.Personaje().permisoMover);
        Assert.NotEqual(string.Empty, TextoHistoria().text);
        var avanzar = dialogo.GetMethod("TextosAvanzar");
        // Two TextosAvanzar calls and a Submit together advance only one sentence. With frases 3,
        // the loop then still sees sentences 2 and 3 before the text empties.
        avanzar.Invoke(GameObject.Find("/Nivel/Historia").GetComponent(dialogo), null);
        avanzar.Invoke(GameObject.Find("/Nivel/Historia").GetComponent(dialogo), null); // a second tap and Submit during the hide
        Input.Press("Submit");
        EngineLoop.Run(0.2f);
        for (int i = 1; i < frases; i++)
        {
            Assert.NotEqual(string.Empty, TextoHistoria().text); // no sentence skipped
            Input.Press("Submit");
            EngineLoop.Run(0.2f);
        }
        Assert.Equal(string.Empty, TextoHistoria().text);
        // Right after the last sentence the background panel is up for the fade. 2 s later it is
        // gone, movement is back, and the camera is the "nena" type following the player again.
        Assert.True(EscenaJuego.Paneles().panelFondo.activeSelf); // the fade to black between dialogue and game
        EngineLoop.Run(2f);
        Assert.False(EscenaJuego.Paneles().panelFondo.activeSelf);
        Assert.True(EscenaJuego.Personaje().permisoMover);
        Assert.Equal("nena", GameObject.Find("/PackCamara").GetComponent<ControlCamara>().TipoCamaraActiva());
        Assert.Same(GameObject.Find("/Personaje").transform, GameObject.Find("/PackCamara").GetComponent<ControlCamara>().TargetActivo());
    }

    // "the-end": its dialogue, the trigger that starts it and the fuse that goes out
    static void ElFinal(GameObject nivel)
    {
        // The final explosion, the trigger's link to the dialogue and the two fuse colliders are
        // wired by hand into the level.
        var dialogo = (NivelTheEndControlTextosHistoria)Dialogo(typeof(NivelTheEndControlTextosHistoria));
        dialogo.explosionFinal = Escena.Crear("/Nivel/ExplosionFinal");
        var disparador = Escena.Crear("/Nivel/FinalTrigger", typeof(BoxCollider)).AddComponent<NivelTheEndIniciarTextosHistoriaFinal>();
        disparador.nivelTheEndControlTextosHistoria = dialogo;
        Escena.Crear("/Nivel/Apagar", typeof(BoxCollider), typeof(ApagarMechaTheEnd));
        Escena.Crear("/Nivel/Zoom", typeof(BoxCollider), typeof(ApagarMechaTheEndConZoom));
    }

    [Fact]
    public void TheEndingStopsTheFirecrackerPutsTheFuseOutAndOpensTheResultsWithItsName()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.escenarioSel = 4;
        GestorPartida.nivelSel = 0;
        EscenaJuego.Crear();
        EscenaJuego.alCargarNivel = ElFinal;
        EngineLoop.Run(8f);
        // The energy menu stays closed when this level starts and again after the zoom.
        Assert.False(GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().MenuEnergiaEstaActivo());

        EscenaJuego.Mover(0.2f);
        // The zoom trigger makes the camera take a new offset within 3.5 s.
        EscenaJuego.TocadoPorPersonaje(GameObject.Find("/Nivel/Zoom"));
        EngineLoop.Run(3.5f);
        Assert.False(GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().MenuEnergiaEstaActivo());
        Assert.True(GameObject.Find("/PackCamara").GetComponent<ControlCamara>().aplicarNuevoOffset);
        // The lit fuse is a particle system deep in the character's armature. Touching Apagar must
        // stop it and turn its emission off.
        var mecha = Escena.Buscar("/Personaje/personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida").GetComponent<ParticleSystem>();
        mecha.Play(); // the lit fuse burns
        EscenaJuego.TocadoPorPersonaje(GameObject.Find("/Nivel/Apagar"));
        EngineLoop.Run(5f);
        Assert.False(mecha.isPlaying);
        Assert.False(mecha.emission.enabled);

        // Reaching the final trigger stops the player and records the attempt at once, before the
        // dialogue opens with the name 3.2 s later.
        EscenaJuego.TocadoPorPersonaje(GameObject.Find("/Nivel/FinalTrigger"));
        Assert.False(EscenaJuego.Personaje().permisoMover);
        Assert.Equal(1, gestorPartida.ObtenerPuntuacionNivelSel().numIntentos);
        EngineLoop.Run(3.2f);
        IdentidadPetardo identidad = GameObject.Find("/Personaje").GetComponent<IdentidadPetardo>();
        Assert.StartsWith("I did it: I'm " + identidad.NombrePetardo(), TextoHistoria().text);
        // Three Submits run the closing sentences. 5.5 s later the results scene is active and has
        // the name and gender in PlayerPrefs, under keys prefixed with its scene name.
        for (int i = 0; i < 3; i++)
        {
            Input.Press("Submit");
            EngineLoop.Run(0.2f);
        }
        EngineLoop.Run(5.5f);
        Assert.Equal("10-resultados The End", SceneManager.GetActiveScene().name);
        Assert.Equal(identidad.NombrePetardo(), PlayerPrefs.GetString("10-resultados The End-nombrePetardo"));
        Assert.Equal(identidad.GeneroNombreEsMasculino().ToString(), PlayerPrefs.GetString("10-resultados The End-generoNombreEsMasculino"));
    }
}
