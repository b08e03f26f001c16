/*
 * Sequences the end-of-level screen and the move to the next or repeated level. The two Iniciar
 * entry points run the same timeline: a faint fade straight away, a splash sound at 0.1 s, the
 * music volume change at 0.7 s, then at 1.5 s a stronger fade and the story or piñata results
 * panel. Level changes go through ControlCargaNiveles.PermisoCargarNivel first, then fade for 0.5
 * s before loading. The music controller is optional; every use checks it for null.
 */
using UnityEngine;
using System.Collections;

public class ControlMenuFinPuzzle : MonoBehaviour
{
    public ControlCargaNiveles controlCargaNiveles;
    public ControlPanelesUI controlPanelesUI;
    ControlMusicaGeneral controlMusicaGeneral;

    void Awake()
    {
        // The music object may be absent, in which case controlMusicaGeneral stays null and every
        // music step is skipped.
        GameObject musicaGeneral = GameObject.Find("/Sonidos/MusicaGeneral");
        if (musicaGeneral != null)
        {
            controlMusicaGeneral = musicaGeneral.GetComponent<ControlMusicaGeneral>();
        }
    }

    public void IniciarMenuFinPuzzle(GestorPartida.PuntuacionNivel puntuacionNivel, GestorPartida.PuntuacionNivel puntuacionNivelPartidasAnteriores)
    {
        controlPanelesUI.FadeInPanelFondo(0.01f, 0.1f);

        StartCoroutine(ProgramarSonidoChapuzon());

        StartCoroutine(ProgramarVerPuntuacion(puntuacionNivel, puntuacionNivelPartidasAnteriores));
    }

    IEnumerator ProgramarSonidoChapuzon()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("/Sonidos/Chapuzon").GetComponent<AudioSource>().Play();
    }

    IEnumerator ProgramarVerPuntuacion(GestorPartida.PuntuacionNivel puntuacionNivel, GestorPartida.PuntuacionNivel puntuacionNivelPartidasAnteriores)
    {
        // The two waits add up to 1.5 s before the results panel appears.
        yield return new WaitForSeconds(0.7f);
        if (controlMusicaGeneral != null)
        {
            controlMusicaGeneral.ActualizarVolumenMenuFinPuzzle(1.0f);
        }
        yield return new WaitForSeconds(0.8f);

        controlPanelesUI.FadeInPanelFondo(0.7f, 1.0f);
        controlPanelesUI.MostrarPanelFinNivel(puntuacionNivel, puntuacionNivelPartidasAnteriores);
    }

    // Los Piñatapuzzle
    public void IniciarMenuFinPuzzlePinyata(GestorPartida.PuntuacionNivelPinyata puntuacionNivelPinyata, GestorPartida.PuntuacionNivelPinyata puntuacionNivelPinyataPartidasAnteriores)
    {
        controlPanelesUI.FadeInPanelFondo(0.01f, 0.1f);

        StartCoroutine(ProgramarSonidoChapuzon());

        StartCoroutine(ProgramarVerPuntuacionPinyata(puntuacionNivelPinyata, puntuacionNivelPinyataPartidasAnteriores));
    }
    IEnumerator ProgramarVerPuntuacionPinyata(GestorPartida.PuntuacionNivelPinyata puntuacionNivelPinyata, GestorPartida.PuntuacionNivelPinyata puntuacionNivelPinyataPartidasAnteriores)
    {
        yield return new WaitForSeconds(0.7f);
        if (controlMusicaGeneral != null)
        {
            controlMusicaGeneral.ActualizarVolumenMenuFinPuzzle(1.0f);
        }
        yield return new WaitForSeconds(0.8f);

        controlPanelesUI.FadeInPanelFondo(0.7f, 1.0f);
        controlPanelesUI.MostrarPanelFinNivelPinyata(puntuacionNivelPinyata, puntuacionNivelPinyataPartidasAnteriores);
    }

    /// <summary>
    /// Nothing is scheduled when loading is not permitted, so repeated presses do not start extra
    /// loads.
    /// </summary>
    public void IniciarProgramarIrNivelSiguiente()
    {
        if (controlCargaNiveles.PermisoCargarNivel())
        {
            StartCoroutine(ProgramarIrNivelSiguiente());
        }
    }

    public void IniciarProgramarRepetirNivelActual(bool cambioMusica = false)
    {
        if (controlCargaNiveles.PermisoCargarNivel())
        {
            StartCoroutine(ProgramarRepetirNivelActual(cambioMusica));
        }
    }

    /// <summary>
    /// The wait matches duracionFade, so the load starts only after the fade has run its full time.
    /// Game music restarts only when the caller asks for it.
    /// </summary>
    IEnumerator ProgramarRepetirNivelActual(bool cambioMusica = false)
    {
        float duracionFade = 0.5f;
        controlPanelesUI.FadeInPanelFondo(1.0f, duracionFade);
        yield return new WaitForSeconds(duracionFade);

        controlCargaNiveles.CargarNivelActual();

        if (cambioMusica && controlMusicaGeneral != null)
        {
            controlMusicaGeneral.PlayMusicaJuego();
        }
    }

    IEnumerator ProgramarIrNivelSiguiente()
    {
        float duracionFade = 0.5f;
        controlPanelesUI.FadeInPanelFondo(1.0f, duracionFade);
        yield return new WaitForSeconds(duracionFade);

        // Game music restarts only when a next level was loaded, which CargarSiguienteNivel
        // reports as true.
        bool haySiguienteEscenarioNivel = controlCargaNiveles.CargarSiguienteNivel();

        if (haySiguienteEscenarioNivel && controlMusicaGeneral != null)
        {
            controlMusicaGeneral.PlayMusicaJuego();
        }
    }
}
