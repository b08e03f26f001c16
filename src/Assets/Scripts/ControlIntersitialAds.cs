/*
 * Limits interstitial ads with a counter stored in PlayerPrefs and a minimum number of seconds
 * between shows, which RemoteSettings may override. IniciarIntersitialAds sets the counter and
 * resets the last-show time. PermisoMostrarInterstitialAd checks the counter and the interval, and
 * can use up one unit. MostrarInterstitialAd shows the ad and records the time.
 * NumPetardosIntersitialAdsActivo caps the stored counter at the game's current lives.
 */
using UnityEngine;

public class ControlIntersitialAds : MonoBehaviour {

	public static void IniciarIntersitialAds(int numPetardosIntersitialAdsActivo){
		PlayerPrefs.SetInt ("numPetardosIntersitialAdsActivo", numPetardosIntersitialAdsActivo);

		// With 0, the first ad is allowed once Time.time reaches the wait, e.g. 25 seconds with
		// the default.
		timeUltimaInterstitialAd = 0;

		RemoteSettings.Updated += HandleRemoteUpdate;
		// The handler runs only when the forced update completes, so requests made before then use
		// the current interval.
		RemoteSettings.ForceUpdate ();//dentro se llama a HandleRemoteUpdate() cuando termina
	}

	private static void HandleRemoteUpdate(){
		// The current value is passed as the fallback, so a missing key leaves it unchanged.
		segundosminimaEsperaEntreInterstitialAds = RemoteSettings.GetFloat ("seconds-between-interstitials-android", segundosminimaEsperaEntreInterstitialAds);
		Debug.Log ("RemoteUpdate: seconds-between-interstitials = " + segundosminimaEsperaEntreInterstitialAds);
	}

	public static void FinalizarIntersitialAdsPorFinVidas(){
		int actNumPetardosIntersitialAdsActivo = PlayerPrefs.GetInt ("numPetardosIntersitialAdsActivo", 0);
		// A counter above 1 is only logged and left as stored.
		if (actNumPetardosIntersitialAdsActivo > 1) { //no deberia entrar nunca por aqui
			Debug.LogError ("*** ERROR *** se ha llamado a 'FinalizarIntersitialAdsPorFinVidas ()' con 'numPetardosIntersitialAdsActivo=" + actNumPetardosIntersitialAdsActivo + "'");
		} else { //en condiciones normales
			Debug.LogError ("FinalizarIntersitialAdsPorFinVidas ()");
			PlayerPrefs.SetInt ("numPetardosIntersitialAdsActivo", 0);
		}
	}

	public static int NumPetardosIntersitialAdsActivo(){
		int numActPetardosIntersitialAdsActivo = PlayerPrefs.GetInt ("numPetardosIntersitialAdsActivo", 0);
		int vidasActGestorPartida = GameObject.Find ("/GestorPartida").GetComponent<GestorPartida> ().VidasActuales ();
		// Example: stored 3 with 2 lives is rewritten to 2 and 2 is returned.
		if (numActPetardosIntersitialAdsActivo > vidasActGestorPartida) {
			Debug.LogError ("*** ERROR *** numPetardosIntersitialAdsActivo>vidasActualesGestorPartida [" + numActPetardosIntersitialAdsActivo + ">" + vidasActGestorPartida + "]");
			PlayerPrefs.SetInt ("numPetardosIntersitialAdsActivo", vidasActGestorPartida);
			numActPetardosIntersitialAdsActivo = vidasActGestorPartida;
		}
		return numActPetardosIntersitialAdsActivo;
	}

	public static bool PermisoMostrarInterstitialAd(bool descontarPetardo=true){
		bool permisoMostrarInterstitialAd = true;
		int numPetardos = PlayerPrefs.GetInt ("numPetardosIntersitialAdsActivo", 0);
		//comprobar si han pasado el timepo minimo para permitir mostrar el siguente interstitialAd
		if (numPetardos > 0) {
			// The unit is used before the interval check, so a refused call still consumes it.
			// Example: counter 2, last ad at 10 s, now 20 s, wait 25 s gives counter 1 and false.
			if (descontarPetardo) {
				PlayerPrefs.SetInt ("numPetardosIntersitialAdsActivo", numPetardos - 1);
			}
			if (Time.time < timeUltimaInterstitialAd + segundosminimaEsperaEntreInterstitialAds) {
				permisoMostrarInterstitialAd = false;
			}
			Debug.LogWarning(Time.time+" < "+(timeUltimaInterstitialAd + segundosminimaEsperaEntreInterstitialAds)+ " ==> "+permisoMostrarInterstitialAd);
		} else {
			permisoMostrarInterstitialAd = false;
			Debug.LogWarning ("IntersitialAds no activos");
		}
		return permisoMostrarInterstitialAd;
	}

	public static void MostrarInterstitialAd(){
		Debug.Log ("--- antes de 'NoodleAdHandler.showInterstitialAd ()'");
		NoodleAdHandler.showInterstitialAd ();
		Debug.Log ("--- despues de 'NoodleAdHandler.showInterstitialAd ()'");
		// This method does not check permission or touch the counter, so
		// PermisoMostrarInterstitialAd must be asked first.
		timeUltimaInterstitialAd = Time.time;
	}
		
	/// <summary>
	/// Static, so one value is shared by every caller until a remote value replaces it.
	/// </summary>
	private static float segundosminimaEsperaEntreInterstitialAds = 25.0f; //tiempo minimo de espera

	private static float timeUltimaInterstitialAd; //guarda el timepo de la ultima vez que se hizo el intersitial
}
