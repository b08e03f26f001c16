/*
 * Deactivates, then destroys, its GameObject as soon as it awakes.
 */
using UnityEngine;

public class DestruirEnAwake : MonoBehaviour
{	
	void Awake()
    {	
		gameObject.SetActive (false);
        Object.Destroy (gameObject);		
	}
}
