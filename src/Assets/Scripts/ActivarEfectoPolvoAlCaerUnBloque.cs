/*
 * When a collider named "Suelo" enters the trigger, plays both dust particle systems and calls
 * VibracionCamara(1) on the ControlCamara found under /PackCamara.
 */
using UnityEngine;

public class ActivarEfectoPolvoAlCaerUnBloque : MonoBehaviour
{

	public ParticleSystem polvo1;
	public ParticleSystem polvo2;

	private ControlCamara controlCamara;

	void Start ()
	{
		// The lookup happens once in Start, so OnTriggerEnter depends on Start having found the
		// component.
		controlCamara = GameObject.Find ("/PackCamara").GetComponent<ControlCamara> ();
		if (controlCamara == null)
		{
			Debug.LogError("*** error *** No se encuentra el componente 'ControlCamara'");
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.name == "Suelo")
		{
			polvo1.Play ();
			polvo2.Play ();
			controlCamara.VibracionCamara(1);
		}
	}
}
