/*
 * Shows one of two end-of-game panels based on saved progress. At Start the code reads the saved
 * name and gender from PlayerPrefs and fills the localized texts for both panels. It then counts
 * stars and extra diamonds per world from GestorPartida scores and fills the notTheEnd rows.
 * thisIsTheEnd is shown only if every counted world has all its extra diamonds. Leaving happens
 * through the active panel's button or Submit, and seHaPulsadoBotonSalir lets only the first exit
 * request fade the screen and music and load the next scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ControlPanelesUI_TheEnd : MonoBehaviour
{
    public GameObject thisIsTheEnd;
    public GameObject notTheEnd;
    public GameObject panelFade;

    public Text notTheEnd_Titulo1;
    public Text notTheEnd_Titulo2;
    public Text[] notTheEnd_Mundos;
    public Text[] notTheEnd_EstrellasMundos;
    public Text[] notTheEnd_DiamantesMundos;
    public Text notTheEnd_TextoBoton;
    public Button notTheEnd_Boton;

    public Text thisIsTheEnd_Congratulations;
    public Text thisIsTheEnd_YouGot;
    public Text thisIsTheEnd_Thanks;
    public Text thisIsTheEnd_AndRemember;
    public Text thisIsTheEnd_Run;
    public Button thisIsTheEnd_Boton;
    private ControlMusicaGeneral controlMusicaGeneral;
    private GestorPartida gestorPartida;
    private string nombrePetardo;
    private bool generoNombreEsMasculino;
    private bool seHaPulsadoBotonSalir;

    private void Awake ()
    {
        thisIsTheEnd.SetActive (false);
        notTheEnd.SetActive (false);
        // A zero-length tween sets the cover to alpha 0, and its completion callback deactivates
        // the panel, so the scene opens uncovered.
        FadeOutPanelFade (0f, 0f);
        GameObject objetoMusicaGeneral = GameObject.Find ("/Sonidos/MusicaGeneral");
        if (objetoMusicaGeneral != null)
        {
            controlMusicaGeneral = objetoMusicaGeneral.GetComponent<ControlMusicaGeneral> ();
            controlMusicaGeneral.PlayMusicaTheEnd ();
        }
        // Unlike the music object, this lookup has no null check, so the scene needs a root object
        // named GestorPartida with that component.
        gestorPartida = GameObject.Find ("/GestorPartida").GetComponent<GestorPartida> ();
    }

    private void Start ()
    {
        // Order matters: the name and gender must be read before the NotTheEnd titles use them,
        // and the panel is activated only after all texts are filled.
        ObtenerDatosPetardo ();
        ObtenerLiteralesNotTheEnd ();
        ObtenerLiteralesThisIsTheEnd ();
        MostrarFinalSegunElProgreso ();
    }

    private void Update ()
    {
        // Only one panel is ever activated, so Submit triggers the action of whichever panel's
        // button is active in the hierarchy.
        if (Input.GetButtonDown ("Submit"))
        {
            if (thisIsTheEnd_Boton.IsActive ())
            {
                AccionesIrHome ();
            }
            if (notTheEnd_Boton.IsActive ())
            {
                AccionesPlay ();
            }
        }
    }

    private void ObtenerDatosPetardo ()
    {
        nombrePetardo = PlayerPrefs.GetString ("10-resultados The End-nombrePetardo", string.Empty);
        // A missing key yields an empty string, so the gender is masculine only when the stored
        // text is "true" in any letter case.
        generoNombreEsMasculino = PlayerPrefs.GetString ("10-resultados The End-generoNombreEsMasculino", string.Empty).ToLower () == "true";
    }

    private void ObtenerLiteralesNotTheEnd ()
    {
        notTheEnd_Titulo1.text = Idioma.TextoHistoria ("NotTheEnd-Titulo1", nombrePetardo, generoNombreEsMasculino);
        notTheEnd_Titulo2.text = Idioma.TextoHistoria ("NotTheEnd-Titulo2", nombrePetardo, generoNombreEsMasculino);
        notTheEnd_TextoBoton.text = Idioma.Texto ("NotTheEnd-TextoBoton", true);
    }

    private void ObtenerLiteralesThisIsTheEnd ()
    {
        thisIsTheEnd_Congratulations.text = Idioma.Texto ("ThisIsTheEnd-Congratulations", true);
        thisIsTheEnd_YouGot.text = Idioma.Texto ("ThisIsTheEnd-YouGot", true);
        thisIsTheEnd_Thanks.text = Idioma.Texto ("ThisIsTheEnd-Thanks", true);
        thisIsTheEnd_AndRemember.text = Idioma.Texto ("ThisIsTheEnd-AndRemember", true);
        thisIsTheEnd_Run.text = Idioma.Texto ("ThisIsTheEnd-Run", true);
    }

    private void MostrarFinalSegunElProgreso ()
    {
        bool estaCompletado = true;
        int numeroMundos = GestorPartida.NumEscenarios ();
        // The last world is excluded. With 5 worlds, only indices 0 to 3 are counted and shown.
        int numeroMundosQueTieneQueCompletarParaVerThisIsTheEnd = numeroMundos - 1;

        for (int indiceMundo = 0; indiceMundo < numeroMundosQueTieneQueCompletarParaVerThisIsTheEnd; indiceMundo++)
        {
            // The static selection is moved to each world so the level count and score calls refer
            // to it. It is left on the last counted world, and both exit actions reset it to 0.
            GestorPartida.escenarioSel = indiceMundo;
            int numeroNiveles = GestorPartida.NumNivelesEscenarioSel ();
            // The last counted world (index N-2) counts one level fewer than it reports.
            if (indiceMundo == GestorPartida.NumEscenarios () - 2)
            {
                numeroNiveles--;
            }

            // Each level is worth 3 stars and 1 extra diamond. For example, 8 levels give totals
            // of 24 stars and 8 diamonds.
            int estrellasTotalesEnEsteEscenario = numeroNiveles * 3;
            int diamantesTotalesEnEsteEscenario = numeroNiveles;
            int estrellasConseguidas = 0;
            int diamantesExtrasConseguidos = 0;

            var puntuacionNiveles = gestorPartida.PuntuacionesNivelesEscenarioSel ();
            for (int indiceNivel = 0; indiceNivel < numeroNiveles; indiceNivel++)
            {
                // Levels with no score entry contribute nothing. A mejorTiempo of 0 or less is
                // also skipped, so its diamond is not counted.
                if (indiceNivel < puntuacionNiveles.Count)
                {
                    GestorPartida.PuntuacionNivel datosNivelSel = puntuacionNiveles [indiceNivel];

                    if (datosNivelSel.mejorTiempo > 0f)
                    {
                        // Each threshold is checked on its own. For example, a time of 40 with
                        // bronze 60, plata 45 and honor 30 gives 2 stars.
                        if (datosNivelSel.mejorTiempo <= datosNivelSel.minimoTiempoObtenerMedallaBronce)
                        {
                            estrellasConseguidas++;
                        }
                        if (datosNivelSel.mejorTiempo <= datosNivelSel.minimoTiempoObtenerMedallaPlata)
                        {
                            estrellasConseguidas++;
                        }
                        if (datosNivelSel.mejorTiempo <= datosNivelSel.minimoTiempoObtenerMedallaHonor)
                        {
                            estrellasConseguidas++;
                        }
                        if (datosNivelSel.numIntentoDiamanteExtraRecogido > 0)
                        {
                            diamantesExtrasConseguidos++;
                        }
                    }
                }
            }

            // Completion depends only on extra diamonds; stars are only displayed.
            if (diamantesTotalesEnEsteEscenario != diamantesExtrasConseguidos)
            {
                estaCompletado = false;
            }

            // The three text arrays need at least NumEscenarios() - 1 entries, indexed by world.
            notTheEnd_Mundos [indiceMundo].text = Idioma.Texto ("SeleccionEscenario-NombreEscenario-" + indiceMundo.ToString (), true);
            notTheEnd_EstrellasMundos [indiceMundo].text = estrellasConseguidas + "/" + estrellasTotalesEnEsteEscenario;
            notTheEnd_DiamantesMundos [indiceMundo].text = diamantesExtrasConseguidos + "/" + diamantesTotalesEnEsteEscenario;
        }

        if (estaCompletado)
        {
            thisIsTheEnd.SetActive (true);
        }
        else
        {
            notTheEnd.SetActive (true);
        }
    }

    public void AccionesPlay ()
    {
        // Guards against a second press or Submit starting another fade and scene load.
        if (!seHaPulsadoBotonSalir)
        {
            seHaPulsadoBotonSalir = true;
            GestorPartida.nivelSel = 0;
            GestorPartida.escenarioSel = 0;
            SonidosGUI_In ();
            StartCoroutine (ProgramarIrEscena ("3-seleccion escenario", 1.5f));
        }
    }

    public void AccionesIrHome ()
    {
        if (!seHaPulsadoBotonSalir)
        {
            seHaPulsadoBotonSalir = true;
            GestorPartida.nivelSel = 0;
            GestorPartida.escenarioSel = 0;
            SonidosGUI_Out ();
            StartCoroutine (ProgramarIrEscena ("2-home", 1.5f));
        }
    }

    /// <summary>
    /// The screen cover and the music fade together over duracionFade. Menu music is restarted only
    /// when going to world selection, after the wait and just before loading.
    /// </summary>
    IEnumerator ProgramarIrEscena (string nombreEscena, float duracionFade = 1.5f)
    {
        FadeInPanelFade (1f, duracionFade);
        if (controlMusicaGeneral != null)
        {
            controlMusicaGeneral.FadeOut (duracionFade);
        }

        yield return new WaitForSeconds (duracionFade);

        if (nombreEscena == "3-seleccion escenario" && controlMusicaGeneral != null)
        {
            controlMusicaGeneral.PlayMusicaMenus ();
        }

        SceneManager.LoadScene (nombreEscena);
    }

    public void FadeInPanelFade (float alphaPanel = 1f, float duracionFade = 1f)
    {
        // The panel is activated first so the tween is visible from its start.
        panelFade.SetActive (true);
        panelFade.GetComponent<CanvasGroup> ().DOFade (alphaPanel, duracionFade).SetEase (Ease.OutQuad);
    }

    public void FadeOutPanelFade (float alphaPanel = 0f, float duracionFade = 1f)
    {
        // The panel is deactivated only when the tween finishes, after it has become fully
        // transparent.
        panelFade.GetComponent<CanvasGroup> ().DOFade (alphaPanel, duracionFade).SetEase (Ease.InQuad).OnComplete (() =>
        {
            panelFade.SetActive (false);
        });
    }

    private void SonidosGUI_In ()
    {
        GameObject sonidoGUIIn = GameObject.Find ("/Sonidos/GUI_In");
        if (sonidoGUIIn != null)
        {
            sonidoGUIIn.GetComponent<AudioSource> ().Play ();
        }
    }

    private void SonidosGUI_Out ()
    {
        GameObject sonidoGUIOut = GameObject.Find ("/Sonidos/GUI_Out");
        if (sonidoGUIOut != null)
        {
            sonidoGUIOut.GetComponent<AudioSource> ().Play ();
        }
    }
}
