/*
 * Corrects the detected language name held in static state: plain Chinese becomes its simplified
 * variant, and Spanish becomes a Latin American variant when the precise locale ID says so.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Idioma : MonoBehaviour
{
	private static string idiomaActual;

	private static Dictionary<string, string> textos;

	private static Dictionary<string, int> hz;

	private static void SystemLanguageDetectionWorkArounds()
	{
		if (idiomaActual == "Chinese")
		{
			idiomaActual = "ChineseSimplified";
		}
		// The locale ID is lowercased and matched in both its underscore and hyphen forms.
		if (idiomaActual == "Spanish" && (PreciseLocale.GetLanguageID()?.ToLower() == "es_419" || PreciseLocale.GetLanguageID()?.ToLower() == "es-419"))
		{
			idiomaActual = "EspañolAmericaLatina";
		}
	}
}
