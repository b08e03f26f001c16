/*
 * Converts a physical drag distance in centimetres into the EventSystem's pixel drag threshold
 * once at start. For example, 0.5 cm at 320 dpi gives 0.5 × 320 / 2.54 ≈ 62.99, which truncates to
 * 62 pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PhysicalDragThreshold : MonoBehaviour{
	private const float inchToCm = 2.54f;
	
	[SerializeField] private EventSystem eventSystem;

	[SerializeField] private float dragThresholdCM = 0.5f;
	

	void Start() {
		if (eventSystem == null){
			eventSystem = GetComponent<EventSystem>();
		}
		SetDragThreshold();
	}

	private void SetDragThreshold() {
		if (eventSystem != null) {
			eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm);
		}
	}
}
