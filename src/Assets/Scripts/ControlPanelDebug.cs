/*
 * Copies every Unity log message into a scrollable text box, lets the user show or hide that box,
 * and opens mail drafts holding the log or the level scores. Awake deactivates the object unless
 * development tools are enabled. HandleLog is subscribed only while the object is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ControlPanelDebug : MonoBehaviour
{

    // Panel
    public GameObject contenidoPanelDebug;
    public ScrollRect scrollRectDebug;

    public Text textoDebug;

    private void Awake()
    {
        contenidoPanelDebug.SetActive(false);
        ResetTextoDebug();

        this.gameObject.SetActive(GestorPartida.enableDevelopmentTools);

    }

    void OnEnable()
    {
        Application.logMessageReceived += HandleLog;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= HandleLog;
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // Each entry adds the log type, message, stack trace and a separator; the text only grows
        // until ResetTextoDebug clears it.
        textoDebug.text += "\n\n" + type + " - " + logString;
        textoDebug.text += "\n\n" + stackTrace;
        textoDebug.text += "\n - - - - - - - - - - - - - - - - - - - - -";
    }




    public void CambiarVisibilidadContenidoPanelDebug()
    {
        contenidoPanelDebug.SetActive(!contenidoPanelDebug.activeSelf);

        // Despues de activar, se rebobina la caja de texto
        if (contenidoPanelDebug.activeSelf)
        {
            // A value of 0 is the bottom of the scroll area, so the newest entries are visible.
            scrollRectDebug.verticalNormalizedPosition = 0.0f;
        }
    }

    public void EnviarMail()
    {
        // EscapeURL turns spaces into "+", which mail clients show literally, so they are replaced
        // with "%20".
        Application.OpenURL("mailto:" + "" + "?subject=SparksLog" + "&body=" + WWW.EscapeURL(textoDebug.text).Replace("+", "%20"));
    }

    public void ResetTextoDebug()
    {
        textoDebug.text = string.Empty;
    }

    public void EnviarMailTiemposNiveles()
    {
        // Opens two drafts, one with the plain score text and one in spreadsheet form; this needs
        // a root object named GestorPartida.
        Application.OpenURL("mailto:" + "" + "?subject=SparksBestScores" + "&body=" + WWW.EscapeURL(GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().PuntuacionesEscenariosToString()).Replace("+", "%20"));
        Application.OpenURL("mailto:" + "" + "?subject=SparksBestScores" + "&body=" + WWW.EscapeURL(GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().PuntuacionesEscenariosToStringHojaCalculo()).Replace("+", "%20"));
    }

    
}
