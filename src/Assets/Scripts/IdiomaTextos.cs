using System.Collections.Generic;
using UnityEngine;

// Resto de la clase Idioma: carga de los textos del idioma actual (Resources/Idiomas/<idioma>.txt,
// una linea "clave=texto" por texto, "\n" para saltos de linea) y consulta de los textos
public partial class Idioma : MonoBehaviour
{
	private const string idiomaPorDefecto = "English";
	private const string prefIdiomaForzado = "Idioma_idiomaForzado";

	private static void CargarTextos()
	{
		if (idiomaActual == null) {
			// A language saved with ForzarSystemLanguageActual wins over the system language; the
			// workarounds apply to either.
			idiomaActual = PlayerPrefs.GetString(prefIdiomaForzado, Application.systemLanguage.ToString());
			SystemLanguageDetectionWorkArounds();
		}
		TextAsset fichero = Resources.Load<TextAsset>("Idiomas/" + idiomaActual);
		if (fichero == null) {
			Debug.LogWarning("No hay textos para el idioma '" + idiomaActual + "', se usa " + idiomaPorDefecto);
			idiomaActual = idiomaPorDefecto;
			// If the English file is also missing, fichero stays null and reading its text throws.
			fichero = Resources.Load<TextAsset>("Idiomas/" + idiomaActual);
		}
		textos = new Dictionary<string, string>();
		foreach (string linea in fichero.text.Split('\n')) {
			int separador = linea.IndexOf('=');
			// Lines without '=', with an empty key, or starting with '#' are skipped. A repeated
			// key keeps its last value, and the value is everything after the first '=', so it may
			// itself contain '='.
			if (separador > 0 && !linea.StartsWith("#")) {
				textos[linea.Substring(0, separador).Trim()] = linea.Substring(separador + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
		}
	}

	public static void ForzarSystemLanguageActual(string idioma)
	{
		idiomaActual = idioma;
		SystemLanguageDetectionWorkArounds();
		// Saved after the workarounds, so the stored value is the actual file name.
		PlayerPrefs.SetString(prefIdiomaForzado, idiomaActual);
		CargarTextos();
	}

	public static string Texto(string clave)
	{
		return Texto(clave, true);
	}

	// avisarSiNoExiste=false permite preguntar si hay texto para una clave (devuelve string.Empty si no lo hay)
	public static string Texto(string clave, bool avisarSiNoExiste)
	{
		if (textos == null) {
			CargarTextos();
		}
		string texto;
		if (!textos.TryGetValue(clave, out texto)) {
			if (avisarSiNoExiste) {
				Debug.LogWarning("*** AVISO *** No existe el texto '" + clave + "' en el idioma " + idiomaActual);
			}
			texto = string.Empty;
		}
		return texto;
	}

	// Frase de historia: {nombre} es el nombre del petardo y {masculino|femenino} las formas segun su genero
	// (una clave que no existe devuelve string.Empty: asi terminan los dialogos)
	public static string TextoHistoria(string clave, string nombrePetardo, bool generoMasculino)
	{
		string texto = Texto(clave, false).Replace("{nombre}", nombrePetardo);
		int inicio = texto.IndexOf('{');
		while (inicio >= 0) {
			int fin = texto.IndexOf('}', inicio);
			// "{a|b}" gives a for masculine and b for feminine; a form without '|' is used for
			// both.
			string[] formas = texto.Substring(inicio + 1, fin - inicio - 1).Split('|');
			texto = texto.Substring(0, inicio) + (generoMasculino ? formas[0] : formas[formas.Length - 1]) + texto.Substring(fin + 1);
			inicio = texto.IndexOf('{', inicio);
		}
		return texto;
	}
}
