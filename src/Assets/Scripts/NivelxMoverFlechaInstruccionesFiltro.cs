/*
 * Makes the arrow bob 20 units left and back forever, on unscaled time.
 */
using DG.Tweening;
using UnityEngine;

public class NivelxMoverFlechaInstruccionesFiltro : MonoBehaviour
{
	private void Start ()
	{
		transform.DOLocalMoveX(-20f, 0.35f).SetEase(Ease.OutQuad).SetRelative().SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
	}
}
