/*
 * Color-filter tutorial panel. Start moves the panel off-screen at once, then slides it back in.
 * Update dismisses it when the player presses the filter button that matches the current scene.
 * Continuar fades the whole group out and deactivates the object after the fade.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class NivelxControlTutorialFiltroColor : MonoBehaviour
{
	public Canvas canvasUI;

	public	GameObject panelInstruccionesFiltro;
    private float xInicialInstruccionesFiltro = 0f;
	public float desplazamientoOcultarInstruccionesFiltro = 350f;
	
	private void Start()
	{
		canvasUI.worldCamera = GameObject.Find("/Menu/MenuCamera").GetComponent<Camera>();
        
        xInicialInstruccionesFiltro = panelInstruccionesFiltro.transform.localPosition.x;
		// Starts the panel shifted right by desplazamientoOcultarInstruccionesFiltro (350 by
		// default).
		panelInstruccionesFiltro.transform.DOLocalMoveX(xInicialInstruccionesFiltro + desplazamientoOcultarInstruccionesFiltro, 0f).SetEase(Ease.InQuad);
        StartCoroutine(ProgramarMostrarPanelInstruccionesFiltro(0f));
	}
	
	private void Update()
	{
		// Only the filter matching the scene name dismisses the panel: red in 0x2, green in 0x9
		// and yellow in 0x8.
		if (Input.GetButtonDown("RedFilter") && GestorPartida.NombreEscenaEnUnityDelNivelSel() == "0x2")
		{
			Continuar();
		}
		
		if (Input.GetButtonDown("GreenFilter") && GestorPartida.NombreEscenaEnUnityDelNivelSel() == "0x9")
		{
			Continuar();
		}

		if (Input.GetButtonDown("YellowFilter") && GestorPartida.NombreEscenaEnUnityDelNivelSel() == "0x8")
		{
			Continuar();
		}
	}

    private IEnumerator ProgramarMostrarPanelInstruccionesFiltro(float tiempoEspera)
    {
        yield return new WaitForSeconds(tiempoEspera);
        
        // SetUpdate(true) runs the slide on unscaled time, so it plays even when the time scale is
        // 0.
        panelInstruccionesFiltro.transform.DOLocalMoveX(xInicialInstruccionesFiltro, 0.5f).SetEase(Ease.OutQuad).SetUpdate(true);
    }

	public void Continuar()
	{
        // DOKill(false) stops the slide where it is, without jumping to its end.
        panelInstruccionesFiltro.transform.DOKill(false);
        gameObject.GetComponent<CanvasGroup>().DOFade(0f, 0.1f).SetEase(Ease.InQuad);

        // Deactivates the object once the 0.1 s fade has run.
        StartCoroutine(ProgramarOcultarPanelTutorialFiltroColor(0.1f));
	}

    private IEnumerator ProgramarOcultarPanelTutorialFiltroColor(float tiempoEspera)
    {
        yield return new WaitForSeconds(tiempoEspera);

        this.gameObject.SetActive(false);
    }
}
