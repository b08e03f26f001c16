/*
 * Ending-scene variant that flickers the character's wick and then zooms the camera. On the first
 * "Personaje" trigger entry, a coroutine waits until the character may move. It then runs the same
 * six-loop flicker, stops the energy menu without counting a result, and hands new target offsets
 * and smoothing values to ControlCamara.
 */
using UnityEngine;
using System.Collections;

public class ApagarMechaTheEndConZoom : MonoBehaviour
{
	private ControlCamara controlCamara;
	private ControlPersonaje controlPersonaje;

	/// <summary>
	/// These inspector values are copied verbatim into ControlCamara when the zoom starts.
	/// </summary>
	public Vector3 offsetPosicionTargetRotacion = new Vector3 (1.25f, 2.71f, 0);
	public Vector3 offsetObjetivo = new Vector3 (-1.66f, 2.24f, -18);
	public float suavizadoNuevoOffsetPosicionTargetRotacion = 0.5f;
	public float suavizadoNuevoOffsetOffsetObjetivo = 1.0f;

	private GameObject mechaEncendida;
	private ParticleSystem.EmissionModule emisionMechaEncendida;

	/// <summary>
	/// Set on the first entry, so later entries do not restart the coroutine.
	/// </summary>
	private bool apagada;

	void Start ()
	{
		controlCamara = GameObject.Find ("/PackCamara").GetComponent<ControlCamara> ();
		if (controlCamara == null)
		{
			Debug.LogError("*** error *** No se encuentra el componente 'ControlCamara'");
		}

		controlPersonaje = GameObject.Find ("/Personaje").GetComponent<ControlPersonaje> ();
		if (controlPersonaje == null)
		{
			Debug.LogError("*** error *** No se encuentra el componente 'ControlPersonaje'");
		}

    	mechaEncendida = GameObject.Find ("/Personaje/personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida");
		emisionMechaEncendida = mechaEncendida.GetComponent<ParticleSystem>().emission;

		mechaEncendida.SetActive (true);
		emisionMechaEncendida.enabled = true;
	}

	void OnTriggerEnter(Collider col)
	{
		if ((col.name == "Personaje") && (!apagada))
		{
			StartCoroutine(ProgramarApagarMecha());
			apagada = true;
		}
	}

	IEnumerator ProgramarApagarMecha()
	{
		bool iniciado = false;
		while (!iniciado)
		{
			yield return new WaitForSeconds (0.1f);
			
			// Checked every 0.1 s, so the flicker begins up to 0.1 s after movement is allowed.
			if (controlPersonaje.permisoMover == true)
			{
				float offsetApagado = 0.25f;
				int numBucles = 6;
				for (int i=0; i<numBucles; i++) 
				{
					emisionMechaEncendida.enabled = false;
					yield return new WaitForSeconds (0.5f - offsetApagado);
					emisionMechaEncendida.enabled = true;
					yield return new WaitForSeconds (offsetApagado);
					// The lit share of each 0.5 s loop drops by a sixth per loop, from 0.25 s down
					// to about 0.10 s. The last state set is enabled, so the wick keeps emitting
					// afterwards.
					offsetApagado -= offsetApagado / numBucles;
				}

				// Runs only after the full 3 s flicker, just before the camera move.
				GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().PararMenuEnergiaSinContabilizarResultado();

				MoverCamara();

				iniciado = true;
			}
		}
	}

	/// <summary>
	/// aplicarNuevoOffset is set last, after all the offsets and smoothing values it goes with.
	/// </summary>
	void MoverCamara()
	{
		// mover
		controlCamara.nuevoOffsetPosicionTargetRotacion = offsetPosicionTargetRotacion;
		controlCamara.nuevoOffsetObjetivo = offsetObjetivo;
		controlCamara.suavizadoNuevoOffsetPosicionTargetRotacion = suavizadoNuevoOffsetPosicionTargetRotacion;
		controlCamara.suavizadoNuevoOffsetOffsetObjetivo = suavizadoNuevoOffsetOffsetObjetivo;
		controlCamara.aplicarNuevoOffset = true;
	}
}
