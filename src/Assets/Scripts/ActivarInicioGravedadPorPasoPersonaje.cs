/*
 * Turns on gravity for rigidbodyActivarGravedad when the object named "Personaje" enters this
 * trigger. It does so at once, or after segundosRetardoActivacion seconds through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class ActivarInicioGravedadPorPasoPersonaje : MonoBehaviour
{

	public Rigidbody rigidbodyActivarGravedad;

	public float segundosRetardoActivacion;

	void OnTriggerEnter(Collider col)
	{
		if (col.name == "Personaje")
		{
			// A delay of zero or less skips the coroutine and enables gravity immediately.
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
