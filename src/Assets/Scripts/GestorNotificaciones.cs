using UnityEngine;

public class GestorNotificaciones : MonoBehaviour {

	private static int lostLives;
	private static int freeLives;
	
	// ***
	// comprueban si el usuario o la plataforma no han desactivado las notificaciones
	// ***
	
	public static bool PlatformPermission() {
		return true;
	}
	
	public static bool UserPermission() {
		bool userPermission = false;
		if (PlatformPermission()) {
			userPermission = PlayerPrefs.GetInt("GestorNotificaciones_UserPermission", 0) == 1;
		}
		return userPermission;
	}
	
	public static void EnableUserPermission() {
		if (PlatformPermission()) {
			Debug.Log("EnableUserPermission");
			PlayerPrefs.SetInt("GestorNotificaciones_UserPermission", 1);
			PlayerPrefs.Save();
		}
	}
	
	// ***
	// programa y cancela
	// ***
	
	public static void AddLostLife() {
		lostLives++;
		Debug.Log("lostLives=" + lostLives);
	}
	
	public static void FreeLives(int newFreeLives) {
		freeLives += newFreeLives;
		Debug.Log("freeLives=" + freeLives);
	}
	
	// siempre llamada desde GestorPartida, que tiene el control de las vidas y los estados
	// lo suyo es llamar después de las acciones que puedan afectar a "programar notificaciones"
	public static void UpdateNotificationsScheduling() {
		if (UserPermission()) {
			Debug.Log("UpdateNotificationsScheduling");
			RemoveAllNotifications();
			ScheduleNotifications();
		}
	}
	
	private static void ScheduleNotifications() {
		bool hayVidasInfinitas = false;
		GameObject gestorPartidaGameObject = GameObject.Find("/GestorPartida");
		if (gestorPartidaGameObject != null) {
			hayVidasInfinitas = gestorPartidaGameObject.GetComponent<GestorPartida>().HayVidasInfinitas();
		}
		
		if (UserPermission() && !hayVidasInfinitas) {
			Debug.Log("ScheduleNotifications");

			Prime31.AndroidNotificationConfiguration configuration = new Prime31.AndroidNotificationConfiguration(60 * 60 * 5, "It's Full of Sparks", string.Empty, string.Empty);
			configuration.smallIcon = "notif_small_icon";
			configuration.largeIcon = "app_icon";
			configuration.color = 0;

			if (ControlIntersitialAds.NumPetardosIntersitialAdsActivo() > 0) {

				// PAQUETE PETARDO EN TIENDA

                configuration.subtitle = Idioma.Texto ("GestorNotificaciones-PetardosPopUp");

				configuration.requestCode = 2;
				configuration.cancelsNotificationId = 2;
				configuration.secondsFromNow = 60 * 60 * 24;
				Prime31.EtceteraAndroid.scheduleNotification(configuration);

				configuration.requestCode = 3;
				configuration.cancelsNotificationId = 3;
				configuration.secondsFromNow = 60 * 60 * 24 * 7;
				Prime31.EtceteraAndroid.scheduleNotification(configuration);

			} else {

				configuration.subtitle = Idioma.Texto ("GestorNotificaciones-PetardosGratis");

				// NOTIFICACION "AVISO DE REPOSICIÓN DE VIDA" (5 horas) - NO SE LANZA SI SOLO QUIERE PETARDOS Y HAN SIDO ABIERTOS TODOS LOS PETARDOS GRATIS
				if (lostLives >= freeLives) {
					configuration.requestCode = 1;
					configuration.cancelsNotificationId = 1;
					configuration.secondsFromNow = 60 * 60 * 5;
					Prime31.EtceteraAndroid.scheduleNotification(configuration);
				}

				// NOTIFICACION "ÚLTIMA OPORTUNIDAD DE APROVECHAR LAS VIDAS Y COINS GRATIS" (24 horas) - SIEMPRE SE LANZA
				configuration.requestCode = 2;
				configuration.cancelsNotificationId = 2;
				configuration.secondsFromNow = 60 * 60 * 24;
				Prime31.EtceteraAndroid.scheduleNotification(configuration);

				// NOTIFICACION "PUEDES APROVECHAR LAS VIDAS Y COINS GRATIS" (7 días) - SIEMPRE SE LANZA
				configuration.requestCode = 3;
				configuration.cancelsNotificationId = 3;
				configuration.secondsFromNow = 60 * 60 * 24 * 7;
				Prime31.EtceteraAndroid.scheduleNotification(configuration);
			}
			
		}
	}
	
	private static void RemoveAllNotifications() {
		if (UserPermission()) {
			Debug.Log("RemoveAllNotifications");
			Prime31.EtceteraAndroid.cancelAllNotifications();
			Prime31.EtceteraAndroid.cancelNotification(1);
			Prime31.EtceteraAndroid.cancelNotification(2);
			Prime31.EtceteraAndroid.cancelNotification(3);
		}
	}
}
