// What the tests share: a fresh app (engine reset, the game's statics as at process start, its own
// save folder), the first scene's objects as the host creates them, and the log the game writes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Everything here is process-wide and the game's statics are shared between tests, which is why
/// the assembly turns off parallel test runs.
/// </summary>
static class Juego
{
    public static readonly List<string> Log = new List<string>();

    // the game's static fields as a new process has them (right after each class's initialiser)
    static readonly List<KeyValuePair<FieldInfo, object>> inicio = new List<KeyValuePair<FieldInfo, object>>();

    /// <summary>
    /// Runs once per test process, so the snapshot is taken before any test has touched the game's
    /// statics.
    /// </summary>
    static Juego()
    {
        Application.logMessageReceived += (text, stack, type) =>
        {
            Log.Add(text);
            if (type == LogType.Exception) Assert.Fail("the game threw: " + text + "\n" + stack); // a test fails where the game throws
        };
        // Open generic types are skipped because they have no static storage to read.
        foreach (Type t in typeof(GestorPartida).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            // Each class's static initialiser is forced to run first, so the snapshot holds
            // initialised values rather than defaults.
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) inicio.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
        }
    }

    // a new process of the game on a device with no data, or with the data of the given folder
    public static string NuevoProceso(string carpetaDatos = null)
    {
        EngineLoop.Reset();
        // Arrays and lists are restored as copies, so a test that writes into one cannot change
        // the snapshot. Any other reference is put back as the same object.
        foreach (var campo in inicio)
            campo.Key.SetValue(null, campo.Value is Array a ? a.Clone() : campo.Value is IList l ? Activator.CreateInstance(l.GetType(), l) : campo.Value);
        Application.systemLanguage = SystemLanguage.English;
        // A fresh GUID folder per process means there is no saved data. Passing an earlier folder
        // back acts as a restart on the same device.
        Application.persistentDataPath = carpetaDatos ?? Path.Combine(Path.GetTempPath(), "petardo-tests", Guid.NewGuid().ToString());
        Log.Clear();
        return Application.persistentDataPath;
    }

    // the first scene as the host builds it: "/GestorPartida" and "/GestorGameCenter", started
    public static GestorPartida Arrancar()
    {
        var gp = new GameObject("GestorPartida") { tag = "GestorPartida" };
        GestorPartida gestorPartida = gp.AddComponent<GestorPartida>();
        gp.AddComponent<ControlVerFocoOpcionSeleccionada>();
        new GameObject("GestorGameCenter") { tag = "GestorGameCenter" }.AddComponent<GestorGameCenter>();
        EngineLoop.Step();
        return gestorPartida;
    }

    // steps the loop (in real time too, for what waits on the network) until the condition holds
    public static void EsperarA(Func<bool> condicion, int segundos = 20)
    {
        var reloj = Stopwatch.StartNew();
        while (!condicion())
        {
            // The timeout is wall-clock time and is checked before each step, so a condition that
            // never holds fails after 20 seconds by default.
            Assert.True(reloj.Elapsed.TotalSeconds < segundos, "timed out");
            EngineLoop.Step();
            Thread.Sleep(2);
        }
    }

    public static bool Registrado(string texto) { return Log.Any(l => l.Contains(texto)); }
}
