/*
 * Holds the references to the parts of one level button, which GenerarBotonesNiveles fills in, and
 * handles the button's click.
 */
using UnityEngine;
using UnityEngine.UI;

// Referencias del boton de un nivel (prefabBotonNivel) que rellena GenerarBotonesNiveles
public class InfoBotonNivel : MonoBehaviour
{
	/// <summary>
	/// The level this button selects. It is copied into GestorPartida.nivelSel on click.
	/// </summary>
	public int numNivelSelBoton;

	public GameObject imagenNivel;
	public Text numNivelVeUsuario;
	public Text nombreEscenaUnity;
	public GameObject nuevoNivel;

	public Text mejorTiempo;
	public GameObject iconoReloj;
	public Text numIntentos;
	public Text numMuertes;

	public RectTransform medallas;
	public GameObject medallaBronce;
	public GameObject medallaBronceVacia;
	public GameObject medallaPlata;
	public GameObject medallaPlataVacia;
	public GameObject medallaHonor;
	public GameObject medallaHonorVacia;
	public Text minimoParaMedallaHonor;

	public GameObject medallaEnUnIntento;
	public GameObject medallaEnUnIntentoVacia;
	public Text literalMedallaEnUnIntento;

	public GameObject diamanteExtra;
	public GameObject diamanteLleno;
	public GameObject diamanteVacio;
	public GameObject diamanteBloqueado;

	// onClick del boton: ir al nivel del boton, como Submit en GenerarBotonesNiveles
	public void IrNivelBoton()
	{
		GestorPartida.nivelSel = numNivelSelBoton;
		// The level is not passed as an argument. IrNivelSel is called by name on the first
		// GenerarBotonesNiveles found, and it reads the static field set just above.
		FindObjectOfType<GenerarBotonesNiveles>().SendMessage("IrNivelSel");
	}
}
