using UnityEngine;
using System;
using TouchScript.Gestures;

/// <summary>
/// Shrinks the button while pressed and plays a sound on tap.
/// </summary>
public class BotonComportamientoPressReleaseTap : MonoBehaviour
{
	// Factor de reducción del tamaño del boton, la zona de pulsación por tanto se mantiene
	public float factorReduccionOnPress = 0.9f;
	
	private Vector3 startScale;

	// Volumenes de colisión iniciales para dejar centrado el boton
	private Vector3 startBoxColliderSize;
	private Vector3 startBoxColliderCenter;

	public int indiceSonidoTap;

	void Start()
	{
		startScale = transform.localScale;

		// Original collider values are kept so release restores them exactly.
		BoxCollider colliderRef = (BoxCollider)transform.GetComponent ("BoxCollider");
		startBoxColliderSize = colliderRef.size;
		startBoxColliderCenter = colliderRef.center;

		GetComponent<PressGesture>().StateChanged += onPress;
		GetComponent<ReleaseGesture>().StateChanged += onRelease;
		GetComponent<TapGesture>().Tapped += TappedHandler;
	}

	private void onPress(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs)
	{
		if (gestureStateChangeEventArgs.State == Gesture.GestureState.Ended)
		{
			// Cuando se detecta el 'press' se reduce la escala del objeto y se hace compensación en el boxCollider
			transform.localScale = startScale * factorReduccionOnPress;
			BoxCollider colliderRef = (BoxCollider)transform.GetComponent ("BoxCollider");
			// The collider grows by the inverse factor so the touch area keeps its size, e.g.
			// scale 0.9 with size/0.9. A factor of 0 divides by zero.
			colliderRef.size *= (1.0f / factorReduccionOnPress);
			colliderRef.center *= (1.0f / factorReduccionOnPress);
		}
	}

	private void onRelease(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs)
	{
		if (gestureStateChangeEventArgs.State == Gesture.GestureState.Ended)
		{
			RestaurarEstadoInicial();
		}
	}
	
	/// <summary>
	/// Also callable from outside to reset the pressed look.
	/// </summary>
	public void RestaurarEstadoInicial()
	{
		transform.localScale = startScale;
		BoxCollider colliderRef = (BoxCollider)transform.GetComponent ("BoxCollider");
		colliderRef.size = startBoxColliderSize;
		colliderRef.center = startBoxColliderCenter;
	}

	private void TappedHandler(object sender, System.EventArgs e)
	{
		GameObject sonidoRef = null;

		// Only 0 and 1 map to sounds; any other index taps silently.
		switch (indiceSonidoTap)
		{
		case 0:
			sonidoRef = GameObject.Find ("/Sonidos/GUI_In");
			break;
		case 1:
			sonidoRef = GameObject.Find ("/Sonidos/GUI_Out");
			break;
		default:
			break;
		}

		if (sonidoRef != null)
		{
			sonidoRef.GetComponent<AudioSource>().Play();		
		}
	}
}
