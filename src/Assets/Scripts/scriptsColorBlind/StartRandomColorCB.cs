using UnityEngine;

// Color inicial aleatorio (de un degradado) de las particulas segun el modo daltonico (hermano de ColorOverLifeTimeCB)
public class StartRandomColorCB : MonoBehaviour 
{
	public Gradient gradientNormal;
	public Gradient gradientCB;

	void Start () {
		AplicarStartRandomColor();
	}

	public void AplicarStartRandomColor()
	{
		ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
		ParticleSystem.MinMaxGradient startColor = main.startColor;
		startColor.mode = ParticleSystemGradientMode.RandomColor;
		if (PlayerPrefs.GetInt("mostrarModoDaltonico",0)==1)
		{
			startColor.gradient = gradientCB;
		}
		else
		{
			startColor.gradient = gradientNormal;
		}
		main.startColor = startColor;
	}
}
