using UnityEngine;

using DG.Tweening;
using System;

/// <summary>
/// Drives the AudioSource on this object. Each Play method sets a clip and a base volume, then
/// scales that volume by the user's music preference.
/// </summary>
public class ControlMusicaGeneral : MonoBehaviour
{
    public static ControlMusicaGeneral instance; // Instancia singleton
    public AudioClip musicaHome;
    public float volumenHome;

    public AudioClip musicaMenus;
    public float volumenMenus;

    public AudioClip musicaTheEnd;
    public float volumenTheEnd;

    public AudioClip[] musicaJuego;
    public float volumenJuego;

    private Tweener fadeMusica;
    private DateTime ultimoInicioMusicaJuego;

    /// <summary>
    /// This is the base volume of the current track. The stored preference (0–100) multiplies it.
    /// For example, 0.8 * 50/100 gives 0.4.
    /// </summary>
    private float volumenReferenciaMusicaActual;


    private enum TipoMusicaActiva
    {
        Ninguna,
        Home,
        Menus,
        Juego,
        TheEnd
    }
    private TipoMusicaActiva tipoMusicaActiva = TipoMusicaActiva.Ninguna;


    private void Start()
    { 
        // Este metodo singleton hace que sea posible acceder a esta instancia de manera estatica desde otros scripts
        instance = this;

    }

    public void ActualizarVolumenSegunPreferenciasUsuario(float duracionFade = 0.0f)
    {
        float volumenUsuario = PlayerPrefs.GetInt("volumenMusica", 100) / 100.0f;

        // El volumen de referencia se obtiene por programación, no se guarda en Pref, y varía dependiendo de cuál es la música activa
        if (fadeMusica != null)
        {
            // The running fade is killed first so two tweens never fight over the volume. With the
            // default duration of 0, the new volume applies at once.
            fadeMusica.Kill(false);
        }

        fadeMusica = GetComponent<AudioSource>().DOFade(volumenReferenciaMusicaActual * volumenUsuario, duracionFade).SetEase(Ease.Linear);     
    }

    public void ActualizarVolumenMenuPause(float duracionFade = 0.0f)
    {
        float volumenUsuario = PlayerPrefs.GetInt("volumenMusica", 100) / 100.0f;

        // El volumen de referencia se obtiene por programación, no se guarda en Pref, y varía dependiendo de cuál es la música activa
        if (fadeMusica != null)
        {
            fadeMusica.Kill(false);
        }

        // This is half the normal level. For example, 0.8 base at 100% gives 0.4.
        fadeMusica = GetComponent<AudioSource>().DOFade( (volumenReferenciaMusicaActual * volumenUsuario) / 2, duracionFade).SetEase(Ease.Linear);     
    }

    public void ActualizarVolumenMenuFinPuzzle(float duracionFade = 0.0f)
    {
        float volumenUsuario = PlayerPrefs.GetInt("volumenMusica", 100) / 100.0f;

        // El volumen de referencia se obtiene por programación, no se guarda en Pref, y varía dependiendo de cuál es la música activa
        if (fadeMusica != null)
        {
            fadeMusica.Kill(false);
        }

        // This is a third of the normal level. For example, 0.9 base at 100% gives 0.3.
        fadeMusica = GetComponent<AudioSource>().DOFade( (volumenReferenciaMusicaActual * volumenUsuario) / 3, duracionFade).SetEase(Ease.Linear);  
    }

    public void PlayMusicaHome()
    {
        if (fadeMusica != null)
        {
            fadeMusica.Kill(false);
        }

        GetComponent<AudioSource>().clip = musicaHome;
        volumenReferenciaMusicaActual = volumenHome;

        ActualizarVolumenSegunPreferenciasUsuario();
        GetComponent<AudioSource>().Play();
        tipoMusicaActiva = TipoMusicaActiva.Home;
    }

    public void PlayMusicaMenus()
    {
        if (fadeMusica != null)
        {
            fadeMusica.Kill(false);
        }

        // Only story mode gets the menus track. Other modes reuse the home clip and volume, but
        // the type is still recorded as Menus.
        if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_HISTORIA)
        {
            GetComponent<AudioSource>().clip = musicaMenus;
            volumenReferenciaMusicaActual = volumenMenus;
        }else{
            GetComponent<AudioSource>().clip = musicaHome;
            volumenReferenciaMusicaActual = volumenHome;
        }
        
        
        ActualizarVolumenSegunPreferenciasUsuario();
        GetComponent<AudioSource>().Play();
        tipoMusicaActiva = TipoMusicaActiva.Menus;
    }

    public void PlayMusicaTheEnd()
    {
        if (fadeMusica != null)
        {
            fadeMusica.Kill(false);
        }

        GetComponent<AudioSource>().clip = musicaTheEnd;
        volumenReferenciaMusicaActual = volumenTheEnd;

        ActualizarVolumenSegunPreferenciasUsuario();
        GetComponent<AudioSource>().Play();
        tipoMusicaActiva = TipoMusicaActiva.TheEnd;
    }

    public void PlayMusicaJuego()
    {
        if (fadeMusica != null)
        {
            fadeMusica.Kill(false);
        }

        // If a gameplay track started under 30 s ago, the same track is kept and only faded back
        // up over 1 s.
        if (RetenerMusicaJuego())
        {
            ActualizarVolumenSegunPreferenciasUsuario(1.0f); // Para que suba suavemente
        }else{

            // Se escogen tracks hasta que sea uno diferente al que esta sonando
            AudioClip clipSelNuevo;
            // musicaJuego must not be empty. With one track the loop exits after one pick. With
            // more, it repeats until the pick differs from the current clip.
            do
            {
                clipSelNuevo = musicaJuego[ UnityEngine.Random.Range(0, musicaJuego.Length) ];
            } while (musicaJuego.Length > 1 && GetComponent<AudioSource>().clip == clipSelNuevo);
            
            GetComponent<AudioSource>().clip = clipSelNuevo;
            volumenReferenciaMusicaActual = volumenJuego;

            ActualizarVolumenSegunPreferenciasUsuario();
            GetComponent<AudioSource>().Play();
            tipoMusicaActiva = TipoMusicaActiva.Juego;
            // The time is only recorded when a new track starts, so retaining never extends the 30
            // s window.
            ultimoInicioMusicaJuego = DateTime.Now; // se registra cuando se iniciò esta nueva pista
        }
        
    }

    // Retener si no han pasado 30 segundos desde que la ultima pista de juego se inicio
    public bool RetenerMusicaJuego()
    {
        bool retener = false;
        // Any other Play method changes the type, so the next gameplay call always picks a new
        // track.
        if (tipoMusicaActiva == TipoMusicaActiva.Juego) // solo en caso que la ultima musica sea de juego
        {
            if ((DateTime.Now - ultimoInicioMusicaJuego).TotalSeconds < 30.0)
            {
                retener = true;
            }
        }
        return retener;
    }

    public void FadeOut(float duracionFade)
    {
        if (fadeMusica != null)
        {
            fadeMusica.Kill(false);
        }
        fadeMusica = GetComponent<AudioSource>().DOFade(0, duracionFade).SetEase(Ease.Linear);
    }
}
