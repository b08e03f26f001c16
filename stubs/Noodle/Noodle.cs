// Stand-ins for the publisher's Noodle SDK (back-button stack, ads, in-app purchases, Flurry analytics,
// share, news, Google Play sign-in). Nothing is sent anywhere: calls are logged. The back stack is real;
// the store answers unpaid and signs nobody in.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoodleBackHandler
{
    public delegate void BackDelegate();

    public static NoodleBackHandler backHandlerInstance { get; private set; } = new NoodleBackHandler();

    public bool backEnabled = true;
    readonly Stack<BackDelegate> stack = new Stack<BackDelegate>();

    static NoodleBackHandler() { EngineLoop.Resetting += () => backHandlerInstance = new NoodleBackHandler(); }

    public void PushToBackStack(BackDelegate backDelegate) { stack.Push(backDelegate); }

    public void PopStack() { if (stack.Count > 0) stack.Pop(); }

    // the device's back key: the delegate on top runs (it pops itself, as the game's delegates do)
    public void PressBack()
    {
        if (backEnabled && stack.Count > 0) stack.Peek()();
    }
}

public static class NoodleNewsClient
{
    public static void StartSession(string store, bool limitTracking)
    {
        Debug.Log("[Noodle] news session started (store " + store + ", limit tracking " + limitTracking + ")");
    }

    public static void ShowMoreGames() { Debug.Log("[Noodle] ShowMoreGames"); }
}

public static class NoodleAdHandler
{
    public static void InitAds(bool trackingAllowed) { Debug.Log("[Noodle] ads initialised (personalised " + trackingAllowed + ")"); }

    public static void showInterstitialAd() { Debug.Log("[Noodle] interstitial ad shown"); }

    public static bool isVideoAdAvailable() { return true; }

    public static void setShownListener(Action<bool> listener) { Debug.Log("[Noodle] ad shown listener set"); }

    public static void test() { Debug.Log("[Noodle] ad test"); }
}

public static class NoodleFlurryHandler
{
    static void Log(string e) { Debug.Log("[Flurry] " + e); }
    public static void StartFlurry() { Log("session started"); }
    public static void adsEnabled() { Log("adsEnabled"); }
    public static void firstCompleteLevel(int escenario, int nivel) { Log("firstCompleteLevel " + escenario + "-" + nivel); }
    public static void completeLevel(int escenario, int nivel) { Log("completeLevel " + escenario + "-" + nivel); }
    public static void firstCompleteLevelPinyata(int escenario, int nivel) { Log("firstCompleteLevelPinyata " + escenario + "-" + nivel); }
    public static void completeLevelPinyata(int escenario, int nivel) { Log("completeLevelPinyata " + escenario + "-" + nivel); }
    public static void lostLife(int escenario, int nivel) { Log("lostLife " + escenario + "-" + nivel); }
    public static void lostLifePinyata(int escenario, int nivel) { Log("lostLifePinyata " + escenario + "-" + nivel); }
    public static void freeLivesClaimed(int lives) { Log("freeLivesClaimed " + lives); }
    public static void incentivizedLivesButtonPressed() { Log("incentivizedLivesButtonPressed"); }
    public static void purchaseInfiniteButtonPressed() { Log("purchaseInfiniteButtonPressed"); }
}

public static class NoodleGPGSHandler
{
    public static bool ShouldAutoLogin() { return true; }

    public static void init() { Debug.Log("[Noodle] Google Play Games init"); }
}

public static class NoodleShareHandler
{
    public static void Share(Texture2D image) { Debug.Log("[Noodle] share " + (image != null ? image.name : "")); }
}

// the store: nothing is paid or restored unless a test itself sets Paid
public class NoodleIAPHandler
{
    public static NoodleIAPHandler instance { get; private set; } = new NoodleIAPHandler();

    public bool Paid;

    static NoodleIAPHandler() { EngineLoop.Resetting += () => instance = new NoodleIAPHandler(); }

    public string InfiniteLivesPrice() { return string.Empty; }

    public void buyInfinite()
    {
        Debug.Log("[Noodle] buy infinite lives: " + (Paid ? "paid" : "not paid"));
        if (Paid) Tell("ActualizarOpcionVidasInfinitas", true);
        Tell("ConfirmarObtenerMasPetardosInfinitos", Paid);
    }

    public void restore()
    {
        Debug.Log("[Noodle] restore purchases: " + (Paid ? "infinite lives" : "nothing to restore"));
        if (Paid) Tell("ActualizarOpcionVidasInfinitas", true);
        Tell("ConfirmarFinRestorePurchases", null);
    }

    // the plug-in answers the game's scripts by message, as Unity plug-ins do
    static void Tell(string message, object value)
    {
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>())
            g.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
    }
}
