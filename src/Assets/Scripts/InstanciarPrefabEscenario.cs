using UnityEngine;

/// <summary>
/// Coloca en el nivel piezas de escenario (puentes, baldosas, pinchos) que hace aparecer la llama diamante.
/// Las piezas de un filtro de color se registran en ControlFiltrosColor para que el filtro las haga desaparecer.
/// </summary>
public class InstanciarPrefabEscenario : MonoBehaviour {

    /// <summary>
    /// The order must match prefabsEscenario. The "_FiltroDerecha" or "_FiltroAbajo" suffix decides
    /// which filter a piece registers with.
    /// </summary>
    public enum TipoPrefabEscenario {
        Puente_FiltroDerecha,
        Puente_FiltroAbajo,
        BaldosaSaltarx2_FiltroDerecha,
        BaldosaSaltarx0_9_FiltroAbajo,
        BaldosaCaeAlPisarDesierto,
        BaldosaNoCaeAlPisarDesierto,
        BaldosaNoCaeAlPisarHielo,
        PinchoHorizontal,
        PinchoVerticalCueva
    }

    // Un prefab por cada TipoPrefabEscenario (en el mismo orden)
    public Transform[] prefabsEscenario;

    public Transform Instanciar (TipoPrefabEscenario tipoPrefabEscenario, Vector3 posicion) {
        // The enum value is the array index; a shorter array throws.
        Transform pieza = Instantiate(prefabsEscenario[(int)tipoPrefabEscenario]);
        pieza.name = tipoPrefabEscenario.ToString();
        pieza.parent = GameObject.Find("/Nivel").transform;
        // The position is relative to "/Nivel", not world space.
        pieza.localPosition = posicion;

        ControlAparecerDesaparecer controlAparecerDesaparecer = pieza.GetComponentInChildren<ControlAparecerDesaparecer>();
        if (controlAparecerDesaparecer != null) {
            ControlFiltrosColor controlFiltrosColor = GameObject.Find("/Menu/FiltrosColor").GetComponent<ControlFiltrosColor>();
            // A piece with ControlAparecerDesaparecer but neither suffix is not registered with
            // any filter.
            if (tipoPrefabEscenario.ToString().EndsWith("_FiltroDerecha")) {
                controlFiltrosColor.NuevoControlAparecerDesaparecerFiltroDerecha(controlAparecerDesaparecer);
            } else if (tipoPrefabEscenario.ToString().EndsWith("_FiltroAbajo")) {
                controlFiltrosColor.NuevoControlAparecerDesaparecerFiltroAbajo(controlAparecerDesaparecer);
            }
        }
        return pieza;
    }
}
