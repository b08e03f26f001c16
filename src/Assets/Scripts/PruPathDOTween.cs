/*
 * Moves this object once along a Catmull-Rom curve through a Polyline's nodes, starting at the
 * first node, at linear speed over the Polyline's duration.
 */
using UnityEngine;
using DG.Tweening;

public class PruPathDOTween : MonoBehaviour {
    public Polyline camino1;

    void Start () {
        Vector3[] camino = camino1.nodes.ToArray();
        float tiempoRecorrido = camino1.duracionRecorrido;
        transform.position = camino[0];
        // Rotation follows the path, but X and Z are locked, so the object only turns around Y.
        transform.DOPath(camino, tiempoRecorrido, PathType.CatmullRom, PathMode.Full3D, 10, new Color(255, 0, 0))
            .SetEase(Ease.Linear).SetLookAt(0f).SetOptions(false, AxisConstraint.None, AxisConstraint.X | AxisConstraint.Z).SetLoops(1);
        
    }
	
	void Update () {
    }

}
