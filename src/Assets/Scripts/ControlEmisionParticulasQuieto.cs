/*
 * Turns this particle system's emission on only while the parent object is inactive in the
 * hierarchy. Awake starts with emission off, and Update re-checks the parent every frame.
 */
using UnityEngine;

public class ControlEmisionParticulasQuieto : MonoBehaviour
{
    private GameObject objetoReferenciaEmisionParticulas;
    private ParticleSystem particulasQuieto;
    private ParticleSystem.EmissionModule particulasQuietoEmissionModule;

    void Awake()
    {
        // A parent is required here; without one, transform.parent is null and Awake throws.
        objetoReferenciaEmisionParticulas = transform.parent.gameObject;
        particulasQuieto = GetComponent<ParticleSystem>();

        if (particulasQuieto != null)
        {
            particulasQuietoEmissionModule = particulasQuieto.GetComponent<ParticleSystem>().emission;
            particulasQuietoEmissionModule.enabled = false;
        }
    }

    void Update()
    {
        // activeInHierarchy is also false when any ancestor of the parent is inactive.
        particulasQuietoEmissionModule.enabled = !objetoReferenciaEmisionParticulas.activeInHierarchy;
    }
}
