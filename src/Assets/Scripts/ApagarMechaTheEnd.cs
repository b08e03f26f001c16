/*
 * Puts out the character's lit wick in the ending scene. Start finds the wick and smoke particle
 * systems by a fixed hierarchy path and switches the wick on. The first "Personaje" trigger entry
 * starts a flicker-and-smoke sequence that ends with the wick stopped. A separate coroutine waits
 * until the character may move and then switches the energy menu to its final-level state.
 */
using UnityEngine;
using System.Collections;

public class ApagarMechaTheEnd : MonoBehaviour
{
	private ControlPersonaje controlPersonaje;

	private GameObject mechaEncendida;
	/// <summary>
	/// EmissionModule is a struct, but Unity's particle modules write through to their
	/// ParticleSystem, so setting values on these stored copies still affects the effect.
	/// </summary>
	private ParticleSystem.EmissionModule emisionMechaEncendida;
	private GameObject humoMechaEncendida;
	private ParticleSystem.EmissionModule emisionHumoMechaEncendida;

	/// <summary>
	/// Latches after the first entry, so re-entering the trigger does not start a second sequence.
	/// </summary>
	private bool apagada;
	
	void Start ()
	{
		controlPersonaje = GameObject.Find ("/Personaje").GetComponent<ControlPersonaje> ();
		if (controlPersonaje == null)
		{
			Debug.LogError("*** error *** No se encuentra el componente 'ControlPersonaje'");
		}

		StartCoroutine(ProgramarPararContadorEnergia());

    	mechaEncendida = GameObject.Find ("/Personaje/personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida");
		emisionMechaEncendida = mechaEncendida.GetComponent<ParticleSystem>().emission;
    	humoMechaEncendida = GameObject.Find ("/Personaje/personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida/humo-mecha");
		emisionHumoMechaEncendida = humoMechaEncendida.GetComponent<ParticleSystem>().emission;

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
		float offsetApagado = 0.25f;
		int numBucles = 6;
		// Each loop lasts 0.5 s: the wick is off for 0.5 − offset and on for offset. The offset
		// shrinks by a sixth each time (0.25, 0.208, 0.174, …, about 0.10), so the wick is lit for
		// less of each loop; the six loops take 3 s.
		for (int i=0; i<numBucles; i++) 
		{
			emisionMechaEncendida.enabled = false;
			yield return new WaitForSeconds (0.5f - offsetApagado);
			emisionMechaEncendida.enabled = true;
			yield return new WaitForSeconds (offsetApagado);
			offsetApagado -= offsetApagado / numBucles;
		}

		// After the flicker the wick stays off. Smoke then puffs at rate 10 for 0.5 s and 5 for 1
		// s before the wick system is stopped.
		emisionMechaEncendida.enabled = false;
		yield return new WaitForSeconds (0.25f);

		emisionHumoMechaEncendida.rateOverTime = 10;
		yield return new WaitForSeconds (0.5f);
		emisionHumoMechaEncendida.rateOverTime = 5;
		yield return new WaitForSeconds (1f);

		mechaEncendida.GetComponent<ParticleSystem> ().Stop ();
		yield return new WaitForSeconds (0.25f);
	}

	IEnumerator ProgramarPararContadorEnergia()
	{
		// Polls every 0.1 s; the first check happens only after the first wait. It calls
		// ActivarEstadoNivelFinal once, the first time permisoMover is true.
		bool iniciado = false;
		while (!iniciado)
		{
			yield return new WaitForSeconds (0.1f);
			
			if (controlPersonaje.permisoMover == true)
			{
				GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().ActivarEstadoNivelFinal();
				iniciado = true;
			}
		}
	}
}
