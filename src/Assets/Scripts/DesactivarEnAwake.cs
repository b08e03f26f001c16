/*
 * Hides its GameObject on Awake unless desactivar is cleared.
 */
using UnityEngine;

public class DesactivarEnAwake : MonoBehaviour
{
	public bool desactivar = true;
	
	void Awake()
    {	
		if(desactivar)
		{
			gameObject.SetActive (false);
		}
	}
}
