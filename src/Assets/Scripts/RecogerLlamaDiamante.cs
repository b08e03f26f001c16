/*
 * Each instance is one node of a pickup tree. Inicializar gives it its node data and a skin. When
 * the object named "Personaje" touches it, the node applies its own effect, places each child node
 * and destroys itself. Pickup-type children become new nodes one level deeper, so the tree unfolds
 * one pickup at a time. Balls and destroy orders first travel as a trail from this node to their
 * spot. Remaining types are built as scenery pieces matched by enum name, and coloured balls
 * register with ControlFiltrosColor.
 */
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Nodo de la llama diamante (modo pinyata): muestra su skin y, cuando el personaje lo recoge, coloca sus
/// nodos hijos: nuevos trozos que recoger, bolas de la secuencia de color, piezas de escenario que aparecen
/// o se destruyen (bolas y destrucciones llegan con un rastro desde el nodo). Gemelo de RecogerDiamanteExtra.
/// </summary>
public class RecogerLlamaDiamante : MonoBehaviour {
    private ControlLlamaDiamante controlLlamaDiamante;
    private ControlFiltrosColor controlFiltrosColor;
    private ControlLlamaDiamante.NodoLlamaDiamante nodo;
    private int profundidadNodo;
    private bool recogido;

    /// <summary>
    /// Must be called right after instantiation, before any trigger, because OnTriggerEnter reads
    /// nodo. The depth is only passed on, plus one, to child nodes.
    /// </summary>
    public void Inicializar (int profundidad, ControlLlamaDiamante.NodoLlamaDiamante nodoLlamaDiamante) {
        controlLlamaDiamante = GameObject.Find("/ControlCargaNiveles").GetComponent<ControlLlamaDiamante>();
        controlFiltrosColor = GameObject.Find("/Menu/FiltrosColor").GetComponent<ControlFiltrosColor>();
        profundidadNodo = profundidad;
        nodo = nodoLlamaDiamante;

        Transform skin = Instantiate(controlLlamaDiamante.PrefabSkinNodo(nodo.tipoNodo));
        skin.name = "Skin";
        skin.parent = transform;
        skin.localPosition = Vector3.zero;
    }

    void OnTriggerEnter (Collider col) {
        // Destroy takes effect only at the end of the frame. The flag stops a second trigger in
        // that frame from placing the children twice.
        if (col.name == "Personaje" && !recogido) {
            recogido = true;
            // A MasTiempo node adds valorNodo_float seconds through ControlMenuEnergia.
            if (nodo.tipoNodo == ControlLlamaDiamante.TipoNodo.MasTiempo) {
                GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().TiempoExtraSiMenuEnergiaActivo(nodo.valorNodo_float);
            }
            GameObject.Find("/Sonidos/RecogerTrozoDiamante").GetComponent<AudioSource>().Play();
            ControlEfectoAlCoger controlEfectoAlCoger = GetComponent<ControlEfectoAlCoger>();
            if (controlEfectoAlCoger != null) {
                controlEfectoAlCoger.VerEfecto();
            }

            // A node with no children is a leaf: it only plays its effect and disappears.
            if (nodo.hijosNodo != null) {
                foreach (ControlLlamaDiamante.NodoLlamaDiamante hijo in nodo.hijosNodo) {
                    ColocarNodo(hijo);
                }
            }
            Destroy(gameObject);
        }
    }

    void ColocarNodo (ControlLlamaDiamante.NodoLlamaDiamante hijo) {
        switch (hijo.tipoNodo) {
            case ControlLlamaDiamante.TipoNodo.BolaFiltroDerecha:
                // The method group is the registration for that colour, so the ball can be hidden
                // and shown by its filter.
                LanzarRastro(hijo, () => ColocarBola(controlLlamaDiamante.prefabBolaFiltroDerecha, hijo.posicion, controlFiltrosColor.NuevoControlAparecerDesaparecerFiltroDerecha));
                break;
            case ControlLlamaDiamante.TipoNodo.BolaFiltroAbajo:
                LanzarRastro(hijo, () => ColocarBola(controlLlamaDiamante.prefabBolaFiltroAbajo, hijo.posicion, controlFiltrosColor.NuevoControlAparecerDesaparecerFiltroAbajo));
                break;
            case ControlLlamaDiamante.TipoNodo.BolaFiltroArriba:
                LanzarRastro(hijo, () => ColocarBola(controlLlamaDiamante.prefabBolaFiltroArriba, hijo.posicion, controlFiltrosColor.NuevoControlAparecerDesaparecerFiltroArriba));
                break;
            case ControlLlamaDiamante.TipoNodo.BolaSinFiltro:
                LanzarRastro(hijo, () => Colocar(controlLlamaDiamante.prefabBolaSinFiltro, hijo.posicion));
                break;
            case ControlLlamaDiamante.TipoNodo.DestruirEscenario:
                // valorNodo_string is a path for GameObject.Find. If no object matches, nothing is
                // destroyed.
                LanzarRastro(hijo, () => {
                    GameObject objetoDestruir = GameObject.Find(hijo.valorNodo_string);
                    if (objetoDestruir != null) {
                        Destroy(objetoDestruir);
                    }
                });
                break;
            case ControlLlamaDiamante.TipoNodo.DiamanteInicial:
            case ControlLlamaDiamante.TipoNodo.TrozoDiamante:
            case ControlLlamaDiamante.TipoNodo.AyudaOpcional:
            case ControlLlamaDiamante.TipoNodo.TrozoFalso:
            case ControlLlamaDiamante.TipoNodo.MasTiempo:
                // Pickup kinds are placed at once, without a trail, as new nodes one level deeper.
                Transform nodoHijo = Colocar(controlLlamaDiamante.prefabNodoLlamaDiamante, hijo.posicion);
                nodoHijo.name = "NodoLlamaDiamante";
                nodoHijo.GetComponent<RecogerLlamaDiamante>().Inicializar(profundidadNodo + 1, hijo);
                break;
            default: // piezas de escenario: los nombres de TipoNodo y TipoPrefabEscenario coinciden
                // Conversion is by name: TipoNodo.PinchoHorizontal becomes
                // TipoPrefabEscenario.PinchoHorizontal. A node type with no matching name makes
                // Enum.Parse throw.
                GameObject.Find("/ControlCargaNiveles").GetComponent<InstanciarPrefabEscenario>().Instanciar(
                    (InstanciarPrefabEscenario.TipoPrefabEscenario)Enum.Parse(typeof(InstanciarPrefabEscenario.TipoPrefabEscenario), hijo.tipoNodo.ToString()),
                    hijo.posicion);
                break;
        }
    }

    Transform Colocar (Transform prefab, Vector3 posicion) {
        Transform colocado = Instantiate(prefab);
        // The object is parented under "/Nivel" before its local position is set, so every
        // position is relative to the level.
        colocado.parent = GameObject.Find("/Nivel").transform;
        colocado.localPosition = posicion;
        return colocado;
    }

    // Una bola de color se registra en el filtro de su color, como InstanciarPrefabEscenario hace con las piezas
    void ColocarBola (Transform prefab, Vector3 posicion, Action<ControlAparecerDesaparecer> registrarEnFiltro) {
        ControlAparecerDesaparecer controlAparecerDesaparecer = Colocar(prefab, posicion).GetComponentInChildren<ControlAparecerDesaparecer>();
        if (controlAparecerDesaparecer != null) {
            registrarEnFiltro(controlAparecerDesaparecer);
        }
    }

    // El rastro viaja desde este nodo hasta la posicion del hijo, y alli se coloca el hijo
    void LanzarRastro (ControlLlamaDiamante.NodoLlamaDiamante hijo, Action alLlegar) {
        // The trail uses the child's skin and starts at this node's localPosition, read in
        // "/Nivel" space.
        Transform rastro = Colocar(controlLlamaDiamante.PrefabSkinNodo(hijo.tipoNodo), transform.localPosition);
        ControlParticulasMoverQuedarQuieto particulas = rastro.GetComponent<ControlParticulasMoverQuedarQuieto>();
        if (particulas != null) {
            particulas.VerParticulasRastroMover(true);
        }
        // X moves linearly while Y eases out over the same 0.5 s, which gives a curved path.
        // Halfway through, X has covered 50 % and Y 75 %.
        rastro.DOLocalMoveX(hijo.posicion.x, 0.5f).SetEase(Ease.Linear);
        // Only the Y tween has a completion callback. Because both tweens last the same time, the
        // X move is done too when it runs.
        rastro.DOLocalMoveY(hijo.posicion.y, 0.5f).SetEase(Ease.OutQuad).OnComplete(() => {
            if (particulas != null) {
                particulas.VerParticulasRastroMover(false);
                particulas.VerParticulasQuieto(true);
            }
            // The trail is removed and the child is placed in the same step, so the child appears
            // where the trail ends.
            Destroy(rastro.gameObject);
            alLlegar();
        });
    }
}
