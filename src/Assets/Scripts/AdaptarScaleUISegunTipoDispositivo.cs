/*
 * Shrinks this UI element on large 4:3 screens by up to 25% as the physical diagonal grows; every
 * other device type keeps scale 1.
 */
using UnityEngine;

public class AdaptarScaleUISegunTipoDispositivo : MonoBehaviour
{
	void Awake()
	{
		AspectoPantalla.TipoDispositivo tipoDispositivo = AspectoPantalla.ObtenerTipoDispositivo ();

		switch (tipoDispositivo)
		{

		case AspectoPantalla.TipoDispositivo.Grande4_3:
			{
				transform.localScale = Vector3.one - 
					(new Vector3 (0.25f, 0.25f, 0) * CalcularFactorCorreccionSegunPulgadasDispositivo());

				break;
			}
			
		case AspectoPantalla.TipoDispositivo.Grande:
			{				
				break;
			}
		}
	}

	private float CalcularFactorCorreccionSegunPulgadasDispositivo()
	{
		float diagonalPantalla = Mathf.Sqrt (Mathf.Pow (Screen.width / Screen.dpi, 2) + Mathf.Pow (Screen.height / Screen.dpi, 2));
		// Clamped to 0..1 between 6 and 9.5 inches. At 9.5 in or more the scale is 0.75, and at
		// 7.75 in it is 0.875.
		return Mathf.Max (0, Mathf.Min ((diagonalPantalla - 6) / 3.5f, 1));
	}
}
