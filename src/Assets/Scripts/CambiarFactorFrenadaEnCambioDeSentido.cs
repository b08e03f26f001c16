/*
 * When the object named Personaje enters the trigger, sets the character's direction-reversal
 * braking factor to this inspector value.
 */
using UnityEngine;

public class CambiarFactorFrenadaEnCambioDeSentido : MonoBehaviour 
{
	public float nuevoFactorFrenadaEnCambioDeSentido = 1.05f;

	void OnTriggerEnter(Collider col)
	{
		if (col.name == "Personaje")
		{
			ControlPersonaje controlPersonaje = col.GetComponent<ControlPersonaje> ();
			controlPersonaje.factorFrenadaEnCambioDeSentido = nuevoFactorFrenadaEnCambioDeSentido;
		}
	}
}
