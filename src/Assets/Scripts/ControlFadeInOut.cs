/*
 * Fades a cover object's material in and out, and enables its box collider only while the cover is
 * mostly opaque. Awake caches the cover's material and collider, then starts it opaque and fading
 * out, starts it opaque, or hides it, depending on the two flags. RealizarFadeIn and
 * RealizarFadeOut first kill any running fade sequence. They then build a DOTween sequence of a
 * wait followed by a DOFade on the material, re-checking the collider on each tween step. Showing
 * the cover also moves it to the requested z depth, and a finished fade-out deactivates it.
 */
using DG.Tweening;
using UnityEngine;

public class ControlFadeInOut : MonoBehaviour
{
    public GameObject taparGestosCapasInferiores;
    public bool iniciarActivadoSiNoHayFadeOutInicial;
    /// <summary>
    /// This stored alpha is set by ForzarAlphaTaparGestosCapasInferiores and floored in
    /// RealizarFadeIn, but the tweens animate the material colour, not this field.
    /// </summary>
    [HideInInspector] public float alphaTaparGestosCapasInferiores;
    private Sequence sequenceActivarTaparGestosCapasInferiores;
    private Sequence sequenceDesactivarTaparGestosCapasInferiores;
    private Material materialTaparGestosCapasInferiores;
    private BoxCollider boxColliderTaparGestosCapasInferiores;

    /// <summary>
    /// This is the z position the cover gets when Awake shows it.
    /// </summary>
    public float zFadeInOutInicial = -150;
    public bool fadeOutInicial = true;
    public float esperaFadeOutInicial = 0.2f;
    public float duracionFadeOutInicial = 0.8f;

    void Awake()
    {
        // taparGestosCapasInferiores must be assigned with a Renderer before Awake runs.
        // Renderer.material gives the cover its own material instance, so fading it does not alter
        // other objects that share the material.
        materialTaparGestosCapasInferiores = taparGestosCapasInferiores.GetComponent<Renderer>().material;
        boxColliderTaparGestosCapasInferiores = taparGestosCapasInferiores.GetComponent<BoxCollider>();

        if (fadeOutInicial)
        {
            ForzarAlphaTaparGestosCapasInferiores(zFadeInOutInicial);
            RealizarFadeOut(esperaFadeOutInicial, duracionFadeOutInicial, false);
        }
        else if (iniciarActivadoSiNoHayFadeOutInicial)
        {
            ForzarAlphaTaparGestosCapasInferiores(zFadeInOutInicial);
        }
        else
        {
            OcultarFade();
        }
    }

    public void ForzarAlphaTaparGestosCapasInferiores(float zFadeInOut, float alphaForzado = 1)
    {
        alphaTaparGestosCapasInferiores = alphaForzado;
        // Only alpha is replaced; the existing RGB is kept.
        materialTaparGestosCapasInferiores.color = new Color(materialTaparGestosCapasInferiores.color.r, materialTaparGestosCapasInferiores.color.g, materialTaparGestosCapasInferiores.color.b, alphaForzado);
        MostrarFade(zFadeInOut);
    }

    public void RealizarFadeIn(float zFadeInOut, float espera = 0, float duracion = 0.5f, bool timeScaleIndependent = true, float alphaObjetivo = 1)
    {
        MostrarFade(zFadeInOut);

        // Kill(false) stops the old fade where it is without jumping to its end value, so the new
        // DOFade starts from the current alpha.
        if (sequenceActivarTaparGestosCapasInferiores != null)
        {
            sequenceActivarTaparGestosCapasInferiores.Kill(false);
        }

        if (sequenceDesactivarTaparGestosCapasInferiores != null)
        {
            sequenceDesactivarTaparGestosCapasInferiores.Kill(false);
        }

        // Example: a stored alpha of 0.03 becomes 0.1. The material's own alpha is not touched
        // here.
        if (alphaTaparGestosCapasInferiores < 0.1f)
        {
            alphaTaparGestosCapasInferiores = 0.1f;
        }

        // The second SetUpdate argument makes the tween ignore Time.timeScale when true, so a fade
        // can run while the game is paused.
        sequenceActivarTaparGestosCapasInferiores = DOTween.Sequence().SetUpdate(UpdateType.Normal, timeScaleIndependent).SetLoops(1);
        sequenceActivarTaparGestosCapasInferiores.AppendInterval(espera);
        sequenceActivarTaparGestosCapasInferiores.Append(
            materialTaparGestosCapasInferiores.DOFade(alphaObjetivo, duracion).OnUpdate(() => MostrarBoxColliderTaparGestosCapasInferiores()));
        sequenceActivarTaparGestosCapasInferiores.Play();
    }

    public void RealizarFadeOut(float espera = 0, float duracion = 0.5f, bool timeScaleIndependent = true)
    {
        if (sequenceActivarTaparGestosCapasInferiores != null)
        {
            sequenceActivarTaparGestosCapasInferiores.Kill(false);
        }

        if (sequenceDesactivarTaparGestosCapasInferiores != null)
        {
            sequenceDesactivarTaparGestosCapasInferiores.Kill(false);
        }

        sequenceDesactivarTaparGestosCapasInferiores = DOTween.Sequence().SetUpdate(UpdateType.Normal, timeScaleIndependent).SetLoops(1);
        sequenceDesactivarTaparGestosCapasInferiores.AppendInterval(espera);
        // OnComplete fires only if the fade runs to its end; a Kill from a later fade call skips
        // it and leaves the cover active.
        sequenceDesactivarTaparGestosCapasInferiores.Append(
            materialTaparGestosCapasInferiores.DOFade(0, duracion).OnUpdate(() => MostrarBoxColliderTaparGestosCapasInferiores()).OnComplete(() => OcultarFade()));
        sequenceDesactivarTaparGestosCapasInferiores.Play();
    }

    private void MostrarBoxColliderTaparGestosCapasInferiores()
    {
        if (boxColliderTaparGestosCapasInferiores != null)
        {
            // Example: at alpha 0.6 the collider is enabled, and at 0.4 or exactly 0.5 it is
            // disabled.
            boxColliderTaparGestosCapasInferiores.enabled = materialTaparGestosCapasInferiores.color.a > 0.5f;
        }
    }

    private void MostrarFade(float zFadeInOut)
    {
        // Only z changes, placing the cover at the requested depth while x and y stay as they are.
        taparGestosCapasInferiores.transform.position = new Vector3(taparGestosCapasInferiores.transform.position.x,
            taparGestosCapasInferiores.transform.position.y, zFadeInOut);
        taparGestosCapasInferiores.SetActive(true);
    }

    private void OcultarFade()
    {
        if (taparGestosCapasInferiores != null)
        {
            taparGestosCapasInferiores.SetActive(false);
        }
    }
}
