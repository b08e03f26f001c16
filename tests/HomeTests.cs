/*
 * Tests the home screen: the Play button's scene change, the options panel, the lives shop with
 * its video, free, interstitial and paid offers, the lives counting panel, and gamepad focus. Each
 * test starts a new process, starts the game and opens the home with Escena.Home. It then calls
 * the screen's handlers directly and advances engine time, so panels can fade in and out before it
 * asserts on texts, PlayerPrefs and the game manager's lives. AbrirHome and PedirEnLaTienda hold
 * the shared opening steps. In these tests the lives count starts at 10.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
    static ControlPanelesUI_Intro AbrirHome()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        ControlPanelesUI_Intro ui = Escena.Home();
        // Two seconds let the home finish coming in; the Play test shows that half a second is too
        // early for input.
        EngineLoop.Run(2f);
        return ui;
    }

    // the lives shop opened from the home, then one of its offers asked for
    static void PedirEnLaTienda(ControlPanelesUI_Intro ui, System.Action oferta)
    {
        // One second after opening the shop and another after asking, so the question panel is
        // already showing when the caller answers it.
        ui.BotonObtenerVidasHome();
        EngineLoop.Run(1f);
        oferta();
        EngineLoop.Run(1f);
    }

    /// <summary>
    /// Uses Escena.Buscar, which the tests also use to reach inactive objects.
    /// </summary>
    static Text Texto(string ruta) { return Escena.Buscar(ruta).GetComponent<Text>(); }

    /// <summary>
    /// Reads the lives from the GestorPartida on "/GestorPartida", the object that is kept across
    /// the scene change to game-type selection.
    /// </summary>
    static int Vidas() { return GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().VidasActuales(); }

    [Fact]
    public void PlayGoesToTheGameTypeSceneOnceAndTheGameManagerStays()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        ControlPanelesUI_Intro ui = Escena.Home();
        EngineLoop.Run(0.5f);
        Assert.Equal("Play", ui.textoBotonPlay.text);
        ui.AccionesPlay(); // too early: the home is still fading in
        EngineLoop.Run(1f);
        // The active scene is still the home, "1-inicio".
        Assert.Equal("1-inicio", SceneManager.GetActiveScene().name);

        // This is 3.2 s after opening the home. The second press comes before any engine step has
        // run.
        EngineLoop.Run(1.7f);
        Assert.Equal(1f, ui.textoBotonPlay.color.a, 2); // the Play label's blink waits shown in its second loop
        ui.AccionesPlay();
        ui.AccionesPlay();
        EngineLoop.Run(0.6f);
        // 0.6 s later the game-type scene is active. GestorPartida is kept, while the home's
        // Canvas is gone.
        Assert.Equal("2.1-seleccion tipo juego", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("/GestorPartida"));
        Assert.Null(GameObject.Find("/Canvas"));
    }

    [Fact]
    public void TheOptionsPanelSwitchesEachSettingAndSavesIt()
    {
        ControlPanelesUI_Intro ui = AbrirHome();
        ui.MostrarPanelOpcionesConfiguracion();
        EngineLoop.Run(1f);
        // Opening the options sets Time.timeScale to 0; closing them sets it back to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(ui.panelOpcionesConfiguracion.activeSelf);
        string opciones = "/Canvas/PanelOpcionesConfiguracion/MargenesSeguridad/PanelCentral/PanelOpciones/";

        // Each setting is toggled once from its starting value, and every label and saved value is
        // checked after one second.
        ui.BotonMusicaPanelOpcionesConfiguracion();
        ui.BotonTipoControlPanelOpcionesConfiguracion();
        ui.BotonMarcadorTiempoPanelOpcionesConfiguracion();
        ui.BotonModoDaltonicoPanelOpcionesConfiguracion();
        ui.BotonTransicionesRapidasPanelOpcionesConfiguracion();
        ui.BotonHapticFeedbackPanelOpcionesConfiguracion();
        EngineLoop.Run(1f);
        Assert.Equal("Music: off", Texto(opciones + "BotonMusica/Text").text);
        Assert.Equal(0f, GameObject.Find("/Sonidos/MusicaGeneral").GetComponent<AudioSource>().volume);
        Assert.Equal("Controls: stick", Texto(opciones + "BotonTipoControl/Text").text);
        Assert.Equal("Time marker: on", Texto(opciones + "BotonMarcadorTiempo/Text").text);
        Assert.Equal("Colour-blind mode: on", Texto(opciones + "BotonModoDaltonico/Text").text);
        Assert.Equal("Fast transitions: on", Texto(opciones + "BotonTransicionesRapidas/Text").text);
        Assert.Equal("Vibration: off", Texto(opciones + "BotonHapticFeedback/Text").text);
        // The default of 99 makes a key that was never saved fail the check instead of reading as
        // 0. The saved values are 0, 0, 1, 1, 1 and -1, in the order of the keys.
        Assert.Equal(new[] { 0, 0, 1, 1, 1, -1 }, new[] { "volumenMusica", "controlDireccionConBotones", "mostrarMarcadorEnergia",
            "mostrarModoDaltonico", "mostrarTransicionesRapidas", "idHapticFeedbackExplosionType" }.Select(k => PlayerPrefs.GetInt(k, 99)));

        ui.BotonIdiomaPanelOpcionesConfiguracion();
        EngineLoop.Run(1f);
        // Choosing Spanish and closing the language panel relabels both the option ("Idioma:
        // Español") and the home's Play button ("Jugar").
        ui.BotonSeleccionIdiomaPanelIdiomas("Spanish");
        ui.BotonCerrarPanelIdiomas();
        EngineLoop.Run(1f);
        Assert.Equal("Idioma: Español", Texto(opciones + "BotonIdioma/Text").text);
        Assert.Equal("Jugar", ui.textoBotonPlay.text);

        ui.BotonCerrarPanelOpcionesConfiguracion();
        EngineLoop.Run(1f);
        Assert.False(ui.panelOpcionesConfiguracion.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ARewardedVideoAsksFirstThenAddsTenLivesWhichThePanelCountsUp()
    {
        ControlPanelesUI_Intro ui = AbrirHome();
        PedirEnLaTienda(ui, ui.ObtenerMasPetardosPropaganda);
        Assert.Equal("Watch a video to get 10 firecrackers?", Texto("/Canvas/PanelPregunta/Contenido/PanelCentral/TextoPregunta").text);
        // Cancelling the video question leaves the lives at 10. Accepting it raises them to 20 and
        // opens the lives panel.
        ui.BotonCancelarPanelPregunta();
        EngineLoop.Run(1f);
        Assert.False(ui.panelPregunta.activeSelf);
        Assert.Equal(10, Vidas());

        ui.ObtenerMasPetardosPropaganda();
        EngineLoop.Run(1f);
        ui.BotonAceptarPanelPregunta();
        EngineLoop.Run(2f);
        Assert.Equal(20, Vidas());
        Assert.True(ui.panelVidas.activeSelf);
        // Four more seconds let the panel count up to "20" and close. The home counter then shows
        // "20" and time is running again.
        EngineLoop.Run(4f);
        Assert.Equal("20", Texto("/Canvas/PanelVidas/MargenesSeguridad/PanelCentral/NumPetardosActual").text);
        Assert.False(ui.panelVidas.activeSelf);
        Assert.Equal("20", ui.numPetardos.text);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheLivesPanelsContinueButtonSkipsTheCount()
    {
        ControlPanelesUI_Intro ui = AbrirHome();
        // The lives become 15 first, and then the panel counts from 10 to 15.
        GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().IncrementarNumVidas(5);
        ui.MostrarVidasObtenidasYReiniciarPartida(10, 15);
        EngineLoop.Run(1.2f);
        Assert.Equal("10", Texto("/Canvas/PanelVidas/MargenesSeguridad/PanelCentral/NumPetardosActual").text);
        // The Continue handler shows the final "15" at once, with no engine step, and the panel
        // has closed a second later.
        ui.CerrarAnimacionVidasObtenidasDesdeBotonContinuarPanelVidas();
        Assert.Equal("15", Texto("/Canvas/PanelVidas/MargenesSeguridad/PanelCentral/NumPetardosActual").text);
        EngineLoop.Run(1f);
        Assert.False(ui.panelVidas.activeSelf);
    }

    [Fact]
    public void FreeFirecrackersAskForNotificationsThenAreCollected()
    {
        ControlPanelesUI_Intro ui = AbrirHome();
        // The key holds DateTime.ToString of eleven minutes ago, and the shop then offers "2" free
        // firecrackers. A later test writes an hour ago and gets "5".
        PlayerPrefs.SetString("hURPG", DateTime.Now.AddMinutes(-11).ToString());
        ui.BotonObtenerVidasHome();
        EngineLoop.Run(1f);
        Assert.Equal("2", Texto("/Canvas/PanelObtenerVidas/MargenesSeguridad/PanelCentral/BotonMasPetardosGratis/NumPetardos").text);

        ui.ObtenerMasPetardosGratis();
        EngineLoop.Run(1f);
        Assert.Equal("Shall we tell you when you have new firecrackers?", Texto("/Canvas/PanelPregunta/Contenido/PanelCentral/TextoPregunta").text);
        // Accepting the notification question grants permission, adds the 2 firecrackers (10 to
        // 12) and empties the accumulated stock.
        ui.BotonAceptarPanelPregunta();
        EngineLoop.Run(1f);
        Assert.True(GestorNotificaciones.UserPermission());
        Assert.Equal(12, Vidas());
        Assert.Equal(0, ControlPetardosGratis.NumPetardosAcumulados());
    }

    [Fact]
    public void FiftyLivesForInterstitialsLockTheOtherOffersUntilSpent()
    {
        ControlPanelesUI_Intro ui = AbrirHome();
        PedirEnLaTienda(ui, ui.ObtenerMasPetardosIntersitialAds);
        // Accepting the interstitial offer adds 50 lives (10 to 60) and leaves 50 still to be
        // spent. It also shows the lock panel with "50 firecrackers to go" and disables the
        // free-firecrackers button.
        ui.BotonAceptarPanelPregunta();
        EngineLoop.Run(1f);
        Assert.Equal(60, Vidas());
        Assert.Equal(50, ControlIntersitialAds.NumPetardosIntersitialAdsActivo());
        Assert.True(ui.panelObtenerVidas.transform.Find("MargenesSeguridad/PanelCentral-2/PanelBloqueoIntersitialAds").gameObject.activeSelf);
        Assert.Equal("50 firecrackers to go", ui.panelObtenerVidas.transform.Find("MargenesSeguridad/PanelCentral-2/PanelBloqueoIntersitialAds/Label-locked").GetComponent<Text>().text);
        Assert.False(ui.panelObtenerVidas.transform.Find("MargenesSeguridad/PanelCentral/BotonMasPetardosGratis").GetComponent<Button>().enabled);
    }

    [Fact]
    public void InfiniteLivesAreRefusedByTheUnpaidStoreAndRestoreFindsNothing()
    {
        ControlPanelesUI_Intro ui = AbrirHome();
        PedirEnLaTienda(ui, ui.ObtenerMasPetardosInfinitos);
        Assert.Equal("Buy infinite firecrackers?", Texto("/Canvas/PanelPregunta/Contenido/PanelCentral/TextoPregunta").text);
        // With no payment made, the store refuses the purchase: the error panel reads "Purchase
        // not made" and the lives stay finite.
        ui.BotonAceptarPanelPregunta();
        EngineLoop.Run(2f);
        Assert.True(ui.panelErrorObtenerVidas.activeSelf);
        Assert.Equal("Purchase not made", Texto("/Canvas/PanelErrorObtenerVidas/PanelCentral/Titulo").text);
        Assert.False(GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().HayVidasInfinitas());

        // Back returns to the shop. Restoring purchases then logs "nothing to restore" and changes
        // nothing.
        NoodleBackHandler.backHandlerInstance.PressBack();
        EngineLoop.Run(1.5f);
        Assert.True(ui.panelObtenerVidas.activeSelf);
        ui.ActionsRestorePurchases();
        EngineLoop.Run(1f);
        Assert.True(Juego.Registrado("nothing to restore"));
        Assert.False(GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().HayVidasInfinitas());
        Assert.True(ui.panelObtenerVidas.activeSelf);
    }

    [Fact]
    public void APaidPurchaseGivesInfiniteLivesAndHidesTheLivesButton()
    {
        ControlPanelesUI_Intro ui = AbrirHome();
        // The purchase handler's Paid flag is set before asking, so the same request succeeds. The
        // result is infinite lives, a hidden lives button on the home and no error panel.
        NoodleIAPHandler.instance.Paid = true;
        PedirEnLaTienda(ui, ui.ObtenerMasPetardosInfinitos);
        ui.BotonAceptarPanelPregunta();
        EngineLoop.Run(6f);
        Assert.True(GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().HayVidasInfinitas());
        Assert.False(ui.botonObtenerVidasHome.activeSelf);
        Assert.False(ui.panelErrorObtenerVidas.activeSelf);
    }

    [Fact]
    public void AFullStockOfFreeFirecrackersPopsUpAndClaimOpensTheShop()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        // Set before the home opens, a timestamp an hour old makes the popup show on arrival.
        // Claim closes the popup and opens the shop offering "5".
        PlayerPrefs.SetString("hURPG", DateTime.Now.AddHours(-1).ToString());
        ControlPanelesUI_Intro ui = Escena.Home();
        EngineLoop.Run(2f);
        Assert.True(ui.panelPopupNuevosPetardos.activeSelf);
        ui.BotonClaimPanelPopupNuevosPetardos();
        EngineLoop.Run(2f);
        Assert.False(ui.panelPopupNuevosPetardos.activeSelf);
        Assert.True(ui.panelObtenerVidas.activeSelf);
        Assert.Equal("5", Texto("/Canvas/PanelObtenerVidas/MargenesSeguridad/PanelCentral/BotonMasPetardosGratis/NumPetardos").text);
    }

    [Fact]
    public void TheGamepadMovesTheFocusAndSubmitPressesTheFocusedButton()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        // The gamepad is reported before the home opens.
        Input.SetJoysticks("Gamepad");
        string pulsado = null;
        // Two focus buttons, linked right and left, each recording which one was pressed. Only
        // jugar has a Foco object, which is shown while it holds the focus.
        ControlFocoBoton jugar = Escena.BotonConFoco("/Menu/Jugar", () => pulsado = "jugar");
        ControlFocoBoton vidas = Escena.BotonConFoco("/Menu/Vidas", () => pulsado = "vidas");
        jugar.derecha = vidas;
        vidas.izquierda = jugar;
        jugar.gameObjectFoco = Escena.Crear("/Menu/Jugar/Foco");
        ControlPanelesUI_Intro ui = Escena.Home();
        // The home's focus control gets both buttons, and after 1.5 s jugar holds the focus.
        ui.GetComponent<ControlFocoHome>().opcionesMenuPrincipal = new[] { jugar, vidas };
        EngineLoop.Run(1.5f);
        Assert.True(jugar.TieneElFoco());
        Assert.True(jugar.gameObjectFoco.activeSelf);

        // One step with the stick to the right moves the focus to vidas. The axis is zeroed before
        // the next step, so the focus moves only once.
        Input.SetAxis("Horizontal", 1f);
        EngineLoop.Step();
        Input.SetAxis("Horizontal", 0f);
        Assert.True(vidas.TieneElFoco());
        Assert.False(jugar.TieneElFoco());
        EngineLoop.Step();
        // Submit presses the focused button, so vidas' action runs.
        Input.Press("Submit");
        EngineLoop.Step();
        Assert.Equal("vidas", pulsado);
    }
}
