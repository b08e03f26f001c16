using UnityEngine;

// Fondo de un filtro de color: su material depende del escenario seleccionado
public class MaterialFitroFondoSegunEscenario : MonoBehaviour
{
	public Material[] materialesEscenario;	// uno por escenario (GestorPartida.escenarioSel)

	public void ActualizarMaterialSegunEscenarioSel()
	{
		// Scenarios beyond the array reuse the last material; sharedMaterial avoids creating a
		// per-renderer copy.
		GetComponent<Renderer>().sharedMaterial = materialesEscenario[Mathf.Min(GestorPartida.escenarioSel, materialesEscenario.Length - 1)];
	}
}
