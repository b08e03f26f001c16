/*
 * On Awake, spins the object a full turn around local Y in one second, then back again, forever.
 */
using UnityEngine;
using DG.Tweening;

public class PruRotarCuboDOTween : MonoBehaviour {
    void Awake () {
        Debug.Log("PruRotarCuboDOTween");

        transform.DORotate(new Vector3(0f, 360f, 0f), 1f, RotateMode.LocalAxisAdd).SetLoops(-1, LoopType.Yoyo);
    }
}
