/*
 * Positions and rotates the camera from a target plus offsets, and CambiarTipoCamara picks the
 * mode, target and smoothing rates. Only the "nena" mode is recomputed each FixedUpdate. The
 * fixed-view modes place the camera only when called with forzarPosicionCamara, which snaps it
 * instead of smoothing. Each positioning method writes xObjetivo, yObjetivo, zObjetivo and
 * posicionTargetRotacion and then calls actualizarPosicionCamara, which lerps or snaps and adds
 * shake while the vibration coroutine runs. Two coroutines return the "florSeleccionada" and
 * "semilla" modes to "nena" after a timeout.
 */
using UnityEngine;
using System.Collections;


public class ControlCamara : MonoBehaviour {

	public Transform personaje;
	private string tipoCamara;
	private Transform target;
	private Transform nenaTransform;
	private float suavizadoRotacion;
	private float suavizadoPosicion;

	private float xObjetivo;
	private float yObjetivo;
	private float zObjetivo;

    /// <summary>
    /// Added to the target's position to give the look-at point; offsetObjetivo is added to give
    /// the camera position.
    /// </summary>
    public Vector3 offsetPosicionTargetRotacion = new Vector3(1.6f, 0.1f, 0f);
    public Vector3 offsetObjetivo = new Vector3(-4.5f, 6.5f, -18f);

    /// <summary>
    /// While set, SeguirPersonaje moves both offsets toward the nuevo values each step, and clears
    /// the flag once both are within 0.01.
    /// </summary>
    public bool aplicarNuevoOffset;
    public Vector3 nuevoOffsetPosicionTargetRotacion = new Vector3(0f, -1f, 0f);
    public Vector3 nuevoOffsetObjetivo = new Vector3(-6f, 1f, -8f);
    public bool forzarRotacionSeguirPersonaje;
    public float minPositionObjetivoY = 12f;
    public float suavizadoNuevoOffsetPosicionTargetRotacion = 4f;
    public float suavizadoNuevoOffsetOffsetObjetivo = 2f;

    public float minPosicionTargetRotacionY;

    private Vector3 posicionTargetRotacion;
    private bool suavizado = true;


    private float timeUltimoModoFlor;
    private float segundosEsperaDesconexionAutomaticaModoFlor = 10;

    private float timeUltimoModoSemilla;
    private float segundosEsperaDesconexionAutomaticaModoSemilla = 7;
    
    private bool vibracionActiva;
    private float intensidadVibracion = 1f;
    private float timeUltimaVibracionCamara;
    private float segundosEsperaVibracionCamara = 0.3f;

	void Start () {
        // With the flag set at start, the new offsets equal the current ones, so the first
        // SeguirPersonaje call finds both distances zero and ends the transition.
        if (aplicarNuevoOffset) {
            nuevoOffsetPosicionTargetRotacion = offsetPosicionTargetRotacion;
            nuevoOffsetObjetivo = offsetObjetivo;
        }
		nenaTransform = personaje;
	}

	void Update () {

	}

    void FixedUpdate() {
		// tipoCamara stays null until CambiarTipoCamara is called, so until then no case matches
		// and the camera does not move.
		switch (tipoCamara) {
			case "nena":
				SeguirPersonaje();
				break;
		}
    }

    private void SeguirPersonaje () {

        if (aplicarNuevoOffset) {
            // The forced mode jumps the look-at offset at once and stops forcing when the camera
            // offset comes within 1 unit of its goal.
            if (forzarRotacionSeguirPersonaje) {
                offsetPosicionTargetRotacion = nuevoOffsetPosicionTargetRotacion;
                if (Vector3.Distance(offsetObjetivo, nuevoOffsetObjetivo) < 1f) {
                    forzarRotacionSeguirPersonaje = false;
                }
            } else {
                if (offsetPosicionTargetRotacion != nuevoOffsetPosicionTargetRotacion) {
                    // Each step covers a fixed fraction of the remaining gap. For example, with a
                    // 0.02 s step and a rate of 4, t is 0.08, so 8% of the gap closes per step.
                    offsetPosicionTargetRotacion = Vector3.Lerp(offsetPosicionTargetRotacion, nuevoOffsetPosicionTargetRotacion, Time.fixedDeltaTime*suavizadoNuevoOffsetPosicionTargetRotacion);
                }
            }

            if (offsetObjetivo != nuevoOffsetObjetivo) {
                offsetObjetivo = Vector3.Slerp(offsetObjetivo, nuevoOffsetObjetivo, Time.fixedDeltaTime*suavizadoNuevoOffsetOffsetObjetivo);
            }

            if (Vector3.Distance(offsetPosicionTargetRotacion, nuevoOffsetPosicionTargetRotacion) < 0.01f
             && Vector3.Distance(offsetObjetivo, nuevoOffsetObjetivo) < 0.01f) {
                aplicarNuevoOffset = false;
                if (forzarRotacionSeguirPersonaje) {
                    forzarRotacionSeguirPersonaje = false;
                }
            }
        }

		// Needs target to be set. The look-at point and the camera position each add their own
		// offset to the same target position.
		posicionTargetRotacion = target.position;
        posicionTargetRotacion.x += offsetPosicionTargetRotacion.x;
        posicionTargetRotacion.y += offsetPosicionTargetRotacion.y;
        posicionTargetRotacion.z += offsetPosicionTargetRotacion.z;

        zObjetivo = target.position.z + offsetObjetivo.z;
        xObjetivo = target.position.x + offsetObjetivo.x;
        yObjetivo = target.position.y + offsetObjetivo.y;

        if (posicionTargetRotacion.y < minPosicionTargetRotacionY) {
            posicionTargetRotacion.y = minPosicionTargetRotacionY;
        }

		// Example: a target at y 3 with offset 6.5 gives 9.5, which is raised to the default floor
		// of 12.
		if (yObjetivo < minPositionObjetivoY) {
			yObjetivo = minPositionObjetivoY;
        }

		actualizarPosicionCamara();   
	}

	private void SeguirPersonaje_Original () {
		posicionTargetRotacion = target.position;
		// z follows the target 11 units back, clamped to between -13.5 and -8.
		zObjetivo = target.position.z - 11;
		if (zObjetivo < -13.5f) zObjetivo = -13.5f;
		if (zObjetivo > -8) zObjetivo = -8;
		xObjetivo = target.position.x;
		if (xObjetivo < 7) {
			// Below x 7 the camera moves right as the target moves left. For example, x 5 gives 7
			// + 12.6 - 9 = 10.6, capped at 13.
			xObjetivo = 7 + ((12.6f)-(xObjetivo*1.8f));
			if (xObjetivo > 13) xObjetivo = 13;
		}
		if (xObjetivo > 27) xObjetivo = 27;
		if (xObjetivo > 24.5f) posicionTargetRotacion.x = 24.5f;
		yObjetivo = 2.3f;
		actualizarPosicionCamara();   
	}

	private void MirarCompraFarolas() {
		// Each fixed view ignores the target and uses constant look-at and camera points.
		posicionTargetRotacion = new Vector3(12, 5, 250);
		zObjetivo = -29f;
		xObjetivo = 12;
		yObjetivo = 6;
		actualizarPosicionCamara();   
	}

	private void MirarCompraArbolesBosque() {
		posicionTargetRotacion = new Vector3(23, 2, 20);
		zObjetivo = -9;	
		xObjetivo = 21.2f;
		yObjetivo = 3.2f;
		actualizarPosicionCamara();   
	}


	private void MirarCompraArbolesCasa() {
		posicionTargetRotacion = new Vector3(-6.5f, 2.5f, 20);
		zObjetivo = -2.2f;
		xObjetivo = 7.5f;
		yObjetivo = 2.2f;
		actualizarPosicionCamara();   
	}

	private void MirarCompraBancos() {
		posicionTargetRotacion = new Vector3(24, 3, 20);
		zObjetivo = -17;
		xObjetivo = 20;
		yObjetivo = 3;
		actualizarPosicionCamara();   
	}

	private void MirarCompraFuente() {
		posicionTargetRotacion = new Vector3(16.3f, 1, 1);
		zObjetivo = -6;
		xObjetivo = 16.5f;
		yObjetivo = 2;
		actualizarPosicionCamara();   
	}

	private void MirarNuevaRopa () {
		// Looks 1.3 below the character's position from 4 units back along z, at the same x and y.
		posicionTargetRotacion = nenaTransform.position;
        posicionTargetRotacion.y -= 1.3f;
		zObjetivo = nenaTransform.position.z - 4f;
		xObjetivo = nenaTransform.position.x;
		yObjetivo = nenaTransform.position.y;
		actualizarPosicionCamara();   
	}

	private void SeguirAccionPlantar() {
		posicionTargetRotacion = target.position;
		zObjetivo = target.position.z - 7;
		xObjetivo = target.position.x;
		yObjetivo = 21;
		actualizarPosicionCamara();   
	}

	private void actualizarPosicionCamara () {
		Vector3 posicionObjetivo = new Vector3(xObjetivo, yObjetivo, zObjetivo);

		if (suavizado) {
			// Example: for "nena", with a rate of 2 and a 0.02 s step, the camera covers 4% of the
			// remaining distance per step.
			Vector3 pos = Vector3.Lerp(transform.position, posicionObjetivo, Time.fixedDeltaTime*suavizadoPosicion);
            transform.position = pos;

            if (forzarRotacionSeguirPersonaje) {
                // Saves the current rotation, uses LookAt only to compute the goal rotation, then
                // restores the saved rotation and turns 8 × fixedDeltaTime of the way toward the
                // goal.
                Quaternion tmpQ = transform.rotation;
                transform.LookAt(target);
                Quaternion newTmpQ = transform.rotation;
                transform.rotation = tmpQ;
                transform.rotation = Quaternion.Lerp (transform.rotation, newTmpQ, Time.fixedDeltaTime*8f);
            } else {
                // LookAt
                Quaternion qRotation = Quaternion.LookRotation(posicionTargetRotacion - transform.position);
                transform.rotation = Quaternion.Lerp(transform.rotation, qRotation,  Time.fixedDeltaTime*suavizadoRotacion); 
            }     

            transform.position = pos;
		} else {
			// Snaps position and rotation at once; CambiarTipoCamara uses this path for a forced
			// placement.
			transform.position = posicionObjetivo;      

            // LookAt
            Quaternion qRotation = Quaternion.LookRotation(posicionTargetRotacion - transform.position);
            transform.rotation = qRotation;   
		}
        
        if (vibracionActiva) {
            // Adds jitter after positioning: up to ±0.04 in x and ±0.08 in y, scaled by the
            // intensity. The next step's lerp starts from the jittered position.
            transform.position = new Vector3 (transform.position.x+Random.Range(-0.04f, 0.04f)*intensidadVibracion, transform.position.y+Random.Range(-0.08f, 0.08f)*intensidadVibracion, transform.position.z);
        }
	}

	public void CambiarTipoCamara(string nuevoTipoCamara, Transform nuevoTarget, bool forzarPosicionCamara=false) {
		tipoCamara = nuevoTipoCamara;
		target = nuevoTarget;
		switch (tipoCamara) {
			case "nena":
				if (target == null) target = nenaTransform;
                // Turns smoothing off only for this one call, so the camera snaps to the new view,
                // then turns it back on.
                if (forzarPosicionCamara) {
                    suavizado = false;
    				SeguirPersonaje();
                    suavizado = true;
                }
				// The rates are set after the forced snap, which is fine because the unsmoothed
				// path does not read them.
				suavizadoRotacion = 2f;
				suavizadoPosicion = 2f;
				break;
			case "abeja":
				suavizadoRotacion = 0.6f;
				suavizadoPosicion = 0.4f;
				break;
			case "florSeleccionada":
				suavizadoRotacion = 0.6f;
				suavizadoPosicion = 0.5f;
				StartCoroutine (ProgramarDesconexionAutomaticaModoFlor());
				break;
			case "flor":
				suavizadoRotacion = 0.6f;
				suavizadoPosicion = 0.5f;
				break;
			case "florCortar":
				suavizadoRotacion = 1f;
				suavizadoPosicion = 1f;
				break;
			case "semilla":
				suavizadoRotacion = 0.6f;
				suavizadoPosicion = 0.4f;
				StartCoroutine (ProgramarDesconexionAutomaticaModoSemilla());
				break;
			case "compraFarolas":
                if (forzarPosicionCamara) {
                    suavizado = false;
    				MirarCompraFarolas();
                    suavizado = true;
                }
				suavizadoRotacion = 1f;
				suavizadoPosicion = 1f;
				break;
			case "compraArbolesBosque":
                if (forzarPosicionCamara) {
                    suavizado = false;
    				MirarCompraArbolesBosque();
                    suavizado = true;
                }
				suavizadoRotacion = 1f;
				suavizadoPosicion = 1f;
				break;
			case "compraArbolesCasa":
                if (forzarPosicionCamara) {
                    suavizado = false;
    				MirarCompraArbolesCasa();
                    suavizado = true;
                }
				suavizadoRotacion = 1f;
				suavizadoPosicion = 1f;
				break;
			case "compraBancos":
                if (forzarPosicionCamara) {
                    suavizado = false;
    				MirarCompraBancos();
                    suavizado = true;
                }
				suavizadoRotacion = 1f;
				suavizadoPosicion = 1f;
				break;
			case "compraFuente":
                if (forzarPosicionCamara) {
                    suavizado = false;
    				MirarCompraFuente();
                    suavizado = true;
                }
				suavizadoRotacion = 1f;
				suavizadoPosicion = 1f;
				break;
			case "nuevaRopa":
                if (forzarPosicionCamara) {
                    suavizado = false;
    				MirarNuevaRopa();
                    suavizado = true;
                }
				suavizadoRotacion = 1f;
				suavizadoPosicion = 1f;
				break;
			case "plantar":
                if (forzarPosicionCamara) {
                    suavizado = false;
    				SeguirAccionPlantar();
                    suavizado = true;
                }
				suavizadoRotacion = 1f;
				suavizadoPosicion = 1f;
				break;
			default:
				suavizadoRotacion = 0.6f;
				suavizadoPosicion = 0.5f;
				break;
		}
		Debug.Log("Cambiado tipoCamara a: " + tipoCamara + " " + target.name);
	}

	public string TipoCamaraActiva () {
		return tipoCamara;
	}

	public Transform TargetActivo () {
		return target;
	}

	IEnumerator ProgramarDesconexionAutomaticaModoFlor () {
		// The timestamp lets a later call cancel an earlier timer. For example, entering at 0 s
		// and again at 4 s means the first wake-up at 10 s fails 10 >= 14, and only the second
		// one, at 14 s, returns to "nena".
		timeUltimoModoFlor = Time.time;
		yield return new WaitForSeconds (segundosEsperaDesconexionAutomaticaModoFlor);
		if (tipoCamara == "florSeleccionada" && Time.time >= timeUltimoModoFlor+segundosEsperaDesconexionAutomaticaModoFlor) {
			CambiarTipoCamara ("nena", null);
		}
	}

	IEnumerator ProgramarDesconexionAutomaticaModoSemilla () {
		timeUltimoModoSemilla = Time.time;
		// Same timeout pattern as the flower mode, with 7 s.
		yield return new WaitForSeconds (segundosEsperaDesconexionAutomaticaModoSemilla);
		if (tipoCamara == "semilla" && Time.time >= timeUltimoModoSemilla+segundosEsperaDesconexionAutomaticaModoSemilla) {
			CambiarTipoCamara ("nena", null);
		}
	}

    public void VibracionCamara (float intensidadVibracionInicial=1f) {
        StartCoroutine (ProgramarConexionDesconexionVibracionCamara (intensidadVibracionInicial));
    }

    IEnumerator ProgramarConexionDesconexionVibracionCamara (float intensidadVibracionInicial) {
        // If a shake is already running, this only resets the intensity, and the existing loop
        // continues its decay from the new value.
        if (vibracionActiva) {
            intensidadVibracion = intensidadVibracionInicial;
        } else {
            vibracionActiva = true;
            intensidadVibracion = intensidadVibracionInicial;

            while (intensidadVibracion > 0) {
                yield return new WaitForSeconds (segundosEsperaVibracionCamara/10f);
                // Every 0.03 s the intensity is divided by 1.1 until it is no more than 0.1, and
                // then 0.1 is subtracted. Starting at 1, it takes 25 divisions to fall to about
                // 0.092, then one subtraction, so the shake lasts about 26 waits, roughly 0.78 s.
                if (intensidadVibracion > 0.1f) {
                    intensidadVibracion = intensidadVibracion/1.1f;
                } else {
                    intensidadVibracion -= 0.1f;
                }
            }
            vibracionActiva = false;
        }
    }
}
