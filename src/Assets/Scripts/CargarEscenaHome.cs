/*
 * Loads the scene named 2-home as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CargarEscenaHome : MonoBehaviour 
{
	void Start () 
	{
		SceneManager.LoadScene("2-home");
	}
}
