/*
 * When the object named "Personaje" enters this trigger, sets the Animator bool "accion-" plus
 * numAccion (for example "accion-1") to true.
 */
using UnityEngine;

public class ActivarAccionAnimator : MonoBehaviour
{
	public Animator animator;
	public string numAccion = "1";

	void OnTriggerEnter(Collider col)
	{
		if (col.name == "Personaje")
		{
			Debug.Log("ActivarAccionAnimator 'accion-"+numAccion+"'");
			animator.SetBool ("accion-"+numAccion, true);
		}
	}
}
