/*
 * A Rigidbody character controller that moves a character along one world axis, chosen by avanceX
 * and avanceZ, and handles its jumps, flight, deaths and restarts. Keyboard axis input and
 * TouchScript touch gestures are added into one horizontal value. FixedUpdate clamps that value to
 * [-1,1], applies it as acceleration under a speed cap, and drives the Animator bools and footstep
 * sound. Trigger and collision names, matched by prefix, start jumps, catapults, explosions and
 * the level end. Every death path goes through the reiniciandoPartida flag, which blocks movement
 * until ReiniciarPersonaje clears it. ConectarConAspectoPersonaje must supply the Animator before
 * any movement or collision code runs, because those paths read it without a null check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TouchScript.Gestures;


public class ControlPersonaje : MonoBehaviour {
	public float
		avanceX = 1.0f, 						// 1=avanza hacia derecha, -1=avanza hacia izquierda o 0=avanza hacia arriba
		avanceZ = 0.0f, 						// 1=avanza hacia el fondo, -1=avanza hacia la camara o 0=avanza en X
		factorFrenadaEnCambioDeSentido = 0.0f;	// 0=Frenada total al cambiar de sentido, 1=Sin frenada al cambiar de sentido => Se recomienda usar 0 con granCubo...

	/// <summary>
	/// When true, FixedUpdate adds no horizontal force above maxVelocidadHorizontal and clamps the
	/// velocity back to it. ProgramarDesconexionLimitacionHorizontalVelocidad lowers it for a
	/// moment so a spike knock-back can exceed the cap.
	/// </summary>
	private bool limitacionVelocidadHorizontalActiva = true;
	private float
		maxVelocidadHorizontal = 4.0f;						// 4.0=Normal, velocidad maxima en horizontal: >4=Mas rapido o <4=Mas lento
	private float
		factorReduccionMovimientoHorizontalAlSaltar = 0.5f;	// 0.5=Normal, reduce el movimiento en horizontal al dar un salto > 0.5=Se reduce menos o <0.5=Se reduce mas

	public GameObject
		derecha,
		izquierda,
		direccion,
		efectoSalpicar,
		efectoExplosion;
	public bool permisoMover;

	private GameObject
		sombraPetardo,
		spriteExplosion,
		manchaPetardoExplotado,
		controladorVueloTipo1;
	private Light 
		lightEfectoExplosion;
	/// <summary>
	/// movimientoHorizontalTouch is the running sum of touch input: +1 or -1 per held button, or
	/// the drag value from the direccion gesture. FixedUpdate adds it to the keyboard axis each
	/// physics step. movimientoVerticalPorVueloTipo1 is 0 when not flying, 1 while the flight
	/// controller is active, and eases back to 0 when it ends; many ground checks test it for
	/// exactly 0.
	/// </summary>
	private float 
		movimientoHorizontal,
		movimientoHorizontalAxisRaw,
		movimientoHorizontalTouch,
		movimientoVerticalPorVueloTipo1,
		velocidadVerticalInicialVueloTipo1,
		segundosSuavizadoDescensoVueloTipo1,
		fuerzaVerticalVueloTipo1,
		maxVelocidadVerticalPorVueloTipo1;
	private Transform anclajeEnPersonajeVueloTipo1;

	/// <summary>
	/// Each pair records what a held button currently adds to movimientoHorizontalTouch. Activo
	/// means the button's own direction; GiradoActivo means the finger slid across to the opposite
	/// button's side. At most one flag of a pair is true, so a release removes exactly the one unit
	/// that was added.
	/// </summary>
	private bool derechaTouchActivo, izquierdaTouchActivo;
	private bool derechaTouchGiradoActivo, izquierdaTouchGiradoActivo;
	/// <summary>
	/// Screen x of the inner edge of each button, in world and normalized units, set in Start. The
	/// slide handlers compare the finger's position to these edges.
	/// </summary>
	private float
		xEmpiezaBotonDerecha,
		xEmpiezaBotonIzquierda,
		xNormalizedEmpiezaBotonDerecha,
		xNormalizedEmpiezaBotonIzquierda;

	private Animator animator;

	/// <summary>
	/// Last target Y angle passed to the rotation tween, after the axis offset is applied.
	/// RotacionPersonaje skips a new tween when the target is unchanged, so calling it every
	/// physics step does not restart the animation.
	/// </summary>
	public float rotacionObjetivoEjeYActual = 0.0f;
	private Sequence sequenceRotacionObjetivoEjeYActual;

	/// <summary>
	/// True from the moment a death schedules a restart until ReiniciarPersonaje runs. FixedUpdate
	/// and every death path check it, so a second death in that window is ignored.
	/// </summary>
	private bool reiniciandoPartida;
	/// <summary>
	/// Time.time of the last jump or catapult. Later launch events within 0.2 s of it are dropped
	/// as repeats of the same launch.
	/// </summary>
	private float ultimoTimeSaltar;
	private bool bajandoRampa;

	private bool catapultado;
	/// <summary>
	/// Scales input while catapulted. ProgramarDesactivarCatapultado raises it from 0 back toward
	/// 1.
	/// </summary>
	private float factorReduccionMovimientoHorizontalAlCatapultar;

	private AudioSource sonidoAndar, sonidoSaltar;

	private IdentidadPetardo identidadPetardo;
	private ControlCargaNiveles controlCargaNiveles;

	public RectTransform panelIndicadorMovimiento;
	public Slider indicadorMovimientoHorizontal;
	/// <summary>
	/// Added to the touch's normalized y so the indicator panel sits above the finger. Because it
	/// is 1.15 divided by AspectoPantalla.CmAltoPantalla(), the gap is a fixed share of the value
	/// that method returns.
	/// </summary>
	private float offsetYIndicadorMovimientoHorizontal;

	private Rigidbody thisRigidbody;

	/// <summary>
	/// Starts true and is set false by the first scheduled restart.
	/// ResetConseguidoEnElPrimerIntento sets it true again.
	/// </summary>
	private bool controlConseguidoEnElPrimerIntento = true;

	/// <summary>
	/// Offsets the requested angle for the travel axis: avanceX -1 adds 180, avanceZ 1 subtracts 90
	/// and avanceZ -1 adds 90. For example, RotacionPersonaje(0) with avanceZ = 1 targets -90. The
	/// running sequence is killed before a new one starts, so two rotations never fight over the
	/// transform.
	/// </summary>
	public void RotacionPersonaje(float rotacionEjeY, float duracion = 0.75f) {		// (!)(!) No usar transform.localEulerAngles = ni DORotate => usar DOLocalRotate
		if (this.avanceX == -1.0f) rotacionEjeY = rotacionEjeY + 180.0f;
		if (this.avanceZ == 1.0f) rotacionEjeY = rotacionEjeY - 90.0f;
		if (this.avanceZ == -1.0f) rotacionEjeY = rotacionEjeY + 90.0f;

		if (rotacionEjeY != this.rotacionObjetivoEjeYActual) {
			this.rotacionObjetivoEjeYActual = rotacionEjeY;
			if (this.sequenceRotacionObjetivoEjeYActual != null) this.sequenceRotacionObjetivoEjeYActual.Kill();
			this.sequenceRotacionObjetivoEjeYActual = DOTween.Sequence().SetLoops(1);
			this.sequenceRotacionObjetivoEjeYActual.Append(transform.DOLocalRotate (
				new Vector3(0, this.rotacionObjetivoEjeYActual, 0),
				duracion, RotateMode.FastBeyond360)
				.SetEase(Ease.OutQuad) );
			this.sequenceRotacionObjetivoEjeYActual.Play();
		}
	}

	/// <summary>
	/// Sets the same idle animator state used elsewhere for stopping and stops footsteps. Clearing
	/// permisoMover makes FixedUpdate skip all movement and makes the drag handler zero the touch
	/// input.
	/// </summary>
	public void PararPersonajeYNoPermitirMover() {
		this.permisoMover = false;
		animator.SetBool("Parar", true);
		animator.SetBool("Andar", false);
		animator.SetBool("Saltar", false);
		animator.SetBool("Saltar2", false);
		this.sonidoAndar.Stop();
	}

	/// <summary>
	/// Faces the character with the 180 offset, starts the walk animation and sound, then hands the
	/// movement to MarcharEnTheEnd. It works even when permisoMover is false, because the coroutine
	/// pushes the Rigidbody directly.
	/// </summary>
	public void GirarYMarcharEnTheEnd() {
		RotacionPersonaje(180f, 0.75f);
		animator.SetBool("Andar", true);
		animator.SetBool("Saltar", false);
		animator.SetBool("Saltar2", false);
		animator.SetBool("Parar", false);
		if (!this.sonidoAndar.isPlaying) this.sonidoAndar.Play();
		StartCoroutine(MarcharEnTheEnd());
	}

	/// <summary>
	/// Over roughly 2 s (20 steps of 0.1 s), each step adds one acceleration call along world -x,
	/// and only while |vx| is within maxVelocidadHorizontal. The footstep volume fades to 0 over
	/// 3.5 s after a 1 s delay. The push is always world-left, whatever avanceX is.
	/// </summary>
	IEnumerator MarcharEnTheEnd() {
		yield return new WaitForSeconds(0.1f);
		this.sonidoAndar.DOFade(0.0f, 3.5f).SetDelay(1.0f).SetEase(Ease.Linear);
		for (int i=0; i<20; i++) {
			if (Mathf.Abs(this.GetComponent<Rigidbody>().velocity.x) <= this.maxVelocidadHorizontal) {
				this.GetComponent<Rigidbody>().AddForce(Vector3.left * 0.1f * 500f, ForceMode.Acceleration);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Caches the Rigidbody and the shadow child in Awake so they exist before Start and before any
	/// restart calls. The object must have a child named BlobShadowProjector.
	/// </summary>
	void Awake() {
		this.sombraPetardo = this.transform.Find("BlobShadowProjector").gameObject;
		this.thisRigidbody = this.GetComponent<Rigidbody>();
	}

	/// <summary>
	/// Resolves scene objects by absolute path; each of these objects and children must exist, or
	/// the chained GetComponent calls throw.
	/// </summary>
	void Start() {
		this.controlCargaNiveles = GameObject.Find("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>();
		this.identidadPetardo = this.gameObject.GetComponent<IdentidadPetardo>();
		this.lightEfectoExplosion = this.efectoExplosion.transform.Find("luz-explota").GetComponent<Light>();
		this.spriteExplosion = this.efectoExplosion.transform.Find("SpriteExplosion").gameObject;
		this.manchaPetardoExplotado = this.efectoExplosion.transform.Find("ManchaPetardoExplotado").gameObject;

		this.sonidoAndar = GameObject.Find("/Sonidos/Pasos").GetComponent<AudioSource>();
		this.sonidoSaltar = GameObject.Find("/Sonidos/Salto").GetComponent<AudioSource>();

		// Obtener posición de como empiezan los botones para mover
		this.xEmpiezaBotonDerecha = this.derecha.transform.position.x - this.derecha.transform.localScale.x * this.derecha.transform.parent.localScale.x * 0.5f;
		this.xEmpiezaBotonIzquierda = this.izquierda.transform.position.x + this.izquierda.transform.localScale.x * this.izquierda.transform.parent.localScale.x * 0.5f;
		this.xNormalizedEmpiezaBotonDerecha = AspectoPantalla.NormalizedX(this.xEmpiezaBotonDerecha);
		this.xNormalizedEmpiezaBotonIzquierda = AspectoPantalla.NormalizedX(this.xEmpiezaBotonIzquierda);

		this.offsetYIndicadorMovimientoHorizontal = 1.15f / AspectoPantalla.CmAltoPantalla();

		// Asignacion de eventos con los controles táctiles
		this.derecha.GetComponent<PressGesture>().StateChanged += onPress;
		this.derecha.GetComponent<ReleaseGesture>().StateChanged += onRelease;
		this.derecha.GetComponent<TransformGesture>().Transformed += derechaHandleTransformed;
		this.derecha.GetComponent<TransformGesture>().TransformCompleted += derechaHandleTransformCompleted;

		this.izquierda.GetComponent<PressGesture>().StateChanged += onPress;
		this.izquierda.GetComponent<ReleaseGesture>().StateChanged += onRelease;
		this.izquierda.GetComponent<TransformGesture>().Transformed += izquierdaHandleTransformed;
		this.izquierda.GetComponent<TransformGesture>().TransformCompleted += izquierdaHandleTransformCompleted;

		this.direccion.GetComponent<TransformGesture>().Transformed += direccionHandleTransformed;
		this.direccion.GetComponent<TransformGesture>().TransformCompleted += direccionHandleTransformCompleted;
	}

	void OnApplicationQuit() {
		Debug.Log("OnApplicationQuit ()");
		ResetMovimientoPorSalirDeLaAplicacion();
	}

	/// <summary>
	/// Only the move into pause clears input. Resuming needs nothing, because a finger lifted while
	/// paused may never send its release event.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		Debug.Log("OnApplicationPause (" + pauseStatus + ")");
		if (pauseStatus) { ResetMovimientoPorSalirDeLaAplicacion(); }
	}

	/// <summary>
	/// Clears the touch sum, the indicator and all button flags together. Clearing the sum without
	/// the flags would let a later release subtract a unit that was never added.
	/// </summary>
	void ResetMovimientoPorSalirDeLaAplicacion() {
		this.movimientoHorizontalTouch = 0;
		this.panelIndicadorMovimiento.gameObject.SetActive(false);
		this.derechaTouchActivo = this.derechaTouchGiradoActivo = false;
		this.izquierdaTouchActivo = this.izquierdaTouchGiradoActivo = false;
	}

	public void ResetMovimientoPorMostrarAnuncio() {
		ResetMovimientoPorSalirDeLaAplicacion();
	}

	public void ResetMovimientoPorCargaNivel() {
		ResetMovimientoPorSalirDeLaAplicacion();
	}

	public void ConectarConAspectoPersonaje(Transform nuevoAspectoPersonaje) {
		this.animator = nuevoAspectoPersonaje.GetComponentInChildren<Animator>();
	}

	/// <summary>
	/// Turns a drag into analogue input: each frame adds DeltaPosition.x / 15 and clamps to [-1,1].
	/// For example, a delta of 3 adds 0.2. The panel follows the finger, clamped to 0.07–0.93 in x
	/// and at most 0.98 in y. The slider shows the cube of the value, so 0.2 displays as 0.008,
	/// keeping small drags near the centre. Without permission to move, the value and indicator are
	/// reset.
	/// </summary>
	private void direccionHandleTransformed(object sender, System.EventArgs e) {
		var gesture = sender as TransformGesture;
		if (this.permisoMover) {
			this.movimientoHorizontalTouch = this.movimientoHorizontalTouch + gesture.DeltaPosition.x/15;
			if (this.movimientoHorizontalTouch > 1.0f) this.movimientoHorizontalTouch = 1.0f;
			if (this.movimientoHorizontalTouch < -1.0f) this.movimientoHorizontalTouch = -1.0f;

			this.panelIndicadorMovimiento.gameObject.SetActive(true);
			this.panelIndicadorMovimiento.anchorMax = new Vector2(Mathf.Max(0.07f,Mathf.Min(0.93f,gesture.NormalizedScreenPosition.x)),
				Mathf.Min(0.98f, gesture.NormalizedScreenPosition.y + this.offsetYIndicadorMovimientoHorizontal));
			this.panelIndicadorMovimiento.anchorMin = this.panelIndicadorMovimiento.anchorMax;
			this.indicadorMovimientoHorizontal.value = Mathf.Pow(this.movimientoHorizontalTouch, 3);
		} else {
			this.movimientoHorizontalTouch = 0.0f;
			this.panelIndicadorMovimiento.gameObject.SetActive(false);
		}
	}

	private void direccionHandleTransformCompleted(object sender, System.EventArgs e) {
		this.movimientoHorizontalTouch = 0.0f;
		this.panelIndicadorMovimiento.gameObject.SetActive(false);
	}

	/// <summary>
	/// A press on the right button has added +1. If the finger slides past the left button's inner
	/// edge, 2 is subtracted so the net becomes -1 and the flags swap. Sliding back past the right
	/// button's edge reverses this.
	/// </summary>
	private void derechaHandleTransformed(object sender, System.EventArgs e) { // Girar botón derecha a Izquierda
		var gesture = sender as TransformGesture;
		if (this.derechaTouchActivo && !this.derechaTouchGiradoActivo) {
			if (gesture.NormalizedScreenPosition.x < this.xNormalizedEmpiezaBotonIzquierda) {
				this.movimientoHorizontalTouch = this.movimientoHorizontalTouch - 1.0f - 1.0f;
				this.derechaTouchActivo = false;
				this.derechaTouchGiradoActivo = true;
			}
		} else if (!this.derechaTouchActivo && this.derechaTouchGiradoActivo) {
			if (gesture.NormalizedScreenPosition.x > this.xNormalizedEmpiezaBotonDerecha) {
				this.movimientoHorizontalTouch = this.movimientoHorizontalTouch + 1.0f + 1.0f;
				this.derechaTouchActivo = true;
				this.derechaTouchGiradoActivo = false;
			}
		}
	}

	/// <summary>
	/// Undoes whichever unit the right button currently contributes. onRelease does the same, and
	/// whichever runs second finds the flags already cleared and changes nothing.
	/// </summary>
	private void derechaHandleTransformCompleted(object sender, System.EventArgs e) {
		if (this.derechaTouchActivo) {
			this.movimientoHorizontalTouch = this.movimientoHorizontalTouch - 1.0f;
			this.derechaTouchActivo = false;
		}
		if (this.derechaTouchGiradoActivo) {
			this.movimientoHorizontalTouch = this.movimientoHorizontalTouch + 1.0f;
			this.derechaTouchGiradoActivo = false;
		}
	}

	/// <summary>
	/// Mirror of the right-button slide: the left button's -1 becomes +1 after passing the right
	/// button's inner edge, and goes back to -1 when returning past the left edge.
	/// </summary>
	private void izquierdaHandleTransformed(object sender, System.EventArgs e) { // Girar botón izquierda a derecha
		var gesture = sender as TransformGesture;
		if (this.izquierdaTouchActivo && !this.izquierdaTouchGiradoActivo) {
			if (gesture.NormalizedScreenPosition.x > this.xNormalizedEmpiezaBotonDerecha) {
				this.movimientoHorizontalTouch = this.movimientoHorizontalTouch + 1.0f + 1.0f;
				this.izquierdaTouchActivo = false;
				this.izquierdaTouchGiradoActivo = true;
			}
		} else if (!this.izquierdaTouchActivo && this.izquierdaTouchGiradoActivo) {
			if (gesture.NormalizedScreenPosition.x < this.xNormalizedEmpiezaBotonIzquierda) {
				this.movimientoHorizontalTouch = this.movimientoHorizontalTouch - 1.0f - 1.0f;
				this.izquierdaTouchActivo = true;
				this.izquierdaTouchGiradoActivo = false;
			}
		}
	}

	private void izquierdaHandleTransformCompleted(object sender, System.EventArgs e) {
		if (this.izquierdaTouchActivo) {
			this.movimientoHorizontalTouch = this.movimientoHorizontalTouch + 1.0f;
			this.izquierdaTouchActivo = false;
		}
		if (this.izquierdaTouchGiradoActivo) {
			this.movimientoHorizontalTouch = this.movimientoHorizontalTouch - 1.0f;
			this.izquierdaTouchGiradoActivo = false;
		}
	}

	/// <summary>
	/// Acts only on the Ended state. A button that already holds a contribution, straight or slid
	/// across, adds nothing more, so repeated events cannot stack units.
	/// </summary>
	private void onPress(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs) {
		var gesture = (PressGesture) sender;
		if (gestureStateChangeEventArgs.State == Gesture.GestureState.Ended) {
			if (gesture.gameObject == this.derecha) {
				if (!this.derechaTouchActivo && !this.derechaTouchGiradoActivo) {
					this.movimientoHorizontalTouch = this.movimientoHorizontalTouch + 1.0f;
					this.derechaTouchActivo = true;
				}
			}
			if (gesture.gameObject == this.izquierda) {
				if (!this.izquierdaTouchActivo && !this.izquierdaTouchGiradoActivo) {
					this.movimientoHorizontalTouch = this.movimientoHorizontalTouch - 1.0f;
					this.izquierdaTouchActivo = true;
				}
			}
		}
	}

	/// <summary>
	/// Removes the one contribution that the pressed button holds, restoring the sum to its value
	/// before the press.
	/// </summary>
	private void onRelease(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs) {
		var gesture = (ReleaseGesture) sender;
		if (gestureStateChangeEventArgs.State == Gesture.GestureState.Ended) {
			if (gesture.gameObject == this.derecha) {
				if (this.derechaTouchActivo) {
					this.movimientoHorizontalTouch = this.movimientoHorizontalTouch - 1.0f;
					this.derechaTouchActivo = false;
				}
				if (this.derechaTouchGiradoActivo) {
					this.movimientoHorizontalTouch = this.movimientoHorizontalTouch + 1.0f;
					this.derechaTouchGiradoActivo = false;
				}
			}
			if (gesture.gameObject == this.izquierda) {
				if (this.izquierdaTouchActivo) {
					this.movimientoHorizontalTouch = this.movimientoHorizontalTouch + 1.0f;
					this.izquierdaTouchActivo = false;
				}
				if (this.izquierdaTouchGiradoActivo) {
					this.movimientoHorizontalTouch = this.movimientoHorizontalTouch - 1.0f;
					this.izquierdaTouchGiradoActivo = false;
				}
			}
		}
	}

	/// <summary>
	/// Replaces the active flight controller. The previous one, if any, has its parent deactivated
	/// and its controlAparecerDesaparecer flag cleared first. The stored parameters drive the
	/// flight branch of FixedUpdate.
	/// </summary>
	public void AsignarControladorVueloTipo1(GameObject nuevoControladorVueloTipo1,
		Transform anclajeEnPersonaje,
		float velocidadVerticalInicial,
		float segundosSuavizadoDescenso,
		float fuerzaVerticalVuelo,
		float maxVelocidadVertical) {
		
		if (this.controladorVueloTipo1 != null) {
			this.controladorVueloTipo1.transform.parent.gameObject.SetActive(false);
			this.controladorVueloTipo1.GetComponent<RecogerControladorVueloTipo1>().controlAparecerDesaparecer.activo = false;
		}
		this.controladorVueloTipo1 = nuevoControladorVueloTipo1;
		this.anclajeEnPersonajeVueloTipo1 = anclajeEnPersonaje;
		this.velocidadVerticalInicialVueloTipo1 = velocidadVerticalInicial;
		this.segundosSuavizadoDescensoVueloTipo1 = segundosSuavizadoDescenso;
		this.fuerzaVerticalVueloTipo1 = fuerzaVerticalVuelo;
		this.maxVelocidadVerticalPorVueloTipo1 = maxVelocidadVertical;
	}


	// Cheat para saltar fase
	public void Cheat() {
		// The move runs inside the callback passed to PlayVideo. It places the character 2 units
		// above the object named agua so it falls into the level-end trigger.
		CytarenSdk.PlayVideo(() =>{
			GameObject agua = GameObject.Find("agua");
			transform.position = new Vector3(agua.transform.position.x, agua.transform.position.y + 2, agua.transform.position.z);
		});
	}

	/// <summary>
	/// The S key disables every BoxCollider in the scene except those named agua or agua (tmp). It
	/// then drops the character 2 units above agua, so nothing blocks the fall into the water
	/// trigger.
	/// </summary>
	void Update() {
		// Cheat pasar nivel
		if (Input.GetKeyDown(KeyCode.S)) {
			BoxCollider[] boxColliders = FindObjectsOfType<BoxCollider>();

			foreach (BoxCollider boxCollider in boxColliders) {
				if (boxCollider.gameObject.name != "agua" && boxCollider.gameObject.name != "agua (tmp)") {
					boxCollider.enabled = false;
				}
			}
			GameObject agua = GameObject.Find("agua");
			transform.position = new Vector3(agua.transform.position.x, agua.transform.position.y + 2, agua.transform.position.z);
		}
	}

	/// <summary>
	/// Runs only while movement is allowed and no restart is pending. The order of steps matters:
	/// flight first, then axis snapping, input, forces, speed clamp, fall check, facing and jump
	/// animation.
	/// </summary>
	void FixedUpdate () {
		if (this.permisoMover && !this.reiniciandoPartida) {
			// Controlar Vuelo con objeto voador Tipo 1
			if (this.controladorVueloTipo1 != null) {
				if (this.controladorVueloTipo1.activeInHierarchy) {
					// Entering flight, or re-entering it while the descent tween runs, kills the
					// tween and sets vy to the initial flight speed once. Because movimiento is
					// then 1, later steps skip this block.
					if (DOTween.IsTweening("DescensoSuave")  ||  this.movimientoVerticalPorVueloTipo1 == 0) {
						DOTween.Kill("DescensoSuave");
						this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x,
							this.velocidadVerticalInicialVueloTipo1,
							this.GetComponent<Rigidbody>().velocity.z);
						this.movimientoVerticalPorVueloTipo1 = 1.0f;

						if (!animator.GetBool("Saltar") && !animator.GetBool("Saltar2")) {
							animator.SetBool("Saltar", true);
							animator.SetBool("Saltar2", false);
							animator.SetBool("Parar", false);
							animator.SetBool("Andar", false);
							if (!this.bajandoRampa) this.sonidoAndar.Stop();
						}
					}
				} else {
					// After the controller deactivates, movimiento eases from its value to 0 over
					// segundosSuavizadoDescensoVueloTipo1. The "DescensoSuave" id lets both
					// branches detect and kill this tween.
					if (this.movimientoVerticalPorVueloTipo1 != 0.0f  &&  !DOTween.IsTweening("DescensoSuave")) {
						DOTween.To(()=> this.movimientoVerticalPorVueloTipo1, x=> this.movimientoVerticalPorVueloTipo1 = x, 0.0f, this.segundosSuavizadoDescensoVueloTipo1).SetId("DescensoSuave");
					}
				}

				// Lift scales with movimiento, so it fades out with the descent tween. vy is then
				// capped at maxVelocidadVerticalPorVueloTipo1.
				if (this.movimientoVerticalPorVueloTipo1 > 0f) {
					this.GetComponent<Rigidbody>().AddForce(Vector3.up * this.movimientoVerticalPorVueloTipo1 * Time.fixedDeltaTime * this.fuerzaVerticalVueloTipo1, ForceMode.Acceleration);
					if (this.GetComponent<Rigidbody>().velocity.y > this.maxVelocidadVerticalPorVueloTipo1) {
						this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x,
							this.maxVelocidadVerticalPorVueloTipo1,
							this.GetComponent<Rigidbody>().velocity.z);
					}
				}

				// Keeps the flight controller attached to the anchor, 0.4 units above it on its
				// own local y.
				this.controladorVueloTipo1.transform.position = this.anclajeEnPersonajeVueloTipo1.position;
				this.controladorVueloTipo1.transform.Translate(0f, 0.4f, 0f);
			}

			// Reducir movimientos ejes no activados
			if (this.avanceX == 0.0f) {
				if (this.GetComponent<Rigidbody>().velocity.z != 0) {
					this.transform.position = Vector3.Lerp (this.transform.position,
						new Vector3(Mathf.Round(transform.position.x),this.transform.position.y,this.transform.position.z),
						(1-(this.maxVelocidadHorizontal - Mathf.Abs(this.GetComponent<Rigidbody>().velocity.z))/this.maxVelocidadHorizontal) * Time.fixedDeltaTime * 10.0f);
				}
			}
			if (this.avanceZ == 0.0f) {
				if (this.GetComponent<Rigidbody>().velocity.x != 0) {
					this.transform.position = Vector3.Lerp (this.transform.position,
						new Vector3(this.transform.position.x,this.transform.position.y,Mathf.Round(transform.position.z)),
						(1-(this.maxVelocidadHorizontal - Mathf.Abs(this.GetComponent<Rigidbody>().velocity.x))/this.maxVelocidadHorizontal) * Time.fixedDeltaTime * 10.0f);
				}
			}

			this.movimientoHorizontalAxisRaw = Input.GetAxisRaw ("Horizontal");
			// Keyboard and touch are summed, so both at full right give 2. The value is clamped to
			// [-1,1] only after the catapult scaling.
			this.movimientoHorizontal = this.movimientoHorizontalAxisRaw + this.movimientoHorizontalTouch;

			// While catapulted and not flying, input is multiplied by a factor that starts at 0,
			// so the player cannot steer the launch at first.
			if (this.catapultado  &&  this.movimientoVerticalPorVueloTipo1 == 0) {		// Si esta catapultado reducir capacidad ara cambiar de dirección al usuario
				this.movimientoHorizontal = this.movimientoHorizontal * this.factorReduccionMovimientoHorizontalAlCatapultar;
			}

			if (this.movimientoHorizontal != 0.0f) {
				if (this.controlCargaNiveles.EsperandoActividadUsuario()) this.controlCargaNiveles.RegistrarActividadUsuario();

				if (this.movimientoHorizontal > 1.0f )this.movimientoHorizontal = 1.0f;
				if (this.movimientoHorizontal < -1.0f )this.movimientoHorizontal = -1.0f;

				// Grounded means |vy| < 0.2 and no flight. Ground drag is 0.5 normally and 0.1
				// while catapulted, so a landing catapult keeps its momentum.
				if (Mathf.Abs(this.GetComponent<Rigidbody>().velocity.y) < 0.2f  &&  this.movimientoVerticalPorVueloTipo1 == 0.0f) { // En suelo
					animator.SetBool("Andar", true);
					animator.SetBool("Saltar", false);
					animator.SetBool("Saltar2", false);
					animator.SetBool("Parar", false);
					if (!this.sonidoAndar.isPlaying) this.sonidoAndar.Play();
					if (!this.catapultado) {
						this.thisRigidbody.drag = 0.5f;
					} else {
						this.thisRigidbody.drag = 0.1f;
					}
				} else { // En aire
					this.thisRigidbody.drag = 0.1f;
					// In the air, input is reduced only when clearly airborne (|vy| > 0.5), which
					// leaves small bumps at full control.
					if (Mathf.Abs(this.GetComponent<Rigidbody>().velocity.y) > 0.5f) { // En Vuelo, alto
						this.movimientoHorizontal = this.movimientoHorizontal * this.factorReduccionMovimientoHorizontalAlSaltar;
					}
				}

				if (this.avanceX != 0.0f) {
					// Mathf.Sign returns 1 for 0, so input toward negative x from a stop also
					// counts as a change. In that case vx is 0 and the scaling changes nothing. On
					// ground or ramps vx is multiplied by factorFrenadaEnCambioDeSentido; in the
					// air vx is zeroed outright.
					if (Mathf.Sign(this.movimientoHorizontal * this.avanceX) != Mathf.Sign(this.GetComponent<Rigidbody>().velocity.x)) { // Cambio dirección velocidad
						if (Mathf.Abs(this.GetComponent<Rigidbody>().velocity.y) < 0.2f  ||  this.bajandoRampa) {
							this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x * this.factorFrenadaEnCambioDeSentido,
								this.GetComponent<Rigidbody>().velocity.y,
								this.GetComponent<Rigidbody>().velocity.z);
						} else { // Si esta en el aire no perdemos la perpendicularidad, solo frenamos la velocidad de y
							this.GetComponent<Rigidbody>().velocity = new Vector3(0,
								this.GetComponent<Rigidbody>().velocity.y,
								this.GetComponent<Rigidbody>().velocity.z);
						}
					}
					// Force is added only below the speed cap, or always when the cap is off. On
					// ground the acceleration is 1.2 × 500 × 1.1 × dt: with dt 0.02 that is 13.2
					// at full input. In the air it is 11. avanceX sets which world direction
					// counts as forward.
					if (!this.limitacionVelocidadHorizontalActiva  ||  Mathf.Abs(this.GetComponent<Rigidbody>().velocity.x) <= this.maxVelocidadHorizontal) {
						if (Mathf.Abs(this.GetComponent<Rigidbody>().velocity.y) < 0.2f  &&  this.movimientoVerticalPorVueloTipo1 == 0.0f) { // En suelo
							this.GetComponent<Rigidbody>().AddForce(Vector3.right * this.movimientoHorizontal * 1.2f * Time.fixedDeltaTime * 500f * 1.1f * this.avanceX, ForceMode.Acceleration);
						} else { // En aire o Saltando
							this.GetComponent<Rigidbody>().AddForce(Vector3.right * this.movimientoHorizontal * Time.fixedDeltaTime * 500f * 1.1f * this.avanceX, ForceMode.Acceleration);
						}
					}
				}

				// Same scheme along z, but the reversal brake applies only on the ground, and the
				// force has no 1.1 or 1.2 factor (10 at dt 0.02).
				if (this.avanceZ != 0.0f) {
					if (Mathf.Sign(this.movimientoHorizontal * this.avanceZ) != Mathf.Sign(this.GetComponent<Rigidbody>().velocity.z)) { // Cambio dirección velocidad
						if (Mathf.Abs(this.GetComponent<Rigidbody>().velocity.y) < 0.2f) {
							this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x,
								this.GetComponent<Rigidbody>().velocity.y,
								this.GetComponent<Rigidbody>().velocity.z * this.factorFrenadaEnCambioDeSentido);
						}
					}
					if (!this.limitacionVelocidadHorizontalActiva  ||  Mathf.Abs(this.GetComponent<Rigidbody>().velocity.z) <= this.maxVelocidadHorizontal) {
						this.GetComponent<Rigidbody>().AddForce(Vector3.forward * this.movimientoHorizontal * Time.fixedDeltaTime * 500f * this.avanceZ, ForceMode.Acceleration);
					}
				}

			} else {
				// With no input on the ground, drag is 3 − 2 × factorFrenadaEnCambioDeSentido: 3
				// for factor 0 (hard stop) down to 1 for factor 1. While catapulted or in the air,
				// drag stays at 0.1.
				if (Mathf.Abs(this.GetComponent<Rigidbody>().velocity.y) < 0.2f  &&  this.movimientoVerticalPorVueloTipo1 == 0.0f) { // En suelo
					if (!this.catapultado) {
						this.thisRigidbody.drag = 3.0f - (2.0f*this.factorFrenadaEnCambioDeSentido);
					} else {
						this.thisRigidbody.drag = 0.1f;
					}
				} else {
					this.thisRigidbody.drag = 0.1f;
				}
			}

			// Limitacion velocidad
			if (this.limitacionVelocidadHorizontalActiva) {
				if (this.avanceX != 0.0f) {
					if (this.GetComponent<Rigidbody>().velocity.x > this.maxVelocidadHorizontal) {
						this.GetComponent<Rigidbody>().velocity = new Vector3(this.maxVelocidadHorizontal, this.GetComponent<Rigidbody>().velocity.y, this.GetComponent<Rigidbody>().velocity.z);
					}
					if (this.GetComponent<Rigidbody>().velocity.x < -this.maxVelocidadHorizontal) {
						this.GetComponent<Rigidbody>().velocity = new Vector3(-this.maxVelocidadHorizontal, this.GetComponent<Rigidbody>().velocity.y, this.GetComponent<Rigidbody>().velocity.z);
					}
				}
				if (this.avanceZ != 0.0f) {
					if (this.GetComponent<Rigidbody>().velocity.z > this.maxVelocidadHorizontal) {
						this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x, this.GetComponent<Rigidbody>().velocity.y, this.maxVelocidadHorizontal);
					}
					if (this.GetComponent<Rigidbody>().velocity.z < -this.maxVelocidadHorizontal) {
						this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x, this.GetComponent<Rigidbody>().velocity.y, -this.maxVelocidadHorizontal);
					}
				}
			}

			// Control si cae al vacio
			if (this.transform.position.y < -25f) {
				this.FinPorPerdidoEnLaCaida();
			}

			// --------------- Girar Personaje primera parte ---------------
			if (this.movimientoHorizontal > 0f) {
				this.RotacionPersonaje(0f, 0.75f);
			} else if (this.movimientoHorizontal < 0f) {
				this.RotacionPersonaje(180f, 0.75f);
			} else { // => this.movimientoHorizontal == 0.0
				if (Mathf.Abs(this.GetComponent<Rigidbody>().velocity.y) < 0.01f  &&  this.movimientoVerticalPorVueloTipo1 == 0.0f  &&  !animator.GetBool("Parar")) { // no anda
					animator.SetBool("Parar", true);
					animator.SetBool("Andar", false);
					animator.SetBool("Saltar", false);
					animator.SetBool("Saltar2", false);
					this.sonidoAndar.Stop();
				}
			}

			// Control salto
			if (Mathf.Abs(this.GetComponent<Rigidbody>().velocity.y) > 0.8f) {
				if (!animator.GetBool("Saltar") && !animator.GetBool("Saltar2")) {
					animator.SetBool("Saltar", true);
					animator.SetBool("Saltar2", false);
					animator.SetBool("Parar", false);
					animator.SetBool("Andar", false);
					if (!this.bajandoRampa) this.sonidoAndar.Stop();
				}
			}
		}
	}

	/// <summary>
	/// Landing on an object named Suelo ends the jump animation.
	/// </summary>
	void OnCollisionEnter(Collision col) {
		if (col.gameObject.name == "Suelo") {
			if (animator.GetBool("Saltar") || animator.GetBool("Saltar2")) {
				animator.SetBool("Parar", true);
				animator.SetBool("Andar", false);
				animator.SetBool("Saltar", false);
				animator.SetBool("Saltar2", false);
				this.sonidoAndar.Stop();
			}
		}

		// A collision with a name starting with obj-salto jumps with the default speed and no
		// platform animation.
		if (col.gameObject.name.Length >= 9  &&  col.gameObject.name.Substring(0,9) == "obj-salto") {
			Debug.LogError("..$$.. ¿esto aun puede pasar?");
			Saltar();
		}

		// Spikes turn off the speed cap for 0.5 s and apply a +x impulse of 5.5, so the knock-back
		// can exceed maxVelocidadHorizontal. Switching between Saltar and Saltar2 gives the
		// animator a fresh jump state even in mid-jump.
		if (col.gameObject.name.Length >= 11  &&  col.gameObject.name.Substring(0,11) == "obj-pinchos") {
			StartCoroutine(this.ProgramarDesconexionLimitacionHorizontalVelocidad(0.5f));
			this.GetComponent<Rigidbody>().AddForce(Vector3.right * 5.5f, ForceMode.Impulse);
			if (animator.GetBool("Saltar")) {
				animator.SetBool("Saltar", false);
				animator.SetBool("Saltar2", true);
			} else {
				animator.SetBool("Saltar", true);
				animator.SetBool("Saltar2", false);
			}
			animator.SetBool("Parar", false);
			animator.SetBool("Andar", false);
			this.sonidoAndar.Stop();
		}

		// The water trigger branch activates efectoSalpicar. If that splash is not active when the
		// collision arrives, the level end is called from here instead.
		if (col.gameObject.name.Length >= 4  &&  col.gameObject.name.Substring(0,4) == "agua") {	// (!) Que la mecha no se apague si el nivel no esta preparado (no tiene salpicadura de agua)
			if (this.efectoSalpicar.activeSelf) {																	// Se que salpicar se activa, pero tambien se podria mirar viendo la ExtinguirMecha del efecto de salpicar, etc
				Debug.LogWarning("Este nivel ya esta adaptado con el 'agua que salpica'");
			} else {
				Debug.LogError("Este nivel no esta adaptado con el 'agua que salpica'");
				GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().FinNivelOk();
			}
		}
	}

	void OnTriggerEnter(Collider col) {
		// Touching the water ends the level: the interstitial is requested, the splash is placed
		// 0.4 below the character, movement stops and the character turns with a 90 offset over 2
		// s. Then the energy menu finishes the level, color filters are blocked and the touch
		// indicator is hidden.
		if (col.name == "agua") {
			CytarenSdk.Instance.ShowInterstitial();
			this.efectoSalpicar.transform.position = this.transform.position;		// Situar efecto salpicar
			this.efectoSalpicar.transform.Translate(0,-0.4f,0);
			this.efectoSalpicar.SetActive(true);

			this.permisoMover = false;								// Parar Personaje
			animator.SetBool("Parar", true);
			animator.SetBool("Andar", false);
			animator.SetBool("Saltar", false);
			animator.SetBool("Saltar2", false);
			this.sonidoAndar.Stop();
			this.RotacionPersonaje(90f, 2f);

			GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().FinNivelOk();	// Activar fin del nivel egnerias

			ControlFiltrosColor controlFiltrosColor = GameObject.Find("/Menu/FiltrosColor").GetComponent<ControlFiltrosColor>();
			controlFiltrosColor.permisoAplicarFiltros = false;

			this.panelIndicadorMovimiento.gameObject.SetActive(false);
		}

		if (col.name == "inicio perdido en la niebla") {
			this.FinPorPerdidoEnLaCaida();
		}

		// The text after the first five characters selects the jump height in Saltar. For example,
		// a collider named Saltox1.5 passes x1.5, which gives 5.8; any suffix not in the table
		// keeps the default of 4.8.
		if (col.name.Length >= 5  &&  col.name.Substring(0,5) == "Salto") {	// --- El assetbudle de niveles tiene colliders 'Salto x0.5y0.94' => A pesar de esto tambien pone 'Salto' para mantener compatibilidad
			this.Saltar(col.name.Substring(5), col.transform);
		}

		if (col.name.Length >= 9  &&  col.name.Substring(0,9) == "Catapulta") {	// --- El assetbudle de niveles tiene colliders 'Catapulta x4y5' => A pesar de esto tambien pone 'Catapulta' para mantener compatibilidad
			this.Catapultar(col.name.Substring(9), col.transform);
		}

		if (col.name.Length >= 20  &&  col.name.Substring(0,20) == "FrenarHorizParaSalto" && this.avanceX != 0f) {
			FrenarHorizParaSaltar();
		}

		if (col.name.Length >= 5  &&  col.name.Substring(0,5) == "rampa") {
			this.bajandoRampa = true;
		}
	}

	/// <summary>
	/// Staying inside an Explotar trigger kills the character once. The fuse is reparented before
	/// the model is hidden, and the reiniciandoPartida set inside ExplotarPersonaje stops later
	/// Stay events. Salto and Catapulta are retried here so a launch missed on entry, for example
	/// while still moving upward, can fire later. The 0.2 s guard stops repeats.
	/// </summary>
	void OnTriggerStay(Collider col) {
		if (col.name.Length >= 8  &&  col.name.Substring(0,8) == "Explotar") {
			if (!this.reiniciandoPartida) {
				Debug.Log("*Explotar* => reiniciandoPartida="+this.reiniciandoPartida);
				this.EfectoFinalMechaAlMorir();
				this.OcultarPersonaje();
				this.ExplotarPersonaje();
			}
		}

		if (col.name.Length >= 5  &&  col.name.Substring(0,5) == "Salto") {	// --- El assetbudle de niveles tiene colliders 'Salto x0.5y0.94' => A pesar de esto tambien pone 'Salto' para mantener compatibilidad
			this.Saltar(col.name.Substring(5), col.transform);
		}

		if (col.name.Length >= 9  &&  col.name.Substring(0,9) == "Catapulta") {	// --- El assetbudle de niveles tiene colliders 'Catapulta x4y5' => A pesar de esto tambien pone 'Catapulta' para mantener compatibilidad
			this.Catapultar(col.name.Substring(9), col.transform);
		}
	}

	/// <summary>
	/// Leaving a rampa trigger ends ramp mode. In ramp mode the ground-style reversal brake is used
	/// and footsteps keep playing during jump starts.
	/// </summary>
	void OnTriggerExit(Collider col) {
		if (col.name.Length >= 8  &&  col.name.Substring(0,8) == "Explotar") {
			Debug.Log("OnTriggerExit: " + col.name + " " + col.bounds);
		}

		if (col.name.Length >= 5  &&  col.name.Substring(0,5) == "rampa") {
			this.bajandoRampa = false;
		}
	}

	/// <summary>
	/// Counts the failed attempt, destroys the model at 0.8 s and restarts at 1.3 s.
	/// ProgramarReiniciarPartida sets reiniciandoPartida before its first yield, so a second call
	/// in the same frame is already blocked.
	/// </summary>
	void FinPorPerdidoEnLaCaida() {
		if (!this.reiniciandoPartida) {
			this.ContabilizarPartidaKo();
			StartCoroutine(this.ProgramarDestruirPersonajeParaPoderCrearUnoNuevo(0.8f));
			StartCoroutine(this.ProgramarReiniciarPartida(1.3f));
		}
	}

	public void FinTiempo() { this.ExplotarPersonaje(); }
	/// <summary>
	/// Runs the explosion with physics frozen and schedules the restart 1.8 s later. It is skipped
	/// when a restart is already pending.
	/// </summary>
	public void ExplotarPersonaje() {
		if (!this.reiniciandoPartida) {
			this.EfectoFinalMechaAlMorir();
			this.ExplosionPersonaje(true);
			StartCoroutine(this.ProgramarReiniciarPartida(1.8f));
		}
	}

	/// <summary>
	/// Disabling the collider and making the body kinematic stops further triggers and forces
	/// during the death sequence. ReiniciarPersonaje restores these settings.
	/// </summary>
	private void PararLasFisicas() {
		this.GetComponent<Collider>().enabled = false;
		this.GetComponent<Rigidbody>().isKinematic = true;
		this.GetComponent<Rigidbody>().useGravity = false;
		this.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	/// <summary>
	/// The crater mark and sprite are turned off before the effect is shown, so
	/// ProgramarOcultarPersonaje can reveal them in sequence. The light pulses to intensity 8 and
	/// back in 0.1 s, the camera shakes, and the model is removed 0.1 s later.
	/// </summary>
	private void ExplosionPersonaje(bool pararFisicas = true) {
		this.ContabilizarPartidaKo();
		if (pararFisicas) this.PararLasFisicas();

		this.sonidoAndar.Stop();

		this.efectoExplosion.transform.position = this.transform.position;
		this.manchaPetardoExplotado.SetActive(false);
		this.spriteExplosion.SetActive(false);
		this.efectoExplosion.SetActive(true);
		this.lightEfectoExplosion.DOIntensity(8.0f,0.05f).SetEase(Ease.OutBounce).SetLoops(2,LoopType.Yoyo);
		GameObject.Find("/PackCamara").GetComponent<ControlCamara>().VibracionCamara(4.0f);
		StartCoroutine(this.ProgramarOcultarPersonaje(0.1f)); // Da ocultar el personaje
	}

	/// <summary>
	/// The sprite flashes from 0.04 s to 0.075 s. The wait then covers the rest of esperaOcultar:
	/// 0.1 − 0.075 = 0.025 s for the default call. After that the model is removed, the mark is
	/// left and any flight controller is hidden.
	/// </summary>
	IEnumerator ProgramarOcultarPersonaje(float esperaOcultar) {
		yield return new WaitForSeconds(0.04f);
		this.spriteExplosion.SetActive(true);
		this.HapticFeedbackExplosion();
		yield return new WaitForSeconds(0.035f);
		this.spriteExplosion.SetActive(false);

		yield return new WaitForSeconds(esperaOcultar - 0.075f);

		this.DestruirPersonajeParaPoderCrearUnoNuevo();
		this.DejarRastroEnElEscenario();
		if (this.controladorVueloTipo1 != null) this.controladorVueloTipo1.SetActive(false);
	}

	private void HapticFeedbackExplosion() {
		// The value stored in PlayerPrefs is passed to Trigger only when it is between 0 and 6, as
		// an iOSFeedbackType. Other values skip the haptic.
		var hapticFeedbackExplosionType = PlayerPrefs.GetInt("idHapticFeedbackExplosionType", 3 /*iPhone 3rd gen and up, iOS 10.0 and up*/);      
		if (hapticFeedbackExplosionType >= 0  &&  hapticFeedbackExplosionType < 7) {
			iOSHapticFeedback.Instance.Trigger ((iOSHapticFeedback.iOSFeedbackType)hapticFeedbackExplosionType);
		}
	}

	/// <summary>
	/// Used for falls, where there is no explosion: the fuse leaves the model and the model is
	/// destroyed after the delay.
	/// </summary>
	IEnumerator ProgramarDestruirPersonajeParaPoderCrearUnoNuevo(float tiempoDestruir) {
		yield return new WaitForSeconds(tiempoDestruir);
		this.EfectoFinalMechaAlMorir();
		this.DestruirPersonajeParaPoderCrearUnoNuevo();
	}

	/// <summary>
	/// The model is renamed and moved out from under this object before Destroy. Destroy only takes
	/// effect later in the frame, and until then Find("personaje") could still return the dying
	/// model.
	/// </summary>
	private void DestruirPersonajeParaPoderCrearUnoNuevo() {
		this.OcultarPersonaje();

		Transform transformPersonaje = this.transform.Find("personaje");
		transformPersonaje.name = "explotado";
		transformPersonaje.parent = this.transform.parent;
		Destroy(transformPersonaje.gameObject);
	}

	private void OcultarPersonaje() {
		Transform transformPersonaje = this.transform.Find("personaje");
		for (int i = 0; i < transformPersonaje.childCount; i++) {
			transformPersonaje.GetChild(i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The lit fuse is moved to /Nivel and its emission stopped, so particles already emitted stay
	/// in the scene instead of vanishing with the model. After the first call the path no longer
	/// resolves, so the null check makes repeat calls harmless.
	/// </summary>
	private void EfectoFinalMechaAlMorir() {
		Transform transformMechaEncendida = this.transform.Find("personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida");
		if (transformMechaEncendida != null) {
			transformMechaEncendida.parent = GameObject.Find("/Nivel").transform;   // Mover la mecha del personaje al escenario
			transformMechaEncendida.GetComponent<ParticleSystem>().Stop();
		}
	}

	private void DejarRastroEnElEscenario() {
		this.sombraPetardo.SetActive(false);
		// Random.Range with int arguments gives 0–359, so each crater mark gets its own ground
		// rotation.
		this.manchaPetardoExplotado.transform.localRotation = Quaternion.Euler(90f, Random.Range(0, 360), 0f);
		this.manchaPetardoExplotado.SetActive(true);
	}

	/// <summary>
	/// Hides and clears the lit fuse so a fresh model starts unlit, then shows all model children.
	/// It requires the full fuse path under personaje to exist; otherwise Find returns null and the
	/// call throws.
	/// </summary>
	private void MostrarPersonajeConLaMechaApagada() {
		this.transform.Find("personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida").gameObject.SetActive(false);
		this.transform.Find("personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida").GetComponent<ParticleSystem>().Clear();
		Transform transformPersonaje = this.transform.Find("personaje");
		for (int i = 0; i < transformPersonaje.childCount; i++) {
			transformPersonaje.GetChild(i).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Undoes everything the death paths changed: collider, kinematic state, gravity, drag and
	/// velocities. The starting facing is 0 for escenarioSel 0 and nivelSel 0, and 90 otherwise,
	/// applied with no tween time. reiniciandoPartida is cleared last, which lets FixedUpdate
	/// resume. The animator may still be null here, so its use is guarded.
	/// </summary>
	public void ReiniciarPersonaje() {
		this.GetComponent<Collider>().enabled = true;
		this.thisRigidbody.isKinematic = false;
		this.thisRigidbody.useGravity = true;
		this.thisRigidbody.drag = 0.5f;
		this.thisRigidbody.angularDrag = 0.0f;
		this.thisRigidbody.angularVelocity = Vector3.zero;
		this.thisRigidbody.velocity = Vector3.zero;

		this.efectoSalpicar.SetActive(false);
		this.efectoExplosion.SetActive(false);
		this.sombraPetardo.SetActive(true);

		if (GestorPartida.escenarioSel == 0  &&  GestorPartida.nivelSel == 0) {		// -->> Ajuste: Mecha orientada a la camara
			this.RotacionPersonaje(0.0f, 0.0f);
		} else {
			this.RotacionPersonaje(90.0f, 0.0f);
		}
		this.MostrarPersonajeConLaMechaApagada();
		if (this.animator != null) {
			animator.SetBool ("Parar", true);
			animator.SetBool ("Andar", false);
			animator.SetBool ("Saltar", false);
			animator.SetBool ("Saltar2", false);
			this.sonidoAndar.Stop ();
		}

		this.factorFrenadaEnCambioDeSentido = 0.0f;

		// The flight controller reference is dropped without deactivating the object, and the
		// flight value is zeroed so ground checks work again.
		this.controladorVueloTipo1 = null;
		this.movimientoVerticalPorVueloTipo1 = 0;

		this.bajandoRampa = false;

		this.reiniciandoPartida = false;
	}

	/// <summary>
	/// Each failed attempt stops the energy menu and records one failed try for the selected level.
	/// </summary>
	private void ContabilizarPartidaKo() {
		GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().ForzarParadaMenuEnergia();
		GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().ActualizarIntentoFallidoNivelSel();
	}
		
	/// <summary>
	/// Caps |vx| at 1.8 when an FrenarHorizParaSalto trigger is entered. The trigger code only
	/// calls this while moving along x.
	/// </summary>
	private void FrenarHorizParaSaltar() {
		Debug.Log("FrenarHorizParaSaltar ()");

		if (this.GetComponent<Rigidbody>().velocity.x > 1.8f) {
			this.GetComponent<Rigidbody>().velocity = new Vector3(1.8f, this.GetComponent<Rigidbody>().velocity.y, this.GetComponent<Rigidbody>().velocity.z);
		}
		if (this.GetComponent<Rigidbody>().velocity.x < -1.8f) {
			this.GetComponent<Rigidbody>().velocity = new Vector3(-1.8f, this.GetComponent<Rigidbody>().velocity.y, this.GetComponent<Rigidbody>().velocity.z);
		}
	}

	/// <summary>
	/// Ignored within 0.2 s of the last launch, and also while still rising (vy &gt; 0). Horizontal
	/// speed is halved by factorReduccionMovimientoHorizontalAlSaltar and vy is zeroed before the
	/// impulse, so the height does not depend on how fast the character was falling. Because the
	/// impulse is divided by mass, the 4.8 default gives vy = 4.8 only for a mass of 1.
	/// </summary>
	private void Saltar(string numCubosSalto = "", Transform transformColliderSalto = null) {
		if (Time.time > this.ultimoTimeSaltar + 0.2f) {
			float velSalto = 4.8f;

			switch (numCubosSalto) {
				case "x0.9":
					velSalto = 4.6f;
					break;
				case "x1.2":
					velSalto = 5.2f;
					break;
				case "x1.5":
					velSalto = 5.8f;
					break;
				case "x1.6":
					velSalto = 6.0f;
					break;
				case "x2":
					velSalto = 6.8f;
					break;
				case "x2.1":
					velSalto = 7.0f;
					break;
				case "x2.2":
					velSalto = 7.2f;
					break;
				case "x2.4":
					velSalto = 7.6f;
					break;
			}

			if (this.GetComponent<Rigidbody>().velocity.y <= 0) {
				// Cambio velocidad Y en la frenada del salto para que actue mas rapido y asi no perdamos la perpendicularidad vertical de la trayectoria
				this.sonidoSaltar.Play ();
				this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x * this.factorReduccionMovimientoHorizontalAlSaltar, 
					0,
					this.GetComponent<Rigidbody>().velocity.z * this.factorReduccionMovimientoHorizontalAlSaltar);
				this.GetComponent<Rigidbody>().AddForce(Vector3.up * velSalto, ForceMode.Impulse); // Añadir Y al movimiento

				if (animator.GetBool("Saltar")) {
					animator.SetBool("Saltar", false);
					animator.SetBool("Saltar2", true);
				} else {
					animator.SetBool("Saltar", true);
					animator.SetBool ("Saltar2", false);
				}
				animator.SetBool("Parar", false);
				animator.SetBool("Andar", false);
				this.sonidoAndar.Stop();

				// The platform is looked up two levels above the trigger collider, under
				// Skin/salto-plataforma. DOComplete finishes any bounce still running, so relative
				// moves of 0.4 up and back cannot pile up an offset.
				if (transformColliderSalto != null) {
					Transform transformSaltoPlataforma = transformColliderSalto.parent.parent.Find("Skin/salto-plataforma");
					if (transformSaltoPlataforma != null) {
						transformSaltoPlataforma.DOComplete(false);
						transformSaltoPlataforma.DOLocalMoveY(0.4f, 0.25f, false).SetRelative(true).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo);
					}
				}

				this.ultimoTimeSaltar = Time.time;
			}
		} else {
			Debug.LogWarning("*** Evento de salto descartado por hacer demasiado poco tiempo del anterior evento (se considera que es el mismo salto)***");
		}
	}

	/// <summary>
	/// Like Saltar, but velocity is fully zeroed, drag drops to 0.1 and the impulses are 2 ×
	/// velSalto upward and velSalto toward world +x, whatever avanceX is. Unknown suffixes keep
	/// 4.8.
	/// </summary>
	private void Catapultar(string numCubosSalto = "", Transform transformColliderSalto = null) {
		if (Time.time > this.ultimoTimeSaltar + 0.2f) {
			float velSalto = 4.8f;

			switch (numCubosSalto) {
			case "x4y5":
				velSalto = 5.2f;
				break;
			case "x5y6":
				velSalto = 5.8f;
				break;
			case "x6y8":
				velSalto = 6.8f;
				break;
			}

			if (this.GetComponent<Rigidbody>().velocity.y <= 0) {
				// Cambio velocidad Y en la frenada del salto para que actue mas rapido y asi no perdamos la perpendicularidad vertical de la trayectoria
				this.sonidoSaltar.Play ();
				this.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

				this.thisRigidbody.drag = 0.1f;
				this.GetComponent<Rigidbody>().AddForce(Vector3.up * velSalto * 2f, ForceMode.Impulse); // Añadir Y al movimiento
				this.GetComponent<Rigidbody>().AddForce(Vector3.right * velSalto, ForceMode.Impulse); // Añadir X al movimiento

				if (animator.GetBool("Saltar")) {
					animator.SetBool("Saltar", false);
					animator.SetBool("Saltar2", true);
				} else {
					animator.SetBool("Saltar", true);
					animator.SetBool ("Saltar2", false);
				}
				animator.SetBool("Parar", false);
				animator.SetBool("Andar", false);
				this.sonidoAndar.Stop();

				if (transformColliderSalto != null) {
					Transform transformSaltoPlataforma = transformColliderSalto.parent.parent.Find("Skin/salto-plataforma");
					if (transformSaltoPlataforma != null) {
						transformSaltoPlataforma.DOComplete(false);
						transformSaltoPlataforma.DOLocalRotate(new Vector3(0, 0, -45), 0.25f).SetRelative(true).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo);
					}
				}

				this.ultimoTimeSaltar = Time.time;

				// Desconexión temporal del control de Movimientos para que no interfiera con la catapulta:
				this.catapultado = true;
				// Steering is cut for a time that grows with launch strength, and then regained
				// over a time that shrinks. For x5y6 (5.8) the total is 1.5 × 5.8 / 4.8 ≈ 1.81 s
				// and the regain time is 0.5 × 4.8 / 5.8 ≈ 0.41 s.
				StartCoroutine(this.ProgramarDesactivarCatapultado(1.5f * (velSalto / 4.8f), 0.5f * (4.8f / velSalto)));
			}
		} else {
			Debug.LogWarning("*** Evento de salto (con caltupulta) descartado por hacer demasiado poco tiempo del anterior evento (se considera que es el mismo salto)***");
		}
	}
	/// <summary>
	/// Input is fully blocked for the total time minus the regain time. The factor then rises in
	/// 0.1 s steps, ceil(regain / 0.1) of them. For example, 0.41 s gives 5 steps of 0.2, reaching
	/// 1, after which catapultado clears.
	/// </summary>
	IEnumerator ProgramarDesactivarCatapultado(float tiempoDesconexion, float tiempoRecuperarMovimientoCompleto) {
		this.factorReduccionMovimientoHorizontalAlCatapultar = 0f;
		yield return new WaitForSeconds(tiempoDesconexion - tiempoRecuperarMovimientoCompleto);

		int pasosRecuperarMovimiento = Mathf.CeilToInt(tiempoRecuperarMovimientoCompleto / 0.1f);
		float recuperacionMovimientoPorPaso = 1f / pasosRecuperarMovimiento;
		for (int i=0; i<pasosRecuperarMovimiento; i++) {
			yield return new WaitForSeconds(0.1f);
			this.factorReduccionMovimientoHorizontalAlCatapultar += recuperacionMovimientoPorPaso;
		}

		this.catapultado = false;
	}

	/// <summary>
	/// Only a call made while the limit is on restores it. A second call during the gap does
	/// nothing, so the first call's timer decides when the limit returns.
	/// </summary>
	IEnumerator ProgramarDesconexionLimitacionHorizontalVelocidad(float tiempoDesconexion) {
		if (this.limitacionVelocidadHorizontalActiva) {
			this.limitacionVelocidadHorizontalActiva = false;
			yield return new WaitForSeconds(tiempoDesconexion);
			this.limitacionVelocidadHorizontalActiva = true;
		}
	}

	/// <summary>
	/// reiniciandoPartida is set before the wait, which blocks movement and any other death path
	/// right away. The level is also marked as not passed on the first try, and color filters are
	/// disabled.
	/// </summary>
	IEnumerator ProgramarReiniciarPartida(float tiempoReinicio) {
		if (!this.reiniciandoPartida) {
			this.controlConseguidoEnElPrimerIntento = false;
			this.reiniciandoPartida = true;
			ControlFiltrosColor controlFiltrosColor = GameObject.Find("/Menu/FiltrosColor").GetComponent<ControlFiltrosColor>();
			controlFiltrosColor.permisoAplicarFiltros = false;
			yield return new WaitForSeconds(tiempoReinicio);
			this.ReiniciarPartida();
		}
	}

	/// <summary>
	/// Gives the character a new identity and hides the model. With infinite lives the current
	/// level repeats directly; otherwise the UI shows the lost life and handles the restart, using
	/// the explosion effect object.
	/// </summary>
	void ReiniciarPartida() {
		this.identidadPetardo.GenerarNuevaIdentidadPetardo();
		this.OcultarPersonaje();

		if (GameObject.Find("/GestorPartida").GetComponent<GestorPartida>().HayVidasInfinitas()) {
			Debug.Log ("ReiniciarPartida () con HayVidasInfinitas ()");
			GameObject.Find("/Menu/MenuFinPuzzle").GetComponent<ControlMenuFinPuzzle>().IniciarProgramarRepetirNivelActual(false);
		} else {
			Debug.Log ("ReiniciarPartida () sin HayVidasInfinitas ()");
			GameObject.Find("/Menu/PanelesUI").GetComponent<ControlPanelesUI>().MostrarVidaPerdidaYReiniciarPartida(this.efectoExplosion);
		}
	}

	public bool ReiniciandoPartida() {
		return this.reiniciandoPartida;
	}

	public bool ConseguidoEnElPrimerIntento() {
		return this.controlConseguidoEnElPrimerIntento;
	}

	public void ResetConseguidoEnElPrimerIntento() {
		this.controlConseguidoEnElPrimerIntento = true;
	}	
}
