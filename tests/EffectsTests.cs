/*
 * Tests that build small hand-made scenes with the Escena helpers instead of a full level, then
 * drive single components with SendMessage, EngineLoop.Step or EngineLoop.Run and fixed screen
 * values. They cover trigger reactions (an animator flag, an explosion, falling-block dust that
 * shakes the camera), pickup and movement particles, background firecrackers with their fuse,
 * explosion and confetti colours, screen fitting on two device sizes, objects that hide or remove
 * themselves, and tween trials. Where a component reads its fields when it wakes, its root is
 * built inactive, wired and only then activated. Only the firecracker tests call Juego.Arrancar.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class EffectsTests
{
    /// <summary>
    /// A fresh object named "Personaje" with a BoxCollider on each call; the triggers receive its
    /// collider, unlike the "Suelo" object used for the dust.
    /// </summary>
    static Collider Personaje() { return new GameObject("Personaje", typeof(BoxCollider)).GetComponent<Collider>(); }

    [Fact]
    public void TriggersStartAnAnimatorActionAnExplosionAndDustThatShakesTheCamera()
    {
        Juego.NuevoProceso();
        var camara = Escena.Crear("/PackCamara", typeof(ControlCamara)).GetComponent<ControlCamara>();
        camara.personaje = Escena.Crear("/Personaje").transform;
        var accion = Escena.Crear("/Nivel/Accion", typeof(BoxCollider)).AddComponent<ActivarAccionAnimator>();
        accion.animator = Escena.Con<Animator>("/Nivel/Puerta");
        // numAccion "2" is the action whose animator bool "accion-2" is asserted after the
        // trigger.
        accion.numAccion = "2";
        var explosion = Escena.Crear("/Nivel/Mina", typeof(BoxCollider)).AddComponent<ActivarEfectoExplosion>();
        explosion.explosion = Escena.Con<ParticleSystem>("/Nivel/Mina/Explosion");
        explosion.skinOcultar = Escena.Crear("/Nivel/Mina/Skin");
        var polvo = Escena.Crear("/Nivel/Bloque", typeof(BoxCollider)).AddComponent<ActivarEfectoPolvoAlCaerUnBloque>();
        polvo.polvo1 = Escena.Con<ParticleSystem>("/Nivel/Bloque/Polvo1");
        polvo.polvo2 = Escena.Con<ParticleSystem>("/Nivel/Bloque/Polvo2");
        // One frame runs with every component in place before the camera mode is changed.
        EngineLoop.Step();
        camara.CambiarTipoCamara("nena", camara.personaje, true);

        accion.SendMessage("OnTriggerEnter", Personaje());
        Assert.True(accion.animator.GetBool("accion-2"));
        explosion.SendMessage("OnTriggerEnter", Personaje());
        Assert.True(explosion.explosion.isPlaying);
        Assert.False(explosion.skinOcultar.activeSelf);

        polvo.SendMessage("OnTriggerEnter", Personaje());
        // The character landing on the block plays no dust; only the "Suelo" collider starts both
        // dust systems.
        Assert.False(polvo.polvo1.isPlaying);
        polvo.SendMessage("OnTriggerEnter", new GameObject("Suelo", typeof(BoxCollider)).GetComponent<Collider>());
        Assert.True(polvo.polvo1.isPlaying && polvo.polvo2.isPlaying);
        Vector3 antes = camara.transform.position;
        bool movida = false;
        // Steps at most 20 frames and stops at the first one where the camera has left its
        // position, so the shake only has to start within that window.
        for (int i = 0; i < 20 && !movida; i++) { EngineLoop.Step(); movida = camara.transform.position != antes; }
        Assert.True(movida);
    }

    [Fact]
    public void ThePickupEffectAndTheParticlesWhenStillOrMoving()
    {
        Juego.NuevoProceso();
        // Built inactive so both components are wired before they wake; on activation the pickup
        // effect and the hidden skin are off.
        GameObject raiz = Escena.Inactivo("/Nivel/Objeto");
        var efecto = raiz.AddComponent<ControlEfectoAlCoger>();
        efecto.efectoAlCoger = Escena.Crear("/Nivel/Objeto/Efecto");
        var particulas = raiz.AddComponent<ControlParticulasMoverQuedarQuieto>();
        particulas.particulasQuieto = Escena.Con<ParticleSystem>("/Nivel/Objeto/Quieto");
        particulas.rastroMover = Escena.Con<ParticleSystem>("/Nivel/Objeto/Rastro");
        particulas.skinOcultarMientrasRastroMover = Escena.Crear("/Nivel/Objeto/Skin");
        Escena.Crear("/Nivel/Objeto/Referencia/Emisor", typeof(ParticleSystem), typeof(ControlEmisionParticulasQuieto));
        raiz.SetActive(true);
        Assert.False(efecto.efectoAlCoger.activeSelf);
        Assert.False(particulas.skinOcultarMientrasRastroMover.activeSelf);

        efecto.VerEfecto();
        Assert.True(efecto.efectoAlCoger.activeSelf);
        // Showing the effect moves it under /Nivel, out of the object it belongs to.
        Assert.Same(GameObject.Find("/Nivel").transform, efecto.efectoAlCoger.transform.parent);

        particulas.VerParticulasRastroMover(true);
        Assert.True(particulas.rastroMover.emission.enabled);
        // Turning the trail off shows the skin it hid.
        particulas.VerParticulasRastroMover(false);
        Assert.True(particulas.skinOcultarMientrasRastroMover.activeSelf);
        particulas.VerParticulasQuieto(true);
        Assert.True(particulas.particulasQuieto.emission.enabled);

        // The emitter under Referencia carries ControlEmisionParticulasQuieto; one frame later its
        // emission is off.
        ParticleSystem emisor = GameObject.Find("/Nivel/Objeto/Referencia/Emisor").GetComponent<ParticleSystem>();
        EngineLoop.Step();
        Assert.False(emisor.emission.enabled);
    }

    // a background firecracker with its look prefab and the explosion effect it clones
    static IdentidadPetardoAux PetardoDeFondo(float segundosMecha, float segundosExplosion)
    {
        // The look is built under an inactive /Prefabs root, with a body renderer of four named
        // materials and the lit fuse deep in its armature.
        Escena.Inactivo("/Prefabs");
        GameObject look = Escena.Crear("/Prefabs/Petardo");
        Escena.Crear("/Prefabs/Petardo/cuerpo", typeof(MeshRenderer)).GetComponent<Renderer>().sharedMaterials =
            Enumerable.Range(0, 4).Select(i => new Material(Shader.Find("Standard")) { name = "m" + i }).ToArray();
        Escena.Crear("/Prefabs/Petardo/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida", typeof(ParticleSystem));
        Escena.Crear("/Prefabs/Petardo/Animacion", typeof(Animator));
        GameObject explosion = Escena.Crear("/Efectos/explosion");
        Escena.Crear("/Efectos/explosion/luz-explota", typeof(Light));
        Escena.Crear("/Efectos/explosion/SpriteExplosion");
        Escena.Crear("/Efectos/explosion/ManchaPetardoExplotado");
        Escena.Crear("/Efectos/explosion/confeti", typeof(ParticleSystem), typeof(ModificarColorConfeti));
        // DesactivarEnAwake hides the explosion template at once, as the next line checks.
        explosion.AddComponent<DesactivarEnAwake>();
        Assert.False(explosion.activeSelf);
        GameObject raiz = Escena.Inactivo("/Fondo/PetardoAux");
        var aux = raiz.AddComponent<IdentidadPetardoAux>();
        aux.prefabsTipoPetardo = new[] { look.transform };
        // Min and max are set equal so the random times become fixed, e.g. a 1 s fuse and a 1 s
        // explosion.
        aux.minTiempoEncenderMecha = aux.maxTiempoEncenderMecha = segundosMecha;
        aux.minTiempoExplosion = aux.maxTiempoExplosion = segundosExplosion;
        raiz.SetActive(true);
        return aux;
    }

    [Fact]
    public void ABackgroundFirecrackerGetsARandomLookLightsItsFuseAndExplodesInItsColours()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        IdentidadPetardoAux aux = PetardoDeFondo(1f, 1f);
        // A copy of the firecracker, so two of them share the only look in prefabsTipoPetardo.
        GameObject.Instantiate(aux.gameObject); // another one with the same look
        EngineLoop.Step();
        // The look appears under the firecracker as "personaje", fuse unlit, and no body material
        // is left white.
        Transform mecha = aux.transform.Find("personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida");
        Assert.False(mecha.gameObject.activeSelf);
        Color[] colores = aux.transform.Find("personaje/cuerpo").GetComponent<Renderer>().materials.Select(m => m.color).ToArray();
        Assert.DoesNotContain(Color.white, colores);

        // At 1.1 s the fuse is lit; 1.2 s later the firecracker is inactive and an explosion clone
        // stands at its position under /Fondo.
        EngineLoop.Run(1.1f);
        Assert.True(mecha.gameObject.activeSelf);
        EngineLoop.Run(1.2f);
        Assert.False(aux.gameObject.activeSelf);
        GameObject explosion = GameObject.Find("/Fondo/explosion(Clone)");
        Assert.Equal(aux.transform.position, explosion.transform.position);
        var confeti = explosion.transform.Find("confeti").GetComponent<ParticleSystem>().main.startColor;
        Assert.Equal(ParticleSystemGradientMode.RandomColor, confeti.mode);
        // The confetti colours are the body's four material colours in order, and the /Efectos
        // template stays hidden.
        Assert.Equal(colores, confeti.gradient.colorKeys.Select(k => k.color));
        Assert.Equal(new[] { 0.25f, 0.5f, 0.75f, 1f }, confeti.gradient.colorKeys.Select(k => k.time)); // a fixed gradient's key ends its colour's band: equal bands
        Assert.False(Escena.Buscar("/Efectos/explosion").activeSelf);
    }

    [Fact]
    public void OnTheFirstLevelBackgroundFirecrackersWaitForTheTutorialAndAreHiddenInPinyata()
    {
        Juego.NuevoProceso();
        Juego.Arrancar();
        GestorPartida.nivelSel = 0;
        EscenaJuego.Crear();
        // The hook adds the tutorial object with a BoxCollider when the level loads, so it can be
        // touched later.
        EscenaJuego.alCargarNivel = nivel => Escena.Crear("/Nivel/Nivel0x0ControlTutorial", typeof(BoxCollider), typeof(Nivel0x0ControlTutorial));
        EngineLoop.Run(8f);
        IdentidadPetardoAux aux = PetardoDeFondo(0.5f, 0.5f);
        // After 2 s the 0.5 s fuse is still unlit, because the player has not moved yet; one move
        // lights it.
        EngineLoop.Run(2f);
        Transform mecha = aux.transform.Find("personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5/mecha-encendida");
        Assert.False(mecha.gameObject.activeSelf); // the player's fuse is not lit yet
        EscenaJuego.Mover(1f);
        Assert.True(mecha.gameObject.activeSelf);
        EngineLoop.Run(3f);
        Assert.True(aux.gameObject.activeSelf); // no explosion until the player passes the tutorial's point
        // Touching the tutorial object lets the firecracker explode within the next second.
        EscenaJuego.TocadoPorPersonaje(GameObject.Find("/Nivel/Nivel0x0ControlTutorial"));
        EngineLoop.Run(1f);
        Assert.False(aux.gameObject.activeSelf);

        Juego.NuevoProceso();
        // Resets the "5-juego" scene before the pinyata part so objects of the story run are not
        // reused.
        UnityEngine.SceneManagement.SceneManager.Reset("5-juego");
        Juego.Arrancar();
        GestorPartida.tipoJuegoSel = GestorPartida.LVL_TIPO_PINYATA;
        GestorPartida.nivelSel = 0;
        aux = PetardoDeFondo(0.5f, 0.5f);
        EngineLoop.Step();
        // In pinyata the firecracker is hidden after a single frame.
        Assert.False(aux.gameObject.activeSelf);
    }

    [Fact]
    public void ScreenFittingOnATabletAndOnAPhone()
    {
        foreach (bool tableta in new[] { true, false })
        {
            Juego.NuevoProceso();
            // Tablet: 2048x1536 at 264 dpi; phone: 1334x750 at 326 dpi.
            Screen.width = tableta ? 2048 : 1334;
            Screen.height = tableta ? 1536 : 750;
            Screen.dpi = tableta ? 264f : 326f;
            var direccion = Escena.Crear("/UI/Direccion", typeof(AdaptarDireccionConBotonesSegunTipoDispositivo));
            var escala = Escena.Crear("/UI/Escala", typeof(AdaptarScaleUISegunTipoDispositivo));
            var relativo = Escena.Crear("/UI/Relativo");
            relativo.transform.position = new Vector3(400f, 0f, 0f);
            // Forces the relative-width object's scale to 100, which gives the 50 (half of it)
            // used in the expected position below.
            relativo.AddComponent<PosicionRelativaAncho>().localScaleXForzado = 100f;
            var boton = Escena.Crear("/UI/Boton", typeof(RectTransform), typeof(AddBoxColliderParaUIConTouchScript));
            ((RectTransform)boton.transform).sizeDelta = new Vector2(300f, 120f);
            var eventos = Escena.Crear("/UI/EventSystem", typeof(EventSystem), typeof(PhysicalDragThreshold));
            EngineLoop.Step();

            // Diagonal in inches from the tablet values: 2048/264 ≈ 7.76 and 1536/264 ≈ 5.82 give
            // ≈ 9.70; (9.70 - 6) / 3.5 ≈ 1.06 is capped to 1. The factor is used only in the
            // tablet case.
            float factor = Mathf.Min((Mathf.Sqrt(Mathf.Pow(2048f / 264f, 2) + Mathf.Pow(1536f / 264f, 2)) - 6f) / 3.5f, 1f);
            // With factor 1 the tablet expects 0.675 for the direction buttons and 0.75 for the UI
            // scale; the phone keeps 1.
            Assert.Equal(tableta ? 1f - 0.325f * factor : 1f, direccion.transform.localScale.x, 3);
            Assert.Equal(tableta ? 1f - 0.25f * factor : 1f, escala.transform.localScale.x, 3);
            // Tablet: 2048·0.75/1536 = 1, so x stays 400; phone: 1334·0.75/750 ≈ 1.334, so x ≈
            // 450·1.334 - 50 ≈ 550.3.
            float conversion = (Screen.width * 768f / 1024f) / Screen.height;
            Assert.Equal((400f + 50f) * conversion - 50f, relativo.transform.position.x, 2);
            // The collider takes the RectTransform's size, with a depth of 1.
            Assert.Equal(new Vector3(300f, 120f, 1f), boton.GetComponent<BoxCollider>().size);
            // Half a centimetre in pixels, truncated: 0.5·264/2.54 ≈ 51.97 gives 51 on the tablet,
            // and 326 dpi gives 64 on the phone.
            Assert.Equal((int)(0.5f * Screen.dpi / 2.54f), eventos.GetComponent<EventSystem>().pixelDragThreshold);
        }
    }

    [Fact]
    public void HousekeepingObjectsHideOrRemoveThemselves()
    {
        Juego.NuevoProceso();
        Escena.Crear("/Basura", typeof(DestruirEnAwake));
        var oculto = Escena.Crear("/Oculto", typeof(DesactivarEnAwake));
        GameObject visible = Escena.Inactivo("/Visible");
        // desactivar is set while the object is inactive, so the component wakes with it already
        // false and leaves the object shown.
        visible.AddComponent<DesactivarEnAwake>().desactivar = false;
        visible.SetActive(true);
        EngineLoop.Step();
        Assert.Null(Escena.Buscar("/Basura"));
        Assert.False(oculto.activeSelf);
        Assert.True(visible.activeSelf);
    }

    [Fact]
    public void TheTweenTrialsMoveRotateAndFollowAPath()
    {
        Juego.NuevoProceso();
        // Empty SinFiltro and filter objects under /Nivel; after one step the cube sits two levels
        // below "Nivel".
        Escena.Crear("/Nivel/SinFiltro");
        foreach (string f in new[] { "FiltroDerecha", "FiltroIzquierda", "FiltroArriba" }) Escena.Crear("/Nivel/" + f);
        var cubo = Escena.Crear("/Cubo", typeof(MeshRenderer));
        cubo.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        cubo.AddComponent<PruMoverCuboDOTween>();
        var rotar = Escena.Crear("/Rotar", typeof(PruRotarCuboDOTween));
        var camino = Escena.Crear("/Camino", typeof(Polyline)).GetComponent<Polyline>();
        camino.nodes = new System.Collections.Generic.List<Vector3> { new Vector3(2f, 0f, 0f), new Vector3(6f, 0f, 0f), new Vector3(6f, 0f, 4f) };
        camino.duracionRecorrido = 2f;
        var viajero = Escena.Inactivo("/Viajero");
        viajero.AddComponent<PruPathDOTween>().camino1 = camino;
        viajero.SetActive(true);
        EngineLoop.Step();
        Assert.Equal("Nivel", cubo.transform.parent.parent.name);
        Vector3 inicio = cubo.transform.position;

        // After 0.5 s the cube has moved and the traveller is past x = 2.
        EngineLoop.Run(0.5f);
        Assert.NotEqual(inicio, cubo.transform.position);
        Assert.InRange(rotar.transform.localEulerAngles.y, 260f, 290f); // three quarters of the turn at half time (OutQuad)
        Assert.True(viajero.transform.position.x > 2f); // forward from its first node
        // 2.1 s in total exceeds the 2 s duracionRecorrido, so the traveller rests on the last
        // node with no pitch.
        EngineLoop.Run(1.6f);
        Assert.Equal(new Vector3(6f, 0f, 4f), viajero.transform.position);
        Assert.Equal(0f, viajero.transform.localEulerAngles.x, 3);
    }
}
