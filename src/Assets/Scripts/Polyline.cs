/*
 * Stores path nodes and a travel duration for other scripts to read. The nodes default to two
 * points on the X axis.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Polyline : MonoBehaviour {
    public List<Vector3> nodes = new List<Vector3> { new Vector3(-3f, 0f, 0f), new Vector3(3f, 0f, 0f) };
    public float duracionRecorrido = 10f;

    void Start () {
    }

    void Update () {
    }
}
