using UnityEngine;

// Color inicial de las particulas segun el modo daltonico (hermano de ColorOverLifeTimeCB)
public class StartColorCB : MonoBehaviour 
{
	public Color colorNormal;
	public Color colorCB;

	void Start () {
		AplicarStartColor();
	}

	public void AplicarStartColor()
	{
		ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
		if (PlayerPrefs.GetInt("mostrarModoDaltonico",0)==1)
		{
			main.startColor = colorCB;
		}
		else
		{
			main.startColor = colorNormal;
		}
	}
}
