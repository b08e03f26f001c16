/*
 * Shows or hides a settings panel, pausing game time while it is open, and switches direction and
 * filter input between gesture and button controls. Each choice comes from a slider whose value is
 * saved in PlayerPrefs. Awake closes the panel, loads the saved slider values (default 1, meaning
 * gestures) and then shows the matching controls. The change handlers save the new value and
 * refresh the controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlPanelConfig : MonoBehaviour
{
    public GameObject botonConfig;
    public GameObject panelConfig;

    // Controles manipulacion
    public GameObject controlesDireccionGestos;
    public GameObject controlesDireccionBotones;
    public GameObject controlesFiltrosGestos;
    public GameObject controlesFiltrosBotones;

    public Slider sliderDireccion; // (gestos es 1, botones es 0)
    public Slider sliderFiltros; // (gestos es 1, botones es 0)


    private void Awake()
    {
        // Closing the panel also sets the time scale back to 1, so a scene always starts unpaused.
        DesactivarPanelConfig();
        // The sliders must be loaded before ActualizarControles reads them, or the controls would
        // match the inspector values instead of the saved ones.
        InicializarSliders();
        ActualizarControles();
    }
    public void ActivarPanelConfig()
    {
        // Se pausa el juego
        Time.timeScale = 0.0f;

        panelConfig.SetActive(true);
        botonConfig.SetActive(false);
    }

    public void DesactivarPanelConfig()
    {
        panelConfig.SetActive(false);
        botonConfig.SetActive(true);

        // Se renaura la velocidad de tiempo del juego
        Time.timeScale = 1.0f;
    }

    private void InicializarSliders()
    {
        sliderDireccion.value = PlayerPrefs.GetFloat("direccionConGestos", 1.0f);
        sliderFiltros.value = PlayerPrefs.GetFloat("filtrosConGestos", 1.0f);
    }

    public void ActualizarControles()
    {
        // Only a value of exactly 1 means gestures; any other value, such as 0 or 0.5, shows the
        // button controls.
        if (sliderDireccion.value == 1)
        {
            controlesDireccionGestos.SetActive(true);
            controlesDireccionBotones.SetActive(false);
        }else{
            controlesDireccionGestos.SetActive(false);
            controlesDireccionBotones.SetActive(true);
        }
        
        if (sliderFiltros.value == 1)
        {
            controlesFiltrosGestos.SetActive(true);
            controlesFiltrosBotones.SetActive(false);
        }else{
            controlesFiltrosGestos.SetActive(false);
            controlesFiltrosBotones.SetActive(true);
        }
    }

    public void CambioControlesDireccion()
    {
        // Se guarda la nueva configuraciòn
        PlayerPrefs.SetFloat("direccionConGestos", sliderDireccion.value);
        // The saved float is what InicializarSliders reads back on the next Awake.
        ActualizarControles();
    }

    public void CambioControlesFiltros()
    {
         // Se guarda la nueva configuraciòn
        PlayerPrefs.SetFloat("filtrosConGestos", sliderFiltros.value);
        ActualizarControles();
    }

}
