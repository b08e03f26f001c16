/*
 * Controls a collectible ball. It can be collected only while its colorBola matches the sequence
 * color passed to ActualizarEstadoSegunColorBolaActivo; otherwise it shows its explode skin and
 * collider. It registers with ControlLlamaDiamante in Awake and reports its color there when an
 * object named "Personaje" enters its trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ControlBolaSecuenciaColor : MonoBehaviour {

    public enum ColorBola {
        FiltroDerecha,
        FiltroArriba,
        FiltroAbajo,
        SinFiltro
    };
    public ColorBola colorBola;

    public GameObject skinRecoger;
    public Collider colliderRecoger;

    public GameObject skinExplotar;
    public Collider colliderExplotar;   

    public GameObject particulas;
    public GameObject sombra;

    public ControlAparecerDesaparecer controlAparecerDesaparecer;
    private ControlLlamaDiamante controlLlamaDiamante;

    private bool bolaActiva = true;
	
    void Awake () {
    	controlLlamaDiamante = GameObject.Find("/ControlCargaNiveles").GetComponent<ControlLlamaDiamante>();
    	// Registering in Awake lets the controller know about the ball before any Start runs.
    	controlLlamaDiamante.ColocadaBolaSecuencia(this);
    }

	void Start () {
		// Moves the particle object up to its grandparent, so it stops following this object's
		// parent transform.
		particulas.transform.parent = particulas.transform.parent.parent;
	}


	public void ActualizarEstadoSegunColorBolaActivo (ColorBola colorBolaSecuenciaActivo) {
		// After collection bolaActiva stays false, so later color changes leave the ball as it is.
		if (bolaActiva) {
			if (colorBolaSecuenciaActivo == colorBola) {
				skinRecoger.transform.DOScale(Vector3.one, 0.1f);
				colliderRecoger.enabled = true;
				// Shrinks the inactive skin to 0.1 rather than zero over 0.1 s and turns off its
				// collider, so only one collider responds.
				skinExplotar.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.1f);
				colliderExplotar.enabled = false;
			} else {
				skinRecoger.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.1f);
				colliderRecoger.enabled = false;
				skinExplotar.transform.DOScale(Vector3.one, 0.1f);
				colliderExplotar.enabled = true;
			}			
		}
	}

    void OnTriggerEnter (Collider col) {
        // Matches only by the entering object's name.
        if (col.name == "Personaje") {
			bolaActiva = false;
			colliderRecoger.enabled = false;
			skinExplotar.SetActive(false);
            // The relative move lifts the skin by 5 in y and 1 in x over 0.75 s while it shrinks
            // to zero, then deactivates it; the shadow follows the same path.
            skinRecoger.transform.DOMove(new Vector3(1, 5, 0), 0.75f).SetRelative().OnComplete (() => skinRecoger.SetActive(false));
            skinRecoger.transform.DOScale(Vector3.zero, 0.74f);
            sombra.transform.DOMove (new Vector3(1, 5, 0), 0.75f).SetRelative().OnComplete (() => sombra.SetActive(false));
            
            if (controlAparecerDesaparecer != null) controlAparecerDesaparecer.activo = false;

            particulas.SetActive(false);

            // Reports the color to the controller only after the ball's own state is switched off.
            controlLlamaDiamante.RecogidaBolaSecuencia(colorBola);

            GameObject.Find("/Sonidos/RecogerTrozoDiamante").GetComponent<AudioSource>().Play();
        }
    }
}
