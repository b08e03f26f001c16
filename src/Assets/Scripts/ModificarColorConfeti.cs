/*
 * Each time the object is enabled, the particles' start colour becomes a random pick among the
 * forced colours. This happens only when forcing is on and the list is not empty; otherwise the
 * particle system keeps its own settings.
 */
using UnityEngine;

// Confeti de la explosion de un petardo: al activarse toma los colores forzados (los del cuerpo del petardo)
public class ModificarColorConfeti : MonoBehaviour {

	public bool forzarSetColores = false;
	public Color[] setColoresForzados;

	void OnEnable() {
		if(forzarSetColores && setColoresForzados != null && setColoresForzados.Length > 0) {
			GradientColorKey[] colorKeys = new GradientColorKey[setColoresForzados.Length];
			for(int i = 0; i < setColoresForzados.Length; i++) {
				// Keys sit at (i+1)/n, so three colours sit at 0.33, 0.67 and 1.0. With Fixed mode
				// each colour covers an equal band of random picks.
				colorKeys[i] = new GradientColorKey(setColoresForzados[i], (float)(i + 1) / setColoresForzados.Length);
			}
			Gradient degradado = new Gradient();
			degradado.mode = GradientMode.Fixed;
			degradado.SetKeys(colorKeys, new GradientAlphaKey[] { new GradientAlphaKey(1f, 0f) });

			// MainModule is a struct handle. The start colour is copied, changed and assigned
			// back.
			ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
			ParticleSystem.MinMaxGradient startColor = main.startColor;
			startColor.mode = ParticleSystemGradientMode.RandomColor;
			startColor.gradient = degradado;
			main.startColor = startColor;
		}
	}
}
