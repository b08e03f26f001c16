/*
 * Trigger that starts the final story texts and records the level's end when the collider named
 * "Personaje" enters.
 */
using UnityEngine;

public class NivelTheEndIniciarTextosHistoriaFinal : MonoBehaviour
{
	public NivelTheEndControlTextosHistoria nivelTheEndControlTextosHistoria;

    private void OnTriggerEnter(Collider col)
	{
		if (col.name == "Personaje")
		{
			nivelTheEndControlTextosHistoria.IniciarTextosHistoriaFinal();
			GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().ActualizarFinDeNivelSelOkSinAgua();
		}
	}
}
