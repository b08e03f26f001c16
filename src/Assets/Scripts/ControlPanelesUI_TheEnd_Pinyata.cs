/*
 * Simpler end screen that always shows the thisIsTheEnd panel, with no progress check. Awake hides
 * the panel, clears the fade cover instantly and starts the end music if the music object exists.
 * Start fills the three localized texts and then shows the panel. The button or Submit leads home
 * once, guarded by seHaPulsadoBotonSalir: the screen and music fade over 1.5 s before "2-home"
 * loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ControlPanelesUI_TheEnd_Pinyata : MonoBehaviour
{
    public GameObject thisIsTheEnd;
    public GameObject panelFade;

    public Text thisIsTheEnd_Thanks;
    public Text thisIsTheEnd_AndRemember;
    public Text thisIsTheEnd_Run;
    public Button thisIsTheEnd_Boton;
    private ControlMusicaGeneral controlMusicaGeneral;
    private bool seHaPulsadoBotonSalir;

    private void Awake ()
    {
        thisIsTheEnd.SetActive (false);
        // A zero-length tween to alpha 0 whose completion deactivates the cover.
        FadeOutPanelFade (0f, 0f);
        GameObject objetoMusicaGeneral = GameObject.Find ("/Sonidos/MusicaGeneral");
        if (objetoMusicaGeneral != null)
        {
            controlMusicaGeneral = objetoMusicaGeneral.GetComponent<ControlMusicaGeneral> ();
            controlMusicaGeneral.PlayMusicaTheEnd ();
        }
    }

    private void Start ()
    {
        ObtenerLiteralesThisIsTheEnd ();
        // Activated only after its texts are set, so the panel never shows empty labels.
        thisIsTheEnd.SetActive (true);
    }

    private void Update ()
    {
        if (Input.GetButtonDown ("Submit"))
        {
            // Submit acts only while the button is active in the hierarchy, which is after Start
            // has shown the panel.
            if (thisIsTheEnd_Boton.IsActive ())
            {
                AccionesIrHome ();
            }
        }
    }

    private void ObtenerLiteralesThisIsTheEnd ()
    {
        thisIsTheEnd_Thanks.text = Idioma.Texto ("ThisIsTheEnd-Thanks", true);
        thisIsTheEnd_AndRemember.text = Idioma.Texto ("ThisIsTheEnd-AndRemember", true);
        thisIsTheEnd_Run.text = Idioma.Texto ("ThisIsTheEnd-Run", true);
    }

    public void AccionesIrHome ()
    {
        if (!seHaPulsadoBotonSalir)
        {
            seHaPulsadoBotonSalir = true;
            // Both selection indices return to 0 before leaving for home.
            GestorPartida.nivelSel = 0;
            GestorPartida.escenarioSel = 0;
            SonidosGUI_Out ();
            StartCoroutine (ProgramarIrEscena ("2-home", 1.5f));
        }
    }

    IEnumerator ProgramarIrEscena (string nombreEscena, float duracionFade = 1.5f)
    {
        FadeInPanelFade (1f, duracionFade);
        if (controlMusicaGeneral != null)
        {
            controlMusicaGeneral.FadeOut (duracionFade);
        }

        // The scene loads only after the full fade duration, so the cover is opaque when the
        // switch happens.
        yield return new WaitForSeconds (duracionFade);

        SceneManager.LoadScene (nombreEscena);
    }

    public void FadeInPanelFade (float alphaPanel = 1f, float duracionFade = 1f)
    {
        panelFade.SetActive (true);
        panelFade.GetComponent<CanvasGroup> ().DOFade (alphaPanel, duracionFade).SetEase (Ease.OutQuad);
    }

    public void FadeOutPanelFade (float alphaPanel = 0f, float duracionFade = 1f)
    {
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
