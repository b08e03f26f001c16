/*
 * Deactivates and then destroys its GameObject a chosen number of seconds after IniciarCuentaAtras
 * is called.
 */
using UnityEngine;
using System.Collections;

public class ProgramarAutodestruccion : MonoBehaviour {

	void Start () {
	}

	void Update () {	
	}

	public void IniciarCuentaAtras( float tiempoRestante){
		StartCoroutine(ProgramarDestruir(tiempoRestante));
	}

	IEnumerator ProgramarDestruir(float tiempoRestante){
		yield return new WaitForSeconds(tiempoRestante);

		// Hides the object at once, because Destroy only completes later in the frame.
		this.gameObject.SetActive(false);
		Destroy(this.gameObject);
	}
}
