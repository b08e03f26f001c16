/*
 * Two xUnit tests build scenes with the colour-mode components, set the mostrarModoDaltonico
 * preference and run the engine loop, then assert what each component has applied. The first sets
 * up the level's particles and image through the alCargarNivel hook and a ControlGestorColor with
 * one material of each kind. It checks the colour-blind look, then clears the preference and calls
 * AplicarModoColorSeleccionado to check the normal look. The second checks ControlAspectoMFi's
 * filter materials, pause icon and direction controls, and expects them to follow changed
 * preferences with no direct call, once the loop runs on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ColourBlindTests
{
    /// <summary>
    /// A single colour key at time 0 with full alpha, so colorKeys[0].color reads back exactly the
    /// colour passed in, which the particle asserts rely on.
    /// </summary>
    static Gradient Degradado(Color c)
    {
        var g = new Gradient();
        g.SetKeys(new[] { new GradientColorKey(c, 0f) }, new[] { new GradientAlphaKey(1f, 0f) });
        return g;
    }

    /// <summary>
    /// The shader name and colour are what the asserts compare to tell which source material's
    /// settings ended up on a target.
    /// </summary>
    static Material MaterialCon(string shader, Color color) { return new Material(Shader.Find(shader)) { color = color }; }

    // the level's particles and images that follow the colour mode
    static void ElementosDelNivel(GameObject nivel)
    {
        // The module starts white, so a magenta or red key asserted later can only have come from
        // ColorOverLifeTimeCB's choice between its two gradients.
        var sobreVida = Escena.Crear("/Nivel/Humo", typeof(ParticleSystem)).AddComponent<ColorOverLifeTimeCB>();
        var modulo = sobreVida.GetComponent<ParticleSystem>().colorOverLifetime;
        modulo.color = Degradado(Color.white);
        sobreVida.gradientNormal = Degradado(Color.red);
        sobreVida.gradientCB = Degradado(Color.magenta);
        // StartColorCB reads the preference in Start, so with the flag at 1 the sparks should
        // start yellow, and green once it is 0.
        var inicio = Escena.Crear("/Nivel/Chispas", typeof(ParticleSystem)).AddComponent<StartColorCB>();
        inicio.colorNormal = Color.green;
        inicio.colorCB = Color.yellow;
        var aleatorio = Escena.Crear("/Nivel/Confeti", typeof(ParticleSystem)).AddComponent<StartRandomColorCB>();
        aleatorio.gradientNormal = Degradado(Color.green);
        aleatorio.gradientCB = Degradado(Color.black);
        // The two textures differ only by name, "normal" and "cb", which is how the asserts tell
        // which one the RawImage got.
        var imagen = Escena.Crear("/Nivel/Cartel", typeof(RawImage)).AddComponent<RawImageTextureCB>();
        imagen.textureNormal = new Texture2D { name = "normal" };
        imagen.textureCB = new Texture2D { name = "cb" };
    }

    /// <summary>
    /// SetActive(true) comes only after every array is filled, so whatever the manager does on
    /// activation sees them. The camera is created first because its background colour is asserted.
    /// </summary>
    static ControlGestorColor GestorColor()
    {
        Escena.Crear("/FondoColoreado/FondoCamera", typeof(Camera));
        GameObject raiz = Escena.Inactivo("/GestorColor");
        var gestor = raiz.AddComponent<ControlGestorColor>();
        // A white Standard target with a red Standard source and a magenta Unlit/Texture_CB
        // source: colour-blind mode should copy shader and colour from the CB source, normal mode
        // from the other.
        gestor.materialesConCambioCompleto = new[] { new ControlGestorColor.MaterialConCambioCompleto {
            material = MaterialCon("Standard", Color.white), materialNormal = MaterialCon("Standard", Color.red), materialCB = MaterialCon("Unlit/Texture_CB", Color.magenta) } };
        gestor.materialesConCambioDeShader = new[] { MaterialCon("Unlit/Texture", Color.white) };
        gestor.shaderUnlitTexture_CB = Shader.Find("Unlit/Texture_CB");
        gestor.materialesConCambioDeShader2 = new[] { MaterialCon("Standard", Color.white) };
        gestor.shader2_Standard_CB = Shader.Find("Standard_CB");
        gestor.materialesConCambioDeColor = new[] { new ControlGestorColor.MaterialConCambioDeColor { material = MaterialCon("Standard", Color.white), colorNormal = Color.green, colorCB = Color.yellow } };
        // In colour-blind mode the expected colour is Color.red.grayscale in all three channels
        // with alpha 1; in normal mode, red again.
        gestor.materialesParaAutoBN = new[] { new ControlGestorColor.MaterialParaAutoBN { material = MaterialCon("Standard", Color.white), colorNormal = Color.red } };
        gestor.objetosDesactivarSiCB = new[] { Escena.Crear("/Nivel/Decorado") };
        gestor.fondoSkybox = Escena.Buscar("/PackCamara/FondoSkyBox");
        raiz.SetActive(true);
        return gestor;
    }

    [Fact]
    public void ColourBlindModeSwitchesMaterialsShadersColoursParticlesAndTheSequenceHud()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        // The flag is set before the scene is built, so components that read it on start already
        // see colour-blind mode.
        PlayerPrefs.SetInt("mostrarModoDaltonico", 1);
        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_PINYATA;
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = 2;
        EscenaJuego.Crear();
        EscenaJuego.alCargarNivel = ElementosDelNivel;
        // The assertions below find the level's objects, so this 8-second run is expected to load
        // level 2 and call ElementosDelNivel.
        EngineLoop.Run(8f);
        ControlGestorColor gestor = GestorColor();
        // One step lets the manager, built after the level, run its startup before the checks.
        EngineLoop.Step();

        Assert.Equal((Color)new Color32(241, 241, 241, 255), GameObject.Find("/FondoColoreado/FondoCamera").GetComponent<Camera>().backgroundColor);
        Assert.Equal("Unlit/Texture_CB", gestor.materialesConCambioCompleto[0].material.shader.name);
        Assert.Equal(Color.magenta, gestor.materialesConCambioCompleto[0].material.color);
        Assert.Equal("Unlit/Texture_CB", gestor.materialesConCambioDeShader[0].shader.name);
        Assert.Equal("Standard_CB", gestor.materialesConCambioDeShader2[0].shader.name);
        Assert.Equal(Color.yellow, gestor.materialesConCambioDeColor[0].material.color);
        float gris = Color.red.grayscale;
        Assert.Equal(new Color(gris, gris, gris, 1f), gestor.materialesParaAutoBN[0].material.color);
        Assert.False(gestor.objetosDesactivarSiCB[0].activeSelf);
        Assert.Equal(Color.magenta, GameObject.Find("/Nivel/Humo").GetComponent<ParticleSystem>().colorOverLifetime.color.gradient.colorKeys[0].color);
        Assert.Equal(Color.yellow, GameObject.Find("/Nivel/Chispas").GetComponent<ParticleSystem>().main.startColor.color);
        Assert.Equal(Color.black, GameObject.Find("/Nivel/Confeti").GetComponent<ParticleSystem>().main.startColor.gradient.colorKeys[0].color);
        Assert.Equal(ParticleSystemGradientMode.RandomColor, GameObject.Find("/Nivel/Confeti").GetComponent<ParticleSystem>().main.startColor.mode);
        Assert.Equal("cb", GameObject.Find("/Nivel/Cartel").GetComponent<RawImage>().texture.name);
        Assert.Equal(Color.yellow, GameObject.Find("/Menu/SecuenciaColores/Color0").GetComponent<Image>().color); // the sequence's green ball

        // Only the preference changes and one call to AplicarModoColorSeleccionado follows, yet
        // the level's particles and image are checked too, so that call is expected to reach them
        // as well.
        PlayerPrefs.SetInt("mostrarModoDaltonico", 0);
        gestor.AplicarModoColorSeleccionado();
        Assert.Equal((Color)new Color32(186, 255, 249, 255), GameObject.Find("/FondoColoreado/FondoCamera").GetComponent<Camera>().backgroundColor);
        Assert.Equal("Standard", gestor.materialesConCambioCompleto[0].material.shader.name);
        Assert.Equal("Unlit/Texture", gestor.materialesConCambioDeShader[0].shader.name);
        Assert.Equal("Standard", gestor.materialesConCambioDeShader2[0].shader.name);
        Assert.Equal(Color.red, gestor.materialesParaAutoBN[0].material.color);
        Assert.True(gestor.objetosDesactivarSiCB[0].activeSelf);
        Assert.Equal(Color.red, GameObject.Find("/Nivel/Humo").GetComponent<ParticleSystem>().colorOverLifetime.color.gradient.colorKeys[0].color);
        Assert.Equal(Color.green, GameObject.Find("/Nivel/Chispas").GetComponent<ParticleSystem>().main.startColor.color);
        Assert.Equal("normal", GameObject.Find("/Nivel/Cartel").GetComponent<RawImage>().texture.name);
        Assert.Equal(Color.green, GameObject.Find("/Menu/SecuenciaColores/Color0").GetComponent<Image>().color);
    }

    [Fact]
    public void TheFilterButtonsTakeTheColourBlindLookAndTheChosenDirectionControls()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        PlayerPrefs.SetInt("mostrarModoDaltonico", 1);
        // With 0, the gesture controls are expected active and the button controls hidden.
        PlayerPrefs.SetInt("controlDireccionConBotones", 0);
        GameObject raiz = Escena.Inactivo("/Controles");
        var aspecto = raiz.AddComponent<ControlAspectoMFi>();
        aspecto.materialesFiltrosConBotones = new[] { new ControlAspectoMFi.MaterialFiltrosConBotones {
            material = MaterialCon("Standard", Color.white), materialNormal = MaterialCon("Standard", Color.red), materialCB = MaterialCon("Unlit/CB", Color.magenta),
            materialNormal_MFi = MaterialCon("MFi", Color.red), materialCB_MFi = MaterialCon("MFi", Color.magenta) } };
        aspecto.imagenBotonPause = Escena.Con<Image>("/Controles/Pause");
        aspecto.direccionConBotones = Escena.Crear("/Controles/DireccionConBotones");
        aspecto.direccionConGestos = Escena.Crear("/Controles/DireccionConGestos");
        var pausa = Escena.Crear("/Controles/IconoPause", typeof(RawImage)).AddComponent<ControlAspectoMFi_RawImageTextureCB>();
        pausa.textureNormal = new Texture2D { name = "normal" };
        pausa.textureCB = new Texture2D { name = "cb" };
        raiz.SetActive(true);
        EngineLoop.Run(0.5f);

        Assert.Equal("Unlit/CB", aspecto.materialesFiltrosConBotones[0].material.shader.name);
        Assert.Equal(Color.magenta, aspecto.materialesFiltrosConBotones[0].material.color);
        Assert.False(aspecto.direccionConBotones.activeSelf);
        Assert.True(aspecto.direccionConGestos.activeSelf);
        Assert.Equal("cb", pausa.GetComponent<RawImage>().texture.name);

        // Nothing is called after both preferences flip; the components are expected to notice the
        // change themselves within the 1.1 s run.
        PlayerPrefs.SetInt("mostrarModoDaltonico", 0);
        PlayerPrefs.SetInt("controlDireccionConBotones", 1);
        EngineLoop.Run(1.1f);
        Assert.Equal(Color.red, aspecto.materialesFiltrosConBotones[0].material.color);
        Assert.True(aspecto.direccionConBotones.activeSelf);
    }
}
