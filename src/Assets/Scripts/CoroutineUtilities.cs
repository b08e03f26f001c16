using UnityEngine;
using System.Collections;

public class CoroutineUtilities : MonoBehaviour 
{
	//a waiting function utilizing realtime.
	//Note that time could be paused elsewhere for other unrelated reasons.
	//Example: i used this when waiting for windows to pop up when time was set to 0 (Time.timeScale = 0)
	public static IEnumerator WaitForRealTime(float delay)
	{
		float pauseEndTime = Time.realtimeSinceStartup + delay;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}
	}
}
