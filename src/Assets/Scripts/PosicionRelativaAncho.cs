/*
 * At start, repositions this transform relative to screen width through AspectoPantalla, passing
 * the forced X scale.
 */
using UnityEngine;

public class PosicionRelativaAncho : MonoBehaviour {
    public float localScaleXForzado;

    private void Start() {
        AspectoPantalla.ReposicionarRelativoAnchoPantallaEditor(this.transform, localScaleXForzado);
    }
}
