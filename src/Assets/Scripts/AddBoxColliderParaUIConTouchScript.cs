using UnityEngine;
using GooglePlayGames.BasicApi;

public class AddBoxColliderParaUIConTouchScript : MonoBehaviour
{

	Rect rect;
	BoxCollider boxCollider;

	// Use this for initialization
	void Start()
	{
		rect = GetComponent<RectTransform>().rect;
		boxCollider = gameObject.AddComponent<BoxCollider>();
		// Sized once from the rect at Start; later rect changes do not resize it.
		boxCollider.size = new Vector3(rect.width, rect.height, 1);
	}

	// Update is called once per frame
	void Update()
	{
	}



}
