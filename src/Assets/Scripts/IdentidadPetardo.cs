using UnityEngine;

// Identidad del petardo del jugador (en "/Personaje"): su nombre, su genero y su aspecto.
// Cada vida perdida trae un petardo nuevo (GenerarNuevaIdentidadPetardo), como los petardos
// de fondo de IdentidadPetardoAux, y su aspecto se conecta con ControlPersonaje y ControlMenuEnergia
public class IdentidadPetardo : MonoBehaviour {

	public Transform[] prefabsTipoPetardo;

	static string[] nombresMasculinos = { "Chispo", "Bruno", "Leo", "Trueno", "Pablo", "Hugo" };
	static string[] nombresFemeninos = { "Chispa", "Luna", "Centella", "Vega", "Lola", "Nora" };
	static Color[] coloresCuerpo = {
		new Color32(214, 55, 55, 255), new Color32(46, 120, 181, 255), new Color32(55, 181, 128, 255),
		new Color32(244, 187, 106, 255), new Color32(237, 73, 128, 255), new Color32(53, 204, 196, 255)
	};

	private string nombrePetardo;
	private bool generoNombreEsMasculino;
	private bool seMostradoEnElPanelNombrePetardo;

	void Start () {
		if (transform.Find("personaje") == null) {
			GenerarNuevaIdentidadPetardo();
		} else {
			GenerarNombrePetardo();
			ConectarAspectoPersonaje(transform.Find("personaje"));
		}
	}

	public string NombrePetardo () {
		return nombrePetardo;
	}

	public bool GeneroNombreEsMasculino () {
		return generoNombreEsMasculino;
	}

	// Devuelve si el nombre de este petardo ya se ha mostrado (a partir de ahora ya consta como mostrado)
	public bool VerificarSeMostradoEnElPanelNombrePetardo () {
		bool mostrado = seMostradoEnElPanelNombrePetardo;
		seMostradoEnElPanelNombrePetardo = true;
		return mostrado;
	}

	public void GenerarNuevaIdentidadPetardo () {
		GenerarNombrePetardo();

		// Materializar aleatoriamente uno de los "prefabsTipoPetardo" con un color de cuerpo
		Transform aspecto = Instantiate(prefabsTipoPetardo[Random.Range(0, prefabsTipoPetardo.Length)]);
		aspecto.name = "personaje";
		aspecto.parent = transform;
		aspecto.localPosition = new Vector3(0f, -0.5f, 0f);
		foreach (Material material in aspecto.Find("cuerpo").GetComponent<Renderer>().materials) {
			material.color = coloresCuerpo[Random.Range(0, coloresCuerpo.Length)];
		}

		ConectarAspectoPersonaje(aspecto);
	}

	private void GenerarNombrePetardo () {
		generoNombreEsMasculino = Random.Range(0, 2) == 0;
		string[] nombres = generoNombreEsMasculino ? nombresMasculinos : nombresFemeninos;
		nombrePetardo = nombres[Random.Range(0, nombres.Length)];
		seMostradoEnElPanelNombrePetardo = false;
	}

	private void ConectarAspectoPersonaje (Transform aspecto) {
		GetComponent<ControlPersonaje>().ConectarConAspectoPersonaje(aspecto);
		GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().ConectarConAspectoPersonaje(aspecto);
	}
}
