/*
 * Switches particle emission between a standing-still effect and a moving trail, and hides an
 * optional skin object while the trail emits. Awake turns off both emissions and hides the skin.
 * Each field may be unassigned; null checks skip that part.
 */
using UnityEngine;

public class ControlParticulasMoverQuedarQuieto : MonoBehaviour
{
    public ParticleSystem particulasQuieto;
    /// <summary>
    /// Unity emission modules are handles to the particle system, so setting enabled on this cached
    /// copy changes the real system.
    /// </summary>
    private ParticleSystem.EmissionModule particulasQuietoEmissionModule;
    public ParticleSystem rastroMover;
    private ParticleSystem.EmissionModule rastroMoverEmissionModule;
    public GameObject skinOcultarMientrasRastroMover;

    private void Awake ()
    {
        if (particulasQuieto != null)
        {
            particulasQuietoEmissionModule = particulasQuieto.GetComponent<ParticleSystem> ().emission;
            particulasQuietoEmissionModule.enabled = false;
        }
        if (rastroMover != null)
        {
            rastroMoverEmissionModule = rastroMover.GetComponent<ParticleSystem> ().emission;
            rastroMoverEmissionModule.enabled = false;
        }
        if (skinOcultarMientrasRastroMover != null)
        {
            skinOcultarMientrasRastroMover.SetActive (false);
        }
    }

    public void VerParticulasQuieto (bool ver)
    {
        if (particulasQuieto != null)
        {
            particulasQuietoEmissionModule.enabled = ver;
        }
    }

    public void VerParticulasRastroMover (bool ver)
    {
        if (rastroMover != null)
        {
            rastroMoverEmissionModule.enabled = ver;
            // The skin is toggled only when rastroMover is assigned: passing true hides it,
            // passing false shows it again.
            if (skinOcultarMientrasRastroMover != null)
            {
                skinOcultarMientrasRastroMover.SetActive (!ver);
            }
        }
    }
}
