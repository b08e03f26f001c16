// The "5-juego" scene as the editor lays it out (firecracker, menus, panels, camera, level loader) and
// the level scenes it loads additively: a "Nivel" with its DatosNivel, filter scenery and water.
using System;
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the main game scene for tests, with objects at the paths the game's components use, and
/// drives the firecracker through input or simulated trigger messages. Crear must run before any
/// level loads, because it registers the handler that builds "Nivel" on each additive load. Crear
/// also clears alCargarNivel, so a test must set its callback after calling Crear.
/// </summary>
static class EscenaJuego
{
    /// <summary>
    /// Nivel calls this with the new "Nivel" object once its data, sceneries, floor and water
    /// exist, so a callback can add children under "/Nivel/..." paths. When it is null, Nivel adds
    /// nothing more.
    /// </summary>
    public static Action<GameObject> alCargarNivel; // a test adds what its level holds

    /// <summary>
    /// Creates an object at "/Prefabs/" + nombre with the given components and returns it.
    /// </summary>
    public static GameObject Prefab(string nombre, params Type[] componentes)
    {
        // GameObject.Find skips inactive objects, so Escena.Buscar is also checked before the root
        // is created; without it a second "/Prefabs" could be made. The root is created inactive,
        // so everything put under it is inactive in the hierarchy and its scripts don't start.
        if (GameObject.Find("/Prefabs") == null && Escena.Buscar("/Prefabs") == null) Escena.Inactivo("/Prefabs");
        return Escena.Crear("/Prefabs/" + nombre, componentes);
    }

    // the look of a firecracker: body, fuse with its particles and smoke, and the animator
    static Transform PrefabPetardo()
    {
        GameObject petardo = Prefab("Petardo");
        // The body's renderer gets two shared materials, each a new Standard-shader material,
        // named "a" and "b".
        Escena.Crear("/Prefabs/Petardo/cuerpo", typeof(MeshRenderer)).GetComponent<Renderer>().sharedMaterials =
            new[] { new Material(Shader.Find("Standard")) { name = "a" }, new Material(Shader.Find("Standard")) { name = "b" } };
        // The deep path nests the lit-fuse particle system under a chain of bone objects, and its
        // smoke sits as a child of it.
        Escena.Crear("/Prefabs/Petardo/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida", typeof(ParticleSystem));
        Escena.Crear("/Prefabs/Petardo/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida/humo-mecha", typeof(ParticleSystem));
        Escena.Crear("/Prefabs/Petardo/Armature/espalda0/espalda1/cabeza/mecha1/humillo");
        Escena.Crear("/Prefabs/Petardo/Animacion", typeof(Animator));
        return petardo.transform;
    }

    /// <summary>
    /// The objects whose components need references (the character, the menu and the level loader)
    /// are created inactive, wired, and only then activated. Unity doesn't call Awake or OnEnable
    /// on a component of an inactive object until it is activated, so those methods already see the
    /// assigned fields.
    /// </summary>
    public static void Crear()
    {
        // Each name gets one object with an AudioSource under "/Sonidos". Tests check, for
        // example, that "/Sonidos/FiltroAbajoOn" is playing after the Abajo filter is switched on.
        Escena.Sonidos();
        foreach (string s in new[] { "Pasos", "Salto", "Chapuzon", "RecogerTrozoDiamante", "RecogerDiamanteFinal", "RecogerFiltro", "RecogerHelice",
            "FiltroIzquierdaOn", "FiltroIzquierdaOff", "FiltroDerechaOn", "FiltroDerechaOff", "FiltroArribaOn", "FiltroArribaOff", "FiltroAbajoOn", "FiltroAbajoOff" })
            Escena.Crear("/Sonidos/" + s, typeof(AudioSource));
        // This is made before the character so that IdentidadPetardo's single-entry prefab list
        // can point at it.
        Transform prefabPetardo = PrefabPetardo();

        GameObject personaje = Escena.Inactivo("/Personaje");
        personaje.AddComponent<Rigidbody>();
        personaje.AddComponent<BoxCollider>();
        Escena.Crear("/Personaje/BlobShadowProjector");
        var control = personaje.AddComponent<ControlPersonaje>();
        personaje.AddComponent<IdentidadPetardo>().prefabsTipoPetardo = new[] { prefabPetardo };
        // The left and right controls carry press, release and transform gestures. The direction
        // control only carries a transform gesture.
        control.derecha = Escena.Crear("/Controles/Derecha", typeof(PressGesture), typeof(ReleaseGesture), typeof(TransformGesture));
        control.izquierda = Escena.Crear("/Controles/Izquierda", typeof(PressGesture), typeof(ReleaseGesture), typeof(TransformGesture));
        control.direccion = Escena.Crear("/Controles/Direccion", typeof(TransformGesture));
        control.efectoSalpicar = Escena.Crear("/Efectos/Salpicar");
        control.efectoExplosion = Escena.Crear("/Efectos/Explosion");
        Escena.Crear("/Efectos/Explosion/luz-explota", typeof(Light));
        Escena.Crear("/Efectos/Explosion/SpriteExplosion");
        Escena.Crear("/Efectos/Explosion/ManchaPetardoExplotado");
        control.panelIndicadorMovimiento = Escena.Con<RectTransform>("/Controles/IndicadorMovimiento");
        control.indicadorMovimientoHorizontal = Escena.Con<Slider>("/Controles/IndicadorMovimiento/Slider");
        // Activated only after every ControlPersonaje field above has been set.
        personaje.SetActive(true);

        GameObject menu = Escena.Inactivo("/Menu");
        Escena.Crear("/Menu/MenuControles/Direccion/DireccionConBotones");
        Escena.Crear("/Menu/MenuControles/Filtros/FiltrosConBotones");

        var filtros = Escena.Crear("/Menu/FiltrosColor", typeof(ControlFiltrosColor)).GetComponent<ControlFiltrosColor>();
        filtros.filtroIzquierda = Escena.Crear("/Menu/FiltrosColor/FiltroIzquierda");
        filtros.filtroDerecha = Escena.Crear("/Menu/FiltrosColor/FiltroDerecha");
        filtros.filtroArriba = Escena.Crear("/Menu/FiltrosColor/FiltroArriba");
        filtros.filtroAbajo = Escena.Crear("/Menu/FiltrosColor/FiltroAbajo");
        // These fields are set by name, for example "botonFiltroIzquierdaOnOff". Type.GetField
        // returns null when no public field has that name, so renaming a field makes SetValue
        // throw here. Each button carries a PressGesture, which tests press directly.
        foreach (string b in new[] { "Izquierda", "Derecha", "Arriba", "Abajo" })
            typeof(ControlFiltrosColor).GetField("botonFiltro" + b + "OnOff").SetValue(filtros,
                Escena.Crear("/Menu/MenuControles/Filtros/FiltrosConBotones/Boton" + b, typeof(PressGesture), typeof(MeshRenderer)));
        filtros.personaje = personaje.transform;
        filtros.camaraPersonaje = Escena.Con<Camera>("/PackCamara/Camara");
        filtros.camaraPrincipalFiltro = Escena.Con<Camera>("/Menu/CamaraFiltro");
        // Only Derecha, Arriba and Abajo get a background; the left filter has none. Each
        // background gets five materials of the "Filtro" shader, named by side and index, from
        // "Arriba0" to "Arriba4" for example.
        foreach (string f in new[] { "Derecha", "Arriba", "Abajo" })
        {
            var fondo = Escena.Crear("/Menu/FiltrosColor/Filtro" + f + "/Fondo", typeof(MeshRenderer), typeof(MaterialFitroFondoSegunEscenario)).GetComponent<MaterialFitroFondoSegunEscenario>();
            fondo.materialesEscenario = Enumerable.Range(0, 5).Select(i => new Material(Shader.Find("Filtro")) { name = f + i }).ToArray();
            // Stored through the field named "materialFitro" + side + "FondoSegunEscenario". A
            // field name that doesn't exist makes SetValue throw, as with the buttons above.
            typeof(ControlFiltrosColor).GetField("materialFitro" + f + "FondoSegunEscenario").SetValue(filtros, fondo);
        }

        // The energy menu holds the countdown and its effect, the time indicator with its slider,
        // and a marker and a star for each of the three medals. The indicator's Texto is where the
        // filter tests read a time such as "17.0".
        var energia = Escena.Crear("/Menu/MenuEnergia", typeof(ControlMenuEnergia)).GetComponent<ControlMenuEnergia>();
        energia.cuentaAtras = Escena.Crear("/Menu/MenuEnergia/CuentaAtras");
        energia.efectoVisualCuentaAtras = Escena.Crear("/Menu/MenuEnergia/EfectoCuentaAtras");
        energia.panelIndicadorTiempo = Escena.Crear("/Menu/MenuEnergia/Indicador");
        energia.indicadorTiempo = Escena.Con<Slider>("/Menu/MenuEnergia/Indicador/Slider");
        energia.marcadorMedallaHonor = Escena.Crear("/Menu/MenuEnergia/Indicador/MarcadorHonor").transform;
        energia.marcadorMedallaPlata = Escena.Crear("/Menu/MenuEnergia/Indicador/MarcadorPlata").transform;
        energia.marcadorMedallaBronce = Escena.Crear("/Menu/MenuEnergia/Indicador/MarcadorBronce").transform;
        energia.estrellaMedallaHonor = Escena.Crear("/Menu/MenuEnergia/Indicador/EstrellaHonor");
        energia.estrellaMedallaPlata = Escena.Crear("/Menu/MenuEnergia/Indicador/EstrellaPlata");
        energia.estrellaMedallaBronce = Escena.Crear("/Menu/MenuEnergia/Indicador/EstrellaBronce");
        energia.textoTiempoMarcador = Escena.Con<Text>("/Menu/MenuEnergia/Indicador/Texto");

        Escena.Crear("/Menu/MenuCamera", typeof(Camera));
        // A single object carries both the panel control and the focus control.
        GameObject paneles = Escena.Crear("/Menu/PanelesUI", typeof(ControlPanelesUI), typeof(ControlFocoJuego));
        Escena.Crear("/Menu/PanelesUI/CanvasUI-MarcadorTiempo/PanelSup/PanelIndicadorTiempo");
        var foco = paneles.GetComponent<ControlFocoJuego>();
        // Every public field of ControlFocoJuego typed ControlFocoBoton[] gets an empty array
        // instead of staying null, so this scene offers no buttons to focus.
        foreach (var f in typeof(ControlFocoJuego).GetFields().Where(f => f.FieldType == typeof(ControlFocoBoton[]))) f.SetValue(foco, new ControlFocoBoton[0]);
        var ui = paneles.GetComponent<ControlPanelesUI>();
        ui.panelEvitarInteraccionUsuario = Escena.Crear("/Menu/PanelesUI/PanelEvitarInteraccionUsuario");
        ui.panelFondo = Escena.Crear("/Menu/PanelesUI/PanelFondo", typeof(CanvasGroup), typeof(BoxCollider));
        // Panel builds each panel with Text objects at the listed relative paths, and each panel
        // starts inactive.
        ui.panelActo = Panel("PanelActo", "Titulo");
        ui.panelNombrePetardo = Panel("PanelNombrePetardo", "Nombre");
        ui.miniPanelNombrePetardo = Panel("MiniPanelNombrePetardo", "Nombre");
        ui.panelPregunta = Panel("PanelPregunta", "Contenido/PanelCentral/TextoPregunta", "Contenido/Botones/Cancelar/Text", "Contenido/Botones/Aceptar/Text");
        ui.panelFinNivel = Panel("PanelFinNivel", "PanelCentral/Titulo", "PanelCentral/Tiempo");
        ui.panelFinNivelPinyata = Panel("PanelFinNivelPinyata", "PanelCentral/Titulo", "PanelCentral/Tiempo");
        // These are the medal and record markers of the end-of-level panel. The pinyata version
        // only gets the record marker.
        foreach (string m in new[] { "MedallaHonor", "MedallaPlata", "MedallaBronce", "NuevoRecord" }) Escena.Crear("/Menu/PanelesUI/PanelFinNivel/PanelCentral/" + m);
        Escena.Crear("/Menu/PanelesUI/PanelFinNivelPinyata/PanelCentral/NuevoRecord");
        ui.panelVidas = Panel("PanelVidas", "MargenesSeguridad/PanelCentral/Titulo", "MargenesSeguridad/PanelCentral/NumPetardosAnterior", "MargenesSeguridad/PanelCentral/NumPetardosActual");
        var debug = Escena.Crear("/Menu/PanelesUI/CanvasUIAux/PanelDebug", typeof(ControlPanelDebug)).GetComponent<ControlPanelDebug>();
        debug.contenidoPanelDebug = Escena.Crear("/Menu/PanelesUI/CanvasUIAux/PanelDebug/Contenido");
        debug.scrollRectDebug = Escena.Con<ScrollRect>("/Menu/PanelesUI/CanvasUIAux/PanelDebug/Contenido/Scroll");
        debug.textoDebug = Escena.Con<Text>("/Menu/PanelesUI/CanvasUIAux/PanelDebug/Contenido/Scroll/Texto");

        // finPuzzle gets the UI panels here and gets the level loader further down, once that
        // component exists.
        var finPuzzle = Escena.Crear("/Menu/MenuFinPuzzle", typeof(ControlMenuFinPuzzle)).GetComponent<ControlMenuFinPuzzle>();
        finPuzzle.controlPanelesUI = ui;
        menu.SetActive(true);

        // The camera control follows the character's transform.
        Escena.Crear("/PackCamara", typeof(ControlCamara)).GetComponent<ControlCamara>().personaje = personaje.transform;
        Escena.Crear("/PackCamara/FondoSkyBox");

        // The loader gets its four components while it is inactive. Its prefabs and
        // colour-sequence slots are also filled before it is activated below.
        GameObject cargador = Escena.Inactivo("/ControlCargaNiveles");
        var diamante = cargador.AddComponent<ControlDiamanteExtra>();
        var llama = cargador.AddComponent<ControlLlamaDiamante>();
        cargador.AddComponent<InstanciarPrefabEscenario>();
        finPuzzle.controlCargaNiveles = cargador.AddComponent<ControlCargaNiveles>();
        diamante.prefabDiamanteExtra = PrefabDiamanteExtra();
        PrefabsLlamaDiamante(llama, cargador.GetComponent<InstanciarPrefabEscenario>());
        llama.panelSecuenciaColores = Escena.Crear("/Menu/SecuenciaColores");
        // Six Image slots, "/Menu/SecuenciaColores/Color0" to "Color5", in index order.
        llama.imageSecuenciaColor = Enumerable.Range(0, 6).Select(i => Escena.Con<Image>("/Menu/SecuenciaColores/Color" + i)).ToArray();
        cargador.SetActive(true);
        // Cleared so that a callback left by an earlier test doesn't run on this scene's level.
        alCargarNivel = null;
        // Only additive loads build a level, so loading a scene in single mode adds none. Each
        // additive load builds a new "Nivel" and then runs alCargarNivel.
        SceneManager.sceneLoaded += (escena, modo) => { if (modo == LoadSceneMode.Additive) Nivel(); };
    }

    /// <summary>
    /// Creates "/Menu/PanelesUI/" + nombre with a CanvasGroup and a Text at each relative path,
    /// then hides it. For example, Panel("PanelActo", "Titulo") yields an inactive
    /// "/Menu/PanelesUI/PanelActo" with a Text at ".../PanelActo/Titulo".
    /// </summary>
    static GameObject Panel(string nombre, params string[] textos)
    {
        GameObject panel = Escena.Crear("/Menu/PanelesUI/" + nombre, typeof(CanvasGroup));
        foreach (string t in textos) Escena.Con<Text>("/Menu/PanelesUI/" + nombre + "/" + t);
        panel.SetActive(false);
        return panel;
    }

    // the diamond flame's node with its pickup effect, skins, trails with their particles, balls of each
    // colour (a coloured one vanishes with its filter) and the scenery pieces it spawns
    static void PrefabsLlamaDiamante(ControlLlamaDiamante llama, InstanciarPrefabEscenario instanciar)
    {
        llama.prefabNodoLlamaDiamante = Prefab("NodoLlama", typeof(SphereCollider), typeof(RecogerLlamaDiamante), typeof(ControlEfectoAlCoger)).transform;
        llama.prefabNodoLlamaDiamante.GetComponent<ControlEfectoAlCoger>().efectoAlCoger = Escena.Crear("/Prefabs/NodoLlama/EfectoAlCoger");
        // Each public field whose name starts with "prefabSkin" or "prefabRastro" gets a prefab
        // named after the field itself. Only the trail fields then get a
        // ControlParticulasMoverQuedarQuieto on that same path, holding the moving trail, the
        // still particles and the skin that is hidden while moving.
        foreach (var campo in typeof(ControlLlamaDiamante).GetFields().Where(f => f.Name.StartsWith("prefabSkin") || f.Name.StartsWith("prefabRastro")))
        {
            campo.SetValue(llama, Prefab(campo.Name).transform);
            if (!campo.Name.StartsWith("prefabRastro")) continue;
            var particulas = Escena.Crear("/Prefabs/" + campo.Name, typeof(ControlParticulasMoverQuedarQuieto)).GetComponent<ControlParticulasMoverQuedarQuieto>();
            particulas.rastroMover = Escena.Con<ParticleSystem>("/Prefabs/" + campo.Name + "/Rastro");
            particulas.particulasQuieto = Escena.Con<ParticleSystem>("/Prefabs/" + campo.Name + "/Quieto");
            particulas.skinOcultarMientrasRastroMover = Escena.Crear("/Prefabs/" + campo.Name + "/Skin");
        }
        // One ball is made per ColorBola value and stored in the field "prefabBola" + value name.
        // The SinFiltro ball is a plain prefab. Every other colour is built by
        // FilterTests.PiezaFiltro, so it carries a block collider and an appear/vanish control.
        foreach (ControlBolaSecuenciaColor.ColorBola color in Enum.GetValues(typeof(ControlBolaSecuenciaColor.ColorBola)))
        {
            string ruta = "/Prefabs/Bola" + color;
            GameObject bola = color == ControlBolaSecuenciaColor.ColorBola.SinFiltro ? Prefab("Bola" + color) : FilterTests.PiezaFiltro(ruta);
            var control = bola.AddComponent<ControlBolaSecuenciaColor>();
            control.colorBola = color;
            control.skinRecoger = Escena.Crear(ruta + "/SkinRecoger");
            control.colliderRecoger = Escena.Con<SphereCollider>(ruta + "/SkinRecoger/Recoger");
            control.skinExplotar = Escena.Crear(ruta + "/SkinExplotar");
            control.colliderExplotar = Escena.Con<SphereCollider>(ruta + "/SkinExplotar/Explotar");
            control.particulas = Escena.Crear(ruta + "/Particulas");
            control.sombra = Escena.Crear(ruta + "/Sombra");
            // The true argument lets the search include inactive children, which everything under
            // the inactive "/Prefabs" root is. On coloured balls it finds the control that
            // PiezaFiltro put under "AparecerDesaparecer".
            control.controlAparecerDesaparecer = bola.GetComponentInChildren<ControlAparecerDesaparecer>(true);
            typeof(ControlLlamaDiamante).GetField("prefabBola" + color).SetValue(llama, bola.transform);
        }
        // Enum.GetNames lists names ordered by their values, so the array lines up with
        // TipoPrefabEscenario when its values run from zero without gaps. Names containing
        // "_Filtro", such as "Puente_FiltroDerecha", become filter pieces. All other names become
        // a plain object with a BoxCollider, each at "/Prefabs/" + name.
        instanciar.prefabsEscenario = Enum.GetNames(typeof(InstanciarPrefabEscenario.TipoPrefabEscenario))
            .Select(tipo => (tipo.Contains("_Filtro") ? FilterTests.PiezaFiltro("/Prefabs/" + tipo) : Prefab(tipo, typeof(BoxCollider))).transform).ToArray();
    }

    // the extra diamond of story mode, as its prefab holds it
    static Transform PrefabDiamanteExtra()
    {
        GameObject d = Prefab("DiamanteExtra", typeof(SphereCollider));
        var r = d.AddComponent<RecogerDiamanteExtra>();
        // thisCollider is the same SphereCollider the prefab was created with.
        r.thisCollider = d.GetComponent<SphereCollider>();
        r.skinTrozoDiamante = Escena.Crear("/Prefabs/DiamanteExtra/Trozo");
        r.marcaProximoIzq = Escena.Crear("/Prefabs/DiamanteExtra/MarcaIzq");
        r.marcaProximoDer = Escena.Crear("/Prefabs/DiamanteExtra/MarcaDer");
        r.mechaEncendida = Escena.Con<ParticleSystem>("/Prefabs/DiamanteExtra/Mecha");
        r.rastroHumo = Escena.Con<ParticleSystem>("/Prefabs/DiamanteExtra/Humo");
        r.skinDiamanteFinal = Escena.Crear("/Prefabs/DiamanteExtra/Final");
        r.efectoRecogerDiamanteFinal = Escena.Crear("/Prefabs/DiamanteExtra/EfectoFinal");
        r.sombra = Escena.Crear("/Prefabs/DiamanteExtra/Sombra");
        return d.transform;
    }

    // the level scene: "Nivel" with its data, the four filter sceneries, the floor and the water
    static void Nivel()
    {
        GameObject nivel = new GameObject("Nivel");
        var datos = nivel.AddComponent<DatosNivel>();
        // The medal thresholds rise from honour at 2 s, through silver at 3 s, to bronze at 4 s.
        // nivelEnergiaInicial is 75 and the character is placed at (1, 6, 0).
        datos.nivelEnergiaInicial = 75;
        datos.segundosObtenerMedallaHonor = 2f;
        datos.segundosObtenerMedallaPlata = 3f;
        datos.segundosObtenerMedallaBronce = 4f;
        datos.posicionInicialPersonaje = new Vector3(1f, 6f, 0f);
        // Four empty scenery roots, one per filter side. The filter tests add a Bloque under the
        // Derecha root and a Puente under the Abajo root.
        foreach (string f in new[] { "Derecha", "Izquierda", "Arriba", "Abajo" }) Escena.Crear("/Nivel/EscenarioFiltro" + f);
        Escena.Crear("/Nivel/Suelo", typeof(BoxCollider));
        // The water's collider is a trigger, so Unity reports contact with it through OnTrigger
        // messages rather than collisions.
        Escena.Crear("/Nivel/agua", typeof(BoxCollider)).GetComponent<BoxCollider>().isTrigger = true;
        // Runs last, after the standard pieces exist. The null-conditional call skips it when no
        // test has set a callback.
        alCargarNivel?.Invoke(nivel);
    }

    // the player holds the stick to the right for a while
    public static void Mover(float segundos)
    {
        // The axis is set back to 0 afterwards so that later engine steps don't keep moving the
        // character.
        Input.SetAxis("Horizontal", 1f);
        EngineLoop.Run(segundos);
        Input.SetAxis("Horizontal", 0f);
    }

    /// <summary>
    /// GameObject.Find ignores inactive objects, so these lookups throw a NullReferenceException if
    /// the object is missing or inactive.
    /// </summary>
    public static ControlPersonaje Personaje() { return GameObject.Find("/Personaje").GetComponent<ControlPersonaje>(); }

    public static ControlPanelesUI Paneles() { return GameObject.Find("/Menu/PanelesUI").GetComponent<ControlPanelesUI>(); }

    // an object of the level is touched by the firecracker (the physics engine tells the object)
    public static void TocadoPorPersonaje(GameObject objeto)
    {
        // Delivers OnTriggerEnter to every component of objeto that defines it, with the
        // character's collider as the argument, as if the character had entered that trigger.
        objeto.SendMessage("OnTriggerEnter", GameObject.Find("/Personaje").GetComponent<Collider>());
    }

    // the firecracker touches a trigger of the level (as the physics engine would report it)
    public static void Tocar(string nombre, string mensaje = "OnTriggerEnter")
    {
        // Uses the Collider of "/Nivel/" + nombre when that object is found. Otherwise it passes a
        // new root object of that name with a BoxCollider, which sits outside "/Nivel".
        Collider trigger = GameObject.Find("/Nivel/" + nombre)?.GetComponent<Collider>() ?? new GameObject(nombre, typeof(BoxCollider)).GetComponent<Collider>();
        // The message goes to the character, the opposite direction from TocadoPorPersonaje.
        // mensaje can name another trigger message, such as "OnTriggerExit".
        GameObject.Find("/Personaje").SendMessage(mensaje, trigger);
    }
}
