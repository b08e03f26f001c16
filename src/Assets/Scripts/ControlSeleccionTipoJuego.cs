/*
 * Runs the game-mode selection screen, where the player picks the classic story mode or the piñata
 * mode, or goes back home. Start registers IrHome as the back-button handler, finds the
 * GestorPartida object and fills the six labels with localized text. Both the mode buttons and
 * IrHome pop that handler and turn the back button off. They then start ProgramarIrEscena, which
 * fades the screen out, handles the music and loads the next scene. Choosing a mode also sets the
 * static game type, the scenario and the level before the scene changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using DG.Tweening;

public class ControlSeleccionTipoJuego : MonoBehaviour
{	

	public Text classic_titulo;
	public Text classic_subtitulo;
	public Text classic_descripcion;
	
	public Text pinyata_titulo;
	public Text pinyata_subtitulo;
	public Text pinyata_descripcion;
		
	private GestorPartida gestorPartida; 
	

	void Start()
	{
		// Makes IrHome the action for the back button; IrHome and AccionesPlay pop it again before
		// leaving.
		NoodleBackHandler.backHandlerInstance.PushToBackStack(IrHome);
		
		// The scene must contain a root object named GestorPartida, because
		// SeleccionarUltimoEscenarioDesbloqueado calls its EscenarioBloqueado.
		gestorPartida = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>();
		
		ObtenerLiteralesSeleccionTipoJuego ();
	}
	
	void ObtenerLiteralesSeleccionTipoJuego ()
	{
		classic_titulo.text = Idioma.Texto ("SeleccionTipoJuego-Classic-Titulo", true);
		classic_subtitulo.text = Idioma.Texto ("SeleccionTipoJuego-Classic-Subtitulo", true);
		classic_descripcion.text = Idioma.Texto ("SeleccionTipoJuego-Classic-Descripcion", true);
		
		pinyata_titulo.text = Idioma.Texto ("SeleccionTipoJuego-Pinyata-Titulo", true);
		pinyata_subtitulo.text = Idioma.Texto ("SeleccionTipoJuego-Pinyata-Subtitulo", true);
		pinyata_descripcion.text = Idioma.Texto ("SeleccionTipoJuego-Pinyata-Descripcion", true);
	}
	
	public void HomeAd()
	{
	}
	
	public void IrHome()
	{	
		NoodleBackHandler.backHandlerInstance.PopStack();
		NoodleBackHandler.backHandlerInstance.backEnabled = false;
		
		GameObject goSonidoEf_GUI_Back = GameObject.Find("/Sonidos/GUI_Out");
		if (goSonidoEf_GUI_Back != null)
		{
			goSonidoEf_GUI_Back.GetComponent<AudioSource>().Play();
		}
				
		StartCoroutine(ProgramarIrEscena("2-home"));
	}
	
	
	
	
	
	
	
	public void SeleccionarTipoJuegoHistoria()
	{		
		GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_HISTORIA;
		AccionesPlay();
	}
	
	public void SeleccionarTipoJuegoPinyata()
	{
		GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_PINYATA;
		AccionesPlay();
	}

	void AccionesPlay()
	{
		Debug.Log("AccionesPlay ()");
		NoodleBackHandler.backHandlerInstance.PopStack();
		NoodleBackHandler.backHandlerInstance.backEnabled = false;
		
		SeleccionarUltimoEscenarioDesbloqueado();
		
		
		
		GameObject goSonidoEf_GUI_In = GameObject.Find("/Sonidos/GUI_In");
		if (goSonidoEf_GUI_In != null)
		{
			goSonidoEf_GUI_In.GetComponent<AudioSource>().Play();
		}
		
		StartCoroutine(ProgramarIrEscena("3-seleccion escenario"));
	}
	
	/// <summary>
	/// Leaves escenarioSel at the highest unlocked index, capped at 3. For example, if scenarios 0
	/// to 2 are unlocked it ends at 2, and if 0 to 5 are unlocked it ends at 3. If none is
	/// unlocked, escenarioSel keeps its earlier value.
	/// </summary>
	void SeleccionarUltimoEscenarioDesbloqueado ()
	{
		// escenarioSel se inicializa = 0
		for (int i=0; i < GestorPartida.NumEscenarios(); i++)
		{
			if (!gestorPartida.EscenarioBloqueado(i))
			{
				GestorPartida.escenarioSel = i;
			}
		}

		if (GestorPartida.escenarioSel > 3)
		{
			GestorPartida.escenarioSel = 3;
		}

		// Resets the level so the chosen scenario starts at its first level.
		GestorPartida.nivelSel = 0;
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Fades PanelFadeInOut to opaque over duracionFade. For home, and for scenario selection in
	/// any mode but story, it fades the general music out over the same time. After the wait it
	/// turns the back button back on, restarts the menu music in the non-story case and loads the
	/// scene.
	/// </summary>
	IEnumerator ProgramarIrEscena (string nombreEscena)
	{
		
		float duracionFade = 0.5f;
		
		
		GameObject panelFadeOut = GameObject.Find ("/Canvas").transform.Find ("PanelFadeInOut").gameObject;
		panelFadeOut.SetActive (true);
		panelFadeOut.GetComponent<CanvasGroup>().DOFade (1f, duracionFade).SetEase(Ease.OutQuad);				
		
		
		
		if (nombreEscena == "2-home")
		{
			GameObject musicaGeneral = GameObject.Find ("/Sonidos/MusicaGeneral");
			if (musicaGeneral != null)
			{
				musicaGeneral.GetComponent<ControlMusicaGeneral>().FadeOut(duracionFade);
			}
		}			
		
		
		if (nombreEscena == "3-seleccion escenario" && (GestorPartida.tipoJuegoSel != GestorPartida.LVL_TIPO_HISTORIA))
		{
			GameObject musicaGeneral = GameObject.Find ("/Sonidos/MusicaGeneral");
			if (musicaGeneral != null)
			{
				musicaGeneral.GetComponent<ControlMusicaGeneral>().FadeOut(duracionFade);
			}	
		}	
		
		
		// WaitForSeconds runs on scaled time, so a zero Time.timeScale would hold the scene
		// change.
		yield return new WaitForSeconds (duracionFade);
			
		NoodleBackHandler.backHandlerInstance.backEnabled = true;
			
		if (nombreEscena == "3-seleccion escenario" && (GestorPartida.tipoJuegoSel != GestorPartida.LVL_TIPO_HISTORIA))
		{
			GameObject musicaGeneral = GameObject.Find ("/Sonidos/MusicaGeneral");
			if (musicaGeneral != null)
			{
				musicaGeneral.GetComponent<ControlMusicaGeneral>().PlayMusicaMenus();
			}
		}
		
		
		SceneManager.LoadScene (nombreEscena);
	}
	
	
}//class
