/*
 * Fades a CanvasGroup panel out once at scene start, or leaves it hidden from the beginning,
 * depending on fadeOutInicial. Either way the panel's object ends up inactive.
 */
using UnityEngine;
using DG.Tweening;

public class ControlPanelFadeInOut : MonoBehaviour
{
    public bool fadeOutInicial = true;
    public float esperaFadeOutInicial = 0.2f;
    public float duracionFadeOutInicial = 0.8f;

    private void Awake ()
    {
        if (fadeOutInicial)
        {
            GetComponent<CanvasGroup> ().alpha = 1f;
        }
        else
        {
            GetComponent<CanvasGroup> ().alpha = 0f;
            gameObject.SetActive (false);
        }
    }

    private void Start ()
    {
        if (fadeOutInicial)
        {
            // With the defaults the fade waits 0.2 s, lasts 0.8 s and ends at 1.0 s. Deactivating
            // the object on completion means the now-transparent panel does not stay active.
            GetComponent<CanvasGroup> ().DOFade (0f, duracionFadeOutInicial).SetDelay (esperaFadeOutInicial)
                                        .SetEase (Ease.InQuad).OnComplete (() =>
            {
                gameObject.SetActive (false);
            });
        }
    }

    // Update is called once per frame
    private void Update ()
    {
    }
}
