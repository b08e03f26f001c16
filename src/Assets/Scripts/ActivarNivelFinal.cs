/*
 * Ends the level when "Personaje" enters the trigger. It locks the character's movement and
 * updates the energy menu and game manager. A coroutine then fades to the background panel and the
 * music, loads the next level and restarts the game music.
 */
using UnityEngine;
using System.Collections;

public class ActivarNivelFinal : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		if (col.name == "Personaje")
		{
			GameObject.Find ("/Personaje").GetComponent<ControlPersonaje> ().permisoMover = false;
			GameObject.Find ("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().ActivarEstadoNivelFinal ();
			GameObject.Find ("/GestorPartida").GetComponent<GestorPartida >().ActualizarFinDeNivelSelOkSinAgua ();
			
			// The three calls above run in the trigger frame; the fade and level load wait 1.25 s
			// in the coroutine.
			StartCoroutine(ProgramarIrNivelFinal());
		}
	}

	IEnumerator ProgramarIrNivelFinal()
	{
		yield return new WaitForSeconds (1.25f);

		// One duration drives the panel fade, the music fade and the wait below, so the level
		// loads only once both fades have had time to finish.
		float duracionFade = 0.5f; 
		GameObject.Find ("/Menu/PanelesUI").GetComponent<ControlPanelesUI> ().FadeInPanelFondo (1, duracionFade);

		// The music object is optional; every use of it is guarded by this null check.
		GameObject musicaGeneral = GameObject.Find ("/Sonidos/MusicaGeneral");
		if (musicaGeneral != null)
		{
			musicaGeneral.GetComponent<ControlMusicaGeneral> ().FadeOut (duracionFade);
		}

		yield return new WaitForSeconds (duracionFade);
		bool haySiguienteEscenarioNivel = GameObject.Find ("/ControlCargaNiveles").GetComponent<ControlCargaNiveles> ().CargarSiguienteNivel ();

		// The game music restarts only when CargarSiguienteNivel returns true.
		if (haySiguienteEscenarioNivel)
		{
			if (musicaGeneral != null)
			{
				musicaGeneral.GetComponent<ControlMusicaGeneral> ().PlayMusicaJuego ();
			}
		}
	}
}
