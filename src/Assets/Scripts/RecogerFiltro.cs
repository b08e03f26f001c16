/*
 * Sets up and handles a colour-filter pickup. At start it finds the ControlFiltrosColor under
 * /Menu/FiltrosColor. If the selected level's best time, pinyata or normal by game type, is
 * negative, it removes the filter from the inventory. It then either hides the pickup and its
 * tutorial objects when the filter is owned, or adds extra level energy when it is not. When the
 * character touches it, the filter is added, the tutorial panel is shown and the pickup's parent
 * is destroyed.
 */
using UnityEngine;

public class RecogerFiltro : MonoBehaviour {
    private ControlFiltrosColor controlFiltrosColor;
    public ControlFiltrosColor.TipoFiltrosColor tipoFiltroRecoger;
    public int tiempoExtraDelNivelParaCogerElFiltro;
    public GameObject canvasTutorial;
    public GameObject canvasTutorialTexto;
    public GameObject controlTutorialTexto;

    private void Start()
    {
        Transform filtrosColorTransform = GameObject.Find("/Menu").transform.Find("FiltrosColor");
        if (filtrosColorTransform != null)
        {
            controlFiltrosColor = filtrosColorTransform.gameObject.GetComponent<ControlFiltrosColor>();

            // The default label may come first; C# still matches the pinyata constant regardless
            // of order.
            switch (GestorPartida.tipoJuegoSel)
            {
                default:
                    if (GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().ObtenerPuntuacionNivelSel().mejorTiempo < 0){
                        controlFiltrosColor.EliminarFiltroDelInventario(tipoFiltroRecoger);
                    }
                    break;
                case GestorPartida.LVL_TIPO_PINYATA:
                    if (GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().ObtenerPuntuacionPinyataNivelSel().mejorTiempo < 0)
                    {
                        controlFiltrosColor.EliminarFiltroDelInventario(tipoFiltroRecoger);
                    }
                    break;
            }

            // Checked after the possible removal above, so that removal is taken into account.
            if (controlFiltrosColor.ComprobarFiltroEnElInventario(tipoFiltroRecoger))
            {
                if (canvasTutorial != null){
                    canvasTutorial.SetActive(false);
                }
                if (canvasTutorialTexto != null){
                    canvasTutorialTexto.SetActive(false);
                }
                if (controlTutorialTexto != null){
                    controlTutorialTexto.SetActive(false);
                }
                // Deactivates this object's parent, so the whole pickup is not shown.
                gameObject.transform.parent.gameObject.SetActive(false);
            } else {
                // tiempoExtraDelNivelParaCogerElFiltro is added only when the filter is not yet in
                // the inventory.
                GameObject.Find("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>().sumaEnergiaExtraAlNivel(tiempoExtraDelNivelParaCogerElFiltro);
            }
        } else
        {
            Debug.LogError("*** ERROR *** no se ha encontrado '/Menu/FiltrosColor' en el escenario actual");
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.name == "Personaje")
        {
            Debug.Log("[RecogerFiltro] OnTriggerEnter: " + col.name + " => " + tipoFiltroRecoger);

            RecogerNuevoFiltro();
         }
    }

    private void RecogerNuevoFiltro()
    {
        GameObject.Find("/Sonidos/RecogerFiltro").GetComponent<AudioSource>().Play();

        controlFiltrosColor.RecogerNuevoFiltro(tipoFiltroRecoger);

        if (canvasTutorial != null)
        {
            canvasTutorial.transform.Find("MargenesSeguridad/PanelScalePanelTutorialFiltroColor/PanelTutorialFiltroColor").gameObject.SetActive(true);
        }

        // Destroys the parent rather than this object, taking the whole pickup hierarchy with it.
        Destroy(gameObject.transform.parent.gameObject);
    }
}
