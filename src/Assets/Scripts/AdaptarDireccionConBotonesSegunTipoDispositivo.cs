/*
 * Shrinks and shifts this direction-button group on large 4:3 screens in proportion to the
 * physical screen diagonal. The Grande device type leaves it unchanged. Start moves it to a fixed
 * position when AspectoPantalla.iPhoneX() is true.
 */
using UnityEngine;

public class AdaptarDireccionConBotonesSegunTipoDispositivo : MonoBehaviour {

	private float reduccionMax = 0.325f;
	private float reduccionMaxTranslate = 0.300f;

	void Awake()
	{
		AspectoPantalla.TipoDispositivo tipoDispositivo = AspectoPantalla.ObtenerTipoDispositivo ();

		switch (tipoDispositivo)
		{

		case AspectoPantalla.TipoDispositivo.Grande4_3:
			{
				float factorCorreccionSegunPulgadasDispositivo = CalcularFactorCorreccionSegunPulgadasDispositivo ();

				transform.localScale = Vector3.one - 
					(new Vector3 (reduccionMax, reduccionMax, 0) * factorCorreccionSegunPulgadasDispositivo);

				// Dividing by (1/0.3) equals multiplying by 0.3. With factor 1 this moves by
				// (-153.6, -115.2) and the scale is 0.675; with factor 0.5 it moves by (-76.8,
				// -57.6) and the scale is 0.8375.
				transform.Translate(-(512*factorCorreccionSegunPulgadasDispositivo / (1/reduccionMaxTranslate)), -(384*factorCorreccionSegunPulgadasDispositivo / (1/reduccionMaxTranslate)), 0);

				break;
			}
			
		case AspectoPantalla.TipoDispositivo.Grande:
			{
				break;
			}
		}
	}

	void Start()
	{
		if(AspectoPantalla.iPhoneX())
		{
			transform.localPosition = new Vector3(67, 25, transform.localPosition.z);
		}
	}

	private float CalcularFactorCorreccionSegunPulgadasDispositivo()
	{
		float diagonalPantalla = Mathf.Sqrt (Mathf.Pow (Screen.width / Screen.dpi, 2) + Mathf.Pow (Screen.height / Screen.dpi, 2));
		// Maps the diagonal in inches to 0..1: 6 in or less gives 0, 9.5 in or more gives 1, and
		// 7.75 in gives 0.5. Screen.dpi is above 1 here because this is only called for the Grande
		// types, which ObtenerTipoDispositivo returns only in that case.
		return Mathf.Max (0, Mathf.Min ((diagonalPantalla - 6) / 3.5f, 1));
	}
}
