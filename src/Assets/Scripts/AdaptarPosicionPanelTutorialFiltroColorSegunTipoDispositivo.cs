/*
 * Moves the colour-filter tutorial panel up or down on large screens, by an amount interpolated
 * between two inspector offsets according to the physical screen diagonal. On Grande it also
 * shrinks the panel. On both large types it resizes the continue button to 360×145. Start raises
 * the panel by 64 when AspectoPantalla.iPhoneX() is true.
 */
using UnityEngine;

public class AdaptarPosicionPanelTutorialFiltroColorSegunTipoDispositivo : MonoBehaviour {

	/// <summary>
	/// The two offsets are the vertical shift at correction factor 0 and at 1; both large device
	/// types use them.
	/// </summary>
	public float mindesplazamientoVerticalGrande4_3;
	public float maxdesplazamientoVerticalGrande4_3;
	public RectTransform rectTransformBotonContinuar;

	private float factorCorreccionSegunPulgadasDispositivo;

	void Awake()
	{
		AspectoPantalla.TipoDispositivo tipoDispositivo = AspectoPantalla.ObtenerTipoDispositivo ();

		switch (tipoDispositivo)
		{

		case AspectoPantalla.TipoDispositivo.Grande4_3:
			{
				factorCorreccionSegunPulgadasDispositivo = CalcularFactorCorreccionSegunPulgadasDispositivo ();
				// Linear interpolation: with min 10, max 50 and factor 0.5, y grows by 10 + 40·0.5
				// = 30.
				transform.localPosition = new Vector3(transform.localPosition.x, 
					transform.localPosition.y+mindesplazamientoVerticalGrande4_3 + 
					(maxdesplazamientoVerticalGrande4_3 - mindesplazamientoVerticalGrande4_3) * factorCorreccionSegunPulgadasDispositivo,
					transform.localPosition.z);

				rectTransformBotonContinuar.sizeDelta = new Vector2(360, 145);

				break;
			}

		case AspectoPantalla.TipoDispositivo.Grande:
			{

				factorCorreccionSegunPulgadasDispositivo = CalcularFactorCorreccionSegunPulgadasDispositivo ();
				// The scale is 1 − 0.25·f: 0.75 at f = 1 and 0.875 at f = 0.5.
				transform.localScale = Vector3.one - 
					(new Vector3 (0.25f, 0.25f, 0) * factorCorreccionSegunPulgadasDispositivo);

				// The x shift is 27·(1 − scale) = 6.75·f, so f = 1 moves the panel right by 6.75.
				// The scale set just above must be assigned first, because this line reads it.
				transform.localPosition = new Vector3(transform.localPosition.x+ (27 - 27 * transform.localScale.x), 
					transform.localPosition.y +
					mindesplazamientoVerticalGrande4_3 + 
					(maxdesplazamientoVerticalGrande4_3 - mindesplazamientoVerticalGrande4_3) * factorCorreccionSegunPulgadasDispositivo,
					transform.localPosition.z);

				rectTransformBotonContinuar.sizeDelta = new Vector2(360, 145);

				break;
			}
		}
	}

	void Start()
	{
		if(AspectoPantalla.iPhoneX())
		{
			transform.localPosition = new Vector3(transform.localPosition.x, 
				transform.localPosition.y+64,
				transform.localPosition.z);
		}
	}

	private float CalcularFactorCorreccionSegunPulgadasDispositivo()
	{
		float diagonalPantalla = Mathf.Sqrt (Mathf.Pow (Screen.width / Screen.dpi, 2) + Mathf.Pow (Screen.height / Screen.dpi, 2));
		// The same 4.9 to 9.5 inch mapping, clamped to 0..1; 7.2 in gives 0.5.
		return Mathf.Max (0, Mathf.Min ((diagonalPantalla - 4.9f) / 4.6f, 1));
	}
}
