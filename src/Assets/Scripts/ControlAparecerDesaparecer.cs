using System.Collections;
using UnityEngine;

// Escenario que un filtro de color hace desaparecer y aparecer (con sus efectos).
// ControlFiltrosColor saca este objeto a su contenedor de efectos, por eso guarda el objeto
// del escenario que controla (por defecto, su padre en el nivel)
public class ControlAparecerDesaparecer : MonoBehaviour
{
	public bool activo = true;	// false: ya no vuelve a aparecer (p. ej. un objeto recogido)
	public GameObject objetoAparecerDesaparecer;

	EfectoAparecerEjecutar efectoAparecer;
	EfectoDesaparecerEjecutar efectoDesaparecer;
	bool desaparecido = false;

	void Awake()
	{
		if (objetoAparecerDesaparecer == null)
		{
			objetoAparecerDesaparecer = transform.parent.gameObject;
		}
		// Inactive children are included, so the effects are found even while they are disabled.
		efectoAparecer = GetComponentInChildren<EfectoAparecerEjecutar>(true);
		efectoDesaparecer = GetComponentInChildren<EfectoDesaparecerEjecutar>(true);
	}

	// Su filtro lo controla mientras esta activo y su objeto existe (la llama diamante puede destruirlo)
	bool ControlaSuObjeto()
	{
		return activo && objetoAparecerDesaparecer != null;
	}

	// Los efectos se situan sobre el objeto del escenario
	public void PosicionarAparecerDesaparecer()
	{
		if (ControlaSuObjeto())
		{
			transform.position = objetoAparecerDesaparecer.transform.position;
		}
	}

	/// <summary>
	/// StopAllCoroutines cancels any pending delayed disappearance, so only the most recently
	/// requested delay takes effect.
	/// </summary>
	public void ProgramarActivarEfectoDesaparecer(float espera)
	{
		StopAllCoroutines();
		StartCoroutine(ActivarEfectoDesaparecerTras(espera));
	}

	IEnumerator ActivarEfectoDesaparecerTras(float espera)
	{
		yield return new WaitForSeconds(espera);
		ActivarEfectoDesaparecer();
	}

	public void ActivarEfectoDesaparecer()
	{
		// desaparecido turns repeated calls into no-ops until ActivarEfectoAparecer runs.
		if (ControlaSuObjeto() && !desaparecido)
		{
			desaparecido = true;
			objetoAparecerDesaparecer.SetActive(false);
			efectoAparecer.Stop();
			efectoDesaparecer.Play();
		}
	}

	public void ActivarEfectoAparecer()
	{
		// A pending delayed disappearance is cancelled first, so an older timer cannot hide the
		// object again after it reappears.
		StopAllCoroutines();
		if (ControlaSuObjeto() && desaparecido)
		{
			desaparecido = false;
			// The effects are moved onto the object before it is shown, so the appear effect plays
			// where the object is.
			PosicionarAparecerDesaparecer();
			objetoAparecerDesaparecer.SetActive(true);
			efectoDesaparecer.Stop();
			efectoAparecer.Play();
		}
	}
}
