/*
 * Starts or halts the first ParticleSystem found on itself or a child, together with its children;
 * Stop also wipes remaining particles.
 */
using UnityEngine;

public class EfectoDesaparecerEjecutar : MonoBehaviour
{
	ParticleSystem particulasPrincipal;

	void Start()
	{
		particulasPrincipal = GetComponentInChildren<ParticleSystem>();
	}
	
	public void Play()
	{
		particulasPrincipal.Play (true);
	}

	
	
	public void Stop()
	{
		particulasPrincipal.Stop (true);
		particulasPrincipal.Clear (true);
	}
	
}
