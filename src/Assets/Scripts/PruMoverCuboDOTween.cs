/*
 * Gives a test cube a random colour and a random parent under /Nivel. It then moves the cube
 * endlessly back and forth between a random start and a random target, and fades white cubes in
 * and out.
 */
using UnityEngine;
using DG.Tweening;

public class PruMoverCuboDOTween : MonoBehaviour {
    private int color;
    private Transform transformNivel;

    void Start () {
        transformNivel = GameObject.Find("/Nivel").transform;

        // Integer Random.Range excludes the upper bound, so color runs from 0 to 9. Red, green and
        // blue each have a 1 in 10 chance, and the white default branch takes the other 7 values.
        color = Random.Range(0, 10);

        switch (color)
        {
            case 0:
                transform.GetComponent<Renderer>().material.color = new Color(1,0,0);
                transform.parent = transformNivel.Find("FiltroDerecha");
                break;
            case 1:
                transform.GetComponent<Renderer>().material.color = new Color(0, 1, 0);
                transform.parent = transformNivel.Find("FiltroIzquierda");
                break;
            case 2:
                transform.GetComponent<Renderer>().material.color = new Color(0, 0, 1);
                transform.parent = transformNivel.Find("FiltroArriba");
                break;
            default:
                transform.GetComponent<Renderer>().material.color = new Color(1, 1, 1);
                transform.parent = transformNivel.Find("SinFiltro");
                break;
        }

        // Assigned after reparenting and in world space, so the start point does not depend on the
        // new parent's transform.
        transform.position = new Vector3(Random.Range(-2f, 2f),Random.Range(-3f, 0f),Random.Range(-2f, 2f));

        // With -1 loops and Yoyo, the cube goes to the target in 2 s and back again, forever.
        transform.DOMove(new Vector3(Random.Range(-4f, 4f), Random.Range(-4f, 2.5f), Random.Range(-4f, 4f)), 2f).SetLoops(-1, LoopType.Yoyo);
        
        // Only white cubes (values 3 to 9) fade, on the same 2 s yoyo rhythm as the move.
        if (color > 2)
        {
            transform.GetComponent<Renderer>().material.DOFade(0f, 2f).SetLoops(-1, LoopType.Yoyo);
        }

    }
}
