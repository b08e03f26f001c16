/*
 * Runs an extra-diamond chase. The pickup sits at one of a list of local positions. Each time the
 * character touches it, it hides, plays a sound and jumps in an arc to the next position, where it
 * can be collected again. The last position shows the final diamond skin, and collecting it
 * reports to ControlDiamanteExtra and plays the final effect.
 */
using UnityEngine;
using DG.Tweening;

public class RecogerDiamanteExtra : MonoBehaviour {
    public SphereCollider thisCollider;
    public GameObject skinTrozoDiamante;
    public GameObject marcaProximoIzq;
    public GameObject marcaProximoDer;
    public ParticleSystem mechaEncendida;
    private ParticleSystem.EmissionModule mechaEncendidaEmissionModule;
    public ParticleSystem rastroHumo;
    private ParticleSystem.EmissionModule rastroHumoEmissionModule;
    public GameObject skinDiamanteFinal;
    public GameObject efectoRecogerDiamanteFinal;
    public GameObject sombra;

    private Vector3[] posicionTrozosDiamante;
    private int trozoDiamanteActual;
    private float duracionMovimiento;
    private float yExtraEnImpulso;
    private Sequence sequenceMovimientoHorizontal;
    private Sequence sequenceMovimientoVertical;
    private GameObject skinVisible;

    /// <summary>
    /// Everything starts hidden and inert until Inicializar is called. The emission modules are
    /// kept so their enabled flag can be toggled later.
    /// </summary>
    void Awake () {
        mechaEncendidaEmissionModule = mechaEncendida.GetComponent<ParticleSystem>().emission;
        rastroHumoEmissionModule = rastroHumo.GetComponent<ParticleSystem>().emission;
        thisCollider.enabled = false;
        skinTrozoDiamante.SetActive(false);
        marcaProximoIzq.SetActive(false);
        marcaProximoDer.SetActive(false);
        mechaEncendidaEmissionModule.enabled = false;
        rastroHumoEmissionModule.enabled = false;
        skinDiamanteFinal.SetActive(false);
        sombra.SetActive(false);
    }

    /// <summary>
    /// Expects a non-empty array. trozoDiamanteActual is still 0 here, so the pickup starts at the
    /// first position.
    /// </summary>
    public void Inicializar(Vector3[] posicionesCogerDiamanteExtra)
    {
        posicionTrozosDiamante = posicionesCogerDiamanteExtra;
        transform.localPosition = posicionTrozosDiamante[trozoDiamanteActual];
        ActivarDiamanteARecoger();
        mechaEncendidaEmissionModule.enabled = true;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.name == "Personaje")
        {
            skinVisible.transform.DOKill();

            thisCollider.enabled = false;
            skinVisible.SetActive(false);
            marcaProximoDer.SetActive(false);
            marcaProximoIzq.SetActive(false);
            sombra.SetActive(false);

            // EfectoRecoger runs before the index advances, so it judges the piece that was just
            // collected.
            EfectoRecoger();

            SiguienteTrozoDiamante();
        }
    }

    void EfectoRecoger()
    {
        if (trozoDiamanteActual < (posicionTrozosDiamante.Length-1))
        {
            GameObject.Find("/Sonidos/RecogerTrozoDiamante").GetComponent<AudioSource>().Play();
        } else
        {
            GameObject.Find("/Sonidos/RecogerDiamanteFinal").GetComponent<AudioSource>().Play();
        }
    }

    void SiguienteTrozoDiamante()
    {
        trozoDiamanteActual++;
        if (trozoDiamanteActual < posicionTrozosDiamante.Length)
        {
            rastroHumoEmissionModule.enabled = true;

            if (sequenceMovimientoVertical != null)
            {
                sequenceMovimientoVertical.Kill();
            }
            
            // Flight time is 0.6 × log base 3 of max(2, distance / 1.5). A 3-unit jump gives about
            // 0.38 s, while a 13.5-unit jump gives log3(9) = 2, so 1.2 s. Shorter jumps are
            // floored at about 0.38 s.
            duracionMovimiento = Mathf.Log(Mathf.Max(2,((Vector3.Distance(transform.localPosition, posicionTrozosDiamante[trozoDiamanteActual])/1.5f))),3) * 0.6f;

            // The X move is linear and shares the vertical duration, so both moves land together.
            // Its completion makes the next piece collectable again.
            transform.DOLocalMoveX(posicionTrozosDiamante[trozoDiamanteActual].x, duracionMovimiento)
                .SetEase(Ease.Linear)
                .OnComplete(()=> {
                    ActivarDiamanteARecoger();
                });

            // The arc rises max(1.1, ln|Δx|) above the higher of the two Y values. Δx = 5 gives
            // about 1.61, while Δx = 0 gives negative infinity from the log and falls back to 1.1.
            yExtraEnImpulso = Mathf.Max(1.1f,Mathf.Log(Mathf.Abs(transform.localPosition.x - posicionTrozosDiamante[trozoDiamanteActual].x)));
            sequenceMovimientoVertical = DOTween.Sequence();
            // Rising with OutQuad and falling with InQuad, each over half the time, traces a
            // curved arc.
            sequenceMovimientoVertical.Append(transform.DOLocalMoveY((Mathf.Max(transform.localPosition.y, posicionTrozosDiamante[trozoDiamanteActual].y) + yExtraEnImpulso), duracionMovimiento * 0.5f).SetEase(Ease.OutQuad));
            sequenceMovimientoVertical.Append(transform.DOLocalMoveY(posicionTrozosDiamante[trozoDiamanteActual].y, duracionMovimiento * 0.5f).SetEase(Ease.InQuad));
            sequenceMovimientoVertical.SetEase(Ease.Linear).Play();
        } else {
            ObjetivoConseguido();
        }
    }

    /// <summary>
    /// This is the only place the collider is re-enabled and skinVisible is set, so a trigger never
    /// sees a null skin.
    /// </summary>
    void ActivarDiamanteARecoger()
    {
        rastroHumoEmissionModule.enabled = false;
        thisCollider.enabled = true;

        if (trozoDiamanteActual < (posicionTrozosDiamante.Length - 1))
        {
            skinTrozoDiamante.SetActive(true);
            skinDiamanteFinal.SetActive(false);

            MarcarDireccionProximo();
            skinVisible = skinTrozoDiamante;
        }
        else
        {
            skinTrozoDiamante.SetActive(false);
            skinDiamanteFinal.SetActive(true);
            
            skinVisible = skinDiamanteFinal;
        }
        sombra.SetActive(true);
        AnimarSkinVisible();
    }

    void AnimarSkinVisible()
    {
        // A relative full turn over 4 s with InOutBack, yoyoing forever, so the skin swings one
        // way and then back.
        skinVisible.transform.DORotate(new Vector3(0f,360f,0f), 4f,RotateMode.Fast).SetEase(Ease.InOutBack).SetRelative().SetLoops(-1,LoopType.Yoyo);
    }

    void MarcarDireccionProximo()
    {
        marcaProximoDer.SetActive(false);
        marcaProximoIzq.SetActive(false);

        // Only reached for pieces before the last, so index + 1 is in range. Equal X values show
        // the left marker.
        if (posicionTrozosDiamante[trozoDiamanteActual].x < posicionTrozosDiamante[trozoDiamanteActual + 1].x) {
            marcaProximoDer.SetActive(true);
        } else {
            marcaProximoIzq.SetActive(true);
        }
    }

    /// <summary>
    /// The collider stays disabled from the last trigger, so the finished diamond cannot be
    /// collected again.
    /// </summary>
    void ObjetivoConseguido()
    {
        GameObject.Find("/ControlCargaNiveles").GetComponent<ControlDiamanteExtra>().AnotarDiamanteExtraRecogido();
        mechaEncendidaEmissionModule.enabled = false;
        efectoRecogerDiamanteFinal.SetActive(true);
    }
}
