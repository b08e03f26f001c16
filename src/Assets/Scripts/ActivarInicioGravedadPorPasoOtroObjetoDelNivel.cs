/*
 * Turns on gravity for rigidbodyActivarGravedad when the exact GameObject
 * objetoProvocaInicioGravedad enters this trigger. Depending on segundosRetardoActivacion, this
 * happens at once or after a coroutine wait.
 */
using UnityEngine;
using System.Collections;

public class ActivarInicioGravedadPorPasoOtroObjetoDelNivel : MonoBehaviour
{

	public GameObject objetoProvocaInicioGravedad;
	public Rigidbody rigidbodyActivarGravedad;

	public float segundosRetardoActivacion;

	void OnTriggerEnter(Collider col)
	{
		// The match is by object reference, not by name, so only that one assigned object starts
		// the fall.
		if (col.gameObject == objetoProvocaInicioGravedad)
		{
			// A zero or negative delay enables gravity in the same frame, without starting a
			// coroutine.
			if (segundosRetardoActivacion <= 0)
			{
				rigidbodyActivarGravedad.useGravity = true;
			}
			else
			{
				StartCoroutine(ProgramarActivacionGravedad());
			}
		}
	}

	IEnumerator ProgramarActivacionGravedad()
	{
		yield return new WaitForSeconds(segundosRetardoActivacion);
		rigidbodyActivarGravedad.useGravity = true;
	}
}
