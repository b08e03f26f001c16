/*
 * On first launch only, turns on the energy marker preference and records that the default has
 * been applied.
 */
using Dg.DeviceDetect;
using UnityEngine;
using UnityEngine.UI;

public class ChangeOptions : MonoBehaviour
{
	void Start () {
		// The marker key makes this run once, so a later user choice in mostrarMarcadorEnergia is
		// not overwritten on the next start.
		if(PlayerPrefs.GetInt("firstsetmostrarMarcadorEnergia", 0) == 0)
		{
			PlayerPrefs.SetInt("mostrarMarcadorEnergia", 1);
			PlayerPrefs.SetInt("firstsetmostrarMarcadorEnergia", 1);
			Debug.Log("进度条开关===开");
		}
	}

}
