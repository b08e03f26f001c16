/*
 * Checks the lives economy outside any level: reminder notifications, free firecrackers that build
 * up over time, and packs of lives tied to interstitial ads. Scheduled reminders are read back
 * from EtceteraAndroid.Scheduled, past time is made by storing an earlier timestamp in PlayerPrefs
 * before calling ActualizarEstado, and ad spacing is checked by running the loop.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class LivesTests
{
    [Fact]
    public void RemindersAreScheduledWithTheUsersPermissionAndCancelledWithInfiniteLives()
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        // Nothing is scheduled until the user grants permission; then three reminders come at 5 h,
        // 24 h and 7 days (18000, 86400 and 604800 s), all with the free-firecracker text, and
        // turning on infinite lives clears them.
        GestorNotificaciones.UpdateNotificationsScheduling();
        Assert.Empty(EtceteraAndroid.Scheduled);

        GestorNotificaciones.EnableUserPermission();
        GestorNotificaciones.UpdateNotificationsScheduling();
        Assert.Equal(new long[] { 5 * 3600, 24 * 3600, 7 * 24 * 3600 }, EtceteraAndroid.Scheduled.Select(n => n.secondsFromNow));
        Assert.All(EtceteraAndroid.Scheduled, n => Assert.Equal(Idioma.Texto("GestorNotificaciones-PetardosGratis"), n.subtitle));

        gestorPartida.ActualizarOpcionVidasInfinitas(true);
        GestorNotificaciones.UpdateNotificationsScheduling();
        Assert.Empty(EtceteraAndroid.Scheduled);
    }

    [Fact]
    public void TheLifeReminderNeedsALostLifeAndThePackOfLivesHasItsOwnText()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        GestorNotificaciones.EnableUserPermission();
        // After FreeLives(1) only the reminders with request codes 2 and 3 are scheduled; a pack
        // of 5 keeps those codes but switches their text to the pop-up one.
        GestorNotificaciones.FreeLives(1);
        GestorNotificaciones.UpdateNotificationsScheduling();
        Assert.Equal(new[] { 2, 3 }, EtceteraAndroid.Scheduled.Select(n => n.requestCode));

        ControlIntersitialAds.IniciarIntersitialAds(5);
        GestorNotificaciones.UpdateNotificationsScheduling();
        Assert.Equal(new[] { 2, 3 }, EtceteraAndroid.Scheduled.Select(n => n.requestCode));
        Assert.All(EtceteraAndroid.Scheduled, n => Assert.Equal(Idioma.Texto("GestorNotificaciones-PetardosPopUp"), n.subtitle));
    }

    [Fact]
    public void FreeFirecrackersGrowEveryFiveMinutesAndAreCollected()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        // Eleven minutes at one firecracker per five minutes gives 2, with 1 minute into the next,
        // a progress of 1/5 = 0.2; collecting returns the 2 and leaves none.
        PlayerPrefs.SetString("hURPG", DateTime.Now.AddMinutes(-11).ToString());
        ControlPetardosGratis.ActualizarEstado();
        Assert.Equal(2, ControlPetardosGratis.NumPetardosAcumulados());
        Assert.InRange(ControlPetardosGratis.ProgresoProximoPetardo(), 0.15f, 0.25f);

        Assert.Equal(2, ControlPetardosGratis.RecogerPetardosGratis());
        Assert.Equal(0, ControlPetardosGratis.NumPetardosAcumulados());
    }

    [Fact]
    public void FreeFirecrackersStopAtFiveAndWaitUnchangedWhileAPackOfLivesIsActive()
    {
        string datos = Juego.NuevoProceso();
        Juego.Arrancar();
        // An hour would make 12, but the count stops at 5; while a pack is active no pop-up is
        // allowed, and ending the pack leaves the 5 unchanged.
        PlayerPrefs.SetString("hURPG", DateTime.Now.AddHours(-1).ToString());
        ControlPetardosGratis.ActualizarEstado();
        Assert.Equal(5, ControlPetardosGratis.NumPetardosAcumulados());

        ControlIntersitialAds.IniciarIntersitialAds(1);
        ControlPetardosGratis.ActualizarEstado();
        Assert.False(ControlPetardosGratis.PermitirPanelPopupNuevosPetardos());
        ControlIntersitialAds.FinalizarIntersitialAdsPorFinVidas();
        ControlPetardosGratis.ActualizarEstado();
        Assert.Equal(5, ControlPetardosGratis.NumPetardosAcumulados());

        ControlIntersitialAds.IniciarIntersitialAds(1);
        // The same data folder is reused after restarting, so the collection was saved and nothing
        // is left to collect.
        Assert.Equal(5, ControlPetardosGratis.RecogerPetardosGratis()); // collected while waiting, then the app restarts
        EngineLoop.Quit();
        Juego.NuevoProceso(datos);
        Juego.Arrancar();
        Assert.Equal(0, ControlPetardosGratis.RecogerPetardosGratis());
    }

    [Fact]
    public void InterstitialsOfAPackOfLivesAreShownAtMostEveryTwentyFiveSeconds()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        // After 26 s an ad is allowed; showing it logs the message and withdraws permission until
        // another 26 s have passed; once the pack reports 0 firecrackers, permission is no longer
        // given.
        ControlIntersitialAds.IniciarIntersitialAds(3);
        EngineLoop.Run(26f);
        Assert.True(ControlIntersitialAds.PermisoMostrarInterstitialAd());
        ControlIntersitialAds.MostrarInterstitialAd();
        Assert.True(Juego.Registrado("[Noodle] interstitial ad shown"));
        Assert.False(ControlIntersitialAds.PermisoMostrarInterstitialAd());
        EngineLoop.Run(26f);
        Assert.True(ControlIntersitialAds.PermisoMostrarInterstitialAd());
        Assert.Equal(0, ControlIntersitialAds.NumPetardosIntersitialAdsActivo());
        Assert.False(ControlIntersitialAds.PermisoMostrarInterstitialAd());
    }

    [Fact]
    public void APackOfLivesIsNeverLargerThanTheLivesLeft()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        // A fresh game has 10 lives, so a pack of 50 is cut to 10.
        ControlIntersitialAds.IniciarIntersitialAds(50);
        Assert.Equal(10, ControlIntersitialAds.NumPetardosIntersitialAdsActivo());
    }
}
