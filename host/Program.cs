// The start of Petardo Hero here: what the Unity player does for the game's first scene and no more.
// It runs the [RuntimeInitializeOnLoadMethod] methods (Gdpr), creates the scene's root objects that the
// game finds by name and tag and its boot (CargarEscenaHome, which loads "2-home"), runs the frame loop
// for a few seconds in real time, then closes the app (OnApplicationQuit), which saves the game.
// Save data and PlayerPrefs live in ./persistentData.
using System.IO;
using System.Threading;
using Noodle.Gdpr.UI;
using UnityEngine;

static class Program
{
    static void Main()
    {
        EngineLoop.RunInitializeOnLoadMethods(typeof(GestorPartida).Assembly);

        var gestorPartida = new GameObject("GestorPartida") { tag = "GestorPartida" };
        gestorPartida.AddComponent<GestorPartida>();
        gestorPartida.AddComponent<ControlVerFocoOpcionSeleccionada>();
        var gestorGameCenter = new GameObject("GestorGameCenter") { tag = "GestorGameCenter" };
        gestorGameCenter.AddComponent<GestorGameCenter>();
        new GameObject("CargarEscenaHome").AddComponent<CargarEscenaHome>(); // the first scene's boot: loads "2-home"

        for (int frame = 0; frame < 4 * 60; frame++)
        {
            if (GdprConsentPopupWindow.IsOpen) GdprConsentPopupWindow.Answer(true); // the player accepts
            EngineLoop.Step(1f / 60f);
            Thread.Sleep(16);
        }
        System.Console.WriteLine("[host] scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        EngineLoop.Quit();
        string save = Path.Combine(Application.persistentDataPath, "SlotA0.dat");
        System.Console.WriteLine("[host] app closed; saved game: " + (File.Exists(save) ? save : "none"));
    }
}
