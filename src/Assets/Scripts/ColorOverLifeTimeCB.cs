/*
 * Picks particle color-over-lifetime gradients from a saved color-blind setting: when the
 * PlayerPrefs key mostrarModoDaltonico is 1 it uses the CB gradients, otherwise the normal ones.
 * It runs on Start and is public, so other code can call it again.
 */
using UnityEngine;

public class ColorOverLifeTimeCB : MonoBehaviour 
{
	public Gradient gradientNormal;
	public Gradient gradientNormal2;
	public Gradient gradientCB;
	public Gradient gradientCB2;

	void Start () {
		AplicarColorOverLifeTime();	
	}
	
	public void AplicarColorOverLifeTime()
	{
		// The module is a struct view onto the particle system, so assigning its color updates the
		// system directly.
		ParticleSystem.ColorOverLifetimeModule colorOverLifetime = GetComponent<ParticleSystem>().colorOverLifetime;
		if (PlayerPrefs.GetInt("mostrarModoDaltonico",0)==1)
		{
			switch (colorOverLifetime.color.mode)
			{
			case ParticleSystemGradientMode.Gradient:
				colorOverLifetime.color = gradientCB;	
				break;
			case ParticleSystemGradientMode.TwoGradients:
				// In two-gradient mode the current MinMaxGradient is copied, its max and min
				// gradients are replaced, and it is assigned back, so the mode stays TwoGradients.
				ParticleSystem.MinMaxGradient minMaxGradient = colorOverLifetime.color;
				minMaxGradient.gradientMax = gradientCB;
				minMaxGradient.gradientMin = gradientCB2;
				colorOverLifetime.color = minMaxGradient;
				break;
			default:
				Debug.LogError("*** ERROR caso no contemplado *** " + colorOverLifetime.color.mode.ToString());
				break;
			}		
		}
		else
		{
			switch (colorOverLifetime.color.mode)
			{
			case ParticleSystemGradientMode.Gradient:
				colorOverLifetime.color = gradientNormal;	
				break;
			case ParticleSystemGradientMode.TwoGradients:
				ParticleSystem.MinMaxGradient minMaxGradient = colorOverLifetime.color;
				minMaxGradient.gradientMax = gradientNormal;
				minMaxGradient.gradientMin = gradientNormal2;
				colorOverLifetime.color = minMaxGradient;
				break;
			default:
				Debug.LogError("*** ERROR caso no contemplado *** " + colorOverLifetime.color.mode.ToString());
				break;
			}	
		}
	}
}
