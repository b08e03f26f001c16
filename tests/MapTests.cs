/*
 * Builds small versions of the menu scenes in code, with objects at the paths the components
 * expect, and checks the world map, the level select and both endings. Each builder creates its
 * root inactive, wires the component's fields, then activates it, so the component starts up with
 * every reference in place. Tests store scores through GestorPartida first, since those decide
 * which worlds and levels are open, then drive taps, drags, flicks, the gamepad axis, Submit and
 * the back button, and check the active scene, texts and focus colours.
 */
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Camera x positions of worlds 0 to 4, 20 units apart; Mapa hands the component a clone so
    /// nothing it changes in the array carries into a later test.
    /// </summary>
    static readonly float[] posiciones = { 0f, -20f, -40f, -60f, -80f };

    // "3-seleccion escenario": the camera, the scroll panel with its gestures and one tile per world
    static ControlMenuMapa Mapa()
    {
        Escena.Sonidos();
        Escena.Inactivo("/Menu/Canvas/PanelFadeInOut").AddComponent<CanvasGroup>();
        Escena.Crear("/Camara");
        GameObject raiz = Escena.Inactivo("/Mapa");
        var mapa = raiz.AddComponent<ControlMenuMapa>();
        mapa.transformCamaraDesplazar = GameObject.Find("/Camara").transform;
        mapa.posXCamaraEscenariosCentrados = (float[])posiciones.Clone();
        mapa.panelScroll = Escena.Crear("/Mapa/Scroll", typeof(PressGesture), typeof(TransformGesture), typeof(FlickGesture));
        mapa.botonAuxFocoMapa = Escena.Crear("/Mapa/BotonAuxFoco", typeof(Button), typeof(ControlFocoBoton)).GetComponent<ControlFocoBoton>();
        mapa.botonAuxFocoMapa.image = Escena.Con<Image>("/Mapa/BotonAuxFoco/Imagen");
        mapa.botonAuxFocoMapa.image.color = Color.yellow;
        // Five world tiles under the scroll panel, each with a tap gesture, a "candado" child, a
        // focus component holding its world number, and a name TextMesh.
        mapa.escenarios = Enumerable.Range(0, 5).Select(i =>
        {
            GameObject escenario = Escena.Crear("/Mapa/Scroll/Escenario" + i, typeof(TapGesture));
            Escena.Crear("/Mapa/Scroll/Escenario" + i + "/candado");
            var foco = escenario.AddComponent<ControlFocoEscenarioEnMapaSeleccionEscenario>();
            foco.numEscenario = i;
            foco.botonAuxFocoMapa = mapa.botonAuxFocoMapa;
            foco.texto = Escena.Con<TextMesh>("/Mapa/Scroll/Escenario" + i + "/nombreEscenario");
            return escenario;
        }).ToArray();
        raiz.SetActive(true);
        // A tenth of a second lets the activated components run their start-up before the test
        // checks anything.
        EngineLoop.Run(0.1f);
        return mapa;
    }

    [Fact]
    public void TheMapStartsOnTheSelectedWorldAndATapOnAnOpenWorldOpensItsLevels()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        GestorPartida.escenarioSel = 0;
        ControlMenuMapa mapa = Mapa();
        // World 0 selected puts the camera at posiciones[0] = 0; its name has three spaces on each
        // side, and world 1 shows its lock in a fresh save.
        Assert.Equal(0f, mapa.transformCamaraDesplazar.localPosition.x);
        Assert.Equal("   Suburbs   ", mapa.escenarios[0].transform.Find("nombreEscenario").GetComponent<TextMesh>().text);
        Assert.True(mapa.escenarios[1].transform.Find("candado").gameObject.activeSelf);

        // Tapping the locked world leads to "1-inicio" after 0.6 s; tapping the open world 0
        // clears the level choice to -1 at once and then opens the level select.
        Escena.Tocar(mapa.escenarios[1]);
        EngineLoop.Run(0.6f);
        Assert.Equal("1-inicio", SceneManager.GetActiveScene().name);

        Escena.Tocar(mapa.escenarios[0]);
        Assert.Equal(-1, GestorPartida.nivelSel);
        EngineLoop.Run(0.6f);
        Assert.Equal("4-seleccion niveles", SceneManager.GetActiveScene().name);
        Assert.Equal(0, GestorPartida.escenarioSel);
    }

    [Fact]
    public void ASwipeOrAFlickMovesBetweenWorldsWithinTheMap()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = GestorPartida.NumNivelesEscenario(0) - 1;
        // Scoring the last level of world 0 opens world 1, so selecting world 1 starts the camera
        // at -20 with its lock hidden.
        gestorPartida.ActualizarPuntuacionNivelSel(16f, 15f, 16.5f, 18f, true, false);
        GestorPartida.escenarioSel = 1;
        ControlMenuMapa mapa = Mapa();
        Assert.Equal(-20f, mapa.transformCamaraDesplazar.localPosition.x);
        Assert.False(mapa.escenarios[1].transform.Find("candado").gameObject.activeSelf);

        var arrastre = mapa.panelScroll.GetComponent<TransformGesture>();
        // Dragging from x 0.5 to 0.3 moves the camera below -20, toward the later worlds, while
        // the finger is still down.
        arrastre.Drag(new Vector2(0.5f, 0.5f), Vector3.zero);
        arrastre.Drag(new Vector2(0.3f, 0.5f), Vector3.zero);
        Assert.True(mapa.transformCamaraDesplazar.localPosition.x < -20f);
        arrastre.EndDrag();

        // A -4000 flick would pass every world, but after 1.5 s the camera rests at -80, the last
        // entry in posiciones; a drag to the right then moves it back above -80.
        mapa.panelScroll.GetComponent<FlickGesture>().Flick(new Vector2(-4000f, 0f), 0.2f);
        EngineLoop.Run(1.5f);
        Assert.Equal(-80f, mapa.transformCamaraDesplazar.localPosition.x, 3); // a strong flick stops at the last world
        arrastre.Drag(new Vector2(0.5f, 0.5f), Vector3.zero);
        arrastre.Drag(new Vector2(0.9f, 0.5f), Vector3.zero);
        Assert.True(mapa.transformCamaraDesplazar.localPosition.x > -80f);
    }

    [Fact]
    public void TheGamepadMovesToOpenWorldsOnlyAndHighlightsTheSelectedName()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        Input.SetJoysticks("Gamepad");
        GestorPartida.escenarioSel = 0;
        ControlMenuMapa mapa = Mapa();
        EngineLoop.Run(1.2f);
        var nombre0 = mapa.escenarios[0].GetComponent<ControlFocoEscenarioEnMapaSeleccionEscenario>().texto;
        // With a gamepad, world 0's name takes the focus button's yellow within 1.2 s; only red,
        // green and blue are compared, not alpha.
        Assert.Equal((Color.yellow.r, Color.yellow.g, Color.yellow.b), (nombre0.color.r, nombre0.color.g, nombre0.color.b));

        // A short push right leaves the selection on 0 because world 1 is locked, and Submit then
        // opens the level select.
        Input.SetAxis("Horizontal", 1f);
        EngineLoop.Run(0.1f);
        Input.SetAxis("Horizontal", 0f);
        Assert.Equal(0, GestorPartida.escenarioSel); // world 1 is locked
        Input.Press("Submit");
        EngineLoop.Run(0.6f);
        Assert.Equal("4-seleccion niveles", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackOnTheMapGoesHome()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        Mapa();
        // Back from the map returns to "2-home" after 0.6 s.
        NoodleBackHandler.backHandlerInstance.PressBack();
        EngineLoop.Run(0.6f);
        Assert.Equal("2-home", SceneManager.GetActiveScene().name);
    }

    // "4-seleccion niveles": the level button prefab, the locked tile prefab and the scroll content
    static GenerarBotonesNiveles SeleccionNiveles()
    {
        // The fade panel needs a CanvasGroup and the level-select focus button an Image child
        // coloured cyan, the colour the tests look for on the focused level.
        Escena.Sonidos();
        Escena.Inactivo("/Canvas/PanelFadeInOut").AddComponent<CanvasGroup>();
        var focoAux = Escena.Crear("/Canvas/MargenesSeguridad/BotonAuxFocoNiveles", typeof(Button), typeof(ControlFocoBoton)).GetComponent<ControlFocoBoton>();
        focoAux.image = Escena.Con<Image>("/Canvas/MargenesSeguridad/BotonAuxFocoNiveles/Imagen");
        focoAux.image.color = Color.cyan;
        Escena.Inactivo("/Prefabs");
        GameObject boton = Escena.Crear("/Prefabs/BotonNivel", typeof(Button), typeof(InfoBotonNivel), typeof(ControlFocoNivelEnSeleccionNiveles));
        Escena.Con<Animator>("/Prefabs/BotonNivel/Zoom");
        var info = boton.GetComponent<InfoBotonNivel>();
        boton.GetComponent<Button>().onClick.AddListener(info.IrNivelBoton);
        // Every non-int public field of InfoBotonNivel gets a child of the prefab named after it:
        // GameObject fields one with an Image, the others one with a component of the field's
        // type; the focus text is the level-number text.
        foreach (var campo in typeof(InfoBotonNivel).GetFields().Where(f => f.FieldType != typeof(int)))
        {
            string ruta = "/Prefabs/BotonNivel/" + campo.Name;
            campo.SetValue(info, campo.FieldType == typeof(GameObject) ? Escena.Crear(ruta, typeof(Image)) : Escena.Crear(ruta, campo.FieldType).GetComponent(campo.FieldType));
        }
        boton.GetComponent<ControlFocoNivelEnSeleccionNiveles>().texto = info.numNivelVeUsuario;
        Escena.Con<Text>("/Prefabs/Bloqueado/NumNivelVeUsuario");
        Escena.Con<Text>("/Prefabs/Bloqueado/NombreEscenaUnity");

        // Left inactive until each field is set, so GenerarBotonesNiveles builds its buttons with
        // all of them in place.
        GameObject raiz = Escena.Inactivo("/Niveles");
        var niveles = raiz.AddComponent<GenerarBotonesNiveles>();
        niveles.botonAuxFocoNiveles = focoAux;
        niveles.prefabBotonNivel = boton;
        niveles.prefabNivelBloqueado = Escena.Buscar("/Prefabs/Bloqueado");
        niveles.contentPanel = Escena.Crear("/Niveles/Scroll/Contenido", typeof(HorizontalLayoutGroup)).transform;
        niveles.scrollRect = Escena.Con<ScrollRect>("/Niveles/Scroll");
        niveles.nombreEscenario = Escena.Con<Text>("/Niveles/NombreEscenario");
        niveles.progresoEstrellas = Escena.Con<RectTransform>("/Niveles/ProgresoEstrellas");
        niveles.textoTotalEstrellas = Escena.Con<Text>("/Niveles/ProgresoEstrellas/Total");
        niveles.progresoDiamentes = Escena.Crear("/Niveles/ProgresoDiamantes");
        niveles.textoTotalDiamantes = Escena.Con<Text>("/Niveles/ProgresoDiamantes/Total");
        raiz.SetActive(true);
        EngineLoop.Run(0.1f);
        return niveles;
    }

    static InfoBotonNivel[] Botones(GenerarBotonesNiveles niveles)
    {
        // Passing true includes inactive children, so buttons hidden by the layout are still
        // counted.
        return niveles.contentPanel.GetComponentsInChildren<InfoBotonNivel>(true);
    }

    [Fact]
    public void TheLevelSelectShowsSavedResultsLocksUnplayedLevelsAndLoadsTheChosenLevel()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = 0;
        // Level 0 scores 4 s against thresholds 4.4, 9 and 15, earning all three medals plus the
        // one-attempt medal; level 1 gets one failed attempt.
        gestorPartida.ActualizarPuntuacionNivelSel(4f, 4.4f, 9f, 15f, true, false);
        GestorPartida.nivelSel = 1;
        gestorPartida.ActualizarIntentoFallidoNivelSel();
        GestorPartida.nivelSel = -1;
        Input.SetJoysticks("Gamepad");
        GenerarBotonesNiveles niveles = SeleccionNiveles();

        // Only levels 0 and 1 get buttons, while the content panel holds one child per level of
        // the world, the rest being locked tiles; the total "3 / 63" is level 0's three medals.
        InfoBotonNivel[] botones = Botones(niveles);
        Assert.Equal(2, botones.Length);
        Assert.Equal(GestorPartida.NumNivelesEscenario(0), niveles.contentPanel.childCount);
        Assert.Equal("1-1", botones[0].numNivelVeUsuario.text);
        Assert.Equal("4.0s", botones[0].mejorTiempo.text);
        Assert.True(botones[0].medallaHonor.activeSelf && botones[0].medallaPlata.activeSelf && botones[0].medallaBronce.activeSelf);
        Assert.True(botones[0].medallaEnUnIntento.activeSelf);
        Assert.Equal("Muertes:1", botones[1].numMuertes.text);
        Assert.False(botones[1].medallaBronce.activeSelf);
        Assert.Equal("3 / <color=#ffffff80>63</color>", niveles.textoTotalEstrellas.text);
        Assert.Equal("Suburbs", niveles.nombreEscenario.text);
        // With nivelSel at -1 the select lands on level 1, the first one not completed, and the
        // scroll position times (levels - 1) is 1, so the view is on index 1.
        Assert.Equal(1, GestorPartida.nivelSel);
        Assert.Equal(1f, niveles.scrollRect.horizontalNormalizedPosition * (GestorPartida.NumNivelesEscenario(0) - 1), 3);

        EngineLoop.Run(1.2f);
        // After 1.2 s level 1's number takes the cyan focus colour; one step of the axis to the
        // left selects level 0, and Submit loads "5-juego".
        Assert.Equal((Color.cyan.r, Color.cyan.g), (botones[1].numNivelVeUsuario.color.r, botones[1].numNivelVeUsuario.color.g));
        Input.SetAxis("Horizontal", -1f);
        EngineLoop.Step();
        Input.SetAxis("Horizontal", 0f);
        Assert.Equal(0, GestorPartida.nivelSel);
        Input.Press("Submit");
        EngineLoop.Run(0.6f);
        Assert.Equal("5-juego", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ATapOnALevelButtonLoadsItsLevel()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.escenarioSel = 0;
        for (GestorPartida.nivelSel = 0; GestorPartida.nivelSel < 2; GestorPartida.nivelSel++)
            gestorPartida.ActualizarPuntuacionNivelSel(4f, 4.4f, 9f, 15f, true, false);
        GestorPartida.nivelSel = 0;
        InfoBotonNivel[] botones = Botones(SeleccionNiveles());
        Assert.Equal(3, botones.Length);
        botones[2].GetComponent<Button>().onClick.Invoke();
        EngineLoop.Run(0.6f);
        Assert.Equal("5-juego", SceneManager.GetActiveScene().name);
        Assert.Equal(2, GestorPartida.nivelSel);
    }

    [Fact]
    public void OpenDiamondsOfTheNextWorldShowTheirTotalAndSelectTheFirstLevelWithoutTheDiamond()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.escenarioSel = 0;
        for (GestorPartida.nivelSel = 0; GestorPartida.nivelSel < GestorPartida.NumNivelesEscenario(0); GestorPartida.nivelSel++)
            gestorPartida.ActualizarPuntuacionNivelSel(1f, 20f, 21f, 22f, false, GestorPartida.nivelSel != 3);
        GestorPartida.nivelSel = -1;
        GenerarBotonesNiveles niveles = SeleccionNiveles();
        Assert.Equal(3, GestorPartida.nivelSel);
        Assert.Equal("20 / <color=#ffffff80>21</color>", niveles.textoTotalDiamantes.text);
        Assert.True(niveles.progresoDiamentes.activeSelf);
        Assert.True(Botones(niveles)[0].diamanteLleno.activeSelf);
        Assert.False(Botones(niveles)[3].diamanteLleno.activeSelf);
    }

    [Fact]
    public void PinyataLevelSelectHasOneLevelLessInTheLastWorldAndNoMedals()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        // In pinyata mode world 3 shows 18 tiles, buttons for the played level and the next, a
        // best time of "9.0s", no empty honour medal and no star progress.
        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_PINYATA;
        GestorPartida.escenarioSel = 3;
        GestorPartida.nivelSel = 0;
        gestorPartida.ActualizarPuntuacionNivelSelPinyata(9f);
        GestorPartida.nivelSel = -1;
        GenerarBotonesNiveles niveles = SeleccionNiveles();
        Assert.Equal(18, niveles.contentPanel.childCount);
        Assert.Equal(2, Botones(niveles).Length);
        Assert.Equal("9.0s", Botones(niveles)[0].mejorTiempo.text);
        Assert.False(Botones(niveles)[0].medallaHonorVacia.activeSelf);
        Assert.False(niveles.progresoEstrellas.gameObject.activeSelf);
        Assert.Equal(1, GestorPartida.nivelSel);

        // Back from the level select returns to the map scene.
        NoodleBackHandler.backHandlerInstance.PressBack();
        EngineLoop.Run(0.6f);
        Assert.Equal("3-seleccion escenario", SceneManager.GetActiveScene().name);
    }

    static ControlPanelesUI_TheEnd FinDelJuego()
    {
        Escena.Sonidos();
        GameObject raiz = Escena.Inactivo("/TheEnd");
        var fin = raiz.AddComponent<ControlPanelesUI_TheEnd>();
        // Every public field gets an object at /TheEnd/<field name>: Text[] fields four Texts
        // suffixed 0 to 3, GameObject fields an object with a CanvasGroup, the rest a component of
        // the field's type.
        foreach (var campo in typeof(ControlPanelesUI_TheEnd).GetFields())
        {
            string ruta = "/TheEnd/" + campo.Name;
            if (campo.FieldType == typeof(Text[])) campo.SetValue(fin, Enumerable.Range(0, 4).Select(i => Escena.Con<Text>(ruta + i)).ToArray());
            else if (campo.FieldType == typeof(GameObject)) campo.SetValue(fin, Escena.Crear(ruta, typeof(CanvasGroup)));
            else campo.SetValue(fin, Escena.Crear(ruta, campo.FieldType).GetComponent(campo.FieldType));
        }
        raiz.SetActive(true);
        // One step lets the component start before the test reads its texts.
        EngineLoop.Step();
        return fin;
    }

    [Fact]
    public void TheEndingIsTheEndOnlyWithEveryExtraDiamond()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        // The stored name is used in the title, "You made it, Chispa!".
        PlayerPrefs.SetString("10-resultados The End-nombrePetardo", "Chispa");
        PlayerPrefs.SetString("10-resultados The End-generoNombreEsMasculino", "False");
        GestorPartida.escenarioSel = 0;
        GestorPartida.nivelSel = 0;
        // One level with a diamond is not enough: the "not the end" panel shows, with 3/63 stars
        // and 1/21 diamonds for world 0 and 0/54 stars for world 3, and the music clip becomes
        // "the end".
        gestorPartida.ActualizarPuntuacionNivelSel(4f, 4.4f, 9f, 15f, true, true);
        ControlPanelesUI_TheEnd fin = FinDelJuego();
        Assert.True(fin.notTheEnd.activeSelf);
        Assert.False(fin.thisIsTheEnd.activeSelf);
        Assert.Equal("You made it, Chispa!", fin.notTheEnd_Titulo1.text);
        Assert.Equal("3/63", fin.notTheEnd_EstrellasMundos[0].text);
        Assert.Equal("1/21", fin.notTheEnd_DiamantesMundos[0].text);
        Assert.Equal("0/54", fin.notTheEnd_EstrellasMundos[3].text);
        Assert.Equal("the end", GameObject.Find("/Sonidos/MusicaGeneral").GetComponent<AudioSource>().clip.name);
        fin.AccionesPlay();
        EngineLoop.Run(1.6f);
        Assert.Equal("3-seleccion escenario", SceneManager.GetActiveScene().name);

        // Every level of each world before the last is scored with a diamond; the ending is then
        // rebuilt and shows "this is the end", and Submit goes home after 1.6 s.
        for (int e = 0; e < GestorPartida.NumEscenarios() - 1; e++)
            for (int n = 0; n < GestorPartida.NumNivelesEscenario(e); n++)
            {
                GestorPartida.escenarioSel = e;
                GestorPartida.nivelSel = n;
                gestorPartida.ActualizarPuntuacionNivelSel(4f, 4.4f, 9f, 15f, true, true);
            }
        fin = FinDelJuego();
        Assert.True(fin.thisIsTheEnd.activeSelf);
        Assert.Equal("Congratulations!", fin.thisIsTheEnd_Congratulations.text);
        Input.Press("Submit");
        EngineLoop.Run(1.6f);
        Assert.Equal("2-home", SceneManager.GetActiveScene().name);
    }

    // "10-resultados The End Pinyata": its texts, fade and button
    static void FinPinyata()
    {
        // Fills the pinyata ending's panel, fade and texts, and wires its button to
        // AccionesIrHome.
        Escena.Sonidos();
        GameObject raiz = Escena.Inactivo("/TheEnd");
        var fin = raiz.AddComponent<ControlPanelesUI_TheEnd_Pinyata>();
        fin.thisIsTheEnd = Escena.Crear("/TheEnd/ThisIsTheEnd");
        fin.panelFade = Escena.Crear("/TheEnd/Fade", typeof(CanvasGroup));
        fin.thisIsTheEnd_Thanks = Escena.Con<Text>("/TheEnd/ThisIsTheEnd/Thanks");
        fin.thisIsTheEnd_AndRemember = Escena.Con<Text>("/TheEnd/ThisIsTheEnd/AndRemember");
        fin.thisIsTheEnd_Run = Escena.Con<Text>("/TheEnd/ThisIsTheEnd/Run");
        fin.thisIsTheEnd_Boton = Escena.Con<Button>("/TheEnd/ThisIsTheEnd/Boton");
        fin.thisIsTheEnd_Boton.onClick.AddListener(fin.AccionesIrHome);
        raiz.SetActive(true);
    }

    [Fact]
    public void TheLastPinyataLevelEndsInThePinyataEndingThatThanksAndGoesHome()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_PINYATA;
        GestorPartida.escenarioSel = 3;
        // The last pinyata level of world 3, played with a gamepad.
        GestorPartida.nivelSel = GestorPartida.NumNivelesEscenario(3) - 1;
        Input.SetJoysticks("Gamepad");
        EscenaJuego.Crear();
        ControlPanelesUI paneles = EscenaJuego.Paneles();
        // The pinyata end panel's Siguiente button is made the only focus option for the end
        // panel.
        ControlFocoBoton siguiente = Escena.BotonConFoco("/Menu/PanelesUI/PanelFinNivelPinyata/Siguiente", paneles.BotonSiguienteNivelPanelFinNivel);
        paneles.GetComponent<ControlFocoJuego>().opcionesPanelFinNivel = new[] { siguiente };
        // The pinyata ending's objects are built by this handler when that scene loads, so they
        // exist before the test looks them up.
        SceneManager.sceneLoaded += (escena, modo) => { if (escena.name == "10-resultados The End Pinyata") FinPinyata(); };
        EngineLoop.Run(8f);
        // Reaching the water shows the pinyata end panel after 2.5 s with Siguiente focused, and
        // the log holds no "no contemplado" message.
        EscenaJuego.Tocar("agua");
        EngineLoop.Run(2.5f);
        Assert.True(paneles.panelFinNivelPinyata.activeSelf);
        Assert.True(siguiente.TieneElFoco());
        Assert.False(Juego.Registrado("no contemplado"));

        // Submit opens the pinyata ending within 0.7 s, showing "Thanks for playing".
        Input.Press("Submit");
        EngineLoop.Run(0.7f);
        Assert.Equal("10-resultados The End Pinyata", SceneManager.GetActiveScene().name);
        var fin = GameObject.Find("/TheEnd").GetComponent<ControlPanelesUI_TheEnd_Pinyata>();
        Assert.True(fin.thisIsTheEnd.activeSelf);
        Assert.Equal("Thanks for playing", fin.thisIsTheEnd_Thanks.text);
        // The button is clicked twice, and the game still ends up on "2-home" after 1.6 s.
        fin.thisIsTheEnd_Boton.onClick.Invoke();
        fin.thisIsTheEnd_Boton.onClick.Invoke();
        EngineLoop.Run(1.6f);
        Assert.Equal("2-home", SceneManager.GetActiveScene().name);
    }
}
