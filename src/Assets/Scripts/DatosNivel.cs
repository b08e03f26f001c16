/*
 * Holds the per-level settings: starting energy, medal times, character start and advance, camera
 * offsets and render switches. Awake adjusts the camera offsets and minimum heights for large
 * screens. It adds the _Grande4_3 corrections, scaled by a factor taken from the screen's diagonal
 * size in inches.
 */
using UnityEngine;

public class DatosNivel : MonoBehaviour
{
	public int nivelEnergiaInicial = 10;
	
	public float segundosObtenerMedallaHonor = -1;
	public float segundosObtenerMedallaPlata = -1;
	public float segundosObtenerMedallaBronce = -1;
	

	public Vector3 posicionInicialPersonaje = Vector3.zero;
	public float avanceX = 1;
	public float avanceZ = 0f;

	public Vector3 offsetPosicionTargetRotacion = new Vector3 (1.6f, 0.1f, 0);
	public Vector3 offsetObjetivo = new Vector3 (-4.5f, 6.5f, -18);
	
	public Vector3 correccionOffsetPosicionTargetRotacion_Grande4_3 = new Vector3 (0.4f, -0.1f, 0);
	public Vector3 correccionOffsetObjetivo_Grande4_3 = new Vector3 (0f, 3f, -10);
	
	
	
	
	
	
	
	//	CORRECCIÓN POR ASPECTO DE PANTALLA PARA EL ControlRotacionCamara.cs
	public float yMinPosicionTargetRotacionControlCamara = 0f;
	public float correccionYMinPosicionTargetRotacionControlCamara_Grande4_3 = 3f;
	
	public float yMinPositionObjetivoControlCamara = 12f;
	public float correccionYMinPositionObjetivoControlCamara_Grande4_3 = 3f;
	
	
	// OPTIMIZACIÓN
	public bool renderCollidersParaSkin;
	public bool renderAciones;
	public bool renderSkin = true;
	
	/// <summary>
	/// Stays at 1 unless Awake finds a large-screen device type.
	/// </summary>
	float factorCorreccion = 1f;
	
	
	
	void Awake()
	{		
		
		Debug.Log ("*********  Awake() de DatosNivel.cs  *******");
		
		AspectoPantalla.TipoDispositivo tipoDispositivo = AspectoPantalla.ObtenerTipoDispositivo();
		Debug.Log ("tipoDispositivo="+tipoDispositivo);
		if (tipoDispositivo == AspectoPantalla.TipoDispositivo.Grande4_3)
		{			
			factorCorreccion = CalcularFactorCorreccionSegunPulgadasDispositivo();
			
			offsetPosicionTargetRotacion += (correccionOffsetPosicionTargetRotacion_Grande4_3 * factorCorreccion);
			offsetObjetivo += (correccionOffsetObjetivo_Grande4_3 * factorCorreccion);
		
			yMinPosicionTargetRotacionControlCamara += (correccionYMinPosicionTargetRotacionControlCamara_Grande4_3 * factorCorreccion);
			yMinPositionObjetivoControlCamara += (correccionYMinPositionObjetivoControlCamara_Grande4_3 * factorCorreccion);
			
			
		}
		else if (tipoDispositivo == AspectoPantalla.TipoDispositivo.Grande)
		{
			// For Grande devices the inch-based factor is divided by the cube of the scale
			// conversion factor, which shrinks the correction when that factor is above 1.
			factorCorreccion = CalcularFactorCorreccionSegunPulgadasDispositivo() / Mathf.Pow(AspectoPantalla.FactorConversionEscala(), 3f);
			
			offsetPosicionTargetRotacion += (correccionOffsetPosicionTargetRotacion_Grande4_3 * factorCorreccion);
			offsetObjetivo += (correccionOffsetObjetivo_Grande4_3 * factorCorreccion);
		
			yMinPosicionTargetRotacionControlCamara += (correccionYMinPosicionTargetRotacionControlCamara_Grande4_3 * factorCorreccion);
			yMinPositionObjetivoControlCamara += (correccionYMinPositionObjetivoControlCamara_Grande4_3 * factorCorreccion);
		}
	}
	
	
	/// <summary>
	/// Maps the diagonal linearly from 6 inches (0) to 9.5 inches (1), clamped to that range. A
	/// diagonal of 7.75 gives 1.75/3.5 = 0.5. Under Grande4_3 with the defaults, that turns
	/// offsetObjetivo into (-4.5, 8, -23).
	/// </summary>
	float CalcularFactorCorreccionSegunPulgadasDispositivo ()
	{
		float diagonalEnPulgadas = Mathf.Sqrt (Mathf.Pow(Screen.width/Screen.dpi,2) + Mathf.Pow(Screen.height/Screen.dpi,2));
				
		return  Mathf.Max(Mathf.Min((diagonalEnPulgadas -6f) / (9.5f - 6f), 1f), 0f);
			
	}
	
	
}
