/*
 * Animates a block's colored child with DOTween, tweening its Y position and Y scale together in a
 * repeating sequence. Start checks that the step arrays match, then a coroutine polls every 0.1 s
 * until the character may move and the level loader is no longer waiting for the user.
 * EcualizarBloque then builds an inner looping sequence of steps and wraps it in an outer sequence
 * that runs once and adds the initial delay.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BloqueEcualizado : MonoBehaviour 
{
	public float[] tiempoMovimiento = new float[] { 1.0f };
	public float esperaInicial;
	// Si hay mas de un elemento significa que se hacen 'Append' uno detras de otro,
	// es decir que la posición final despues de mover es la suma de todos los 'incrementoPosYfinal'
	public float[] incrementoPosYfinal;
	public float[] incrementoScaleYfinal;
	public float[] esperaInicioTween = new float[1];
	public float[] esperaFinTween = new float[1];
	public Ease easeTween = Ease.InBounce;
	public int loopsTween = 999999;
	public Transform bloqueColor;

	private Sequence sequenceTotalMovimiento;
	private Sequence sequenceInternaMovimiento;
	private ControlPersonaje controlPersonaje;
	private ControlCargaNiveles controlCargaNiveles;

	void Start () {
		if (loopsTween == -1)
		{
			// Com no se puede definr -1 como inicializacion por defecto en el inspector...
			loopsTween = 999999;
		}

		// Each step pairs one position increment with one scale increment, so the two arrays must
		// be the same length; on a mismatch only an error is logged and nothing is animated.
		if (incrementoPosYfinal.Length == incrementoScaleYfinal.Length)
		{
			controlPersonaje = GameObject.Find("/Personaje").GetComponent<ControlPersonaje>();
			controlCargaNiveles = GameObject.Find("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>();
			StartCoroutine(ProgramarInicioCoordinadoConElPersonaje());
		}
		else
		{
			Debug.LogError("*** ERROR *** como minimo incrementoPosYfinal y incrementoScaleYfinal han de tener el mismo numero de elementos");
		}
	}

	IEnumerator ProgramarInicioCoordinadoConElPersonaje()
	{
		bool iniciado = false;
		while (!iniciado)
		{
			yield return new WaitForSeconds(0.1f);
			
			if (controlPersonaje.permisoMover && !controlCargaNiveles.EsperandoActividadUsuario())
			{
				EcualizarBloque();
				iniciado = true;
			}
		}
	}

	void EcualizarBloque()
	{
		// Element 0 of each array is the default for any array whose length doesn't match the
		// number of steps.
		float tiempoMovimientoAux = tiempoMovimiento[0];
		float esperaInicioTweenAux = esperaInicioTween[0];
		float esperaFinTweenAux = esperaFinTween[0];

		sequenceInternaMovimiento =
				DOTween.Sequence()
					.SetLoops(loopsTween);
		
		for (int i = 0; i < incrementoPosYfinal.Length; i++)
		{
			// Start waits are taken per step only when the lengths match; otherwise every step
			// uses the value read from element 0.
			if (esperaInicioTween.Length == incrementoPosYfinal.Length)
			{
				esperaInicioTweenAux = esperaInicioTween [i];
			}

			if (esperaInicioTweenAux > 0)
			{
				sequenceInternaMovimiento.AppendInterval (esperaInicioTweenAux);
			}

			if (tiempoMovimiento.Length == incrementoPosYfinal.Length)
			{
				tiempoMovimientoAux = tiempoMovimiento [i];
			}
			else
			{
				// A shorter array cycles by modulo: with 2 times and 3 steps, step 2 reuses
				// tiempoMovimiento[0].
				tiempoMovimientoAux = tiempoMovimiento [i % tiempoMovimiento.Length];
				Debug.Log ("*** tiempoMovimientoAux=" + tiempoMovimientoAux);
			}

			sequenceInternaMovimiento.Append(
					bloqueColor
						.DOMoveY(incrementoPosYfinal[i], tiempoMovimientoAux)
						.SetRelative(true)
						.SetEase(easeTween));
					
			// Inserting at the current duration minus this step's time starts the scale tween at
			// the same moment as the move just appended.
			sequenceInternaMovimiento.Insert(sequenceInternaMovimiento.Duration() - tiempoMovimientoAux,
					bloqueColor
						.DOScaleY(incrementoScaleYfinal[i], tiempoMovimientoAux)
						.SetRelative(true)
						.SetEase(easeTween));

			if (esperaFinTween.Length == incrementoPosYfinal.Length)
			{
				esperaFinTweenAux = esperaFinTween [i];
			}
			else
			{
				esperaFinTweenAux = esperaFinTween [i % esperaFinTween.Length];
				Debug.Log ("*** esperaFinTweenAux=" + esperaFinTweenAux);
			}

			if (esperaFinTweenAux > 0)
			{
				sequenceInternaMovimiento.AppendInterval (esperaFinTweenAux);
			}
		}

		// The outer sequence runs once, so esperaInicial delays only the first cycle and not each
		// loop of the inner sequence.
		sequenceTotalMovimiento =
			DOTween.Sequence()
				.SetLoops(1);
		if (esperaInicial > 0)
		{
			sequenceTotalMovimiento.AppendInterval(esperaInicial);
		}
		sequenceTotalMovimiento.Append(
				sequenceInternaMovimiento
					.SetLoops(loopsTween));
		sequenceTotalMovimiento.Play();
	}
}
