using UnityEngine;
using UnityEngine.UI;


public class ControlPetardosGratis : MonoBehaviour
{	
	
	static int segundosGenerarPetardo = 5 * 60; //	cada 5 minutos -->	5*60
	static int maxPetardosAcumulados = 5;
	
	const string prefPlayerStr_horaInicioPetardosGratis = "hURPG";
	
	static bool controlPetardosGratisIniciado = false;
	
	static int petardosAcumulados;
	static float progresoProximoPetardo;
	static System.DateTime horaInicioPetardosGratis;	// si es el mismo instante en el que se pide el primer petardo gratis entonces es el momento de iniciar el contador
	
	static bool petardosGratisBloqueados;
	
	
	
	static void IniciarControlPetardosGratis()
	{
		// The blocked flag is stored as 1/0, and 0 is assumed when it is absent.
		petardosGratisBloqueados = (PlayerPrefs.GetInt("ControlPetardosGratis_petardosGratisBloqueados", 0) == 1);
		
		if (petardosGratisBloqueados)
		{
			//	cuando se bloquea no es relevante horaInicioPetardosGratis 
			//	porque cuando se desbloquea se calcula de nuevo a partir del numero de petardos acumulados y el % de progreso hacia el proximo
			PlayerPrefs.SetString(prefPlayerStr_horaInicioPetardosGratis, string.Empty);
			
			// en cambio si petardosGratisBloqueados se guarda lo que se haya acumulado
			petardosAcumulados = PlayerPrefs.GetInt("ControlPetardosGratis_petardosAcumulados", 0);
			progresoProximoPetardo = PlayerPrefs.GetFloat("ControlPetardosGratis_progresoProximoPetardo", 0f);
		}
		else
		{
			string stringTempHoraInicioPetardosGratis = PlayerPrefs.GetString(prefPlayerStr_horaInicioPetardosGratis, string.Empty); 
			if (stringTempHoraInicioPetardosGratis == string.Empty)
			{
				ResetPetardosGratis();
			}
			else
			{
				try
				{
					// The string was written with DateTime.ToString() in the current culture. If
					// it fails to parse, the timer is reset and accumulated petardos are lost.
					horaInicioPetardosGratis = System.DateTime.Parse(stringTempHoraInicioPetardosGratis);
				}
				catch
				{
					Debug.LogError ("..$$.. Ha surgido un error al evaluar horaUltimoResetPetardosGratis (se resetea)");
					ResetPetardosGratis();
				}
				
			}
		}
		
		
		controlPetardosGratisIniciado = true;
	}
		
		
		
		
	// ################################# PERMITIDO #################################

	public static bool PermitirPanelPopupNuevosPetardos() // llamado por ControlPanelesPopup.cs
	{
		bool resultado = true;
	
		// The stored start is empty while blocked and before any start has been saved, so the
		// popup is refused in those cases.
		if (PlayerPrefs.GetString(prefPlayerStr_horaInicioPetardosGratis, string.Empty) == string.Empty)
		{
			resultado = false;
		}
	
		return resultado;
	}


	// ################################# ACTUALIZAR ESTADO #################################

	public static void ActualizarEstado()
	{
		// State is loaded lazily on the first call, and this is the only place it is set up.
		if (!controlPetardosGratisIniciado) {IniciarControlPetardosGratis();}
		
		int numPetIntersitialAdsActivo = ControlIntersitialAds.NumPetardosIntersitialAdsActivo();
		
		if (numPetIntersitialAdsActivo > 0)
		{
			
				
			// The state is recalculated before saving, so the stored count and progress reflect
			// the time up to the moment of blocking.
			if (!petardosGratisBloqueados)
			{
				Calcular_PetardosAcumulados_ProgresoProximoPetardo ();//	necesario para que se muestre el valor correcto en el indicator
				
				// guarda el valor de petardos gratis acumulado para restablecerlo por si se cierra y se vuelve a abrir la aplicacion
				PlayerPrefs.SetInt("ControlPetardosGratis_petardosGratisBloqueados", 1);
				PlayerPrefs.SetInt("ControlPetardosGratis_petardosAcumulados", petardosAcumulados);
				PlayerPrefs.SetFloat("ControlPetardosGratis_progresoProximoPetardo", progresoProximoPetardo);
				PlayerPrefs.SetString(prefPlayerStr_horaInicioPetardosGratis, string.Empty);
				
				petardosGratisBloqueados = true;
			}
				
		}
		else
		{

			// Unblocking back-dates the start so the saved count carries over. For example, 2
			// accumulated plus 0.5 progress moves the start back 2.5 * 300 = 750 s. Max clamps the
			// -1 "full" marker to 0.
			if (petardosGratisBloqueados)
			{
				// se esta desbloqueando la generacion de petardos gratis，inmediato
				
				horaInicioPetardosGratis = System.DateTime.Now.AddSeconds (-(petardosAcumulados +  System.Math.Max(progresoProximoPetardo, 0f)) * segundosGenerarPetardo);
				
				PlayerPrefs.SetString(prefPlayerStr_horaInicioPetardosGratis, horaInicioPetardosGratis.ToString());
				
				petardosGratisBloqueados = false;
				PlayerPrefs.SetInt("ControlPetardosGratis_petardosGratisBloqueados", 0);
			}
				
			Calcular_PetardosAcumulados_ProgresoProximoPetardo();
		}
	}
	
	static void Calcular_PetardosAcumulados_ProgresoProximoPetardo()
	{
		System.TimeSpan tiempoTranscurridoDesdeInicio = System.DateTime.Now - horaInicioPetardosGratis;
		
		
		// Below 300 * 5 = 1500 s the count is still growing. For example, 780 s gives 2 petardos
		// and 180/300 = 0.6 progress.
		if (tiempoTranscurridoDesdeInicio.TotalSeconds < segundosGenerarPetardo * maxPetardosAcumulados)
		{
			// Calcula cuantos petardos se han acumulado desde el inicio, y a que % de progreso hacia el siguiebte se está esperando
			petardosAcumulados = (int)System.Math.Floor (tiempoTranscurridoDesdeInicio.TotalSeconds / segundosGenerarPetardo);
			progresoProximoPetardo = (float)((tiempoTranscurridoDesdeInicio.TotalSeconds % segundosGenerarPetardo) / segundosGenerarPetardo); // mod
			
		}
		else
		{
			// si se alcanza el máximo se para el timer y ya no se generan maás（solo bloqueando petardosGratisBloqueados se podrán generar más）
			
			petardosAcumulados = maxPetardosAcumulados;
			// -1 marks the timer as stopped at the maximum; ProgresoProximoPetardo returns it as
			// is.
			progresoProximoPetardo = -1;
		}
		
	}
	
	public static int NumPetardosAcumulados()
	{
		return petardosAcumulados;
	}
	
	public static float ProgresoProximoPetardo()
	{
		return progresoProximoPetardo;
	}
	

	
	
	
	public static int RecogerPetardosGratis ()
	{
		ActualizarEstado();//	necesario para que permita calcular el valor correcto de petardosGanados
		
		int petardosGanados = petardosAcumulados;
		
		if (petardosGanados > 0)
		{
			// Nothing is reset when zero are collected, so the running timer keeps its progress.
			ResetPetardosGratis();
		}
		
		
		return petardosGanados;
	}
	
	
	static void ResetPetardosGratis()
	{	
		petardosAcumulados = 0;
		progresoProximoPetardo = 0;
		// While blocked, this start time is only kept in memory; the unblocking path back-dates it
		// again from the saved count.
		horaInicioPetardosGratis = System.DateTime.Now;
		
		if (petardosGratisBloqueados)
		{
			// solo en este caso se puede limpiar horaInicioPetardosGratis, no puede quedar una fecha vieja guardada，sino evaluaria como si ya hubiera estado completo el máximo de petardos y se dará error
			PlayerPrefs.SetString(prefPlayerStr_horaInicioPetardosGratis, string.Empty);
			// y lo acumulado que se guardo al bloquear ya se ha recogido
			PlayerPrefs.SetInt("ControlPetardosGratis_petardosAcumulados", 0);
			PlayerPrefs.SetFloat("ControlPetardosGratis_progresoProximoPetardo", 0f);
		}
		else
		{
			// en caso contrario, es decir, que haya desbloqueado otra forma de generar petardos, no necesita modificar la hora
			// sino al guardar el valor de horaInicioPetardosGratis se quedaria a "" (string.Empty) y pareceria que ha recogido 
			// todos los petardos correspondientes al valor máximo y y cuando se acabaran entonces estaria parado de 
			// generar petardos，cuando la realidad es que si estaria intentando generar petardos con estos parámetros por el método de desbloqueo
			PlayerPrefs.SetString(prefPlayerStr_horaInicioPetardosGratis, horaInicioPetardosGratis.ToString());
		}
	}
	
	
	
	
}
