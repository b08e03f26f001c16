/*
 * Runs a spinning pickup that, when the character touches it, attaches itself to the character's
 * head bone as a flight controller with fixed vertical flight parameters. It blows up when it
 * meets an object named Explotar or HeliceExplotar. activoEnPersonaje blocks a second pickup, but
 * the explosion check runs whether or not the pickup has been collected.
 */
using UnityEngine;
using DG.Tweening;

public class RecogerControladorVueloTipo1 : MonoBehaviour {
    public GameObject explosion;
    public ControlAparecerDesaparecer controlAparecerDesaparecer;

    private bool activoEnPersonaje;
    private Transform anclajeEnPersonaje;

    float velocidadVerticalInicialVueloTipo1 = 0.6f;
    float segundosSuavizadoDescensoVueloTipo1 = 0.1f;
    float fuerzaVerticalVueloTipo1 = 650f;
    float maxVelocidadVerticalPorVueloTipo1 = 2f;

    void Start()
    {
        // A relative, linear full turn that restarts forever, giving a constant spin.
        transform.DORotate(new Vector3(0f, 360f, 0f), 1f, RotateMode.Fast).SetRelative().SetLoops(-1).SetEase(Ease.Linear);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (!activoEnPersonaje && col.name == "Personaje")
        {
            Debug.Log("[RecogerControladorVueloTipo1] OnTriggerEnter: " + col.name);

            GameObject.Find("/Sonidos/RecogerHelice").GetComponent<AudioSource>().Play();

            RecogerYActivarEnPersonajeElControladorVueloTipo1(col.gameObject);
        }

        if (col.name == "Explotar" || col.name == "HeliceExplotar")
        {
            Debug.Log("[RecogerControladorVueloTipo1] OnTriggerEnter: " + col.name);

            DestruirControladorVueloTipo1();
        }
    }

    void RecogerYActivarEnPersonajeElControladorVueloTipo1(GameObject personaje)
    {
        anclajeEnPersonaje = personaje.transform.Find("personaje/Armature/espalda0/espalda1/cabeza").transform;
        personaje.GetComponent<ControlPersonaje>().AsignarControladorVueloTipo1(this.gameObject, anclajeEnPersonaje, this.velocidadVerticalInicialVueloTipo1, this.segundosSuavizadoDescensoVueloTipo1, this.fuerzaVerticalVueloTipo1, this.maxVelocidadVerticalPorVueloTipo1);

        // Set after the handover, so later contacts with the character are ignored.
        activoEnPersonaje = true;
    }

    void DestruirControladorVueloTipo1()
    {
        GameObject.Find("/Sonidos/RecogerFiltro").GetComponent<AudioSource>().Play();

        explosion.transform.position = this.transform.position;
        // Moving the explosion under /Nivel keeps it active when this object is deactivated below,
        // even if it started as a child of this object.
        explosion.transform.parent = GameObject.Find("/Nivel").transform;
        explosion.SetActive(true);
        controlAparecerDesaparecer.activo = false;
        this.gameObject.SetActive(false);
    }
}
