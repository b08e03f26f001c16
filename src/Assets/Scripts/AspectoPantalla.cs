/*
 * Static screen helpers that compare the real screen with a 1024×768 reference layout. They give
 * the horizontal stretch factor and its vertical counterpart, convert between viewport and
 * centre-relative positions, rescale and reposition transforms by that factor, and estimate the
 * physical screen size from Screen.dpi. From that size they classify the device as Normal, Grande
 * or Grande4_3.
 */
using UnityEngine;

public class AspectoPantalla : MonoBehaviour
{
	/// <summary>
	/// Normal is also the result when Screen.dpi is 1 or less, that is, when no physical size can
	/// be computed.
	/// </summary>
	public enum TipoDispositivo
	{
		Normal,
		Grande,
		Grande4_3
	};

	static int anchoPantallaEditor = 1024;
	static int altoPantallaEditor = 768;

	// pasar de un tamaño en coordenadas reales de pixel a un tamaño relativo al editor (anchoPantallaEditor x altoPantallaEditor)
	public static float FactorConversionEscala ()
	{
		// This is the real aspect ratio divided by 4/3. A 1920×1080 screen gives 1440/1080 ≈
		// 1.333, and a 1024×768 screen gives 1.
		return (Screen.width * altoPantallaEditor / (float)anchoPantallaEditor) / Screen.height;
	}

	// factor de ampliación vertical para relativos al ancho
	public static float FactorAmpliacionContenidoVertical ()
	{
		// The reciprocal of FactorConversionEscala; 1920×1080 gives 0.5625/0.75 = 0.75.
		return (Screen.height / (float)Screen.width) / (altoPantallaEditor / (float)anchoPantallaEditor);
	}

	public static float NormalizedX (float posXPantalla)
	{
		// Maps x from −512·k..512·k to 0..1, where k is the conversion factor; with k = 1, x = 0
		// gives 0.5 and x = 256 gives 0.75.
		return (posXPantalla + anchoPantallaEditor * FactorConversionEscala () / 2) / 
			(anchoPantallaEditor * FactorConversionEscala ());
	}

	public static Vector2 ViewportPointToPosicionRelativaCentroPantalla (float ViewportNormalizedPointX, float ViewportNormalizedPointY)
	{
		// The inverse of that mapping for x. Vertically it uses the fixed 768 height: viewport
		// (0.5, 0.5) gives (0, 0), and (1, 1) with k = 1 gives (512, 384).
		Vector2 nuevaPosicion = new Vector2 (
			                        ViewportNormalizedPointX * anchoPantallaEditor * FactorConversionEscala () - anchoPantallaEditor * FactorConversionEscala () * 0.5f,
			                        ViewportNormalizedPointY * altoPantallaEditor - altoPantallaEditor * 0.5f);
		
		return nuevaPosicion;
	}

	public static void ReposicionarRelativoAnchoPantallaEditor (Transform objetoReposicionar, float localScaleXForzado)
	{
		float factorConversionEscala = FactorConversionEscala ();

		// Objects exactly at x = 0 are left alone.
		if (objetoReposicionar.position.x != 0)
		{
			float newlocalScaleX;
			// A forced value of 0 means the object's own localScale.x is used as its width.
			if (localScaleXForzado == 0)
			{
				newlocalScaleX = objetoReposicionar.localScale.x;
			}
			else
			{
				newlocalScaleX = localScaleXForzado;
			}
			// The outer edge (x ± width/2) is scaled by k and the half width is taken off again,
			// so the edge moves with the screen while the width stays the same. For example, x =
			// 400, width 100 and k = 1.333 give (450·1.333) − 50 = 550.
			objetoReposicionar.position = new Vector3 
				((objetoReposicionar.position.x + (Mathf.Sign(objetoReposicionar.position.x) * newlocalScaleX / 2 )) * factorConversionEscala -
					(Mathf.Sign(objetoReposicionar.position.x) * newlocalScaleX / 2), 
				objetoReposicionar.position.y, 
				objetoReposicionar.position.z);
		}
	}

	public static void ZoomRelativoAnchoPantallaEditor (Transform objetoReposicionar, float altoReposicionarArriba)
	{
		float factorConversionEscala = FactorConversionEscala ();
		
		// Scales all three axes by the same factor.
		objetoReposicionar.localScale = new Vector3 (objetoReposicionar.localScale.x * factorConversionEscala, 
			objetoReposicionar.localScale.y * factorConversionEscala, 
			objetoReposicionar.localScale.z * factorConversionEscala);

		if (altoReposicionarArriba != 0)
		{
			if (altoReposicionarArriba > 0)
			{
				// Shifts by half the height change, rounded with Ceil for positive heights and
				// Floor for negative ones. For example, height 100 with k = 0.75 gives 12.5,
				// rounded to 13; with k = 1.333 it gives −16.7, rounded to −16.
				objetoReposicionar.Translate (0, Mathf.Ceil((altoReposicionarArriba - altoReposicionarArriba * factorConversionEscala) / 2), 0);
			}
			else
			{
				objetoReposicionar.Translate (0, Mathf.Floor((altoReposicionarArriba - altoReposicionarArriba * factorConversionEscala) / 2), 0);
			}
		}
	}

	public static void ZoomRelativoAnchoPantallaEditorConAjusteVerticalSuperior (Transform objetoReposicionar, float altoReferenciaPantallaCompletaSegunLaCamara)
	{
		float factorConversionEscala = FactorConversionEscala ();
		
		objetoReposicionar.localScale = new Vector3 (objetoReposicionar.localScale.x * factorConversionEscala, 
			objetoReposicionar.localScale.y * factorConversionEscala, 
			objetoReposicionar.localScale.z * factorConversionEscala);

		// Since the vertical factor is 1/k, this equals (H − H·k)/2. For example, H = 10 and k =
		// 1.333 give (7.5 − 10)/2·1.333 ≈ −1.67.
		float transladar = ((altoReferenciaPantallaCompletaSegunLaCamara * FactorAmpliacionContenidoVertical ()) - altoReferenciaPantallaCompletaSegunLaCamara) / 2 * factorConversionEscala;
		objetoReposicionar.Translate (0, transladar, 0);
	}

	public static float CmAltoPantalla()
	{
		float pantallaCm;
		// Without a usable dpi the height falls back to 14 cm.
		if (Screen.dpi > 1)
		{
			pantallaCm = (Screen.height / Screen.dpi)*2.54f;
		}
		else
		{
			pantallaCm = 14f;
		}

		return pantallaCm;
	}

	public static TipoDispositivo ObtenerTipoDispositivo()
	{
		TipoDispositivo tipoDispositivo = TipoDispositivo.Normal;

		if (Screen.dpi>1)
		{
			// The diagonal is in inches, since pixels divided by dpi give inches. A 2048×1536
			// screen at 264 dpi gives 7.76 by 5.82, a diagonal of about 9.7 in.
			float diagonalPantalla = Mathf.Sqrt (Mathf.Pow (Screen.width / Screen.dpi, 2) + Mathf.Pow (Screen.height / Screen.dpi, 2));

			if (diagonalPantalla > 4.5f)
			{
				tipoDispositivo = TipoDispositivo.Grande;

				// Only landscape 4:3 matches, because width/height is compared with 1.333; a
				// 1536×2048 portrait screen gives 0.75 and stays Grande.
				if (Mathf.Abs((float)Screen.width / Screen.height - (4f/3f)) < 0.05f)
				{
					tipoDispositivo = TipoDispositivo.Grande4_3;
				}
			}
		}

		return tipoDispositivo;
	}

	public static bool iPhoneX()
	{
		return false;
	}
}
