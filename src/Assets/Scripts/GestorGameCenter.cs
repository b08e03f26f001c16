using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Single persistent manager for leaderboards and achievements through Unity's Social API. It keeps
/// the achievements loaded after login so progress that is not higher is skipped.
/// </summary>
public class GestorGameCenter : MonoBehaviour {

	public static GestorGameCenter instance;

	const string record_numEstrellas_ID = "CgkI9a_lnoQQEAIQAg"; 
	const string record_numDiamantes_ID = "CgkI9a_lnoQQEAIQBw"; 
	const string record_tiempoSuburbios_ID = "CgkI9a_lnoQQEAIQAw"; 
	const string record_tiempoDesierto_ID = "CgkI9a_lnoQQEAIQBA"; 
	const string record_tiempoCueva_ID = "CgkI9a_lnoQQEAIQBQ"; 
	const string record_tiempoGranNorte_ID = "CgkI9a_lnoQQEAIQBg"; 

	const string logro_conseguir10Estrellas_ID = "CgkI9a_lnoQQEAIQCA"; 
	const string logro_conseguir25Estrellas_ID = "CgkI9a_lnoQQEAIQCQ"; 
	const string logro_conseguir100Estrellas_ID = "CgkI9a_lnoQQEAIQCg"; 
	const string logro_conseguir200Estrellas_ID = "CgkI9a_lnoQQEAIQCw"; 
	const string logro_constelacionSuburbios_ID = "CgkI9a_lnoQQEAIQDA"; 
	const string logro_constelacionDesierto_ID = "CgkI9a_lnoQQEAIQDQ"; 
	const string logro_constelacionCueva_ID = "CgkI9a_lnoQQEAIQDg"; 
	const string logro_constelacionGranNorte_ID = "CgkI9a_lnoQQEAIQDw"; 
	const string logro_conseguir10Diamantes_ID = "CgkI9a_lnoQQEAIQEA"; 
	const string logro_conseguir25Diamantes_ID = "CgkI9a_lnoQQEAIQEQ"; 
	const string logro_conseguir50Diamantes_ID = "CgkI9a_lnoQQEAIQEg"; 
	const string logro_conseguir75Diamantes_ID = "CgkI9a_lnoQQEAIQEw"; 
	const string logro_masterSuburbios_ID = "CgkI9a_lnoQQEAIQFA"; 
	const string logro_masterDesierto_ID = "CgkI9a_lnoQQEAIQFQ"; 
	const string logro_masterCueva_ID = "CgkI9a_lnoQQEAIQFg"; 
	const string logro_masterGranNorte_ID = "CgkI9a_lnoQQEAIQFw"; 
	const string logro_eternalFlame_ID = "CgkI9a_lnoQQEAIQGA"; 

	const string record_pinyata_tiempoSuburbios_ID = "CgkI9a_lnoQQEAIQGQ"; 
	const string record_pinyata_tiempoDesierto_ID = "CgkI9a_lnoQQEAIQGg"; 
	const string record_pinyata_tiempoCueva_ID = "CgkI9a_lnoQQEAIQGw"; 
	const string record_pinyata_tiempoGranNorte_ID = "CgkI9a_lnoQQEAIQHA"; 



	bool toShowAchievements;
	bool toShowLeaderboards;

	IAchievement[] logrosComunicados;

	// ***
	// *** Funciones MonoBehaviour ***
	// ***

	void Awake() {

		// *** aviso si hay mas de 1 GestorGameCenter, para evitar dejar uno olvidado hardcodeado en el escenario
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("GestorGameCenter");
		// The search also finds this object, so more than one match means another tagged manager
		// already exists. The newer one destroys itself and the existing instance is kept.
		if (objs.Length > 1) {
			Debug.Log ("..$$.. se destruye el GestorGameCenter incluido en el escenario para facilitar las pruebas ya que habia uno activo");
			Destroy (this.gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (this.gameObject);
		}
	}

	void Start () {
		// Only the star key is reset each session. The diamond key keeps its value across
		// sessions, so diamond events fire only when a new all-time high is reached.
		PlayerPrefs.SetInt("ultimoAnalyticsEstrellasGameCenter", 0); // el ultimo valor es el de esta sesion

		if (NoodleGPGSHandler.ShouldAutoLogin()) {
			Social.localUser.Authenticate (ProcessAuthentication);
		}

	}

	// ***
	// *** Funciones propias ***
	// ***

	// Intentar hacer login en GameCenter (esta funcion se invoca si es
	// necesario desde botones en el UI y demás)
	public void login() {
		// Authenticate user:
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate (ProcessAuthentication);
		}
	}

	// Callback after login process
	void ProcessAuthentication (bool success) {
		if (success) {
			StartCoroutine (loadAchievements ());

			// inicia la comprobación de la compra
			NoodleIAPHandler.instance.restore();


		}


		// This runs whether or not login succeeded.
		NoodleGPGSHandler.init ();

		// Pending UI requests are cleared even when login failed, so the player has to ask again.
		if (toShowAchievements) {
			toShowAchievements = false;

			// Ver la ventana de los achievements de la cuenta del usuario
			Social.ShowAchievementsUI ();
		}
		if (toShowLeaderboards) {
			toShowLeaderboards = false;

			// Ver la ventana de los leaderboards (records) de la cuenta del usuario
			Social.ShowLeaderboardUI ();
		}
	}

	IEnumerator loadAchievements() {
		// Authentication is checked again after the delay, because the user may no longer be
		// logged in by then.
		yield return new WaitForSeconds (0.5f);

		// We assume everything went well: load all Achievements. 
		if (Social.localUser.authenticated) {
			Social.LoadAchievements (ProcessLoadedAchievements);
		}
	}

	// This function gets called when the LoadAchievement call completes
	void ProcessLoadedAchievements (IAchievement[] achievements) {
		// An empty result leaves any previously loaded list in place.
		if (achievements.Length > 0) {
			logrosComunicados = achievements;

			for (int i = 0; i < achievements.Length; i++) {
			}
		}
	}

	void ReportScore(long score, string leaderboardID) {
	}

	void ReportProgress(double porcentaje, string achievementID) {
		bool sobrePasado = false;
		if (logrosComunicados != null) {
			// The search stops at the first loaded entry with this id whose stored percentage is
			// already at or above the new value. A lower or equal value therefore counts as
			// already reported.
			for (int i = 0; i < logrosComunicados.Length && !sobrePasado; i++) {
				if (achievementID == logrosComunicados [i].id) {
					// Solo se marca si el % se sobrepasa
					if (porcentaje <= logrosComunicados [i].percentCompleted) {
						sobrePasado = true;
					}
				}
			}
		}

		// The PlayerPrefs key is the achievement id itself, so any value saved under that id also
		// blocks the report.
		if (!sobrePasado && !PlayerPrefs.HasKey(achievementID)) {
		}
	}

	// Ver la ventana de las leaderboards (records) de la cuenta del usuario
	public void VerLeaderboard () {

		// Si no esta logeado, se extrae un flag para cuando se logee mostrar los 
		if (!Social.localUser.authenticated) {
			// The request is remembered and served from ProcessAuthentication once the login
			// attempt finishes.
			this.toShowLeaderboards = true;
			Social.localUser.Authenticate (ProcessAuthentication);
			return;
		}

		// Ver la ventana de los leaderboards (records) de la cuenta del usuario
		Social.ShowLeaderboardUI ();
	}

	// Ver la ventana de las achievements (logros) de la cuenta del usuario
	public void VerLogros () {

		// Si no esta logeado, se extrae un flag para cuando se logee mostrar los 
		if (!Social.localUser.authenticated) {
			this.toShowAchievements = true;
			Social.localUser.Authenticate (ProcessAuthentication);
			return;
		}

		// Ver la ventana de los achievements (logros) de la cuenta del usuario
		Social.ShowAchievementsUI ();
	}


	// cuando se termina un nivel (en el control de activar el fade-out) hay que controlar si hay que hacer help con el gamecenter
	public void FinNivelOk (int escenarioNivelOk, int nivelOk, List<GestorPartida.PuntuacionesEscenario> puntuacionesEscenarios) {

		// comprueba estrellas y los minimosTiempoObtenerMedalla* para historial
		long numMaxEstrellas = 0;
		long numEstrellasTotal = 0;
		int numEstrellasEscenario = 0;
		int totalNumEstrellasEscenario = 0;

		// comprueba diamantes
		long numMaxDiamantes = 0;
		long numDiamantesTotal = 0;
		int numIntentosDiamantesEscenario = 0;
		int totalNumIntentosDiamantesEscenario = 0;

		long escenarioTiempoMejorValor = 0;

		bool estanTodosLosTiemposDelEscenario = true;

		// Only scenarios 0 to NumEscenarios()-2 are counted; the last scenario never adds stars,
		// diamonds or level totals. The scenario just before it counts one level fewer.
		for (int e = 0, numEscenarios = GestorPartida.NumEscenarios() - 1; e < numEscenarios; e++) {
			int numNivelesEscenarios = GestorPartida.NumNivelesEscenario (e);

			// si estamos en el ultimo escenario, no se tiene en cuenta el boss que no tiene piñata, que tiene NumNivelesEscenario = 1
			if (e == (GestorPartida.NumEscenarios() - 1) - 1) {
				numNivelesEscenarios--;
			}

			if (e == escenarioNivelOk) {
				// These per-scenario totals are only set when escenarioNivelOk falls inside the
				// loop range. The cases below divide by them, so they must be non-zero by then:
				// three stars per level, one diamond attempt per level.
				totalNumEstrellasEscenario = 3 * numNivelesEscenarios;
				totalNumIntentosDiamantesEscenario = numNivelesEscenarios;
			}

			numMaxEstrellas += 3 * numNivelesEscenarios;
			numMaxDiamantes += numNivelesEscenarios;

			for (int n= 0; n < numNivelesEscenarios; n++) {
				// solo se comprueban los niveles comprados
				if (n < puntuacionesEscenarios[e].puntuacionesNiveles.Count) {

					GestorPartida.PuntuacionNivel puntuacionNivel = puntuacionesEscenarios [e].puntuacionesNiveles [n];
					if (puntuacionNivel.mejorTiempo > 0) {

						// Each time threshold the best time meets gives one star, so a level
						// yields 0 to 3 stars. A level with mejorTiempo 0 is skipped above and
						// never counts as meeting any threshold.
						if (puntuacionNivel.mejorTiempo <= puntuacionNivel.minimoTiempoObtenerMedallaBronce) {
							numEstrellasTotal++;
							if (e == escenarioNivelOk) {
								numEstrellasEscenario++;
							}
						}
						if (puntuacionNivel.mejorTiempo <= puntuacionNivel.minimoTiempoObtenerMedallaPlata) {
							numEstrellasTotal++;
							if (e == escenarioNivelOk) {
								numEstrellasEscenario++;
							}
						}
						if (puntuacionNivel.mejorTiempo <= puntuacionNivel.minimoTiempoObtenerMedallaHonor) {
							numEstrellasTotal++;
							if (e == escenarioNivelOk) {
								numEstrellasEscenario++;
							}
						}

						if (puntuacionNivel.numIntentoDiamanteExtraRecogido > 0) {
							numDiamantesTotal++;
							if (e == escenarioNivelOk) {
								numIntentosDiamantesEscenario++;
							}
						}

						if (e == escenarioNivelOk) {
							// Times are summed as whole tenths, floored per level. For example,
							// 12.34 and 8.09 give 123 + 80 = 203.
							escenarioTiempoMejorValor += Mathf.FloorToInt (puntuacionNivel.mejorTiempo * 10);
						}

					} else {
						// si no se ha acabado el nivel (que puntuacionNivel.mejorTiempo == 0), no se tiene en cuenta el tiempo
						if (e == escenarioNivelOk) {
							// One unfinished level is enough to withhold the scenario time record,
							// because a partial sum would not be comparable.
							estanTodosLosTiemposDelEscenario = false;
						}
					}
				} else {
					// si el nivel no se ha desbloqueado, no se tiene en cuenta el tiempo
					if (e == escenarioNivelOk) {
						estanTodosLosTiemposDelEscenario = false;
					}
				}
			}
		}

		Debug.Log ("numEstrellasTotal=" + numEstrellasTotal + " de numMaxEstrellas=" + numMaxEstrellas);
		Debug.Log ("numDiamantesTotal=" + numDiamantesTotal + " de numMaxDiamantes=" + numMaxDiamantes);

		// comprueba estrellas y los minimosTiempoObtenerMedalla* para historial
		ReportScore (numEstrellasTotal, record_numEstrellas_ID);
		// Integer division followed by a cap at 100. For example, 7 stars give 700/10 = 70 and
		// 700/25 = 28, while 30 stars give 3000/10 = 300, capped to 100.
		ReportProgress (Mathf.Min (100, (numEstrellasTotal * 100) / 10), logro_conseguir10Estrellas_ID);
		ReportProgress (Mathf.Min (100, (numEstrellasTotal * 100) / 25), logro_conseguir25Estrellas_ID);
		ReportProgress (Mathf.Min (100, (numEstrellasTotal * 100) / 100), logro_conseguir100Estrellas_ID);
		ReportProgress (Mathf.Min (100, (numEstrellasTotal * 100) / 200), logro_conseguir200Estrellas_ID);

		// comprueba diamantes
		ReportScore (numDiamantesTotal, record_numDiamantes_ID);
		ReportProgress (Mathf.Min (100, (numDiamantesTotal * 100) / 10), logro_conseguir10Diamantes_ID);
		ReportProgress (Mathf.Min (100, (numDiamantesTotal * 100) / 25), logro_conseguir25Diamantes_ID);
		ReportProgress (Mathf.Min (100, (numDiamantesTotal * 100) / 50), logro_conseguir50Diamantes_ID);
		ReportProgress (Mathf.Min (100, (numDiamantesTotal * 100) / 75), logro_conseguir75Diamantes_ID);

		// Progress is the share of all counted levels whose extra diamond was collected. For
		// example, 12 of 40 gives 1200/40 = 30.
		Debug.Log ("logro_eternalFlame_ID=" + Mathf.Min (100, (numDiamantesTotal * 100) / numMaxDiamantes) + "%");
		ReportProgress (Mathf.Min (100, (numDiamantesTotal * 100) / numMaxDiamantes), logro_eternalFlame_ID);

		// comprueba records y logros del nivel en concreto
		switch (escenarioNivelOk) {
		case 0:
			if (estanTodosLosTiemposDelEscenario) {
				ReportScore (escenarioTiempoMejorValor, record_tiempoSuburbios_ID);
			}
			// Integer division, so 10 of 12 stars gives 1000/12 = 83.
			ReportProgress ((numEstrellasEscenario * 100) / totalNumEstrellasEscenario, logro_constelacionSuburbios_ID);
			Debug.Log ("logro_masterSuburbios_ID:" + numIntentosDiamantesEscenario * 100 / totalNumIntentosDiamantesEscenario);
			ReportProgress (numIntentosDiamantesEscenario * 100 / totalNumIntentosDiamantesEscenario, logro_masterSuburbios_ID);
			break;
		case 1:
			if (estanTodosLosTiemposDelEscenario) {
				ReportScore (escenarioTiempoMejorValor, record_tiempoDesierto_ID);
			}
			ReportProgress ((numEstrellasEscenario * 100) / totalNumEstrellasEscenario, logro_constelacionDesierto_ID);
			Debug.Log ("logro_masterDesierto_ID:" + numIntentosDiamantesEscenario * 100 / totalNumIntentosDiamantesEscenario);
			ReportProgress (numIntentosDiamantesEscenario * 100 / totalNumIntentosDiamantesEscenario, logro_masterDesierto_ID);
			break;
		case 2:
			if (estanTodosLosTiemposDelEscenario) {
				ReportScore (escenarioTiempoMejorValor, record_tiempoCueva_ID);
			}
			ReportProgress ((numEstrellasEscenario * 100) / totalNumEstrellasEscenario, logro_constelacionCueva_ID);
			Debug.Log ("logro_masterCueva_ID:" + numIntentosDiamantesEscenario * 100 / totalNumIntentosDiamantesEscenario);
			ReportProgress (numIntentosDiamantesEscenario * 100 / totalNumIntentosDiamantesEscenario, logro_masterCueva_ID);
			break;
		case 3:
			if (estanTodosLosTiemposDelEscenario) {
				ReportScore (escenarioTiempoMejorValor, record_tiempoGranNorte_ID);
			}
			ReportProgress ((numEstrellasEscenario * 100) / totalNumEstrellasEscenario, logro_constelacionGranNorte_ID);
			Debug.Log ("logro_masterGranNorte_ID:" + numIntentosDiamantesEscenario * 100 / totalNumIntentosDiamantesEscenario);
			ReportProgress (numIntentosDiamantesEscenario * 100 / totalNumIntentosDiamantesEscenario, logro_masterGranNorte_ID);
			break;
		default:
			Debug.LogWarning ("*** error (escenario no contemplado para 'record_tiempo en escenario') *** escenarioNivelOk=" + escenarioNivelOk);
			break;
		}

		// The totals are narrowed from long to int for the analytics payload.
		AnalyticsGameCenter((int)numEstrellasTotal, (int)numDiamantesTotal);
	}


	// función creada el 04/12/2017 para comunuicar a Analytics
	// Tenemos el numero de estrellas y diamantes conseguidos
	// habria que mirar el ultimo valor guardado (para esta sesion) y lanzar el evento solo si el valor obtenido es superior
	void AnalyticsGameCenter(int numEstrellas, int numDiamantes) {



		if (numEstrellas > 0) {
			int ultimoAnalyticsEstrellasGameCenter = PlayerPrefs.GetInt("ultimoAnalyticsEstrellasGameCenter", 0);
			// An event is sent only when the count rises above the stored value, so repeated level
			// ends with the same count send nothing.
			if (numEstrellas > ultimoAnalyticsEstrellasGameCenter) {
				Debug.LogWarning("Analytics.CustomEvent => " + GestorPartida.prefijoAnalytics + "EstrellasGameCenter [num=" + numEstrellas + "]");
				Analytics.CustomEvent(GestorPartida.prefijoAnalytics + "EstrellasGameCenter", new Dictionary<string, object>
					{
						{ "num", numEstrellas },
					});
				PlayerPrefs.SetInt("ultimoAnalyticsEstrellasGameCenter", numEstrellas);
			}
		}


		if (numDiamantes > 0) {
			// The diamond key is never reset in this file, unlike the star key in Start.
			int ultimoAnalyticsDiamantesGameCenter = PlayerPrefs.GetInt("ultimoAnalyticsDiamantesGameCenter", 0);
			if (numDiamantes > ultimoAnalyticsDiamantesGameCenter) {
				Debug.LogWarning("Analytics.CustomEvent => " + GestorPartida.prefijoAnalytics + "DiamantesGameCenter [num=" + numDiamantes + "]");
				Analytics.CustomEvent(GestorPartida.prefijoAnalytics + "DiamantesGameCenter", new Dictionary<string, object>
					{
						{ "num", numDiamantes },
					});
				PlayerPrefs.SetInt("ultimoAnalyticsDiamantesGameCenter", numDiamantes);
			}
		}


	}


	// cuando se termina una piñata en un nivel (en el control de activar el fade-out) hay que controlar si hay que hacer help con el gamecenter
	public void FinNivelPinyataOk (int escenarioNivelOk, int nivelOk, List<GestorPartida.PuntuacionesEscenarioPinyata> puntuacionesEscenariosPinyata) {

		// comprueba sumatorio de tiempos
		long escenarioTiempoMejorValor = 0;
		bool estanTodosLosTiemposDelEscenario = true;

		// Unlike FinNivelOk, every level of the scenario is counted here, with no level dropped
		// for the last scenarios.
		int numNivelesEscenarios = GestorPartida.NumNivelesEscenario (escenarioNivelOk);
		for (int n= 0; n < numNivelesEscenarios; n++) {
			// solo se comprueban los niveles comprados
			if (n < puntuacionesEscenariosPinyata[escenarioNivelOk].puntuacionesNivelesPinyata.Count) {

				GestorPartida.PuntuacionNivelPinyata puntuacionNivelPinyata = puntuacionesEscenariosPinyata [escenarioNivelOk].puntuacionesNivelesPinyata [n];
				if (puntuacionNivelPinyata.mejorTiempo > 0) {

					// This uses the same tenths scale as the normal time records, for example
					// 15.67 becomes 156.
					escenarioTiempoMejorValor += Mathf.FloorToInt (puntuacionNivelPinyata.mejorTiempo * 10);

				} else {
					// si no se ha acabado el nivel (que puntuacionNivel.mejorTiempo == 0), no se tiene en cuenta el tiempo
					estanTodosLosTiemposDelEscenario = false;
				}
			} else {
				// si el nivel no se ha desbloqueado, no se tiene en cuenta el tiempo
				estanTodosLosTiemposDelEscenario = false;
			}
		}

		switch (escenarioNivelOk) {
		case 0:
			if (estanTodosLosTiemposDelEscenario) {
				Debug.Log ("informar al GC 'record_pinyata_tiempoSuburbios_ID'");
				ReportScore (escenarioTiempoMejorValor, record_pinyata_tiempoSuburbios_ID);
			}

			break;
		case 1:
			if (estanTodosLosTiemposDelEscenario) {
				Debug.Log ("informar al GC 'record_pinyata_tiempoDesierto_ID'");
				ReportScore (escenarioTiempoMejorValor, record_pinyata_tiempoDesierto_ID);
			}
			break;
		case 2:
			if (estanTodosLosTiemposDelEscenario) {
				Debug.Log ("informar al GC 'record_pinyata_tiempoCueva_ID'");
				ReportScore (escenarioTiempoMejorValor, record_pinyata_tiempoCueva_ID);
			}
			break;
		case 3:
			if (estanTodosLosTiemposDelEscenario) {
				Debug.Log ("informar al GC 'record_pinyata_tiempoGranNorte_ID'");
				ReportScore (escenarioTiempoMejorValor, record_pinyata_tiempoGranNorte_ID);
			}
			break;
		default:
			Debug.LogWarning ("*** error (escenario no contemplado para 'record_pinyata_tiempo en escenario') *** escenarioNivelOk=" + escenarioNivelOk);
			break;
		}
	}
}
