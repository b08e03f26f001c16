/*
 * Builds a tree of NodoLlamaDiamante nodes for each level scene, rooted at a DiamanteInicial node,
 * places one start prefab for that tree under the "/Nivel" object, and tracks the colour order in
 * which the level's balls must be collected while showing that order as UI icons.
 * InicializarLlamaDiamante must run first. It resets the shared lists and calls ObtenerDatosNivel,
 * whose CrearNodoBola* helpers append to secuenciaColor as a side effect while the tree is built,
 * and then it instantiates the start node. After that, ball objects register through
 * ColocadaBolaSecuencia and report pickups through RecogidaBolaSecuencia, which advances the head
 * of secuenciaColor and tells every registered ball the new colour to collect.
 * ActualizarImagenesSecuenciaColor redraws the icon panel after each change, and PrefabSkinNodo
 * maps node types to the prefab used to show them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gestiona el Diamante que sirve de llama y los mundos donde la situaremos.
/// </summary>
public class ControlLlamaDiamante : MonoBehaviour {
    // Prefab de las bolas filtradas y sin filtrar.
    public Transform prefabBolaFiltroDerecha;
    public Transform prefabBolaFiltroAbajo;
    public Transform prefabBolaFiltroArriba;
    public Transform prefabBolaSinFiltro;
    // Prefab del nodo de la llama diamante en sus versiones en terreno del juego y en rastros de trozos del diamante.
    public Transform prefabNodoLlamaDiamante;
    /// <summary>
    /// Skin prefabs returned by PrefabSkinNodo for DiamanteInicial, TrozoDiamante, AyudaOpcional,
    /// TrozoFalso and MasTiempo nodes. prefabSkinTrozoFalso is also what PrefabSkinNodo returns for
    /// any type without its own case.
    /// </summary>
    public Transform prefabSkinDiamanteInicial;
    public Transform prefabSkinTrozoDiamante;
    public Transform prefabSkinAyudaOpcional;
    public Transform prefabSkinDestruirEscenario;
    public Transform prefabSkinTrozoFalso;
    public Transform prefabSkinMasTiempo;
    // Prefab del nodo-rastro del diamante.
    public Transform prefabRastroBolaFiltroDerecha;
    /// <summary>
    /// PrefabSkinNodo returns these Rastro prefabs for the four ball types and for
    /// DestruirEscenario.
    /// </summary>
    public Transform prefabRastroBolaFiltroAbajo;
    public Transform prefabRastroBolaFiltroArriba;
    public Transform prefabRastroBolaSinFiltro;
    public Transform prefabRastroDestruirEscenario;

    // Secuencia de color.
    public GameObject panelSecuenciaColores;
    /// <summary>
    /// One Image per visible slot of the pending sequence. Slot i always mirrors secuenciaColor[i],
    /// and the array length caps how many upcoming colours can be seen at once.
    /// </summary>
    public Image[] imageSecuenciaColor;
    /// <summary>
    /// ActualizarImagenesSecuenciaColor assigns one of these sprites per colour. The tint is set
    /// separately and depends on the colour-blind preference.
    /// </summary>
    public Sprite spriteFiltroDerechaImageSecuenciaColor;
    public Sprite spriteFiltroAbajoImageSecuenciaColor;
    public Sprite spriteFiltroArribaImageSecuenciaColor;
    public Sprite spriteSinFiltroImageSecuenciaColor;
    /// <summary>
    /// Filled only as a side effect of the CrearNodoBola* helpers during ObtenerDatosNivel. Its
    /// order is therefore the textual order of those calls in the level's case, not the position of
    /// the balls. It is null until InicializarLlamaDiamante creates it.
    /// </summary>
    List<ControlBolaSecuenciaColor.ColorBola> secuenciaColor; // Colores de la secuencia de juego, el valor [0] es el siguiente a recoger.
    /// <summary>
    /// Only grows: nothing in this class removes entries. Every ball registered since the last
    /// InicializarLlamaDiamante keeps receiving colour updates.
    /// </summary>
    List<ControlBolaSecuenciaColor> controlesBolaSecuenciaColor; // Cada bola que se genera a partir de la secuencia es añadida a esta lista.



    /// <summary>
    /// Looked up in Awake from the root object "/GestorPartida".
    /// </summary>
    GestorPartida gestorPartida;
    /// <summary>
    /// Set by ObtenerDatosNivel. It is true only when the current scene name has a case there, and
    /// it decides whether InicializarLlamaDiamante instantiates the start node.
    /// </summary>
    bool hayLlamaDiamante;
    /// <summary>
    /// Root of the level's node tree, always of type DiamanteInicial. It is meaningful only while
    /// hayLlamaDiamante is true, because scenes without a case leave the previous value untouched.
    /// </summary>
    NodoLlamaDiamante posicionesCogerLlamaDiamante;

    /// <summary>
    /// Devuelve el prefab del skin según el tipo de nodo.
    /// </summary>
    public Transform PrefabSkinNodo (TipoNodo tipoNodo) {
        // A plain lookup with no state. For example, TipoNodo.BolaFiltroAbajo gives
        // prefabRastroBolaFiltroAbajo while TipoNodo.TrozoDiamante gives prefabSkinTrozoDiamante.
        switch (tipoNodo) {
            case TipoNodo.DiamanteInicial:
                return prefabSkinDiamanteInicial;
            case TipoNodo.BolaFiltroDerecha:
                return prefabRastroBolaFiltroDerecha; // Este si es un prefabRastro porque el skin no está en su posición definitiva.
            case TipoNodo.BolaFiltroAbajo:
                return prefabRastroBolaFiltroAbajo; // Este si es un prefabRastro porque el skin no está en su posición definitiva.
            case TipoNodo.BolaFiltroArriba:
                return prefabRastroBolaFiltroArriba; // Este si es un prefabRastro porque el skin no está en su posición definitiva.
            case TipoNodo.BolaSinFiltro:
                return prefabRastroBolaSinFiltro; // Este si es un prefabRastro porque el skin no está en su posición definitiva.
            case TipoNodo.TrozoDiamante:
                return prefabSkinTrozoDiamante;
            case TipoNodo.AyudaOpcional:
                return prefabSkinAyudaOpcional;
            case TipoNodo.DestruirEscenario:
                return prefabRastroDestruirEscenario; // Este si es un prefabRastro porque el skin no está en su posición definitiva.
            case TipoNodo.TrozoFalso:
                return prefabSkinTrozoFalso;
            case TipoNodo.MasTiempo:
                return prefabSkinMasTiempo;
            default:
                // Logs the name of the type that has no case and falls back to
                // prefabSkinTrozoFalso rather than returning nothing.
                Debug.LogError(">>" + tipoNodo.ToString());
                return prefabSkinTrozoFalso;
        }
    }

    /// <summary>
    /// Registra una bola de la secuencia colocada en el escenario.
    /// </summary>
    public void ColocadaBolaSecuencia (ControlBolaSecuenciaColor controlBolaSecuenciaColor) {
        // Actualizar el estado de la bola según el color activo.
        controlBolaSecuenciaColor.ActualizarEstadoSegunColorBolaActivo(secuenciaColor[0]);
        // Guardar la bola en la colección.
        controlesBolaSecuenciaColor.Add(controlBolaSecuenciaColor);
        // The new ball is first told the current head colour, secuenciaColor[0], and then stored
        // so that later RecogidaBolaSecuencia calls update it too. Because this reads index 0, the
        // sequence must be non-empty; a call after every colour has been collected throws
        // ArgumentOutOfRangeException. Registering the same ball twice stores it twice, and it is
        // then updated twice per pickup. The icon refresh here does not change the sequence.
        ActualizarImagenesSecuenciaColor();
    }

    /// <summary>
    /// Se ha recogido una bola de la secuencia.
    /// </summary>
    public void RecogidaBolaSecuencia (ControlBolaSecuenciaColor.ColorBola colorBola) {
        // Only the head colour counts as a valid pickup. Example with [FiltroArriba,
        // FiltroDerecha, SinFiltro]: collecting FiltroArriba removes it, the icons shift left and
        // every registered ball is told FiltroDerecha is next. Reporting SinFiltro at that point
        // only logs an error and changes nothing. With an empty sequence the comparison itself
        // throws, since it reads secuenciaColor[0].
        if (colorBola == secuenciaColor[0]) {
            // RemoveAt(0) shifts every remaining entry down one place, which moves the next colour
            // into slot 0 for both the balls and the icon slots.
            secuenciaColor.RemoveAt(0);
            ActualizarImagenesSecuenciaColor();
            // Actualizar las bolas activando el siguiente color, el que hay que recoger.
            if (secuenciaColor.Count > 0) {
                // Every ball registered through ColocadaBolaSecuencia is updated, whether or not
                // it is the one just picked up.
                for (int i = 0; i < controlesBolaSecuenciaColor.Count; i++) {
                    controlesBolaSecuenciaColor[i].ActualizarEstadoSegunColorBolaActivo(secuenciaColor[0]);
                }
            }
        } else {
            // Mismatch path: the sequence and the balls stay as they were, so the current head
            // still has to be collected.
            Debug.LogError("*** ERROR *** RecogidaBolaSecuencia(" + colorBola + ") no coincide con secuenciaColor [0]=" + secuenciaColor[0]);
        }
    }

    /// <summary>
    /// Se ha pulsado en la UI el boton para activar/desactivar el modo de "daltonismo".
    /// </summary>
    public void AplicarModoColorEnSecuenciaColor () {
        // secuenciaColor stays null until InicializarLlamaDiamante runs, so a press of the
        // colour-mode button before then must not reach ActualizarImagenesSecuenciaColor, which
        // reads Count. Only the icons are redrawn. That method reads the "mostrarModoDaltonico"
        // preference itself, so this call has to come after the stored value has changed.
        if (secuenciaColor != null) {
            // Refrescar estado de los elementos.
            ActualizarImagenesSecuenciaColor();
        }
    }

    /// <summary>
    /// Establece la UI con los iconos de color de la secuencia pendiente.
    /// </summary>
    void ActualizarImagenesSecuenciaColor () {
        // Slot i shows secuenciaColor[i] when that index exists and is hidden otherwise. Example
        // with four images and [FiltroAbajo, SinFiltro]: slot 0 gets the Abajo sprite tinted green
        // (yellow in colour-blind mode), slot 1 the SinFiltro sprite in cyan, and slots 2 and 3
        // are disabled. Entries beyond the last slot are not shown until earlier ones are removed.
        // secuenciaColor must be non-null.
        for (int i = 0; i < imageSecuenciaColor.Length; i++) {
            if (i < secuenciaColor.Count) {
                // Enabled again on every refresh, because a slot hidden by an earlier refresh
                // would otherwise stay disabled.
                imageSecuenciaColor[i].enabled = true;
                switch (secuenciaColor[i]) {
                    case ControlBolaSecuenciaColor.ColorBola.FiltroDerecha:
                        imageSecuenciaColor[i].sprite = spriteFiltroDerechaImageSecuenciaColor;
                        // The preference is read for each slot with a default of 0, so only a
                        // stored value of exactly 1 switches palettes. In colour-blind mode
                        // FiltroDerecha is magenta instead of red.
                        if (PlayerPrefs.GetInt("mostrarModoDaltonico", 0) == 1) {
                            imageSecuenciaColor[i].color = Color.magenta;
                        } else {
                            imageSecuenciaColor[i].color = Color.red;
                        }
                        break;
                    case ControlBolaSecuenciaColor.ColorBola.FiltroAbajo:
                        imageSecuenciaColor[i].sprite = spriteFiltroAbajoImageSecuenciaColor;
                        // Colour-blind mode turns FiltroAbajo from green to yellow.
                        if (PlayerPrefs.GetInt("mostrarModoDaltonico", 0) == 1) {
                            imageSecuenciaColor[i].color = Color.yellow;
                        } else {
                            imageSecuenciaColor[i].color = Color.green;
                        }
                        break;
                    case ControlBolaSecuenciaColor.ColorBola.FiltroArriba:
                        imageSecuenciaColor[i].sprite = spriteFiltroArribaImageSecuenciaColor;
                        // Colour-blind mode shows FiltroArriba in black instead of yellow; yellow
                        // then belongs to FiltroAbajo.
                        if (PlayerPrefs.GetInt("mostrarModoDaltonico", 0) == 1) {
                            imageSecuenciaColor[i].color = Color.black;
                        } else {
                            imageSecuenciaColor[i].color = Color.yellow;
                        }
                        break;
                    case ControlBolaSecuenciaColor.ColorBola.SinFiltro:
                        imageSecuenciaColor[i].sprite = spriteSinFiltroImageSecuenciaColor;
                        // SinFiltro is cyan in both modes, so the preference has no effect on it.
                        imageSecuenciaColor[i].color = Color.cyan;
                        break;
                    default:
                        // A colour outside the four cases gets a white tint and keeps whatever
                        // sprite the slot had before.
                        imageSecuenciaColor[i].color = Color.white;
                        break;
                }
            } else {
                // Hidden slots keep their last sprite and tint; both are overwritten the next time
                // the slot is enabled.
                imageSecuenciaColor[i].enabled = false;
            }
        }
        // The panel is shown exactly when at least one colour is pending. Once
        // InicializarLlamaDiamante has run, this overrides the visibility that Awake set from the
        // game type.
        panelSecuenciaColores.SetActive(secuenciaColor.Count > 0);
    }

    /// <summary>
    /// Every field is set explicitly because the local is declared without new, and C# only allows
    /// returning it once all fields are definitely assigned. A field added to NodoLlamaDiamante
    /// must therefore be set in every CrearNodo* helper. The children list is stored as a reference
    /// to the caller's list.
    /// </summary>
    NodoLlamaDiamante CrearNodoDiamanteInicial (float x, float y, float z, List<NodoLlamaDiamante> hijosNodoLlamaDiamante) {
        NodoLlamaDiamante nodoLlamaDiamante;

        nodoLlamaDiamante.posicion = new Vector3(x, y, z);
        nodoLlamaDiamante.tipoNodo = TipoNodo.DiamanteInicial;
        nodoLlamaDiamante.valorNodo_float = 0f;
        nodoLlamaDiamante.valorNodo_string = string.Empty;
        nodoLlamaDiamante.hijosNodo = hijosNodoLlamaDiamante;

        return nodoLlamaDiamante;
    }

    /// <summary>
    /// Unlike the non-ball builders, each ball builder appends its colour to secuenciaColor before
    /// returning a leaf node with hijosNodo null. C# evaluates collection-initializer elements and
    /// call arguments left to right, so the order of these calls in ObtenerDatosNivel's source text
    /// is the required pickup order. secuenciaColor must already exist, which
    /// InicializarLlamaDiamante ensures.
    /// </summary>
    NodoLlamaDiamante CrearNodoBolaFiltroDerecha (float x, float y, float z) {
        NodoLlamaDiamante nodoLlamaDiamante;

        secuenciaColor.Add(ControlBolaSecuenciaColor.ColorBola.FiltroDerecha);

        nodoLlamaDiamante.posicion = new Vector3(x, y, z);
        nodoLlamaDiamante.tipoNodo = TipoNodo.BolaFiltroDerecha;
        nodoLlamaDiamante.valorNodo_float = 0f;
        nodoLlamaDiamante.valorNodo_string = string.Empty;
        nodoLlamaDiamante.hijosNodo = null;

        return nodoLlamaDiamante;
    }

    /// <summary>
    /// Same pattern, appending FiltroAbajo. Moving this call within a level's tree changes the
    /// pickup order.
    /// </summary>
    NodoLlamaDiamante CrearNodoBolaFiltroAbajo (float x, float y, float z) {
        NodoLlamaDiamante nodoLlamaDiamante;

        secuenciaColor.Add(ControlBolaSecuenciaColor.ColorBola.FiltroAbajo);

        nodoLlamaDiamante.posicion = new Vector3(x, y, z);
        nodoLlamaDiamante.tipoNodo = TipoNodo.BolaFiltroAbajo;
        nodoLlamaDiamante.valorNodo_float = 0f;
        nodoLlamaDiamante.valorNodo_string = string.Empty;
        nodoLlamaDiamante.hijosNodo = null;

        return nodoLlamaDiamante;
    }

    /// <summary>
    /// Appends FiltroArriba. Duplicates are allowed, so a level can require the same colour several
    /// times in a row; scene "0x9" asks for FiltroArriba twice running.
    /// </summary>
    NodoLlamaDiamante CrearNodoBolaFiltroArriba (float x, float y, float z) {
        NodoLlamaDiamante nodoLlamaDiamante;

        secuenciaColor.Add(ControlBolaSecuenciaColor.ColorBola.FiltroArriba);

        nodoLlamaDiamante.posicion = new Vector3(x, y, z);
        nodoLlamaDiamante.tipoNodo = TipoNodo.BolaFiltroArriba;
        nodoLlamaDiamante.valorNodo_float = 0f;
        nodoLlamaDiamante.valorNodo_string = string.Empty;
        nodoLlamaDiamante.hijosNodo = null;

        return nodoLlamaDiamante;
    }

    /// <summary>
    /// Appends SinFiltro. In each level case below, the textually last ball built is of this kind,
    /// so SinFiltro ends every sequence defined here.
    /// </summary>
    NodoLlamaDiamante CrearNodoBolaSinFiltro (float x, float y, float z) {
        NodoLlamaDiamante nodoLlamaDiamante;

        secuenciaColor.Add(ControlBolaSecuenciaColor.ColorBola.SinFiltro);

        nodoLlamaDiamante.posicion = new Vector3(x, y, z);
        nodoLlamaDiamante.tipoNodo = TipoNodo.BolaSinFiltro;
        nodoLlamaDiamante.valorNodo_float = 0f;
        nodoLlamaDiamante.valorNodo_string = string.Empty;
        nodoLlamaDiamante.hijosNodo = null;

        return nodoLlamaDiamante;
    }

    /// <summary>
    /// Translates an InstanciarPrefabEscenario.TipoPrefabEscenario into the TipoNodo of the same
    /// name and keeps the position unchanged. A scenery type not listed here is logged and stored
    /// as TipoNodo.TrozoFalso, so a new scenery type needs both a TipoNodo member and a case here.
    /// These nodes never touch secuenciaColor and are always leaves.
    /// </summary>
    NodoLlamaDiamante CrearNodoInstanciarPrefabEscenario (float x, float y, float z, InstanciarPrefabEscenario.TipoPrefabEscenario tipoPrefabEscenario) {
        NodoLlamaDiamante nodoLlamaDiamante;
        TipoNodo tipoNodo;

        switch (tipoPrefabEscenario) {
            case InstanciarPrefabEscenario.TipoPrefabEscenario.Puente_FiltroDerecha:
                tipoNodo = TipoNodo.Puente_FiltroDerecha;
                break;

            case InstanciarPrefabEscenario.TipoPrefabEscenario.Puente_FiltroAbajo:
                tipoNodo = TipoNodo.Puente_FiltroAbajo;
                break;

            case InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx2_FiltroDerecha:
                tipoNodo = TipoNodo.BaldosaSaltarx2_FiltroDerecha;
                break;

            case InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx0_9_FiltroAbajo:
                tipoNodo = TipoNodo.BaldosaSaltarx0_9_FiltroAbajo;
                break;

            case InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto:
                tipoNodo = TipoNodo.BaldosaCaeAlPisarDesierto;
                break;

            case InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarDesierto:
                tipoNodo = TipoNodo.BaldosaNoCaeAlPisarDesierto;
                break;

            case InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarHielo:
                tipoNodo = TipoNodo.BaldosaNoCaeAlPisarHielo;
                break;

            case InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal:
                tipoNodo = TipoNodo.PinchoHorizontal;
                break;

            case InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoVerticalCueva:
                tipoNodo = TipoNodo.PinchoVerticalCueva;
                break;

            default:
                // The node is still created with the same coordinates, so the rest of the level
                // data keeps loading after the log.
                Debug.LogError("..$$.. " + tipoPrefabEscenario.ToString() + " no contemplado en CrearNodoInstanciarPrefabEscenario (de asigna TipoNodo.TrozoFalso)");
                tipoNodo = TipoNodo.TrozoFalso;
                break;
        }

        nodoLlamaDiamante.posicion = new Vector3(x, y, z);
        nodoLlamaDiamante.tipoNodo = tipoNodo;
        nodoLlamaDiamante.valorNodo_float = 0f;
        nodoLlamaDiamante.valorNodo_string = string.Empty;
        nodoLlamaDiamante.hijosNodo = null;

        return nodoLlamaDiamante;
    }

    /// <summary>
    /// Intermediate node that carries its own children list. It adds nothing to secuenciaColor, so
    /// only the balls inside its list affect the sequence, at the point where they appear in the
    /// source text. The list may contain further TrozoDiamante nodes, which gives trees several
    /// levels deep.
    /// </summary>
    NodoLlamaDiamante CrearNodoTrozoDiamante (float x, float y, float z, List<NodoLlamaDiamante> hijosNodoLlamaDiamante) {
        NodoLlamaDiamante nodoLlamaDiamante;

        nodoLlamaDiamante.posicion = new Vector3(x, y, z);
        nodoLlamaDiamante.tipoNodo = TipoNodo.TrozoDiamante;
        nodoLlamaDiamante.valorNodo_float = 0f;
        nodoLlamaDiamante.valorNodo_string = string.Empty;
        nodoLlamaDiamante.hijosNodo = hijosNodoLlamaDiamante;

        return nodoLlamaDiamante;
    }

    /// <summary>
    /// Same shape as CrearNodoTrozoDiamante but typed AyudaOpcional. In the level data it wraps
    /// only further AyudaOpcional, DestruirEscenario or scenery nodes, never balls.
    /// </summary>
    NodoLlamaDiamante CrearNodoAyudaOpcional (float x, float y, float z, List<NodoLlamaDiamante> hijosNodoLlamaDiamante) {
        NodoLlamaDiamante nodoLlamaDiamante;

        nodoLlamaDiamante.posicion = new Vector3(x, y, z);
        nodoLlamaDiamante.tipoNodo = TipoNodo.AyudaOpcional;
        nodoLlamaDiamante.valorNodo_float = 0f;
        nodoLlamaDiamante.valorNodo_string = string.Empty;
        nodoLlamaDiamante.hijosNodo = hijosNodoLlamaDiamante;

        return nodoLlamaDiamante;
    }

    /// <summary>
    /// Trozo falso que se puede coger, situado algo más abajo que la posición indicada.
    /// </summary>
    NodoLlamaDiamante CrearNodoTrozoFalso (float x, float y, float z) {
        // The only builder that moves the point it is given: y is lowered by 0.75, so (3, 6, 0)
        // becomes (3, 5.25, 0). It is a leaf and adds nothing to the sequence.
        NodoLlamaDiamante nodoLlamaDiamante;

        nodoLlamaDiamante.posicion = new Vector3(x, y - 0.75f, z);
        nodoLlamaDiamante.tipoNodo = TipoNodo.TrozoFalso;
        nodoLlamaDiamante.valorNodo_float = 0f;
        nodoLlamaDiamante.valorNodo_string = string.Empty;
        nodoLlamaDiamante.hijosNodo = null;

        return nodoLlamaDiamante;
    }

    /// <summary>
    /// Incorpora tiempo de juego extra.
    /// </summary>
    NodoLlamaDiamante CrearNodoMasTiempo (float x, float y, float z, float segundosExtra) {
        // segundosExtra goes into valorNodo_float as given, with no range check. This is the only
        // builder that sets that field to anything other than 0.
        NodoLlamaDiamante nodoLlamaDiamante;

        nodoLlamaDiamante.posicion = new Vector3(x, y, z);
        nodoLlamaDiamante.tipoNodo = TipoNodo.MasTiempo;
        nodoLlamaDiamante.valorNodo_float = segundosExtra;
        nodoLlamaDiamante.valorNodo_string = string.Empty;
        nodoLlamaDiamante.hijosNodo = null;

        return nodoLlamaDiamante;
    }

    /// <summary>
    /// Destruye un objeto del escenario por su nombre.
    /// </summary>
    NodoLlamaDiamante CrearNodoDestruirEscenario (float x, float y, float z, string nombreObjetoDestruir) {
        // The name goes into valorNodo_string unchanged. The level data passes slash-separated
        // paths starting with "Nivel", the name of the object the start node is parented to.
        // Nothing here checks that the object exists. The same path may appear in several nodes;
        // scene "0x51" repeats each "Disparo (oscilante)" path five times at different x.
        NodoLlamaDiamante nodoLlamaDiamante;

        nodoLlamaDiamante.posicion = new Vector3(x, y, z);
        nodoLlamaDiamante.tipoNodo = TipoNodo.DestruirEscenario;
        nodoLlamaDiamante.valorNodo_float = 0f;
        nodoLlamaDiamante.valorNodo_string = nombreObjetoDestruir;
        nodoLlamaDiamante.hijosNodo = null;

        return nodoLlamaDiamante;
    }

    /// <summary>
    /// Picks one element uniformly with the integer overload of Random.Range, whose upper bound is
    /// exclusive, so a three-element array yields index 0, 1 or 2. An empty array gives index 0 and
    /// the access throws IndexOutOfRangeException. The chosen node comes back as a struct copy that
    /// shares its hijosNodo list with the array element.
    /// </summary>
    NodoLlamaDiamante CrearNodoRandom (NodoLlamaDiamante[] nodosPosibles) {
        return nodosPosibles[Random.Range(0, nodosPosibles.Length)];
    }

    /// <summary>
    /// GameObject.Find with a leading slash only matches a root object named "GestorPartida"; if
    /// there is none, GetComponent is called on null and Awake throws. The panel visibility set
    /// here from the game type lasts only until InicializarLlamaDiamante calls
    /// ActualizarImagenesSecuenciaColor, which sets it from the pending count instead.
    /// </summary>
    void Awake () {
        gestorPartida = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>();
        panelSecuenciaColores.SetActive(GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_PINYATA);
    }

    /// <summary>
    /// Call once per level load, before any ball registers. The two lists are recreated first
    /// because the CrearNodoBola* helpers append to secuenciaColor during ObtenerDatosNivel. The
    /// first icon refresh, with an empty list, hides every slot and the panel. The start node is
    /// only instantiated when ObtenerDatosNivel found a case for the scene; otherwise the sequence
    /// stays empty and the panel stays hidden. Calling this again discards the previous sequence
    /// and registered balls.
    /// </summary>
    public void InicializarLlamaDiamante () {
        // Generar los datos de color de la secuencia del diamante antes de colocar los elementos.
        secuenciaColor = new List<ControlBolaSecuenciaColor.ColorBola>();
        controlesBolaSecuenciaColor = new List<ControlBolaSecuenciaColor>();
        ActualizarImagenesSecuenciaColor();

        ObtenerDatosNivel();
        if (hayLlamaDiamante) {
            // Colocar el nodo de inicio del diamante en el escenario.
            Transform transformInstanciado = Instantiate(prefabNodoLlamaDiamante);
            transformInstanciado.name = "NodoLlamaDiamante";
            // Found by root path; if the scene has no root "Nivel" object, nivel is null and the
            // next line throws.
            GameObject nivel = GameObject.Find("/Nivel");
            // Assigning parent keeps the current world position, so the position has to be applied
            // afterwards as localPosition. The root coordinates in ObtenerDatosNivel are therefore
            // relative to the "Nivel" object.
            transformInstanciado.parent = nivel.transform;
            transformInstanciado.transform.localPosition = posicionesCogerLlamaDiamante.posicion;
            // Hands the whole tree, through its root node, to the RecogerLlamaDiamante component.
            // The prefab must carry that component; otherwise GetComponent returns null and the
            // call throws.
            transformInstanciado.GetComponent<RecogerLlamaDiamante>().Inicializar(0, posicionesCogerLlamaDiamante);
            // Second refresh, now that ObtenerDatosNivel has filled secuenciaColor. For scene
            // "0x0" the slots show FiltroArriba, FiltroDerecha, FiltroAbajo, SinFiltro and the
            // panel becomes visible.
            ActualizarImagenesSecuenciaColor();
        }
    }

    /// <summary>
    /// Chooses level data by the Unity scene name of the selected level and builds the whole tree
    /// in a single expression per case. Inner lists are constructed before the helper that receives
    /// them, with elements in order, so balls are appended to secuenciaColor in the plain reading
    /// order of the case, whatever their nesting depth. The x, y and z values only place nodes.
    /// Scenes not listed reach the default branch, which leaves hayLlamaDiamante false and the
    /// sequence empty.
    /// </summary>
    void ObtenerDatosNivel () {
        // Reset first so that a true left over from an earlier level never survives.
        hayLlamaDiamante = false;

        switch (GestorPartida.NombreEscenaEnUnityDelNivelSel()) {
            case "0x0":
                hayLlamaDiamante = true;
                // Simplest shape: four balls directly under the start node, giving FiltroArriba,
                // FiltroDerecha, FiltroAbajo, SinFiltro. Their x values happen to rise in the same
                // order, but that is not what sets the order.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(9.25f, 6f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(11.75f, 6f, 0),
                    CrearNodoBolaFiltroDerecha(13f, 6f, 0),
                    CrearNodoBolaFiltroAbajo(14.25f, 6f, 0),
                    CrearNodoBolaSinFiltro(15.5f, 6f, 0)
                });
                break;

            case "0x1":
                hayLlamaDiamante = true;
                // Sequence is FiltroAbajo, FiltroDerecha, FiltroArriba, SinFiltro. The first ball
                // to collect sits at x = -1, left of the start node at x = 2, which shows that
                // order follows the source text, not position.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(2, 6f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroAbajo(-1, 6f, 0),
                    CrearNodoBolaFiltroDerecha(4.12f, 7f, 0),
                    CrearNodoBolaFiltroArriba(7, 6f, 0),
                    CrearNodoBolaSinFiltro(9, 6f, 0)
                });
                break;

            case "0x2":
                hayLlamaDiamante = true;
                // Only three balls and no FiltroDerecha, so the sequence is FiltroAbajo,
                // FiltroArriba, SinFiltro and only three icon slots are used.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(4f, 6f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroAbajo(2, 6f, 0),
                    CrearNodoBolaFiltroArriba(-1, 6f, 0),
                    CrearNodoBolaSinFiltro(5, 6f, 0)
                });
                break;

            case "0x3":
                hayLlamaDiamante = true;
                // Sequence is FiltroArriba, FiltroAbajo, FiltroDerecha, SinFiltro, all at y = 6.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(6.5f, 6f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(2, 6f, 0),
                    CrearNodoBolaFiltroAbajo(0, 6f, 0),
                    CrearNodoBolaFiltroDerecha(5, 6f, 0),
                    CrearNodoBolaSinFiltro(8, 6f, 0)
                });
                break;

            case "0x4":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroArriba, FiltroAbajo, SinFiltro.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(6, 6f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(8, 6f, 0),
                    CrearNodoBolaFiltroArriba(3, 6f, 0),
                    CrearNodoBolaFiltroAbajo(1, 6f, 0),
                    CrearNodoBolaSinFiltro(10, 6f, 0)
                });
                break;

            case "0x5":
                hayLlamaDiamante = true;
                // Sequence is FiltroArriba, FiltroDerecha, FiltroAbajo, SinFiltro; the balls rise
                // from y = 6 to y = 8 as the list goes on.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(6, 6f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(11, 6.25f, 0),
                    CrearNodoBolaFiltroDerecha(8.5f, 6f, 0),
                    CrearNodoBolaFiltroAbajo(12.5f, 7f, 0),
                    CrearNodoBolaSinFiltro(15f, 8f, 0)
                });
                break;

            case "0x61":
                hayLlamaDiamante = true;
                // First case with a nested TrozoDiamante. Reading order gives FiltroDerecha,
                // FiltroArriba, SinFiltro, then the three inside the trozo: FiltroAbajo,
                // FiltroDerecha, SinFiltro. That is six entries, with SinFiltro twice.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(9, 11, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(6.5f, 11, 0),
                    CrearNodoBolaFiltroArriba(10, 11, 0),
                    CrearNodoBolaSinFiltro(12.5f, 12, 0),
                    CrearNodoTrozoDiamante(14.25f, 12, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(12.5f, 12, 0),
                        CrearNodoBolaFiltroDerecha(16.25f, 12, 0),
                        CrearNodoBolaSinFiltro(18.25f, 12, 0)
                    })
                });
                break;

            case "0x62":
                hayLlamaDiamante = true;
                // Nine entries: FiltroArriba, FiltroAbajo, FiltroDerecha, SinFiltro,
                // FiltroDerecha, then from the trozo FiltroArriba, FiltroDerecha, FiltroAbajo,
                // SinFiltro. A FiltroAbajo ball at (12, 11) is written at both depths and adds two
                // separate entries.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(8.5f, 11, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(7.5f, 11, 0),
                    CrearNodoBolaFiltroAbajo(12, 11, 0),
                    CrearNodoBolaFiltroDerecha(6f, 11, 0),
                    CrearNodoBolaSinFiltro(18, 11, 0),
                    CrearNodoBolaFiltroDerecha(19, 11, 0),
                    CrearNodoTrozoDiamante(20, 11, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(18, 11, 0),
                        CrearNodoBolaFiltroDerecha(21f, 11, 0),
                        CrearNodoBolaFiltroAbajo(12, 11, 0),
                        CrearNodoBolaSinFiltro(22, 11, 0)
                    })
                });
                break;

            case "0x63":
                hayLlamaDiamante = true;
                // Trozo inside trozo. Flattened in reading order: FiltroArriba, FiltroDerecha,
                // FiltroAbajo, SinFiltro, FiltroDerecha, FiltroAbajo, FiltroAbajo, FiltroDerecha,
                // SinFiltro (9). The two inner FiltroAbajo entries come from different depths but
                // end up adjacent.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(10, 12, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(6, 11, 0),
                    CrearNodoBolaFiltroDerecha(8, 11, 0),
                    CrearNodoBolaFiltroAbajo(13, 12, 0),
                    CrearNodoBolaSinFiltro(12.5f, 8, 0),
                    CrearNodoTrozoDiamante(11.25f, 11, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(13.75f, 8, 0),
                        CrearNodoBolaFiltroAbajo(14.75f, 8, 0),
                        CrearNodoTrozoDiamante(16.25f, 8, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroAbajo(12, 8, 0),
                            CrearNodoBolaFiltroDerecha(14, 8, 0)
                        }),
                        CrearNodoBolaSinFiltro(18, 8, 0)
                    })
                });
                break;

            case "0x64":
                hayLlamaDiamante = true;
                // The top-level SinFiltro is written after the trozo, so it comes last:
                // FiltroDerecha, FiltroAbajo, FiltroDerecha, FiltroArriba, FiltroAbajo,
                // FiltroDerecha, SinFiltro (7). The innermost trozo sits at x = 14, the same point
                // as the start node.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(14, 11, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(21, 11, 0),
                    CrearNodoTrozoDiamante(19.5f, 11, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(16, 11, 0),
                        CrearNodoTrozoDiamante(14, 11, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroDerecha(16, 11, 0),
                            CrearNodoBolaFiltroArriba(19, 11, 0)
                        }),
                        CrearNodoBolaFiltroAbajo(12, 11, 0),
                        CrearNodoBolaFiltroDerecha(11, 11, 0)
                    }),
                    CrearNodoBolaSinFiltro(23, 11, 0)
                });
                break;

            case "0x9":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroArriba, FiltroArriba, FiltroDerecha,
                // FiltroArriba, FiltroAbajo, SinFiltro (7). The repeated FiltroArriba means two
                // consecutive pickups of one colour, each removing one entry.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(5, 6f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(7.25f, 6f, 0),
                    CrearNodoBolaFiltroArriba(-1.15f, 6f, 0),
                    CrearNodoBolaFiltroArriba(2.3f, 6f, 0),
                    CrearNodoTrozoDiamante(1.7f, 6f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(-0.25f, 6f, 0),
                        CrearNodoBolaFiltroArriba(5, 6f, 0),
                        CrearNodoBolaFiltroAbajo(7.25f, 6f, 0)
                    }),
                    CrearNodoBolaSinFiltro(9, 6f, 0)
                });
                break;

            case "0x75":
                hayLlamaDiamante = true;
                // Eight entries: FiltroArriba, FiltroAbajo, FiltroDerecha, SinFiltro, then
                // FiltroDerecha, FiltroAbajo, FiltroAbajo, SinFiltro from the trozo at (8, 6).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(1, 7f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(-2, 6f, 0),
                    CrearNodoBolaFiltroAbajo(-1, 6f, 0),
                    CrearNodoBolaFiltroDerecha(3, 7f, 0),
                    CrearNodoBolaSinFiltro(4.35f, 7f, 0),
                    CrearNodoTrozoDiamante(8, 6f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(5, 6f, 0),
                        CrearNodoBolaFiltroAbajo(5.75f, 6f, 0),
                        CrearNodoBolaFiltroAbajo(9.35f, 6f, 0),
                        CrearNodoBolaSinFiltro(11, 6f, 0)
                    })
                });
                break;

            case "0x76":
                hayLlamaDiamante = true;
                // Puente scenery nodes are mixed into the trozos;
                // CrearNodoInstanciarPrefabEscenario converts them and they add nothing to the
                // sequence. Balls in reading order: FiltroArriba, FiltroAbajo, FiltroDerecha,
                // FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroDerecha, SinFiltro (8). The
                // first trozo holds only two bridges and no balls.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-1f, 6f, 0f, new List<NodoLlamaDiamante> {
                    CrearNodoTrozoDiamante(-2, 6f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoInstanciarPrefabEscenario(1f, 5f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.Puente_FiltroDerecha),
                        CrearNodoInstanciarPrefabEscenario(2f, 5f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.Puente_FiltroDerecha)
                    }),
                    CrearNodoBolaFiltroArriba(0.75f, 6f, 0),
                    CrearNodoBolaFiltroAbajo(5, 7f, 0),
                    CrearNodoBolaFiltroDerecha(3.65f, 6f, 0),
                    CrearNodoTrozoDiamante(2, 6f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoInstanciarPrefabEscenario(6f, 5f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.Puente_FiltroAbajo),
                        CrearNodoInstanciarPrefabEscenario(7f, 5f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.Puente_FiltroAbajo),
                        CrearNodoBolaFiltroDerecha(8.25f, 6f, 0),
                        CrearNodoBolaFiltroArriba(9.1f, 6f, 0),
                        CrearNodoTrozoDiamante(10, 6f, 0, new List<NodoLlamaDiamante> {
                            CrearNodoInstanciarPrefabEscenario(11f, 5f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.Puente_FiltroDerecha),
                            CrearNodoInstanciarPrefabEscenario(12f, 5f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.Puente_FiltroDerecha),
                            CrearNodoTrozoDiamante(15.75f, 6f, 0, new List<NodoLlamaDiamante> {
                                CrearNodoBolaFiltroAbajo(18, 6f, 0),
                                CrearNodoBolaFiltroDerecha(14, 6f, 0)
                            })
                        })
                    }),
                    CrearNodoBolaSinFiltro(19, 6f, 0)
                });
                break;

            case "0x68":
                hayLlamaDiamante = true;
                // Six entries: FiltroArriba, FiltroDerecha, FiltroDerecha, FiltroAbajo,
                // FiltroDerecha, SinFiltro. The second top-level trozo holds only an AyudaOpcional
                // chain ending in a DestruirEscenario node, so it adds no colours.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-2f, 6f, 0f, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(4, 6f, 0),
                    CrearNodoBolaFiltroDerecha(3, 6f, 0),
                    CrearNodoBolaFiltroDerecha(7, 6f, 0),
                    CrearNodoTrozoDiamante(0.25f, 6f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(9, 6f, 0),
                        CrearNodoBolaFiltroDerecha(11, 6f, 0),
                        CrearNodoAyudaOpcional(-3, 6f, 0, new List<NodoLlamaDiamante> {
                            CrearNodoAyudaOpcional(-1, 6f, 0, new List<NodoLlamaDiamante> {
                                CrearNodoDestruirEscenario(1, 6f, 0, "Nivel/Movil/BloqueCae (verticalmente) (forma-1) (activacion remota)/BloqueCae (verticalmente) (forma-1)")
                            })
                        })
                    }),
                    CrearNodoTrozoDiamante(12, 6f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoAyudaOpcional(7, 6f, 0, new List<NodoLlamaDiamante> {
                            CrearNodoAyudaOpcional(9, 6f, 0, new List<NodoLlamaDiamante> {
                                CrearNodoDestruirEscenario(13, 6f, 0, "Nivel/Movil/BloqueCae (verticalmente) (forma-1) (activacion remota) (2)/BloqueCae (verticalmente) (forma-1)")
                            })
                        })
                    }),
                    CrearNodoBolaSinFiltro(14.25f, 5.5f, 0)
                });
                break;

            case "0x65":
                hayLlamaDiamante = true;
                // Both top-level trozos come before the final ball: FiltroAbajo, FiltroDerecha,
                // FiltroArriba, FiltroAbajo, FiltroArriba, FiltroDerecha, SinFiltro (7). No ball
                // sits directly under the start node except the last.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(8.8f, 11, 0, new List<NodoLlamaDiamante> {
                    CrearNodoTrozoDiamante(6, 11, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(8.8f, 11, 0),
                        CrearNodoBolaFiltroDerecha(7.75f, 11, 0),
                        CrearNodoBolaFiltroArriba(13, 11, 0),
                        CrearNodoBolaFiltroAbajo(12, 11, 0)
                    }),
                    CrearNodoTrozoDiamante(11, 11, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(16, 11, 0),
                        CrearNodoBolaFiltroDerecha(14, 11, 0)
                    }),
                    CrearNodoBolaSinFiltro(17, 11, 0)
                });
                break;

            case "0x70":
                hayLlamaDiamante = true;
                // Nine entries with SinFiltro twice: FiltroAbajo, FiltroArriba, FiltroDerecha,
                // FiltroAbajo, SinFiltro, FiltroDerecha, FiltroAbajo, FiltroArriba, SinFiltro. The
                // first SinFiltro and the last FiltroArriba share position (9, 15) but are
                // separate nodes and separate entries.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(2, 11, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroAbajo(4, 11, 0),
                    CrearNodoTrozoDiamante(0, 11, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(-2.5f, 11, 0),
                        CrearNodoBolaFiltroDerecha(2, 11, 0)
                    }),
                    CrearNodoBolaFiltroAbajo(-3.25f, 11, 0),
                    CrearNodoBolaSinFiltro(9, 15, 0),
                    CrearNodoTrozoDiamante(12.2f, 15, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(10.5f, 15, 0),
                        CrearNodoBolaFiltroAbajo(14, 15, 0),
                        CrearNodoBolaFiltroArriba(9, 15, 0)
                    }),
                    CrearNodoBolaSinFiltro(15, 15, 0)
                });
                break;

            case "0x10":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroArriba, FiltroDerecha, FiltroAbajo,
                // FiltroArriba, SinFiltro (6). The inner trozo at x = 12 holds only a two-step
                // AyudaOpcional chain ending in one DestruirEscenario path.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(0, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(5, 6, 0),
                    CrearNodoBolaFiltroArriba(6, 6, 0),
                    CrearNodoTrozoDiamante(8, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(4.375f, 6, 0),
                        CrearNodoBolaFiltroAbajo(5, 6, 0),
                        CrearNodoTrozoDiamante(12, 6, 0, new List<NodoLlamaDiamante> {
                            CrearNodoAyudaOpcional(7, 6, 0, new List<NodoLlamaDiamante> {
                                CrearNodoAyudaOpcional(10.1f, 6, 0, new List<NodoLlamaDiamante> {
                                    CrearNodoDestruirEscenario(13, 6, 0, "Nivel/Movil/BloqueCae (verticalmente) (forma-1) (activacion remota)/BloqueCae (verticalmente) (forma-1)")
                                })
                            })
                        })
                    }),
                    CrearNodoBolaFiltroArriba(11, 6, 0),
                    CrearNodoBolaSinFiltro(14, 5.8f, 0)
                });
                break;

            case "0x73":
                hayLlamaDiamante = true;
                // No ball sits directly under the start node; all seven come from nested trozos:
                // FiltroArriba, FiltroAbajo, FiltroDerecha, FiltroAbajo, FiltroDerecha,
                // FiltroArriba, SinFiltro. The two BaldosaSaltarx2 nodes and the AyudaOpcional
                // chain are siblings of the first trozo.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-2, 6, 0f, new List<NodoLlamaDiamante> {
                    CrearNodoTrozoDiamante(0, 6, 0f, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(5.65f, 6, 0f),
                        CrearNodoBolaFiltroAbajo(3.35f, 6, 0f),
                        CrearNodoBolaFiltroDerecha(4.75f, 6, 0f),
                        CrearNodoTrozoDiamante(7, 6, 0f, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroAbajo(12, 6, 0f),
                            CrearNodoBolaFiltroDerecha(9.75f, 6, 0f),
                            CrearNodoBolaFiltroArriba(4, 6, 0f),
                            CrearNodoBolaSinFiltro(13, 6, 0f)
                        })
                    }),
                    CrearNodoInstanciarPrefabEscenario(-4f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx2_FiltroDerecha),
                    CrearNodoInstanciarPrefabEscenario(-6f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx2_FiltroDerecha),
                    CrearNodoAyudaOpcional(-5, 8, 0f, new List<NodoLlamaDiamante> {
                        CrearNodoAyudaOpcional(-6, 6, 0f, new List<NodoLlamaDiamante> {
                            CrearNodoDestruirEscenario(1, 6, 0f, "Nivel/EscenarioFiltroDerecha/PinchoVertical-FiltroDerecha")
                        })
                    })
                });
                break;

            case "0x7":
                hayLlamaDiamante = true;
                // Twelve entries: FiltroArriba, FiltroAbajo, FiltroDerecha, FiltroArriba,
                // FiltroDerecha, FiltroAbajo, FiltroArriba, FiltroDerecha, FiltroAbajo,
                // FiltroDerecha, FiltroArriba, SinFiltro. If imageSecuenciaColor has fewer than
                // twelve slots, the later ones stay hidden until earlier ones are collected. The
                // innermost AyudaOpcional carries six DestruirEscenario nodes in one list.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(1f, 13f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoTrozoDiamante(3, 13f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(4.5f, 13f, 0),
                        CrearNodoBolaFiltroAbajo(6.25f, 13f, 0),
                        CrearNodoBolaFiltroDerecha(5.5f, 13f, 0),
                        CrearNodoTrozoDiamante(7, 13f, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(5, 13f, 0),
                            CrearNodoBolaFiltroDerecha(4, 13f, 0),
                            CrearNodoBolaFiltroAbajo(3.25f, 13f, 0),
                            CrearNodoInstanciarPrefabEscenario(8f, 12, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx2_FiltroDerecha),
                            CrearNodoAyudaOpcional(8.5f, 15, 0, new List<NodoLlamaDiamante> {
                                CrearNodoAyudaOpcional(2.65f, 13f, 0, new List<NodoLlamaDiamante> {
                                    CrearNodoDestruirEscenario(4f, 10.2f, 0f, "Nivel/EscenarioFiltroAbajo/PinchoHorizontal (salto izq-der)-FiltroAbajo 4"),
                                    CrearNodoDestruirEscenario(3f, 10.7f, 0f, "Nivel/EscenarioFiltroAbajo/PinchoHorizontal (salto izq-der)-FiltroAbajo 2"),
                                    CrearNodoDestruirEscenario(2f, 11.2f, 0f, "Nivel/EscenarioFiltroAbajo/PinchoHorizontal (salto izq-der)-FiltroAbajo"),
                                    CrearNodoDestruirEscenario(4f, 3.2f, 0f, "Nivel/EscenarioFiltroAbajo/PinchoHorizontal (salto izq-der)-FiltroAbajo 5"),
                                    CrearNodoDestruirEscenario(3f, 3.7f, 0f, "Nivel/EscenarioFiltroAbajo/PinchoHorizontal (salto izq-der)-FiltroAbajo 6"),
                                    CrearNodoDestruirEscenario(2f, 4.2f, 0f, "Nivel/EscenarioFiltroAbajo/PinchoHorizontal (salto izq-der)-FiltroAbajo 7")
                                })
                            })
                        }),
                        CrearNodoTrozoDiamante(-1, 13f, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(2, 13f, 0),
                            CrearNodoBolaFiltroDerecha(0, 13f, 0),
                            CrearNodoBolaFiltroAbajo(1.25f, 13f, 0)
                        }),
                        CrearNodoBolaFiltroDerecha(2, 11.35f, 0),
                        CrearNodoBolaFiltroArriba(4, 10.35f, 0)
                    }),
                    CrearNodoBolaSinFiltro(3, 6.75f, 0)
                });
                break;

            case "0x59":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroAbajo, FiltroArriba, SinFiltro, FiltroAbajo,
                // FiltroArriba, FiltroDerecha, FiltroArriba, SinFiltro (9). SinFiltro appears in
                // the middle and again at the end.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(8, 8, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(9.75f, 8, 0),
                    CrearNodoBolaFiltroAbajo(15, 8, 0),
                    CrearNodoBolaFiltroArriba(6, 8, 0),
                    CrearNodoBolaSinFiltro(17, 8, 0),
                    CrearNodoTrozoDiamante(16, 8, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(13.25f, 8, 0),
                        CrearNodoBolaFiltroArriba(11, 8, 0),
                        CrearNodoBolaFiltroDerecha(7.75f, 8, 0),
                        CrearNodoBolaFiltroArriba(19, 8, 0)
                    }),
                    CrearNodoBolaSinFiltro(21, 8, 0)
                });
                break;

            case "final-0":
                hayLlamaDiamante = true;
                // Trozos are nested in two branches, and each inner trozo holds one or two balls:
                // FiltroArriba, FiltroAbajo, FiltroDerecha, FiltroDerecha, FiltroAbajo,
                // FiltroDerecha, FiltroArriba, SinFiltro (8). All x values are negative relative
                // to the "Nivel" object.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-21.75f, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoTrozoDiamante(-18.5f, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(-9.5f, 6, 0),
                        CrearNodoTrozoDiamante(-14, 6, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroAbajo(-18.5f, 6, 0)
                        }),
                        CrearNodoTrozoDiamante(-10.25f, 6, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroDerecha(-15, 6, 0)
                        })
                    }),
                    CrearNodoTrozoDiamante(-24.25f, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(-17.5f, 6, 0),
                        CrearNodoBolaFiltroAbajo(-16, 6, 0),
                        CrearNodoTrozoDiamante(-15, 6, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroDerecha(-13, 6, 0),
                            CrearNodoBolaFiltroArriba(-7.5f, 6, 0)
                        })
                    }),
                    CrearNodoBolaSinFiltro(-3, 6, 0)
                });
                break;

            case "0x15":
                hayLlamaDiamante = true;
                // The AyudaOpcional holds five BaldosaSaltarx0_9_FiltroAbajo nodes 2 units apart,
                // x = 3 to 11. Sequence is FiltroArriba, FiltroArriba, FiltroAbajo, FiltroAbajo,
                // FiltroDerecha, FiltroAbajo, SinFiltro (7).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(1f, 6f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoAyudaOpcional(-1, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoInstanciarPrefabEscenario(3f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx0_9_FiltroAbajo),
                        CrearNodoInstanciarPrefabEscenario(5f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx0_9_FiltroAbajo),
                        CrearNodoInstanciarPrefabEscenario(7f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx0_9_FiltroAbajo),
                        CrearNodoInstanciarPrefabEscenario(9f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx0_9_FiltroAbajo),
                        CrearNodoInstanciarPrefabEscenario(11f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx0_9_FiltroAbajo)
                    }),
                    CrearNodoBolaFiltroArriba(6, 6, 0),
                    CrearNodoBolaFiltroArriba(10, 6, 0),
                    CrearNodoBolaFiltroAbajo(4, 6, 0),
                    CrearNodoBolaFiltroAbajo(8, 6, 0),
                    CrearNodoBolaFiltroDerecha(14.5f, 6, 0),
                    CrearNodoBolaFiltroAbajo(12, 6, 0),
                    CrearNodoBolaSinFiltro(15.5f, 6, 0)
                });
                break;

            case "0x32":
                hayLlamaDiamante = true;
                // A DestruirEscenario node and a BaldosaNoCaeAlPisarDesierto node share the point
                // (12, 4, 0). The two innermost trozos each list the same five
                // BaldosaCaeAlPisarDesierto positions, x = 7 to 11. There are only five balls:
                // FiltroArriba, FiltroArriba, FiltroDerecha, FiltroAbajo, SinFiltro.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(4, 5, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(12f, 4, 0f, "Nivel/Fijo/Baldosa (cae al pisar) 4"),
                    CrearNodoInstanciarPrefabEscenario(12f, 4, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarDesierto),
                    CrearNodoTrozoDiamante(5, 5, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(10, 5, 0),
                        CrearNodoTrozoDiamante(16, 9, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(5, 5, 0),
                            CrearNodoTrozoDiamante(12.25f, 5, 0, new List<NodoLlamaDiamante> {
                                CrearNodoBolaFiltroDerecha(6, 5, 0),
                                CrearNodoInstanciarPrefabEscenario(7f, 4, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto),
                                CrearNodoInstanciarPrefabEscenario(8f, 4, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto),
                                CrearNodoInstanciarPrefabEscenario(9f, 4, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto),
                                CrearNodoInstanciarPrefabEscenario(10f, 4, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto),
                                CrearNodoInstanciarPrefabEscenario(11f, 4, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto),
                                CrearNodoTrozoDiamante(4, 5, 0, new List<NodoLlamaDiamante> {
                                    CrearNodoInstanciarPrefabEscenario(7f, 4, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto),
                                    CrearNodoInstanciarPrefabEscenario(8f, 4, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto),
                                    CrearNodoInstanciarPrefabEscenario(9f, 4, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto),
                                    CrearNodoInstanciarPrefabEscenario(10f, 4, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto),
                                    CrearNodoInstanciarPrefabEscenario(11f, 4, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto)
                                })
                            })
                        }),
                        CrearNodoBolaFiltroAbajo(8.5f, 5, 0),
                        CrearNodoBolaSinFiltro(18, 9, 0)
                    })
                });
                break;

            case "0x8":
                hayLlamaDiamante = true;
                // Sequence is FiltroArriba, FiltroAbajo, FiltroArriba, FiltroAbajo, FiltroDerecha,
                // SinFiltro (6). The trozo's three balls fall between the first ball and the
                // FiltroDerecha one because of where the trozo is written.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(3.5f, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(6, 6, 0),
                    CrearNodoTrozoDiamante(-1, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(7.95f, 6, 0),
                        CrearNodoBolaFiltroArriba(1.15f, 6, 0),
                        CrearNodoBolaFiltroAbajo(4, 6, 0)
                    }),
                    CrearNodoBolaFiltroDerecha(-0.1f, 6, 0),
                    CrearNodoBolaSinFiltro(8.75f, 6, 0)
                });
                break;

            case "0x11":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroDerecha,
                // FiltroAbajo, SinFiltro (6).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(1f, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(5, 10, 0),
                    CrearNodoTrozoDiamante(4, 7, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(1.5f, 6, 0),
                        CrearNodoBolaFiltroAbajo(4, 9, 0),
                        CrearNodoBolaFiltroDerecha(-1, 6, 0)
                    }),
                    CrearNodoBolaFiltroAbajo(6.35f, 9, 0),
                    CrearNodoBolaSinFiltro(7.5f, 9, 0)
                });
                break;

            case "0x51":
                hayLlamaDiamante = true;
                // Fifteen DestruirEscenario nodes, five for each of three "Disparo (oscilante)"
                // paths, one per unit of x, at three depths. Fourteen entries: FiltroDerecha,
                // FiltroAbajo, FiltroArriba, FiltroAbajo, FiltroDerecha, FiltroArriba,
                // FiltroArriba, FiltroAbajo, FiltroDerecha, FiltroArriba, FiltroAbajo,
                // FiltroDerecha, FiltroArriba, SinFiltro. The trozo at (5, 20) contains another
                // trozo first and no balls of its own.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(0.5f, 23f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(3, 20, 0, "Nivel/Movil/Disparo (oscilante)"),
                    CrearNodoDestruirEscenario(4, 20, 0, "Nivel/Movil/Disparo (oscilante)"),
                    CrearNodoDestruirEscenario(5, 20, 0, "Nivel/Movil/Disparo (oscilante)"),
                    CrearNodoDestruirEscenario(6, 20, 0, "Nivel/Movil/Disparo (oscilante)"),
                    CrearNodoDestruirEscenario(7, 20, 0, "Nivel/Movil/Disparo (oscilante)"),
                    CrearNodoTrozoDiamante(2.75f, 23f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(3, 20, 0),
                        CrearNodoBolaFiltroAbajo(4, 20, 0),
                        CrearNodoBolaFiltroArriba(6, 20, 0),
                        CrearNodoTrozoDiamante(5, 20, 0, new List<NodoLlamaDiamante> {
                            CrearNodoTrozoDiamante(7, 20, 0, new List<NodoLlamaDiamante> {
                                CrearNodoBolaFiltroAbajo(10, 17, 0),
                                CrearNodoBolaFiltroDerecha(6, 17, 0),
                                CrearNodoBolaFiltroArriba(7, 17, 0),
                                CrearNodoBolaFiltroArriba(8.5f, 17, 0),
                                CrearNodoTrozoDiamante(7.75f, 17, 0, new List<NodoLlamaDiamante> {
                                    CrearNodoTrozoDiamante(9.25f, 17, 0, new List<NodoLlamaDiamante> {
                                        CrearNodoBolaFiltroAbajo(8.2f, 14, 0),
                                        CrearNodoBolaFiltroDerecha(10, 14, 0),
                                        CrearNodoBolaFiltroArriba(8.8f, 14, 0),
                                        CrearNodoBolaFiltroAbajo(7.5f, 14, 0),
                                        CrearNodoBolaFiltroDerecha(11, 14, 0),
                                        CrearNodoBolaFiltroArriba(6.9f, 14, 0)
                                    }),
                                    CrearNodoDestruirEscenario(7, 14, 0, "Nivel/Movil/Disparo (oscilante) (2)"),
                                    CrearNodoDestruirEscenario(8, 14, 0, "Nivel/Movil/Disparo (oscilante) (2)"),
                                    CrearNodoDestruirEscenario(9, 14, 0, "Nivel/Movil/Disparo (oscilante) (2)"),
                                    CrearNodoDestruirEscenario(10, 14, 0, "Nivel/Movil/Disparo (oscilante) (2)"),
                                    CrearNodoDestruirEscenario(11, 14, 0, "Nivel/Movil/Disparo (oscilante) (2)")
                                })
                            }),
                            CrearNodoDestruirEscenario(6, 17, 0, "Nivel/Movil/Disparo (oscilante) (1)"),
                            CrearNodoDestruirEscenario(7, 17, 0, "Nivel/Movil/Disparo (oscilante) (1)"),
                            CrearNodoDestruirEscenario(8, 17, 0, "Nivel/Movil/Disparo (oscilante) (1)"),
                            CrearNodoDestruirEscenario(9, 17, 0, "Nivel/Movil/Disparo (oscilante) (1)"),
                            CrearNodoDestruirEscenario(10, 17, 0, "Nivel/Movil/Disparo (oscilante) (1)")
                        })
                    }),
                    CrearNodoBolaSinFiltro(7, 12, 0)
                });
                break;

            case "0x12":
                hayLlamaDiamante = true;
                // Two trozos sit at (-1, 6): the outer one and the innermost, which holds three
                // BaldosaNoCaeAlPisarDesierto nodes. Sequence is FiltroAbajo, FiltroAbajo,
                // FiltroDerecha, FiltroArriba, FiltroArriba, FiltroDerecha, SinFiltro (7).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(1f, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoTrozoDiamante(-1, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(2, 6, 0),
                        CrearNodoTrozoDiamante(5, 6, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroAbajo(0.6f, 6, 0),
                            CrearNodoBolaFiltroDerecha(8, 6, 0),
                            CrearNodoBolaFiltroArriba(2.8f, 6, 0),
                            CrearNodoTrozoDiamante(-1, 6, 0, new List<NodoLlamaDiamante> {
                                CrearNodoInstanciarPrefabEscenario(3f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarDesierto),
                                CrearNodoInstanciarPrefabEscenario(4f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarDesierto),
                                CrearNodoInstanciarPrefabEscenario(7f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarDesierto)
                            })
                        }),
                        CrearNodoBolaFiltroArriba(0, 6, 0),
                        CrearNodoBolaFiltroDerecha(1.25f, 6, 0)
                    }),
                    CrearNodoBolaSinFiltro(9, 6, 0)
                });
                break;

            case "0x16":
                hayLlamaDiamante = true;
                // Sequence is FiltroAbajo, FiltroDerecha, FiltroAbajo, FiltroDerecha,
                // FiltroDerecha, FiltroArriba, FiltroAbajo, SinFiltro (8). Two FiltroDerecha balls
                // share (9, 8) at different depths and still count as two pickups.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-2, 17, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(14, 9, 0, "Nivel/Movil/PinchoHorizontalChafar 4"),
                    CrearNodoTrozoDiamante(-3, 17, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(3, 6, 0),
                        CrearNodoBolaFiltroDerecha(1, 6, 0),
                        CrearNodoBolaFiltroAbajo(3, 4, 0),
                        CrearNodoTrozoDiamante(1, 10, 0, new List<NodoLlamaDiamante> {
                            CrearNodoTrozoDiamante(7, 8, 0, new List<NodoLlamaDiamante> {
                                CrearNodoBolaFiltroDerecha(9, 8, 0),
                                CrearNodoTrozoDiamante(14, 8, 0, new List<NodoLlamaDiamante> {
                                    CrearNodoBolaFiltroDerecha(9, 8, 0),
                                    CrearNodoBolaFiltroArriba(17, 6, 0)
                                }),
                                CrearNodoBolaFiltroAbajo(12, 6, 0)
                            })
                        })
                    }),
                    CrearNodoBolaSinFiltro(18, 6, 0)
                });
                break;

            case "0x20":
                hayLlamaDiamante = true;
                // The PinchoHorizontal node is the only node in this case with a non-zero z,
                // -0.23. Sequence is FiltroAbajo, FiltroDerecha, FiltroArriba, FiltroAbajo,
                // FiltroArriba, FiltroDerecha, SinFiltro (7).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(2, 10, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(9, 8.175f, -0.23f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoBolaFiltroAbajo(4, 10, 0),
                    CrearNodoBolaFiltroDerecha(7, 10, 0),
                    CrearNodoBolaFiltroArriba(10, 10, 0),
                    CrearNodoBolaFiltroAbajo(13, 10, 0),
                    CrearNodoTrozoDiamante(14, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(16, 6, 0),
                        CrearNodoBolaFiltroDerecha(12, 6, 0)
                    }),
                    CrearNodoBolaSinFiltro(11, 6, 0)
                });
                break;

            case "0x27":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroAbajo, FiltroArriba, FiltroDerecha,
                // FiltroArriba, FiltroAbajo, FiltroArriba, FiltroDerecha, SinFiltro (9).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(0, 7f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(3, 5, 0),
                    CrearNodoBolaFiltroAbajo(1.75f, 5, 0),
                    CrearNodoBolaFiltroArriba(4, 5, 0),
                    CrearNodoTrozoDiamante(0.75f, 5, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(7, 5, 0),
                        CrearNodoBolaFiltroArriba(12, 5, 0),
                        CrearNodoBolaFiltroAbajo(10, 5, 0),
                        CrearNodoTrozoDiamante(11, 5, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(7, 5, 0),
                            CrearNodoBolaFiltroDerecha(9, 5, 0)
                        })
                    }),
                    CrearNodoBolaSinFiltro(11, 11, 0)
                });
                break;

            case "0x40":
                hayLlamaDiamante = true;
                // Three trozos are chained one inside the next. Sequence is FiltroDerecha,
                // FiltroArriba, FiltroAbajo, FiltroAbajo, FiltroDerecha, FiltroArriba,
                // FiltroArriba, FiltroDerecha, SinFiltro (9). Two PinchoHorizontal nodes at y =
                // 9.4 sit directly under the start node.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-2, 9, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(20, 9.4f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(22, 9.4f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoTrozoDiamante(4, 11, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(7, 13, 0),
                        CrearNodoBolaFiltroArriba(2, 14, 0),
                        CrearNodoBolaFiltroAbajo(8, 11, 0),
                        CrearNodoTrozoDiamante(9, 13, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroAbajo(11, 13.5f, 0),
                            CrearNodoBolaFiltroDerecha(15, 12f, 0),
                            CrearNodoBolaFiltroArriba(13, 12.25f, 0),
                            CrearNodoTrozoDiamante(14, 11, 0, new List<NodoLlamaDiamante> {
                                CrearNodoBolaFiltroArriba(18, 12.75f, 0),
                                CrearNodoBolaFiltroDerecha(15.5f, 13, 0)
                            })
                        })
                    }),
                    CrearNodoBolaSinFiltro(21, 10.4f, 0)
                });
                break;

            case "0x49":
                hayLlamaDiamante = true;
                // Sequence is FiltroArriba, FiltroAbajo, FiltroArriba, FiltroDerecha, FiltroAbajo,
                // FiltroDerecha, FiltroAbajo, FiltroArriba, SinFiltro (9). The FiltroArriba at
                // (6.8, 9) comes after the innermost trozo's ball because it is written after it.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(1.6f, 9, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(-0.75f, 9, 0),
                    CrearNodoBolaFiltroAbajo(-0.1f, 9, 0),
                    CrearNodoTrozoDiamante(-1.4f, 9, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(4, 9, 0),
                        CrearNodoBolaFiltroDerecha(1, 9, 0),
                        CrearNodoTrozoDiamante(10, 9, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroAbajo(4.2f, 9, 0),
                            CrearNodoBolaFiltroDerecha(4.8f, 9, 0),
                            CrearNodoTrozoDiamante(3.6f, 9, 0, new List<NodoLlamaDiamante> {
                                CrearNodoBolaFiltroAbajo(10, 9, 0)
                            }),
                            CrearNodoBolaFiltroArriba(6.8f, 9, 0)
                        })
                    }),
                    CrearNodoBolaSinFiltro(11, 9, 0)
                });
                break;

            case "0x17":
                hayLlamaDiamante = true;
                // The start node is at y = 51, the highest in this data. The balls and the inner
                // trozo step down 4 units at a time from y = 47.25 to 27.25. Sequence is
                // FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroDerecha, FiltroArriba, SinFiltro
                // (6).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-3, 51, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(-2.6f, 21.95f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(-4.5f, 21.95f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(-5.1f, 21.95f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoTrozoDiamante(-1.5f, 50.5f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(1, 47.25f, 0),
                        CrearNodoBolaFiltroArriba(-2.5f, 43.25f, 0),
                        CrearNodoBolaFiltroAbajo(-6, 39.25f, 0),
                        CrearNodoTrozoDiamante(-2.5f, 35.25f, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroDerecha(-6, 31.25f, 0),
                            CrearNodoBolaFiltroArriba(-2.5f, 27.25f, 0)
                        })
                    }),
                    CrearNodoBolaSinFiltro(-3.6f, 23, 0)
                });
                break;

            case "0x43":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroArriba, FiltroArriba, FiltroAbajo,
                // FiltroDerecha, SinFiltro (6).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(1.75f, 9, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(2f, 23, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(4f, 23, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoBolaFiltroDerecha(2, 13.5f, 0),
                    CrearNodoBolaFiltroArriba(0.75f, 9, 0),
                    CrearNodoTrozoDiamante(11.5f, 16.2f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(8.5f, 18.5f, 0),
                        CrearNodoBolaFiltroAbajo(1, 24, 0),
                        CrearNodoBolaFiltroDerecha(5, 24, 0)
                    }),
                    CrearNodoBolaSinFiltro(3, 24, 0)
                });
                break;

            case "0x33":
                hayLlamaDiamante = true;
                // FiltroArriba, FiltroDerecha, FiltroAbajo, then the same three again from the
                // trozo, then SinFiltro, seven entries in total.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(3, 7, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(-1, 6, 0),
                    CrearNodoBolaFiltroDerecha(5, 7, 0),
                    CrearNodoBolaFiltroAbajo(10, 9, 0),
                    CrearNodoTrozoDiamante(8, 8.2f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(6, 8.1f, 0),
                        CrearNodoBolaFiltroDerecha(15, 7, 0),
                        CrearNodoBolaFiltroAbajo(19.25f, 5, 0)
                    }),
                    CrearNodoBolaSinFiltro(22.75f, 6, 0)
                });
                break;

            case "0x23":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroAbajo, FiltroArriba, FiltroArriba,
                // FiltroDerecha, FiltroAbajo, FiltroArriba, FiltroDerecha, SinFiltro (9).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(1, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(3.1f, 6.25f, 0),
                    CrearNodoBolaFiltroAbajo(-1, 6, 0),
                    CrearNodoBolaFiltroArriba(-0.25f, 6, 0),
                    CrearNodoBolaFiltroArriba(5, 6, 0),
                    CrearNodoBolaFiltroDerecha(6, 6, 0),
                    CrearNodoTrozoDiamante(7, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(5.5f, 6, 0),
                        CrearNodoBolaFiltroArriba(12, 6, 0),
                        CrearNodoBolaFiltroDerecha(10, 6, 0)
                    }),
                    CrearNodoBolaSinFiltro(14, 6, 0)
                });
                break;

            case "0x71":
                hayLlamaDiamante = true;
                // Sequence is FiltroArriba, FiltroDerecha, FiltroAbajo, FiltroAbajo, FiltroArriba,
                // FiltroArriba, FiltroAbajo, FiltroDerecha, SinFiltro (9).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-2, 9, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(-4, 15.6f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(-2, 15.6f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoBolaFiltroArriba(1, 9, 0),
                    CrearNodoBolaFiltroDerecha(0, 9, 0),
                    CrearNodoBolaFiltroAbajo(-3, 9, 0),
                    CrearNodoTrozoDiamante(9, 16, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(4, 17, 0),
                        CrearNodoBolaFiltroArriba(12, 16, 0),
                        CrearNodoBolaFiltroArriba(-3, 17.6f, 0),
                        CrearNodoBolaFiltroAbajo(-5, 17, 0),
                        CrearNodoBolaFiltroDerecha(-1, 17, 0)
                    }),
                    CrearNodoBolaSinFiltro(-3, 16.6f, 0)
                });
                break;

            case "0x74":
                hayLlamaDiamante = true;
                // Eleven entries: FiltroAbajo, FiltroArriba, FiltroDerecha, FiltroAbajo, then
                // FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroDerecha, FiltroArriba,
                // FiltroDerecha from the trozo, then SinFiltro. The DestruirEscenario path names a
                // child object two levels below "EscenarioFiltroAbajo".
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-2.25f, 17, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(11, 19, 0, "Nivel/EscenarioFiltroAbajo/ControladorVueloTipo1-FiltroAbajo (1)/RecogerGestionar-ControladorVueloTipo1"),
                    CrearNodoBolaFiltroAbajo(3, 19, 0),
                    CrearNodoBolaFiltroArriba(0, 17, 0),
                    CrearNodoBolaFiltroDerecha(1, 15, 0),
                    CrearNodoBolaFiltroAbajo(2, 12, 0),
                    CrearNodoTrozoDiamante(-1, 11, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(-2f, 10, 0),
                        CrearNodoBolaFiltroArriba(0, 9, 0),
                        CrearNodoBolaFiltroAbajo(4.5f, 9, 0),
                        CrearNodoBolaFiltroDerecha(4.35f, 13, 0),
                        CrearNodoBolaFiltroArriba(10, 17, 0),
                        CrearNodoBolaFiltroDerecha(7.25f, 17, 0)
                    }),
                    CrearNodoBolaSinFiltro(13, 17, 0)
                });
                break;

            case "final-1":
                hayLlamaDiamante = true;
                // Sequence is FiltroArriba, FiltroDerecha, FiltroAbajo, FiltroAbajo, FiltroArriba,
                // FiltroDerecha, FiltroArriba, SinFiltro (8). The two balls written after the
                // trozo come after its contents.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-23.8f, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(-19, 4, 0),
                    CrearNodoBolaFiltroDerecha(-17, 4, 0),
                    CrearNodoBolaFiltroAbajo(-21, 5, 0),
                    CrearNodoTrozoDiamante(-15.3f, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(-10, 6, 0),
                        CrearNodoBolaFiltroArriba(-12, 6, 0)
                    }),
                    CrearNodoBolaFiltroDerecha(-13.5f, 6, 0),
                    CrearNodoBolaFiltroArriba(-11, 6, 0),
                    CrearNodoBolaSinFiltro(-7.8f, 6, 0)
                });
                break;

            case "0x21":
                hayLlamaDiamante = true;
                // Eight DestruirEscenario nodes, all at y = 12, for paths under three different
                // EscenarioFiltro objects. The SinFiltro ball is inside the outer trozo, after the
                // nested ones: FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroArriba,
                // FiltroAbajo, FiltroDerecha, FiltroAbajo, FiltroArriba, SinFiltro (9).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-1, 10, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(5.5f, 12, 0, "Nivel/EscenarioFiltroArriba/GotaAcida-FiltroArriba (3)"),
                    CrearNodoDestruirEscenario(7, 12, 0, "Nivel/EscenarioFiltroArriba/GotaAcida-FiltroArriba (4)"),
                    CrearNodoDestruirEscenario(2.3f, 12, 0, "Nivel/EscenarioFiltroAbajo/GotaAcida-FiltroAbajo"),
                    CrearNodoDestruirEscenario(3.5f, 12, 0, "Nivel/EscenarioFiltroAbajo/GotaAcida-FiltroAbajo (1)"),
                    CrearNodoDestruirEscenario(4.5f, 12, 0, "Nivel/EscenarioFiltroAbajo/GotaAcida-FiltroAbajo (2)"),
                    CrearNodoDestruirEscenario(6.5f, 12, 0, "Nivel/EscenarioFiltroAbajo/GotaAcida-FiltroAbajo (4)"),
                    CrearNodoDestruirEscenario(4, 12, 0, "Nivel/EscenarioFiltroDerecha/GotaAcida-FiltroDerecha (2)"),
                    CrearNodoDestruirEscenario(6, 12, 0, "Nivel/EscenarioFiltroDerecha/GotaAcida-FiltroDerecha (4)"),
                    CrearNodoTrozoDiamante(4, 10, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(6, 10, 0),
                        CrearNodoBolaFiltroArriba(0, 10, 0),
                        CrearNodoBolaFiltroAbajo(2.3f, 10, 0),
                        CrearNodoTrozoDiamante(10, 10, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(4.5f, 10, 0),
                            CrearNodoBolaFiltroAbajo(6.75f, 10, 0),
                            CrearNodoTrozoDiamante(3.5f, 10, 0, new List<NodoLlamaDiamante> {
                                CrearNodoBolaFiltroDerecha(13, 10, 0),
                                CrearNodoBolaFiltroAbajo(11.65f, 10, 0),
                                CrearNodoBolaFiltroArriba(9.65f, 10, 0)
                            })
                        }),
                        CrearNodoBolaSinFiltro(15, 10, 0)
                    })
                });
                break;

            case "0x36":
                hayLlamaDiamante = true;
                // Ten entries, with SinFiltro fourth and last: FiltroDerecha, FiltroAbajo,
                // FiltroArriba, SinFiltro, FiltroArriba, FiltroArriba, FiltroDerecha, FiltroAbajo,
                // FiltroDerecha, SinFiltro. Point (11, 9) holds two FiltroArriba balls, and
                // (10.25, 9) holds a SinFiltro and a FiltroDerecha, at different depths.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(0, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoTrozoDiamante(3.5f, 7, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(-1, 6, 0),
                        CrearNodoBolaFiltroAbajo(0, 6, 0),
                        CrearNodoBolaFiltroArriba(6.9f, 8.25f, 0),
                        CrearNodoBolaSinFiltro(10.25f, 9, 0)
                    }),
                    CrearNodoBolaFiltroArriba(11, 9, 0),
                    CrearNodoTrozoDiamante(16, 10, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(11, 9, 0),
                        CrearNodoBolaFiltroDerecha(10.25f, 9, 0),
                        CrearNodoBolaFiltroAbajo(18.25f, 10, 0),
                        CrearNodoBolaFiltroDerecha(17.5f, 10, 0)
                    }),
                    CrearNodoBolaSinFiltro(19, 10, 0)
                });
                break;

            case "0x25":
                hayLlamaDiamante = true;
                // Twelve entries: FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroArriba,
                // FiltroDerecha, FiltroAbajo, then FiltroAbajo, FiltroArriba, FiltroDerecha,
                // FiltroAbajo, FiltroDerecha from the trozo, then SinFiltro.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-2, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(6, 6, 0),
                    CrearNodoBolaFiltroArriba(8, 6, 0),
                    CrearNodoBolaFiltroAbajo(3.25f, 6, 0),
                    CrearNodoBolaFiltroArriba(13, 6, 0),
                    CrearNodoBolaFiltroDerecha(11, 6, 0),
                    CrearNodoBolaFiltroAbajo(9.35f, 6, 0),
                    CrearNodoTrozoDiamante(12, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(7, 6, 0),
                        CrearNodoBolaFiltroArriba(23, 6, 0),
                        CrearNodoBolaFiltroDerecha(21.5f, 6, 0),
                        CrearNodoBolaFiltroAbajo(20, 6, 0),
                        CrearNodoBolaFiltroDerecha(26, 6, 0)
                    }),
                    CrearNodoBolaSinFiltro(27.25f, 6, 0)
                });
                break;

            case "0x52":
                hayLlamaDiamante = true;
                // Sequence is FiltroArriba, FiltroDerecha, FiltroAbajo, FiltroArriba, FiltroAbajo,
                // FiltroDerecha, SinFiltro (7).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-0.25f, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoTrozoDiamante(4, 8, 0f, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(1.75f, 6, 0f),
                        CrearNodoBolaFiltroDerecha(0, 6, 0f)
                    }),
                    CrearNodoBolaFiltroAbajo(3, 8, 0f),
                    CrearNodoTrozoDiamante(7, 12, 0f, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(1.9f, 15, 0f),
                        CrearNodoBolaFiltroAbajo(-1.25f, 15, 0f),
                        CrearNodoBolaFiltroDerecha(-0.5f, 15, 0f)
                    }),
                    CrearNodoBolaSinFiltro(-5.25f, 14, 0f)
                });
                break;

            case "0x6":
                hayLlamaDiamante = true;
                // Sequence is FiltroArriba, FiltroAbajo, FiltroAbajo, FiltroDerecha, FiltroAbajo,
                // FiltroArriba, FiltroDerecha, FiltroArriba, SinFiltro (9). The start node is at y
                // = 17 and the final ball at y = 19.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(0, 17, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(0, 10, 0),
                    CrearNodoBolaFiltroAbajo(4.4f, 10, 0),
                    CrearNodoBolaFiltroAbajo(3.6f, 10, 0),
                    CrearNodoBolaFiltroDerecha(2, 10, 0),
                    CrearNodoTrozoDiamante(-3, 12, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(-6.2f, 12, 0),
                        CrearNodoBolaFiltroArriba(-5, 12, 0),
                        CrearNodoBolaFiltroDerecha(-2, 12, 0),
                        CrearNodoBolaFiltroArriba(-5.6f, 12, 0)
                    }),
                    CrearNodoBolaSinFiltro(-6, 19, 0)
                });
                break;

            case "0x67":
                hayLlamaDiamante = true;
                // Sequence is FiltroAbajo, FiltroDerecha, FiltroDerecha, FiltroArriba,
                // FiltroDerecha, SinFiltro (6). The inner trozo at (3, 6) holds only a
                // DestruirEscenario node and sits at the same point as the start node.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(3, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoTrozoDiamante(6, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(1, 6, 0),
                        CrearNodoBolaFiltroDerecha(2, 6, 0),
                        CrearNodoTrozoDiamante(3, 6, 0, new List<NodoLlamaDiamante> {
                            CrearNodoDestruirEscenario(7, 6, 0, "Nivel/Movil/BloqueCae (verticalmente) (forma-1) (activacion remota)/BloqueCae (verticalmente) (forma-1)")
                        })
                    }),
                    CrearNodoBolaFiltroDerecha(9, 6, 0),
                    CrearNodoBolaFiltroArriba(11, 6, 0),
                    CrearNodoBolaFiltroDerecha(10.25f, 6, 0),
                    CrearNodoBolaSinFiltro(13, 6, 0)
                });
                break;

            case "0x44":
                hayLlamaDiamante = true;
                // Three DestruirEscenario nodes at x = 4, 5 and 6, y = 23, and two
                // PinchoHorizontal nodes at x = 4 and 6 on the same row. Sequence is
                // FiltroDerecha, FiltroAbajo, FiltroArriba, FiltroArriba, FiltroDerecha,
                // FiltroArriba, FiltroAbajo, FiltroDerecha, SinFiltro (9).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(2, 9, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(4, 23, 0, "Nivel/EscenarioFiltroArriba/PinchoHorizontal-FiltroArriba (2)"),
                    CrearNodoDestruirEscenario(5, 23, 0, "Nivel/EscenarioFiltroArriba/PinchoHorizontal-FiltroArriba (3)"),
                    CrearNodoDestruirEscenario(6, 23, 0, "Nivel/EscenarioFiltroArriba/PinchoHorizontal-FiltroArriba (4)"),
                    CrearNodoInstanciarPrefabEscenario(4, 23, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(6, 23, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoTrozoDiamante(0, 16, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(-2, 17, 0),
                        CrearNodoBolaFiltroAbajo(1, 18, 0),
                        CrearNodoBolaFiltroArriba(1, 22, 0),
                        CrearNodoTrozoDiamante(0, 27, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(6, 29, 0),
                            CrearNodoBolaFiltroDerecha(7, 29, 0),
                            CrearNodoBolaFiltroArriba(8, 29, 0),
                            CrearNodoBolaFiltroAbajo(7, 24, 0),
                            CrearNodoBolaFiltroDerecha(3, 24, 0)
                        })
                    }),
                    CrearNodoBolaSinFiltro(5, 24, 0)
                });
                break;

            case "0x28":
                hayLlamaDiamante = true;
                // Twelve entries, with SinFiltro fourth and last: FiltroArriba, FiltroAbajo,
                // FiltroDerecha, SinFiltro, FiltroDerecha, FiltroArriba, FiltroAbajo,
                // FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroArriba, SinFiltro. Two trozos
                // sit at (-3, 12), one nested inside the other.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-9, 12, 0, new List<NodoLlamaDiamante> {
                    CrearNodoTrozoDiamante(-3, 12, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(-7.75f, 12, 0),
                        CrearNodoTrozoDiamante(0, 12, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroAbajo(-2, 12, 0),
                            CrearNodoTrozoDiamante(-3, 12, 0, new List<NodoLlamaDiamante> {
                                CrearNodoDestruirEscenario(-7, 12, 0, "Nivel/Movil/BloqueCae (verticalmente) (cuadrado)")
                            })
                        })
                    }),
                    CrearNodoBolaFiltroDerecha(-5, 12, 0),
                    CrearNodoBolaSinFiltro(2, 12, 0),
                    CrearNodoTrozoDiamante(4, 12, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(2, 12, 0)
                    }),
                    CrearNodoBolaFiltroArriba(3, 12, 0),
                    CrearNodoBolaFiltroAbajo(7, 12, 0),
                    CrearNodoTrozoDiamante(8, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(11, 6, 0),
                        CrearNodoBolaFiltroArriba(15, 6, 0),
                        CrearNodoBolaFiltroAbajo(13, 6, 0),
                        CrearNodoBolaFiltroArriba(16, 6, 0)
                    }),
                    CrearNodoBolaSinFiltro(17, 6, 0)
                });
                break;

            case "0x19":
                hayLlamaDiamante = true;
                // No trozos at all: FiltroDerecha, FiltroAbajo, FiltroArriba, FiltroArriba,
                // SinFiltro (5). The first ball is at x = 12 and the second-to-last at x = 2.1,
                // far from reading order.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-0.25f, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(12, 9, 0),
                    CrearNodoBolaFiltroAbajo(11.2f, 9, 0),
                    CrearNodoBolaFiltroArriba(7, 9.1f, 0),
                    CrearNodoBolaFiltroArriba(2.1f, 6, 0),
                    CrearNodoBolaSinFiltro(14, 9, 0)
                });
                break;

            case "0x14":
                hayLlamaDiamante = true;
                // Ten entries, with SinFiltro third and last: FiltroAbajo, FiltroArriba,
                // SinFiltro, FiltroArriba, FiltroDerecha, FiltroArriba, FiltroAbajo,
                // FiltroDerecha, FiltroArriba, SinFiltro. Everything except two scenery nodes
                // lives inside one outer trozo.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(5, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(8f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarDesierto),
                    CrearNodoInstanciarPrefabEscenario(9f, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarDesierto),
                    CrearNodoTrozoDiamante(3, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(-1, 6, 0),
                        CrearNodoBolaFiltroArriba(3, 2, 0),
                        CrearNodoBolaSinFiltro(5, 4, 0),
                        CrearNodoTrozoDiamante(15, 1, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(17, 5, 0),
                            CrearNodoBolaFiltroDerecha(12, 5, 0),
                            CrearNodoBolaFiltroArriba(14, 3, 0),
                            CrearNodoBolaFiltroAbajo(16, 9, 0),
                            CrearNodoBolaFiltroDerecha(15, 9, 0)
                        }),
                        CrearNodoBolaFiltroArriba(7, 6, 0),
                        CrearNodoBolaSinFiltro(10.1f, 5.8f, 0)
                    })
                });
                break;

            case "0x29":
                hayLlamaDiamante = true;
                // Three DestruirEscenario nodes and three PinchoHorizontal nodes share x = 16, 18
                // and 19 at y = 4.2, and a fourth DestruirEscenario sits at (20, 8). Only six
                // balls, all inside the two trozos: FiltroDerecha, FiltroAbajo, FiltroArriba,
                // FiltroArriba, FiltroDerecha, SinFiltro.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-1, 7f, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(20, 8, 0, "Nivel/EscenarioFiltroAbajo/Cubo ruina1-FiltroAbajo"),
                    CrearNodoDestruirEscenario(16, 4.2f, 0, "Nivel/EscenarioFiltroArriba/PinchoHorizontal-FiltroArriba"),
                    CrearNodoDestruirEscenario(18, 4.2f, 0, "Nivel/EscenarioFiltroAbajo/PinchoHorizontal-FiltroAbajo"),
                    CrearNodoDestruirEscenario(19, 4.2f, 0, "Nivel/EscenarioFiltroArriba/PinchoHorizontal-FiltroArriba 1"),
                    CrearNodoInstanciarPrefabEscenario(16, 4.2f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(18, 4.2f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(19, 4.2f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoTrozoDiamante(0, 7, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(6.35f, 5, 0),
                        CrearNodoBolaFiltroAbajo(4.8f, 5, 0),
                        CrearNodoBolaFiltroArriba(8, 5, 0)
                    }),
                    CrearNodoTrozoDiamante(12, 5, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(20, 8.1f, 0),
                        CrearNodoBolaFiltroDerecha(19, 8.1f, 0),
                        CrearNodoBolaSinFiltro(17, 5.5f, 0)
                    })
                });
                break;

            case "0x37":
                hayLlamaDiamante = true;
                // Longest sequence in this data, fifteen entries: FiltroAbajo, FiltroDerecha,
                // FiltroArriba, FiltroDerecha, FiltroDerecha, FiltroAbajo, then FiltroDerecha,
                // FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroDerecha, then FiltroArriba,
                // FiltroDerecha, FiltroAbajo, then SinFiltro.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(7, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroAbajo(9, 8.1f, 0),
                    CrearNodoBolaFiltroDerecha(7.5f, 8.1f, 0),
                    CrearNodoBolaFiltroArriba(6.25f, 8.1f, 0),
                    CrearNodoBolaFiltroDerecha(5, 8, 0),
                    CrearNodoBolaFiltroDerecha(2.5f, 8, 0),
                    CrearNodoBolaFiltroAbajo(3.75f, 8, 0),
                    CrearNodoTrozoDiamante(0, 8, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(0, 10.1f, 0),
                        CrearNodoBolaFiltroDerecha(1.5f, 10.1f, 0),
                        CrearNodoBolaFiltroArriba(3.5f, 10.1f, 0),
                        CrearNodoBolaFiltroAbajo(5, 10.1f, 0),
                        CrearNodoBolaFiltroDerecha(6.5f, 10.1f, 0),
                        CrearNodoTrozoDiamante(8, 10, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(14, 10, 0),
                            CrearNodoBolaFiltroDerecha(11, 10, 0),
                            CrearNodoBolaFiltroAbajo(16, 10, 0)
                        })
                    }),
                    CrearNodoBolaSinFiltro(18, 10, 0)
                });
                break;

            case "0x22":
                hayLlamaDiamante = true;
                // Eight DestruirEscenario nodes at y = 12 and the only PinchoVerticalCueva node in
                // this data, then one outer trozo. Sequence is FiltroAbajo, FiltroDerecha,
                // FiltroAbajo, FiltroArriba, FiltroDerecha, FiltroAbajo, FiltroArriba,
                // FiltroDerecha, FiltroAbajo, SinFiltro (10).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(4, 10, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(1, 12, 0, "Nivel/EscenarioFiltroArriba/GotaAcida-FiltroArriba"),
                    CrearNodoDestruirEscenario(2, 12, 0, "Nivel/EscenarioFiltroArriba/GotaAcida-FiltroArriba (1)"),
                    CrearNodoDestruirEscenario(7.5f, 12, 0, "Nivel/EscenarioFiltroArriba/GotaAcida-FiltroArriba (2)"),
                    CrearNodoDestruirEscenario(5.5f, 12, 0, "Nivel/EscenarioFiltroArriba/GotaAcida-FiltroArriba (3)"),
                    CrearNodoDestruirEscenario(3.5f, 12, 0, "Nivel/EscenarioFiltroAbajo/GotaAcida-FiltroAbajo (1)"),
                    CrearNodoDestruirEscenario(4.5f, 12, 0, "Nivel/EscenarioFiltroAbajo/GotaAcida-FiltroAbajo (2)"),
                    CrearNodoDestruirEscenario(6.5f, 12, 0, "Nivel/EscenarioFiltroAbajo/GotaAcida-FiltroAbajo (4)"),
                    CrearNodoDestruirEscenario(6, 12, 0, "Nivel/EscenarioFiltroDerecha/GotaAcida-FiltroDerecha (4)"),
                    CrearNodoInstanciarPrefabEscenario(13, 10, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoVerticalCueva),
                    CrearNodoTrozoDiamante(2, 10, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(9, 10, 0),
                        CrearNodoBolaFiltroDerecha(11, 10, 0),
                        CrearNodoBolaFiltroAbajo(10.25f, 10, 0),
                        CrearNodoBolaFiltroArriba(6, 10, 0),
                        CrearNodoTrozoDiamante(12, 10, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroDerecha(2, 10, 0),
                            CrearNodoBolaFiltroAbajo(4, 10, 0),
                            CrearNodoBolaFiltroArriba(-1, 10, 0),
                            CrearNodoBolaFiltroDerecha(-2.5f, 10, 0),
                            CrearNodoBolaFiltroAbajo(-4, 10, 0)
                        }),
                        CrearNodoBolaSinFiltro(-5, 10, 0)
                    })
                });
                break;

            case "0x41":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroDerecha,
                // FiltroAbajo, FiltroArriba, FiltroDerecha, FiltroAbajo, SinFiltro (9).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(1, 9, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(8, 12f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(10.2f, 12f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoTrozoDiamante(3, 10.25f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(-1, 12, 0),
                        CrearNodoBolaFiltroArriba(-6, 9, 0),
                        CrearNodoBolaFiltroAbajo(-5, 11, 0),
                        CrearNodoTrozoDiamante(-8, 13, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroDerecha(-10, 15, 0),
                            CrearNodoBolaFiltroAbajo(-12, 13, 0),
                            CrearNodoBolaFiltroArriba(-5, 16, 0),
                            CrearNodoBolaFiltroDerecha(0, 16, 0),
                            CrearNodoBolaFiltroAbajo(5, 16, 0)
                        }),
                        CrearNodoBolaSinFiltro(9.1f, 13, 0)
                    })
                });
                break;

            case "0x24":
                hayLlamaDiamante = true;
                // Eleven entries: FiltroDerecha, FiltroAbajo, FiltroArriba, FiltroDerecha,
                // FiltroAbajo, FiltroDerecha, FiltroArriba, FiltroDerecha, FiltroArriba,
                // FiltroAbajo, SinFiltro.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-6, 17, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(-7, 16, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(-11.2f, 20, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoTrozoDiamante(-5, 17, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(5, 17, 0),
                        CrearNodoBolaFiltroAbajo(4, 11, 0),
                        CrearNodoBolaFiltroArriba(13, 11, 0),
                        CrearNodoTrozoDiamante(15, 11, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroDerecha(16, 17, 0),
                            CrearNodoBolaFiltroAbajo(13, 15, 0),
                            CrearNodoTrozoDiamante(2, 21, 0, new List<NodoLlamaDiamante> {
                                CrearNodoBolaFiltroDerecha(0, 21, 0),
                                CrearNodoBolaFiltroArriba(-1, 21, 0),
                                CrearNodoBolaFiltroDerecha(-3, 21, 0),
                                CrearNodoBolaFiltroArriba(-7, 21, 0),
                                CrearNodoBolaFiltroAbajo(-6, 21, 0)
                            })
                        }),
                        CrearNodoBolaSinFiltro(-8, 21, 0)
                    })
                });
                break;

            case "0x50":
                hayLlamaDiamante = true;
                // Only four entries: FiltroDerecha, FiltroArriba, FiltroAbajo, SinFiltro. The
                // FiltroArriba ball is two trozos deep, but reading order still puts it before the
                // FiltroAbajo ball written after the outer trozo.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(0, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(3, 6, 0),
                    CrearNodoTrozoDiamante(14, 8, 0, new List<NodoLlamaDiamante> {
                        CrearNodoTrozoDiamante(9, 6, 0, new List<NodoLlamaDiamante> {
                            CrearNodoInstanciarPrefabEscenario(5, 5, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx0_9_FiltroAbajo),
                            CrearNodoBolaFiltroArriba(1.8f, 7.2f, 0)
                        })
                    }),
                    CrearNodoBolaFiltroAbajo(8, 6, 0),
                    CrearNodoBolaSinFiltro(27.7f, 7, 0)
                });
                break;

            case "0x31":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroAbajo, FiltroArriba, FiltroDerecha, SinFiltro
                // (5). The BaldosaCaeAlPisarDesierto node at (0, 9) sits one unit below the first
                // ball at (0, 10).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(5, 10, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(0, 9, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaCaeAlPisarDesierto),
                    CrearNodoBolaFiltroDerecha(0, 10, 0),
                    CrearNodoBolaFiltroAbajo(3, 10, 0),
                    CrearNodoTrozoDiamante(3, 8, 0, new List<NodoLlamaDiamante> {
                        CrearNodoInstanciarPrefabEscenario(5, 4.25f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx2_FiltroDerecha),
                        CrearNodoBolaFiltroArriba(9, 7, 0),
                        CrearNodoBolaFiltroDerecha(6.5f, 7, 0)
                    }),
                    CrearNodoBolaSinFiltro(10, 6.75f, 0)
                });
                break;

            case "0x53":
                hayLlamaDiamante = true;
                // Three nodes stacked at x = 8, y = 18 to 20, destroy the same "Valla movediza"
                // path. Sequence is FiltroAbajo, FiltroArriba, FiltroDerecha, FiltroAbajo,
                // FiltroArriba, FiltroAbajo, FiltroDerecha, SinFiltro (8).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(0, 18, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroAbajo(3, 15, 0),
                    CrearNodoBolaFiltroArriba(2, 20, 0),
                    CrearNodoBolaFiltroDerecha(2.5f, 18, 0),
                    CrearNodoTrozoDiamante(5, 18, 0, new List<NodoLlamaDiamante> {
                        CrearNodoDestruirEscenario(8, 20, 0, "Nivel/Movil/Valla movediza Control Remoto/Plataforma"),
                        CrearNodoDestruirEscenario(8, 19, 0, "Nivel/Movil/Valla movediza Control Remoto/Plataforma"),
                        CrearNodoDestruirEscenario(8, 18, 0, "Nivel/Movil/Valla movediza Control Remoto/Plataforma"),
                        CrearNodoBolaFiltroAbajo(7.2f, 18, 0),
                        CrearNodoTrozoDiamante(10.8f, 18, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(7.5f, 15, 0),
                            CrearNodoBolaFiltroAbajo(10.5f, 15, 0),
                            CrearNodoBolaFiltroDerecha(5.5f, 15, 0)
                        })
                    }),
                    CrearNodoBolaSinFiltro(13, 15, 0)
                });
                break;

            case "0x26":
                hayLlamaDiamante = true;
                // Sequence is FiltroArriba, FiltroAbajo, FiltroDerecha, FiltroAbajo, SinFiltro
                // (5). The first ball at (4, 4.25) is one unit above the BaldosaSaltarx2 node at
                // (4, 3.25).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-5.3f, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(4, 3.25f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx2_FiltroDerecha),
                    CrearNodoBolaFiltroArriba(4, 4.25f, 0),
                    CrearNodoBolaFiltroAbajo(4, 6, 0),
                    CrearNodoBolaFiltroDerecha(5, 6, 0),
                    CrearNodoBolaFiltroAbajo(2.3f, 6, 0),
                    CrearNodoBolaSinFiltro(6.5f, 6, 0)
                });
                break;

            case "0x34":
                hayLlamaDiamante = true;
                // Flat list of eight balls with no trozos: FiltroAbajo, FiltroArriba,
                // FiltroDerecha, FiltroAbajo, FiltroArriba, FiltroDerecha, FiltroAbajo, SinFiltro.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(0, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroAbajo(4, 7, 0),
                    CrearNodoBolaFiltroArriba(2.25f, 9.5f, 0),
                    CrearNodoBolaFiltroDerecha(1.75f, 7, 0),
                    CrearNodoBolaFiltroAbajo(6, 11, 0),
                    CrearNodoBolaFiltroArriba(4.5f, 13, 0),
                    CrearNodoBolaFiltroDerecha(2.5f, 14, 0),
                    CrearNodoBolaFiltroAbajo(0.5f, 14, 0),
                    CrearNodoBolaSinFiltro(-2, 15, 0)
                });
                break;

            case "final-2":
                hayLlamaDiamante = true;
                // Flat list: FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroArriba,
                // FiltroDerecha, FiltroDerecha, SinFiltro (7).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-13.25f, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(-9, 10.5f, 0),
                    CrearNodoBolaFiltroArriba(-9, 9, 0),
                    CrearNodoBolaFiltroAbajo(-10, 8, 0),
                    CrearNodoBolaFiltroArriba(-4, 12, 0),
                    CrearNodoBolaFiltroDerecha(-7, 12, 0),
                    CrearNodoBolaFiltroDerecha(-6, 12, 0),
                    CrearNodoBolaSinFiltro(-3, 12, 0)
                });
                break;

            case "0x35":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroAbajo,
                // FiltroDerecha, FiltroAbajo, FiltroDerecha, FiltroAbajo, FiltroArriba,
                // FiltroArriba, SinFiltro (11).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(8, 14, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(6, 22, 0, "Nivel/Movil/BolaMaciza (se puede empujar)"),
                    CrearNodoBolaFiltroDerecha(10, 14, 0),
                    CrearNodoBolaFiltroArriba(11, 14, 0),
                    CrearNodoBolaFiltroAbajo(13, 14, 0),
                    CrearNodoTrozoDiamante(14, 14, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(19, 14, 0),
                        CrearNodoBolaFiltroDerecha(16.4f, 11, 0),
                        CrearNodoBolaFiltroAbajo(14.5f, 11, 0),
                        CrearNodoBolaFiltroDerecha(13.75f, 11, 0),
                        CrearNodoTrozoDiamante(11, 11, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroAbajo(13, 8, 0),
                            CrearNodoBolaFiltroArriba(12, 8, 0),
                            CrearNodoBolaFiltroArriba(14, 8, 0)
                        })
                    }),
                    CrearNodoBolaSinFiltro(15, 8, 0)
                });
                break;

            case "0x46":
                hayLlamaDiamante = true;
                // Only five entries: FiltroAbajo, FiltroDerecha, FiltroArriba, FiltroArriba,
                // SinFiltro. The SinFiltro ball is inside the outer trozo after the nested ones,
                // and the innermost trozo holds just two BaldosaNoCaeAlPisarHielo nodes.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(8, 7, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(8, 20, 0, "Nivel/Acciones/SimularSueloNormal - FactorFrenadaEnCambioDeSentido 2 (1)"),
                    CrearNodoTrozoDiamante(9, 7, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(19, 7, 0),
                        CrearNodoBolaFiltroDerecha(16, 7, 0),
                        CrearNodoTrozoDiamante(20.5f, 7, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(25, 7, 0),
                            CrearNodoBolaFiltroArriba(27, 7, 0),
                            CrearNodoTrozoDiamante(18, 7, 0, new List<NodoLlamaDiamante> {
                                CrearNodoInstanciarPrefabEscenario(17, 6, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarHielo),
                                CrearNodoInstanciarPrefabEscenario(16, 6, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarHielo)
                            })
                        }),
                        CrearNodoBolaSinFiltro(29.75f, 7, 0)
                    })
                });
                break;

            case "0x42":
                hayLlamaDiamante = true;
                // Sequence is FiltroAbajo, FiltroDerecha, FiltroArriba, FiltroAbajo,
                // FiltroDerecha, FiltroArriba, SinFiltro (7); the three-colour pattern repeats
                // once per trozo level.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(8, 9, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(-4.9f, 14.88f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(-3, 14.88f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoTrozoDiamante(7, 9, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(5, 5, 0),
                        CrearNodoBolaFiltroDerecha(1, 11, 0),
                        CrearNodoBolaFiltroArriba(5, 12, 0),
                        CrearNodoTrozoDiamante(12.5f, 12, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroAbajo(9, 16, 0),
                            CrearNodoBolaFiltroDerecha(5.25f, 16, 0),
                            CrearNodoBolaFiltroArriba(1.75f, 16, 0)
                        }),
                        CrearNodoBolaSinFiltro(-4, 15.85f, 0)
                    })
                });
                break;

            case "0x38":
                hayLlamaDiamante = true;
                // Sequence is FiltroArriba, FiltroAbajo, FiltroAbajo, FiltroDerecha, FiltroArriba,
                // FiltroAbajo, SinFiltro (7).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(7, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(10.1f, 7, 0),
                    CrearNodoBolaFiltroAbajo(9.4f, 7, 0),
                    CrearNodoTrozoDiamante(16, 7, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(14, 7, 0),
                        CrearNodoBolaFiltroDerecha(19.25f, 7, 0),
                        CrearNodoBolaFiltroArriba(24, 7, 0),
                        CrearNodoBolaFiltroAbajo(23, 7, 0)
                    }),
                    CrearNodoBolaSinFiltro(25, 7, 0)
                });
                break;

            case "0x58":
                hayLlamaDiamante = true;
                // Nine entries with SinFiltro twice: FiltroArriba, FiltroAbajo, FiltroAbajo,
                // SinFiltro, FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroArriba, SinFiltro.
                // The start node shares (-6, 20) with scenes "0x56" and "0x57".
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-6, 20, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(-0.9f, 21, 0),
                    CrearNodoBolaFiltroAbajo(1, 21, 0),
                    CrearNodoBolaFiltroAbajo(3.1f, 22, 0),
                    CrearNodoBolaSinFiltro(5, 22, 0),
                    CrearNodoTrozoDiamante(7, 15, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(3.9f, 16, 0),
                        CrearNodoBolaFiltroArriba(2, 16, 0),
                        CrearNodoBolaFiltroAbajo(-1, 16, 0),
                        CrearNodoBolaFiltroArriba(0.65f, 16, 0)
                    }),
                    CrearNodoBolaSinFiltro(-2.1f, 16, 0)
                });
                break;

            case "0x56":
                hayLlamaDiamante = true;
                // Three PinchoHorizontal nodes about 0.95 apart at y = 12.85. Sequence is
                // FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroArriba, SinFiltro (5).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-6, 20, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(20.1f, 12.85f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(21.05f, 12.85f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(22, 12.85f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoTrozoDiamante(8, 14, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(11.25f, 11, 0),
                        CrearNodoBolaFiltroArriba(10.25f, 10.5f, 0),
                        CrearNodoBolaFiltroAbajo(8.75f, 11, 0),
                        CrearNodoTrozoDiamante(14, 14, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(16, 14, 0)
                        })
                    }),
                    CrearNodoBolaSinFiltro(19, 13.8f, 0)
                });
                break;

            case "0x55":
                hayLlamaDiamante = true;
                // Flat list: FiltroArriba, FiltroAbajo, FiltroDerecha, FiltroAbajo, FiltroArriba,
                // FiltroAbajo, SinFiltro (7).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-2, 18, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroArriba(0.25f, 18, 0),
                    CrearNodoBolaFiltroAbajo(3.25f, 19, 0),
                    CrearNodoBolaFiltroDerecha(2, 18, 0),
                    CrearNodoBolaFiltroAbajo(4.25f, 19, 0),
                    CrearNodoBolaFiltroArriba(11.25f, 20, 0),
                    CrearNodoBolaFiltroAbajo(8.25f, 20, 0),
                    CrearNodoBolaSinFiltro(15, 20, 0)
                });
                break;

            case "0x30":
                hayLlamaDiamante = true;
                // Six scenery and DestruirEscenario nodes come before one trozo. Sequence is
                // FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroArriba, FiltroArriba,
                // FiltroAbajo, FiltroDerecha, SinFiltro (8). The inner trozo also adds a
                // BaldosaSaltarx2 node, which is not a ball.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(0, 12, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(7, 6, 0, "Nivel/Movil/Plataforma Control Remoto/BotonIrPos0"),
                    CrearNodoDestruirEscenario(7, 8, 0, "Nivel/EscenarioFiltroDerecha/Puente (salto izq-der)-FiltroDerecha 1"),
                    CrearNodoInstanciarPrefabEscenario(8, 5.025f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(10, 5.025f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(2.5f, 8.5f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx2_FiltroDerecha),
                    CrearNodoInstanciarPrefabEscenario(8, 10, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx2_FiltroDerecha),
                    CrearNodoTrozoDiamante(0, 10.55f, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(2.5f, 9.5f, 0),
                        CrearNodoBolaFiltroArriba(2.5f, 11.5f, 0),
                        CrearNodoBolaFiltroAbajo(4, 11, 0),
                        CrearNodoBolaFiltroArriba(8, 13, 0),
                        CrearNodoTrozoDiamante(5, 12.75f, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(2, 14.5f, 0),
                            CrearNodoBolaFiltroAbajo(3, 14, 0),
                            CrearNodoInstanciarPrefabEscenario(2, 11.5f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaSaltarx2_FiltroDerecha)
                        }),
                        CrearNodoBolaFiltroDerecha(9, 11, 0)
                    }),
                    CrearNodoBolaSinFiltro(9, 6, 0)
                });
                break;

            case "0x47":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroDerecha,
                // FiltroAbajo, SinFiltro (6).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(9, 7, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(21, 7, 0),
                    CrearNodoBolaFiltroArriba(17, 7, 0),
                    CrearNodoBolaFiltroAbajo(13, 7, 0),
                    CrearNodoTrozoDiamante(22, 7, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(26, 7, 0),
                        CrearNodoBolaFiltroAbajo(23.75f, 9, 0)
                    }),
                    CrearNodoBolaSinFiltro(29, 8.35f, 0)
                });
                break;

            case "0x39":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroArriba, FiltroAbajo, FiltroDerecha,
                // FiltroDerecha, FiltroArriba, FiltroArriba, FiltroDerecha, FiltroArriba,
                // SinFiltro (10). The final ball at x = 39.4 is the furthest right in this data.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(10, 7, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(12, 7, 0),
                    CrearNodoBolaFiltroArriba(19, 9, 0),
                    CrearNodoBolaFiltroAbajo(18, 9, 0),
                    CrearNodoBolaFiltroDerecha(20.25f, 9, 0),
                    CrearNodoBolaFiltroDerecha(24.25f, 9, 0),
                    CrearNodoBolaFiltroArriba(33.25f, 11, 0),
                    CrearNodoBolaFiltroArriba(35.75f, 11, 0),
                    CrearNodoTrozoDiamante(38, 11, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(36, 11, 0),
                        CrearNodoBolaFiltroArriba(34.75f, 11, 0)
                    }),
                    CrearNodoBolaSinFiltro(39.4f, 11, 0)
                });
                break;

            case "0x69":
                hayLlamaDiamante = true;
                // Four DestruirEscenario nodes: three name "BloqueCae ... (activacion remota)"
                // paths and one has z = -1.9. Sequence is FiltroAbajo, FiltroDerecha,
                // FiltroArriba, FiltroAbajo, FiltroDerecha, SinFiltro (6).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(0, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoAyudaOpcional(-3, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoDestruirEscenario(1, 7, 0, "Nivel/Movil/BloqueCae (verticalmente) (forma-1) (activacion remota)/BloqueCae (verticalmente) (forma-1)")
                    }),
                    CrearNodoTrozoDiamante(2.25f, 7, 0, new List<NodoLlamaDiamante> {
                        CrearNodoDestruirEscenario(4.5f, 6.5f, -1.9f, "Nivel/Skin/0x69/arbol_helado_005"),
                        CrearNodoTrozoDiamante(6, 6, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroAbajo(8.25f, 6, 0),
                            CrearNodoBolaFiltroDerecha(10.35f, 6, 0),
                            CrearNodoTrozoDiamante(4.5f, 6, 0, new List<NodoLlamaDiamante> {
                                CrearNodoDestruirEscenario(7, 6, 0, "Nivel/Movil/BloqueCae (verticalmente) (forma-1) (activacion remota) (1)/BloqueCae (verticalmente) (forma-1)")
                            })
                        }),
                        CrearNodoBolaFiltroArriba(5.25f, 6, 0),
                        CrearNodoBolaFiltroAbajo(11, 6, 0),
                        CrearNodoTrozoDiamante(12, 6, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroDerecha(14.35f, 6, 0),
                            CrearNodoTrozoDiamante(10.35f, 6, 0, new List<NodoLlamaDiamante> {
                                CrearNodoDestruirEscenario(13, 6, 0, "Nivel/Movil/BloqueCae (verticalmente) (forma-1) (activacion remota) (2)/BloqueCae (verticalmente) (forma-1)")
                            })
                        })
                    }),
                    CrearNodoBolaSinFiltro(16, 6, 0)
                });
                break;

            case "0x57":
                hayLlamaDiamante = true;
                // Sequence is FiltroAbajo, FiltroDerecha, FiltroArriba, FiltroArriba,
                // FiltroDerecha, FiltroArriba, FiltroArriba, SinFiltro (8), all at y = 20.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-6, 20, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroAbajo(0.35f, 20, 0),
                    CrearNodoBolaFiltroDerecha(-2, 20, 0),
                    CrearNodoBolaFiltroArriba(1.15f, 20, 0),
                    CrearNodoTrozoDiamante(2.5f, 20, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroArriba(5.15f, 20, 0),
                        CrearNodoBolaFiltroDerecha(7.15f, 20, 0),
                        CrearNodoBolaFiltroArriba(10, 20, 0),
                        CrearNodoBolaFiltroArriba(12, 20, 0)
                    }),
                    CrearNodoBolaSinFiltro(15, 20, 0)
                });
                break;

            case "0x54":
                hayLlamaDiamante = true;
                // One trozo with six balls comes before the final one: FiltroDerecha, FiltroAbajo,
                // FiltroArriba, FiltroAbajo, FiltroArriba, FiltroDerecha, SinFiltro (7).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-2, 18, 0, new List<NodoLlamaDiamante> {
                    CrearNodoTrozoDiamante(1, 18, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(-2, 18, 0),
                        CrearNodoBolaFiltroAbajo(5.5f, 15, 0),
                        CrearNodoBolaFiltroArriba(8, 15, 0),
                        CrearNodoBolaFiltroAbajo(9.25f, 15, 0),
                        CrearNodoBolaFiltroArriba(10.75f, 15, 0),
                        CrearNodoBolaFiltroDerecha(13, 15, 0)
                    }),
                    CrearNodoBolaSinFiltro(14, 15, 0)
                });
                break;

            case "0x66":
                hayLlamaDiamante = true;
                // Sequence is FiltroAbajo, FiltroDerecha, FiltroAbajo, FiltroDerecha, FiltroAbajo,
                // FiltroArriba, SinFiltro (7). The outer trozo begins with a nested trozo, so its
                // own FiltroArriba comes after the nested pair.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(8, 11, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroAbajo(12, 11, 0),
                    CrearNodoBolaFiltroDerecha(15.25f, 11, 0),
                    CrearNodoBolaFiltroAbajo(16.35f, 11, 0),
                    CrearNodoTrozoDiamante(21, 11, 0, new List<NodoLlamaDiamante> {
                        CrearNodoTrozoDiamante(14.75f, 11, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroDerecha(19, 11, 0),
                            CrearNodoBolaFiltroAbajo(17, 11, 0)
                        }),
                        CrearNodoBolaFiltroArriba(22.35f, 11, 0)
                    }),
                    CrearNodoBolaSinFiltro(24, 12, 0)
                });
                break;

            case "0x72":
                hayLlamaDiamante = true;
                // Three PinchoHorizontal nodes 1 unit apart at y = 16.825. Sequence is
                // FiltroDerecha, FiltroAbajo, FiltroArriba, FiltroDerecha, FiltroAbajo,
                // FiltroArriba, SinFiltro (7).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-5, 18, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(17.1f, 16.825f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(18.1f, 16.825f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(19.1f, 16.825f, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoTrozoDiamante(-2, 18, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroDerecha(6, 18, 0),
                        CrearNodoBolaFiltroAbajo(8, 18, 0),
                        CrearNodoBolaFiltroArriba(7, 18, 0),
                        CrearNodoBolaFiltroDerecha(10, 18, 0),
                        CrearNodoBolaFiltroAbajo(14, 18, 0),
                        CrearNodoBolaFiltroArriba(12.15f, 18, 0)
                    }),
                    CrearNodoBolaSinFiltro(16.05f, 17.75f, 0f)
                });
                break;

            case "0x48":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroAbajo, FiltroDerecha, FiltroArriba,
                // FiltroDerecha, FiltroArriba, SinFiltro (7). The last FiltroArriba is three
                // trozos deep, beside a BaldosaNoCaeAlPisarHielo node.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(0, 9, 0, new List<NodoLlamaDiamante> {
                    CrearNodoDestruirEscenario(3, 8, 0, "Nivel/Movil/BloqueCae (verticalmente) (cuadrado)"),
                    CrearNodoDestruirEscenario(6, 8, 0, "Nivel/Movil/BloqueCae (verticalmente)"),
                    CrearNodoDestruirEscenario(9, 15, 0, "Nivel/Movil/BloqueCae (verticalmente) (4)"),
                    CrearNodoTrozoDiamante(1, 9, 0, new List<NodoLlamaDiamante> {
                        CrearNodoTrozoDiamante(-1, 9, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroDerecha(1.65f, 9, 0)
                        }),
                        CrearNodoBolaFiltroAbajo(4, 9, 0),
                        CrearNodoTrozoDiamante(7.5f, 9, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroDerecha(3, 9, 0),
                            CrearNodoBolaFiltroArriba(4, 9, 0),
                            CrearNodoBolaFiltroDerecha(1, 9, 0),
                            CrearNodoTrozoDiamante(0, 9, 0, new List<NodoLlamaDiamante> {
                                CrearNodoInstanciarPrefabEscenario(6, 8, 0f, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarHielo),
                                CrearNodoBolaFiltroArriba(9, 9, 0)
                            })
                        }),
                        CrearNodoBolaSinFiltro(11, 9, 0)
                    })
                });
                break;

            case "0x45":
                hayLlamaDiamante = true;
                // Sequence is FiltroAbajo, FiltroDerecha, FiltroArriba, FiltroArriba,
                // FiltroDerecha, FiltroAbajo, FiltroArriba, SinFiltro (8). The scenery nodes pass
                // z as the int 0, which converts implicitly to float.
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(-1, 6, 0, new List<NodoLlamaDiamante> {
                    CrearNodoInstanciarPrefabEscenario(24, 8.15f, 0, InstanciarPrefabEscenario.TipoPrefabEscenario.BaldosaNoCaeAlPisarDesierto),
                    CrearNodoInstanciarPrefabEscenario(26, 8.15f, 0, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoInstanciarPrefabEscenario(27, 8.15f, 0, InstanciarPrefabEscenario.TipoPrefabEscenario.PinchoHorizontal),
                    CrearNodoTrozoDiamante(0, 6, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(6, 6, 0),
                        CrearNodoBolaFiltroDerecha(8.35f, 6, 0),
                        CrearNodoBolaFiltroArriba(11, 5.9f, 0),
                        CrearNodoTrozoDiamante(13.1f, 8, 0, new List<NodoLlamaDiamante> {
                            CrearNodoBolaFiltroArriba(16.35f, 8, 0),
                            CrearNodoBolaFiltroDerecha(19, 11.5f, 0),
                            CrearNodoBolaFiltroAbajo(18, 8.4f, 0),
                            CrearNodoBolaFiltroArriba(23.1f, 10, 0)
                        }),
                        CrearNodoBolaSinFiltro(25, 9, 0)
                    })
                });
                break;

            case "0x60":
                hayLlamaDiamante = true;
                // Sequence is FiltroDerecha, FiltroAbajo, FiltroAbajo, FiltroAbajo, FiltroDerecha,
                // FiltroArriba, FiltroArriba, FiltroDerecha, SinFiltro (9).
                posicionesCogerLlamaDiamante = CrearNodoDiamanteInicial(6, 11, 0, new List<NodoLlamaDiamante> {
                    CrearNodoBolaFiltroDerecha(11, 7, 0),
                    CrearNodoBolaFiltroAbajo(12.5f, 7, 0),
                    CrearNodoBolaFiltroAbajo(14.5f, 7, 0),
                    CrearNodoTrozoDiamante(17.5f, 8, 0, new List<NodoLlamaDiamante> {
                        CrearNodoBolaFiltroAbajo(25, 12, 0),
                        CrearNodoBolaFiltroDerecha(24, 10, 0),
                        CrearNodoBolaFiltroArriba(21, 9, 0),
                        CrearNodoBolaFiltroArriba(21.5f, 18, 0),
                        CrearNodoBolaFiltroDerecha(19, 18, 0)
                    }),
                    CrearNodoBolaSinFiltro(14.75f, 15, 0)
                });
                break;

            default:
                {
                    // Scenes without level data create no nodes, so secuenciaColor stays empty and
                    // posicionesCogerLlamaDiamante keeps its previous value.
                    hayLlamaDiamante = false;
                }
                break;
        }
    }

    /// <summary>
    /// Value type for one node of a level's tree. Only the DiamanteInicial, TrozoDiamante and
    /// AyudaOpcional builders give it a children list; every other node is a leaf with hijosNodo
    /// null. Copies of a node share the same list instance. The two valorNodo fields carry data for
    /// specific types and hold defaults for the others.
    /// </summary>
    public struct NodoLlamaDiamante {
        /// <summary>
        /// For the root node this is applied as localPosition under the "Nivel" object.
        /// </summary>
        public Vector3 posicion;

        /// <summary>
        /// Chosen by the CrearNodo* helper that built the node; PrefabSkinNodo maps it to a prefab.
        /// </summary>
        public TipoNodo tipoNodo;
        // Para MasTiempo, los segundos extra.
        public float valorNodo_float;
        // Para DestruirEscenario, el nombre del GameObject a destruir.
        public string valorNodo_string;

        /// <summary>
        /// Children in the order they were written; the ball entries among them were appended to
        /// secuenciaColor in that same order.
        /// </summary>
        public List<NodoLlamaDiamante> hijosNodo;
    }

    /// <summary>
    /// Tipo de nodo de la llama.
    /// </summary>
    public enum TipoNodo {
        /// <summary>
        /// Declared without explicit values, so members count from 0, DiamanteInicial = 0 through
        /// MasTiempo = 18. Inserting a member in the middle shifts every later value, which matters
        /// wherever these are stored or compared as integers.
        /// </summary>
        DiamanteInicial,
        TrozoDiamante,

        /// <summary>
        /// The four ball types match ControlBolaSecuenciaColor.ColorBola one to one through the
        /// CrearNodoBola* helpers.
        /// </summary>
        BolaFiltroDerecha,
        BolaFiltroAbajo,
        BolaFiltroArriba,
        BolaSinFiltro,

        AyudaOpcional,

        /// <summary>
        /// Scenery types, named the same as the InstanciarPrefabEscenario.TipoPrefabEscenario
        /// values that CrearNodoInstanciarPrefabEscenario maps from.
        /// </summary>
        Puente_FiltroDerecha,
        Puente_FiltroAbajo,
        BaldosaSaltarx2_FiltroDerecha,
        BaldosaSaltarx0_9_FiltroAbajo,
        BaldosaCaeAlPisarDesierto,
        BaldosaNoCaeAlPisarDesierto,
        BaldosaNoCaeAlPisarHielo,
        PinchoHorizontal,
        PinchoVerticalCueva,
        DestruirEscenario,
        /// <summary>
        /// Also the type given to unmapped scenery, and its skin is the fallback prefab in
        /// PrefabSkinNodo.
        /// </summary>
        TrozoFalso,
        MasTiempo
    }
}
