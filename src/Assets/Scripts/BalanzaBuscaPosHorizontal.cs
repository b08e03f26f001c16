/*
 * Eases a Rigidbody back to zero z rotation once it has almost stopped spinning; while the angular
 * z speed is above 0.001 it only logs that speed.
 */
using UnityEngine;

public class BalanzaBuscaPosHorizontal : MonoBehaviour 
{
	private Rigidbody thisRigidbody;

	void Start () {
		thisRigidbody = GetComponent<Rigidbody>();
	}
	
	void Update () {
		if (Mathf.Abs(thisRigidbody.angularVelocity.z) > 0.001f)
		{
			Debug.Log("angularVelocity.z=" + thisRigidbody.angularVelocity.z);
		}
		else
		{
			if (transform.localRotation.z > 0.0f)
			{
				// The step is the quaternion z component times 38, in degrees, capped at 1.15; for
				// example z = 0.02 gives a 0.76 degree step, and the rotation snaps to identity
				// once z drops below 0.01.
				transform.Rotate(0.0f, 0.0f, -Mathf.Min(1.15f, Mathf.Abs(transform.localRotation.z * 38.0f)));
				if (transform.localRotation.z < 0.01f)
				{
					transform.localRotation = Quaternion.Euler(Vector3.zero); 
				}
			}
			if (transform.localRotation.z < 0.0f)
			{
				transform.Rotate(0.0f, 0.0f, Mathf.Min(1.15f, Mathf.Abs(transform.localRotation.z * 38.0f)));
				if (transform.localRotation.z > -0.01f)
				{
					transform.localRotation = Quaternion.Euler(Vector3.zero);
				}
			}
		}
	}
}
