/*
 * Tests level pieces: gravity triggers, falling tiles, moving platforms, the balance, the
 * equaliser block, the pulley, self-destruct, the propeller and the axis corners. Most tests use
 * NivelCon, which boots a game, selects level 1 and creates the game scene. It registers a
 * callback that adds the test's pieces when the level loads, then runs 8 simulated seconds.
 * Contacts are simulated with EscenaJuego.TocadoPorPersonaje, or by sending OnTriggerEnter or
 * OnCollisionEnter messages with a collider or a Collision built here. Player moves are simulated
 * with EscenaJuego.Mover. The balance, pulley and self-destruct tests build their objects
 * directly, without a level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PiecesTests
{
    // a level of the game scene holding the pieces a test adds
    static void NivelCon(System.Action<GameObject> piezas)
    {
        Juego.NuevoProceso();
        Juego.Arrancar().ActualizarOpcionVidasInfinitas(true);
        GestorPartida.nivelSel = 1;
        EscenaJuego.Crear();
        // The callback is assigned after the scene is created but before the run, so it is already
        // in place when the level loads during those 8 seconds.
        EscenaJuego.alCargarNivel = piezas;
        EngineLoop.Run(8f);
    }

    /// <summary>
    /// Builds a new Collision on every call, against the player's collider.
    /// </summary>
    static Collision ChoqueConPersonaje() { return new Collision(GameObject.Find("/Personaje").GetComponent<Collider>(), new Vector3(2f, 5f, 0f)); }

    [Fact]
    public void GravityStartsAfterTheFirstMoveByTimeOrWhenSomethingPassesItsTrigger()
    {
        NivelCon(nivel =>
        {
            Escena.Crear("/Nivel/PorTiempo", typeof(Rigidbody)).GetComponent<Rigidbody>().useGravity = false;
            Escena.Crear("/Nivel/PorTiempo", typeof(ProgramarMomentoInicioGravedad)).GetComponent<ProgramarMomentoInicioGravedad>().segundosEsperaIniciarGravedad = 1f;
            var porPaso = Escena.Crear("/Nivel/PorPaso", typeof(BoxCollider)).AddComponent<ActivarInicioGravedadPorPasoPersonaje>();
            porPaso.rigidbodyActivarGravedad = Escena.Con<Rigidbody>("/Nivel/BloquePaso");
            porPaso.rigidbodyActivarGravedad.useGravity = false;
            porPaso.segundosRetardoActivacion = 0.5f;
            var porOtro = Escena.Crear("/Nivel/PorOtro", typeof(BoxCollider)).AddComponent<ActivarInicioGravedadPorPasoOtroObjetoDelNivel>();
            porOtro.objetoProvocaInicioGravedad = Escena.Crear("/Nivel/Bola", typeof(SphereCollider));
            porOtro.rigidbodyActivarGravedad = Escena.Con<Rigidbody>("/Nivel/BloqueOtro");
            porOtro.rigidbodyActivarGravedad.useGravity = false;
        });
        EngineLoop.Run(2f);
        Assert.False(GameObject.Find("/Nivel/PorTiempo").GetComponent<Rigidbody>().useGravity); // waits for the player's first move
        EscenaJuego.Mover(0.1f);
        EngineLoop.Run(1.2f);
        // The 1-second timer counts from the first move, so gravity is on 1.2 seconds after Mover.
        Assert.True(GameObject.Find("/Nivel/PorTiempo").GetComponent<Rigidbody>().useGravity);

        EscenaJuego.TocadoPorPersonaje(GameObject.Find("/Nivel/PorPaso"));
        // A pass by the player with a 0.5-second delay leaves gravity off at first and turns it on
        // after 0.6 seconds.
        Assert.False(GameObject.Find("/Nivel/BloquePaso").GetComponent<Rigidbody>().useGravity);
        EngineLoop.Run(0.6f);
        Assert.True(GameObject.Find("/Nivel/BloquePaso").GetComponent<Rigidbody>().useGravity);

        GameObject.Find("/Nivel/PorOtro").SendMessage("OnTriggerEnter", GameObject.Find("/Personaje").GetComponent<Collider>());
        // Only the assigned Bola starts the gravity; the player entering the same trigger does
        // nothing.
        Assert.False(GameObject.Find("/Nivel/BloqueOtro").GetComponent<Rigidbody>().useGravity);
        GameObject.Find("/Nivel/PorOtro").SendMessage("OnTriggerEnter", GameObject.Find("/Nivel/Bola").GetComponent<Collider>());
        Assert.True(GameObject.Find("/Nivel/BloqueOtro").GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void ATileSteppedOnShakesThenFalls()
    {
        NivelCon(nivel =>
        {
            Escena.Crear("/Nivel/Baldosa", typeof(BoxCollider), typeof(Rigidbody), typeof(CaerAlPisar)).GetComponent<Rigidbody>().isKinematic = true;
        });
        GameObject baldosa = GameObject.Find("/Nivel/Baldosa");
        baldosa.SendMessage("OnCollisionEnter", ChoqueConPersonaje());
        baldosa.SendMessage("OnCollisionStay", ChoqueConPersonaje());
        EngineLoop.Run(0.3f);
        Assert.True(baldosa.GetComponent<Rigidbody>().isKinematic);
        EngineLoop.Run(0.2f);
        // The tile is still kinematic 0.3 seconds after contact and is no longer kinematic by 0.5
        // seconds, so it starts to fall within that window.
        Assert.False(baldosa.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void AMovingPlatformCarriesTheFirecrackerWhileItStaysOnIt()
    {
        NivelCon(nivel => Escena.Crear("/Nivel/Plataforma", typeof(BoxCollider), typeof(ArrastrarPersonaje)));
        GameObject plataforma = GameObject.Find("/Nivel/Plataforma");
        Transform personaje = GameObject.Find("/Personaje").transform;
        // The platform is placed one unit under the player before the touch that attaches the
        // player to it.
        plataforma.transform.position = personaje.position + new Vector3(0f, -1f, 0f);
        EngineLoop.Step();
        EscenaJuego.TocadoPorPersonaje(plataforma);
        Vector3 antes = personaje.position;
        plataforma.transform.position += new Vector3(0f, 0.1f, 0f);
        EngineLoop.Step();
        // Moving the platform up 0.1 lifts the player by the same 0.1, checked to three decimals.
        Assert.Equal(antes.y + 0.1f, personaje.position.y, 3);
        plataforma.transform.position += new Vector3(0.1f, 0f, 0f);
        EngineLoop.Step();
        Assert.Equal(antes.z - 0.1f, personaje.position.z, 3); // turned to the right, it is carried along its own axes (Translate)
        plataforma.transform.position += new Vector3(5f, 0f, 0f);
        EngineLoop.Step();
        Assert.Equal(antes.x, personaje.position.x, 3); // too far: it lets go
    }

    [Fact]
    public void TheBalanceLevelsItselfWhenItStopsTurning()
    {
        Juego.NuevoProceso();
        var balanza = Escena.Crear("/Balanza", typeof(Rigidbody), typeof(BalanzaBuscaPosHorizontal));
        balanza.transform.localRotation = Quaternion.Euler(0f, 0f, 20f);
        balanza.GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 0f, 1f);
        EngineLoop.Run(0.5f);
        // While the balance is still turning, it is expected to keep its 20° tilt.
        Assert.Equal(20f, balanza.transform.localEulerAngles.z, 1);
        balanza.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        EngineLoop.Run(1f);
        // localRotation.z is a quaternion component, not an angle, so 0 here means the balance is
        // level.
        Assert.Equal(0f, balanza.transform.localRotation.z, 3);
    }

    [Fact]
    public void TheEqualiserBlockStepsUpAndGrowsStepByStep()
    {
        NivelCon(nivel =>
        {
            GameObject raiz = Escena.Inactivo("/Nivel/Ecualizador");
            var bloque = raiz.AddComponent<BloqueEcualizado>();
            bloque.bloqueColor = Escena.Crear("/Nivel/Ecualizador/Color").transform;
            bloque.incrementoPosYfinal = new[] { 1f, 2f };
            // The increments add up step by step. The first step gives y0 + 1 and a scale of 1 + 1
            // = 2. The second gives y0 + 1 + 2 = y0 + 3 and a scale of 2 + 2 = 4. The single-entry
            // time arrays serve both steps.
            bloque.incrementoScaleYfinal = new[] { 1f, 2f };
            bloque.tiempoMovimiento = new[] { 0.5f };
            bloque.esperaFinTween = new[] { 0.5f };
            bloque.loopsTween = 1;
            raiz.SetActive(true);
        });
        Transform color = Escena.Buscar("/Nivel/Ecualizador/Color").transform;
        float y0 = color.position.y;
        EscenaJuego.Mover(0.1f);
        // Steps begin only after the player's first move. 0.8 seconds covers the first 0.5-second
        // move, and the next 1 second covers the 0.5-second wait plus the second move.
        EngineLoop.Run(0.8f);
        Assert.Equal(y0 + 1f, color.position.y, 2);
        Assert.Equal(2f, color.localScale.y, 2);
        EngineLoop.Run(1f);
        Assert.Equal(y0 + 3f, color.position.y, 2);
        Assert.Equal(4f, color.localScale.y, 2);
    }

    [Fact]
    public void ThePulleyTurnsWithinItsTravelAndMovesTheCounterweight()
    {
        Juego.NuevoProceso();
        GameObject raiz = Escena.Inactivo("/Polea");
        var polea = raiz.AddComponent<ControlPoleaGiratoria>();
        raiz.AddComponent<Rigidbody>();
        polea.poleaReferencia = raiz.transform;
        polea.poleasGiranComoPoleaReferencia = new[] { Escena.Crear("/Polea/Otra").transform };
        polea.cuerdasContrapeso = new[] { Escena.Crear("/Polea/Cuerda").transform };
        polea.contrapeso = Escena.Crear("/Polea/Contrapeso").transform;
        raiz.SetActive(true);
        raiz.transform.localRotation = Quaternion.Euler(0f, 0f, 30f);
        // 2π rad/s is one full turn per second around z, starting from 30°.
        raiz.GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 0f, 2f * Mathf.PI);
        EngineLoop.Run(1f);
        Assert.InRange(polea.contrapeso.localPosition.y, 1.2f, 1.5f); // half of the two turns
        // After one full turn in 1 second, the following pulley reads 30° again, matching the
        // reference pulley.
        Assert.Equal(30f, polea.poleasGiranComoPoleaReferencia[0].eulerAngles.z, 1);
        EngineLoop.Run(2f);
        Assert.Equal(2f, polea.contrapeso.localPosition.y, 3);
        // At the end of its travel, the counterweight sits at y = 2 and the rope is stretched to a
        // scale of 1.25.
        Assert.Equal(1.25f, polea.cuerdasContrapeso[0].localScale.y, 3);
        Assert.True(raiz.GetComponent<Rigidbody>().angularVelocity.z < 2f * Mathf.PI); // braked at the end of its travel
    }

    [Fact]
    public void SelfDestructAfterTheCountdown()
    {
        Juego.NuevoProceso();
        var objeto = Escena.Crear("/Bomba", typeof(ProgramarAutodestruccion)).GetComponent<ProgramarAutodestruccion>();
        objeto.IniciarCuentaAtras(1f);
        EngineLoop.Run(0.9f);
        // The object still exists at 0.9 seconds of the 1-second countdown and is gone by 1.1
        // seconds.
        Assert.NotNull(GameObject.Find("/Bomba"));
        EngineLoop.Run(0.2f);
        Assert.Null(GameObject.Find("/Bomba"));
    }

    [Fact]
    public void ThePropellerLiftsTheFirecrackerAndExplodesOnSpikes()
    {
        NivelCon(nivel =>
        {
            GameObject helice = Escena.Inactivo("/Nivel/Helice");
            Escena.Crear("/Nivel/Helice/Skin", typeof(SphereCollider));
            var recoger = Escena.Crear("/Nivel/Helice/Skin", typeof(RecogerControladorVueloTipo1)).GetComponent<RecogerControladorVueloTipo1>();
            recoger.explosion = Escena.Crear("/Nivel/Helice/Explosion");
            Escena.Crear("/Nivel/Helice/Skin/AparecerDesaparecer/EfectoAparecer/P", typeof(ParticleSystem));
            recoger.controlAparecerDesaparecer = Escena.Crear("/Nivel/Helice/Skin/AparecerDesaparecer", typeof(ControlAparecerDesaparecer)).GetComponent<ControlAparecerDesaparecer>();
            helice.SetActive(true);
        });
        GameObject skin = GameObject.Find("/Nivel/Helice/Skin");
        float giro = skin.transform.localEulerAngles.y;
        EngineLoop.Run(0.25f);
        // Adding 360 and taking the remainder makes the angle difference wrap correctly. A quarter
        // of a second at one turn per second gives 90°.
        Assert.Equal(90f, (skin.transform.localEulerAngles.y - giro + 360f) % 360f, 0); // it spins a turn a second
        Rigidbody cuerpo = GameObject.Find("/Personaje").GetComponent<Rigidbody>();
        EscenaJuego.TocadoPorPersonaje(skin);
        Assert.True(GameObject.Find("/Sonidos/RecogerHelice").GetComponent<AudioSource>().isPlaying);
        EscenaJuego.Mover(0.1f);
        // After the pickup, a move pushes the player upward faster than 0.5. The skin then sits
        // 0.4 above the head bone.
        Assert.True(cuerpo.velocity.y > 0.5f);
        Assert.Equal(GameObject.Find("/Personaje/personaje/Armature/espalda0/espalda1/cabeza").transform.position.y + 0.4f, skin.transform.position.y, 3);

        skin.SendMessage("OnTriggerEnter", new GameObject("Explotar", typeof(BoxCollider)).GetComponent<Collider>());
        Assert.False(skin.activeSelf);
        // A collider on a new object named Explotar hides the skin. The test looks for the
        // explosion directly under /Nivel, not under the propeller.
        Assert.True(GameObject.Find("/Nivel/Explosion").activeSelf);
    }

    [Fact]
    public void AxisCornersSwitchBetweenXAndZWithTheirCameraOffsets()
    {
        NivelCon(nivel =>
        {
            Escena.Crear("/Nivel/Esquina", typeof(BoxCollider), typeof(CambioEjeXZ));
            Escena.Crear("/Nivel/Esquina2", typeof(BoxCollider), typeof(CambioEjeXZv2));
            Escena.Crear("/Nivel/Frenada", typeof(BoxCollider), typeof(CambiarFactorFrenadaEnCambioDeSentido));
        });
        ControlPersonaje personaje = EscenaJuego.Personaje();
        ControlCamara camara = GameObject.Find("/PackCamara").GetComponent<ControlCamara>();
        EscenaJuego.TocadoPorPersonaje(GameObject.Find("/Nivel/Esquina"));
        // The first corner turns forward motion from x to negative z and queues the camera offset
        // (-18, 6.5, -4.5) to be applied.
        Assert.Equal((0f, -1f), (personaje.avanceX, personaje.avanceZ));
        Assert.Equal(new Vector3(-18f, 6.5f, -4.5f), camara.nuevoOffsetObjetivo);
        Assert.True(camara.aplicarNuevoOffset);
        EscenaJuego.Mover(0.2f);
        // A move after the corner produces negative z velocity, confirming the new axis is used.
        Assert.True(GameObject.Find("/Personaje").GetComponent<Rigidbody>().velocity.z < 0f);

        EscenaJuego.TocadoPorPersonaje(GameObject.Find("/Nivel/Esquina2"));
        Assert.Equal((1f, 0f), (personaje.avanceX, personaje.avanceZ));
        // The v2 corner switches back to positive x and forces the camera to rotate to follow the
        // player.
        Assert.True(camara.forzarRotacionSeguirPersonaje);

        EscenaJuego.TocadoPorPersonaje(GameObject.Find("/Nivel/Frenada"));
        Assert.Equal(1.05f, personaje.factorFrenadaEnCambioDeSentido);
    }
}
