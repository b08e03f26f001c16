/*
 * Shakes a platform around the character's contact point once the character lands on it, then
 * after segundosRetardoCaer seconds makes its Rigidbody non-kinematic so physics lets it fall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CaerAlPisar : MonoBehaviour 
{
	public float segundosRetardoCaer = 0.45f;

	private bool temblar;
	private Vector3 puntoContacto;
	private Vector3 ejeTemblar;

	void Start () {	
	}

	void Update () {	
		if (temblar)
		{
			// The integer Random.Range excludes its max, so each frame the rate is -10, 0 or 10
			// degrees per second, scaled by deltaTime.
			transform.RotateAround(puntoContacto, ejeTemblar, Random.Range(-1, 2) * 10 * Time.deltaTime);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name == "Personaje")
		{
			ControlPersonaje controlPersonaje = collision.gameObject.GetComponent<ControlPersonaje>();
			temblar = true;
			ejeTemblar = new Vector3(controlPersonaje.avanceX, 0, controlPersonaje.avanceZ);
			StartCoroutine(ProgramarCaida());
		}
	}

	void OnCollisionStay(Collision collision)
	{
		if (collision.gameObject.name == "Personaje" && temblar == true)
		{
			puntoContacto = collision.contacts[0].point;
		}		
	}

	IEnumerator ProgramarCaida()
	{
		yield return new WaitForSeconds(segundosRetardoCaer);
		temblar = false;
		GetComponent<Rigidbody>().isKinematic = false;
	}
}
