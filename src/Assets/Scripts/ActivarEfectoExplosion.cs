/*
 * When "Personaje" enters the trigger, plays the explosion particles and hides skinOcultar if one
 * is assigned.
 */
using UnityEngine;

public class ActivarEfectoExplosion : MonoBehaviour
{
	public ParticleSystem explosion;
	public GameObject skinOcultar;

	void OnTriggerEnter(Collider col)
	{
		if (col.name == "Personaje")
		{
			explosion.Play ();
			
			if (skinOcultar != null)
			{
				skinOcultar.SetActive (false);
			}
		}
	}
}
