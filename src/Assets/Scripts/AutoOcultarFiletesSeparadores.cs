/*
 * Shows both separator objects only while this object's local X scale is exactly 1, checked every
 * frame.
 */
using UnityEngine;

public class AutoOcultarFiletesSeparadores : MonoBehaviour 
{
	public GameObject fileteSeparadorIzq;
	public GameObject fileteSeparadorDer;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		fileteSeparadorIzq.SetActive(transform.localScale.x == 1.0f);
		fileteSeparadorDer.SetActive(transform.localScale.x == 1.0f);
	}
}
