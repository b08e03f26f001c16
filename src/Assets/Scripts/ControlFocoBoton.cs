/*
 * Moves keyboard or gamepad focus between UI buttons that are linked to their left, right, up and
 * down neighbours, and makes the focused one pulse. Each instance keeps its own focus flag. Update
 * reads Submit to click the button and reads the axes to hand focus to a neighbour. Holding focus
 * and showing it are separate states: the pulse starts only while the shared
 * ControlVerFocoOpcionSeleccionada on /GestorPartida reports VerFoco, and it stops when that flag
 * or focus is lost.
 */
using UnityEngine;
using UnityEngine.UI;

using Spine.Unity;

using SimpleJSON;
using UnityEngine.Events;

using ExitGames.Client.Photon;
using DG.Tweening;



public class ControlFocoBoton : MonoBehaviour {
	public 	Text 					texto;
	public 	Image					image;
	public 	RawImage				rawImage;
	public	GameObject				gameObjectFoco;
	public 	ControlFocoBoton	izquierda;
	public 	ControlFocoBoton	derecha;
	public 	ControlFocoBoton	arriba;
	public 	ControlFocoBoton	abajo;
	/// <summary>
	/// Seeds focus at Awake so one button in the group starts focused without a controller calling
	/// DarElFoco.
	/// </summary>
	public	bool				tieneElFocoEnAwake;

	private bool	tieneElFoco;
	private bool	estaMarcandoElFoco;
	/// <summary>
	/// Real time at which DarElFoco ran; navigation waits esperaMoverFocoConGetAxis seconds after
	/// it.
	/// </summary>
	private float	timeObtenerFoco;

	/// <summary>
	/// Half a second between moves, so a held stick steps one button at a time instead of crossing
	/// the whole grid in a few frames.
	/// </summary>
	private	float	esperaMoverFocoConGetAxis	= .5f;
	private float minAlphaFoco = 0.5f;
	private ControlVerFocoOpcionSeleccionada controlVerFocoOpcionSeleccionada;
	
	
	void Awake () {
		controlVerFocoOpcionSeleccionada = GameObject.Find("/GestorPartida").GetComponent<ControlVerFocoOpcionSeleccionada>();
		if (tieneElFocoEnAwake) tieneElFoco = true;
	}
	
	/// <summary>
	/// Submit and navigation are handled only while the button both has focus and is marked. A
	/// button that has just received focus therefore does nothing until VerFoco turns its marking
	/// on.
	/// </summary>
	void Update(){
		if (tieneElFoco && estaMarcandoElFoco){
			if (Input.GetButtonDown("Submit")){
				Debug.Log ("Submit -> "+gameObject.name);
				EjecutarOpcion();
			}

			if (Time.realtimeSinceStartup > (timeObtenerFoco + esperaMoverFocoConGetAxis)){
				// The horizontal axis wins over the vertical one, and 0.3 is the dead zone. For
				// example, (0.5, 0.8) moves right, and (0.1, -0.6) moves down.
				if (Mathf.Abs (Input.GetAxisRaw ("Horizontal")) > 0.3f){
					if (Input.GetAxisRaw ("Horizontal") < 0){
						if (izquierda != null) 	PasarElFocoA (izquierda, "izquierda");
					}else{
						if (derecha != null) 	PasarElFocoA (derecha, "derecha");
					}
				}else{
					if (Mathf.Abs (Input.GetAxisRaw ("Vertical")) > 0.3f){
						if (Input.GetAxisRaw ("Vertical") < 0){
							if (abajo != null) 		PasarElFocoA (abajo, "abajo");
						}else{
							if (arriba != null) 	PasarElFocoA (arriba, "arriba");
						}
					}
				}
			}
		}

		// Keeps the marking in step with focus and VerFoco every frame. QuitarElFoco only clears
		// the flag, and the pulse is removed here on the next frame.
		if (tieneElFoco){
			if (!estaMarcandoElFoco){
				if (controlVerFocoOpcionSeleccionada.VerFoco())	MarcarFoco();
			}else{
				if (!controlVerFocoOpcionSeleccionada.VerFoco())	DesMarcarFoco();
			}
		}else{
			if (estaMarcandoElFoco)		DesMarcarFoco();
		}
	}

	/// <summary>
	/// If the neighbour is active with an enabled Button, it takes focus. Otherwise the search
	/// continues to that neighbour's neighbour in the same direction. For example, right with a
	/// disabled derecha tries derecha.derecha, and focus stays here if the chain runs out.
	/// </summary>
	private void PasarElFocoA(ControlFocoBoton opcion, string direccion){
		if (opcion.gameObject.activeInHierarchy){
			Button auxButton = opcion.gameObject.GetComponent<Button>();

			if ((auxButton != null) && auxButton.enabled){

				tieneElFoco = false;
				opcion.DarElFoco();
			}
		}

		if (tieneElFoco){
			switch (direccion){
			case "izquierda":
				if (opcion.izquierda != null) PasarElFocoA (opcion.izquierda, direccion);
				break;
			case "derecha":
				if (opcion.derecha != null) PasarElFocoA (opcion.derecha, direccion);
				break;
			case "abajo":
				if (opcion.abajo != null) PasarElFocoA (opcion.abajo, direccion);
				break;
			case "arriba":
				if (opcion.arriba != null) PasarElFocoA (opcion.arriba, direccion);
				break;
			}
		}
	}

	public void DarElFoco(){
		tieneElFoco = true;
		timeObtenerFoco = Time.realtimeSinceStartup;
	}
	public void QuitarElFoco(){
		tieneElFoco = false;
	}
	public bool TieneElFoco(){
		return tieneElFoco;
	}

	private void MarcarFoco(){
		if (texto != null){
			// DOKill first so a new yoyo does not stack on a running tween. The loop fades alpha
			// to 0.5 and back every 0.3 s with no end.
			texto.DOKill();
			texto.DOFade(minAlphaFoco, 0.3f).SetLoops(-1, LoopType.Yoyo);
		}
		if (image != null){
			image.DOKill();
			image.DOFade(minAlphaFoco, 0.3f).SetLoops(-1, LoopType.Yoyo);
		}

		if (rawImage != null){
			rawImage.DOKill();
			rawImage.DOFade(minAlphaFoco, 0.3f).SetLoops(-1, LoopType.Yoyo);
		}

		if (gameObjectFoco != null){
			gameObjectFoco.SetActive(true);
		}

		estaMarcandoElFoco = true;
	}
	private void DesMarcarFoco(){
		if (texto != null){
			texto.DOKill();
			texto.DOFade(1, 0.1f);
		}
		if (image != null){
			image.DOKill();
			image.DOFade(1, 0.1f);
		}
		if (rawImage != null){
			rawImage.DOKill();
			rawImage.DOFade(1, 0.1f);
		}
		if (gameObjectFoco != null){
			gameObjectFoco.SetActive(false);
		}

		estaMarcandoElFoco = false;
	}

	private void EjecutarOpcion(){
		GetComponent<Button>().onClick.Invoke();
	}
}
