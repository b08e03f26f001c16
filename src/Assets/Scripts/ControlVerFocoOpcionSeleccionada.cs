/*
 * Polls the joystick name list once per real-time second and keeps a connected flag. Focus
 * highlighting needs that flag, and both focus and the pause button are denied while user
 * interaction is blocked.
 */
using UnityEngine;
using System.Collections;

public class ControlVerFocoOpcionSeleccionada : MonoBehaviour
{

   bool connected;
	
	bool evitarInteraccionUsuario = false;
	
   IEnumerator CheckForControllers() {
       while (true) {
           string[] controllers = Input.GetJoystickNames();
           if (!connected && controllers.Length > 0) {
               connected = true;
               Debug.Log("Connected");
           } else if (connected && controllers.Length == 0) {
               connected = false;
               Debug.Log("Disconnected");
           }
           // Waiting on unscaled real time keeps polling alive even while Time.timeScale is zero.
           yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1f));
       }
   }

   void Start() {
       StartCoroutine(CheckForControllers());
   }
	
	
	
	
	public bool VerFoco ()
	{
		// True only while the joystick name array was last seen non-empty and no block is active.
		return (connected && !evitarInteraccionUsuario);
	}
	
	
	
	public void EvitarInteraccionUsuario()
	{
		evitarInteraccionUsuario = true;
	}
	
	public void LiberarEvitarInteraccionUsuario()
	{
		evitarInteraccionUsuario = false;
	}
		
	public bool PermitirBotonPause()
	{		
		return !evitarInteraccionUsuario;
	}
	
	
	public bool AplicarAspectoMFi()
	{
		return false;
	}
	
	
	
	
}
