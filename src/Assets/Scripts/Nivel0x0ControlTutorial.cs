using UnityEngine;

// Tutorial del primer nivel (prologo): los petardos de fondo (IdentidadPetardoAux) esperan a que el jugador
// encienda su mecha para encender las suyas, y a que pase por este punto del nivel para explotar
public class Nivel0x0ControlTutorial : MonoBehaviour {

	private bool personajeHaPasado = false;

	public bool PermisoEncenderMechas() {
		return GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().MenuEnergiaEstaActivo();
	}

	public bool PermisoProgramarExplosion() {
		return personajeHaPasado;
	}

	/// <summary>
	/// The flag is set once and never cleared, so explosions stay allowed after the character
	/// leaves the trigger.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if(col.name == "Personaje") {
			personajeHaPasado = true;
		}
	}
}
