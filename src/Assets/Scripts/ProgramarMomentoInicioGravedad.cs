/*
 * Turns on gravity for this object's Rigidbody at a time set by segundosEsperaIniciarGravedad. A
 * negative value applies it at start. A value from 0 to below 999 first waits until the character
 * may move and the level is not waiting for user activity, then waits that many seconds. A value
 * of 999 or more never applies it.
 */
using UnityEngine;
using System.Collections;

public class ProgramarMomentoInicioGravedad : MonoBehaviour {
    public float segundosEsperaIniciarGravedad;
    private ControlPersonaje controlPersonaje;
    private ControlCargaNiveles controlCargaNiveles;
    private Rigidbody rigidbodyDelGameObject;

    void Start () {
        controlPersonaje = GameObject.Find("/Personaje").GetComponent<ControlPersonaje>();
        controlCargaNiveles = GameObject.Find("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>();
        rigidbodyDelGameObject = gameObject.GetComponent<Rigidbody>();

        if (segundosEsperaIniciarGravedad<0)
        {
            AplicarGravedad();
        } else if (segundosEsperaIniciarGravedad<999) {
            StartCoroutine(ProgramarInicioCoordinadoConElPersonaje());
        }
	}
	
	IEnumerator ProgramarInicioCoordinadoConElPersonaje(){
        bool iniciado = false;
        while (!iniciado)
        {
            // Polls every 0.1 s, so the start can lag the condition by up to that much. With a
            // setting of 2, gravity comes on about 2 s after the condition is first seen true.
            yield return new WaitForSeconds(0.1f);

            if (controlPersonaje.permisoMover && !controlCargaNiveles.EsperandoActividadUsuario())
            {
                iniciado = true;
            }
        }

        yield return new WaitForSeconds(segundosEsperaIniciarGravedad);

        AplicarGravedad();
    }

    private void AplicarGravedad()
    {
        rigidbodyDelGameObject.useGravity = true;
    }
}
