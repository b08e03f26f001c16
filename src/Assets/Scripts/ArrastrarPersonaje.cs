/*
 * Carries a touching object along with this moving object. On trigger entry it records the object
 * and its distance. Each Update moves that object by this transform's change in position since the
 * last frame, and lets go once the two drift more than 0.25 beyond the recorded distance or the
 * object leaves the trigger.
 */
using UnityEngine;

public class ArrastrarPersonaje : MonoBehaviour {

	private Transform objetoArrastrar;
	Vector3 ultimaPosicion;

	/// <summary>
	/// The distance at the moment of entry. For example, 1.0 means the object is released once it
	/// is 1.25 or more away.
	/// </summary>
	private float distanciaEnganche;

	// Use this for initialization
	void Start () {
	
		// Seeds the last position so the first Update moves by zero instead of by the whole
		// distance from the origin.
		ultimaPosicion = transform.position;
	}

	void Update()
	{
		if (objetoArrastrar != null)
		{
			if (Vector3.Distance(transform.position, objetoArrastrar.position) < (distanciaEnganche+0.25f))
			{
				// Adds this frame's movement of the carrier, so the object follows it step by
				// step.
				objetoArrastrar.Translate(transform.position - ultimaPosicion);
			}
			else
			{
				objetoArrastrar = null;
			}
		}

		// Updated every frame even with nothing held, so a newly caught object only gets movement
		// from the frame after it was caught.
		ultimaPosicion = transform.position;
	}

	void OnTriggerEnter(Collider col)
	{
		// "Personaje" is always taken, even if another object is already held. Other objects are
		// taken only when nothing is held and they have a Rigidbody.
		if (col.name == "Personaje")
		{
			objetoArrastrar = col.transform;
			distanciaEnganche = Vector3.Distance(transform.position, objetoArrastrar.position);
		}
		else if((objetoArrastrar == null) && (col.transform.GetComponent<Rigidbody>() != null))
		{
			Debug.Log ("*ok* OnTriggerEnter: " + col.name);
			objetoArrastrar = col.transform;
			distanciaEnganche = Vector3.Distance(transform.position, objetoArrastrar.position);
		}
	}

	void OnTriggerStay(Collider col)
	{
	}

	void OnTriggerExit(Collider col)
	{
		// Leaving releases the object only if it is the one being carried; other exits are
		// ignored.
		if (col.transform == objetoArrastrar)
		{
			objetoArrastrar = null;
		}
	}
}
