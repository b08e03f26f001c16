/*
 * Spawns at most one prefab instance per call to InicializarDiamanteExtra for the selected level,
 * giving it a per-scene list of positions and passing a per-scene energy amount to the level
 * loader. Awake caches the GestorPartida and ControlCargaNiveles components, found by scene path,
 * so it has to run before InicializarDiamanteExtra. InicializarDiamanteExtra checks three flags on
 * the game manager, then calls ObtenerDatosNivel, which fills two instance fields from a switch on
 * the selected scene name. The prefab is spawned and the energy passed on only when the filled
 * position array is non-empty. A separate boolean is cleared on every initialisation, set by
 * AnotarDiamanteExtraRecogido and read back by ConsultarDiamanteExtraRecogido.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity component that holds per-level state between the switch table and the spawn step.
/// ObtenerDatosNivel writes the two level-data fields and InicializarDiamanteExtra reads them
/// straight afterwards, so those fields only carry meaning after that call. The pickup flag is
/// independent of them and is only cleared here, never set, except through
/// AnotarDiamanteExtraRecogido.
/// </summary>
public class ControlDiamanteExtra : MonoBehaviour
{
    /// <summary>
    /// Instantiated once per qualifying initialisation. The clone must carry a RecogerDiamanteExtra
    /// component, because the result of GetComponent on it is used without a null check; if the
    /// component were absent, the call would throw and the energy step would never be reached.
    /// </summary>
    public Transform prefabDiamanteExtra;

    /// <summary>
    /// Starts false as a bool default and is reset to false at the top of every
    /// InicializarDiamanteExtra call, even when the conditions fail and nothing is spawned. Only
    /// AnotarDiamanteExtraRecogido sets it to true, and it stays true until the next
    /// initialisation.
    /// </summary>
    private bool diamanteRecogido;
    /// <summary>
    /// Cached once in Awake. Every later use dereferences it directly, so a failed lookup surfaces
    /// as a NullReferenceException inside InicializarDiamanteExtra instead of being skipped.
    /// </summary>
    private GestorPartida gestorPartida;
    /// <summary>
    /// Also cached in Awake. InicializarDiamanteExtra uses it only to pass the per-level energy
    /// value, and only after a clone has been spawned and initialised.
    /// </summary>
    private ControlCargaNiveles controlCargaNiveles;

    /// <summary>
    /// Null until ObtenerDatosNivel first runs. Every branch of its switch, default included,
    /// assigns a new array, so after that call the Length test in InicializarDiamanteExtra always
    /// has an array to read. Unknown scenes produce an empty array.
    /// </summary>
    private Vector3[] posicionesCogerDiamanteExtra;
    /// <summary>
    /// Per-level integer that can be negative, zero or positive, for example -60 for "0x3", 0 for
    /// "0x10" and 320 for "0x26". It is passed unchanged to sumaEnergiaExtraAlNivel, and what that
    /// amount does is decided there.
    /// </summary>
    int nivelEnergiaExtraParaRecogerDiamante;

    static Dictionary<string, int> go;

    /// <summary>
    /// Looks up both collaborators once when the component loads. The leading slash makes each name
    /// a path from the scene root. If an object is missing, Find returns null and the chained
    /// GetComponent throws, which leaves the field null and makes InicializarDiamanteExtra fail
    /// later.
    /// </summary>
    void Awake()
    {
        // The game manager answers the three eligibility questions in InicializarDiamanteExtra
        // through instance methods; the scene name itself is read through a static method of the
        // same class.
        gestorPartida = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>();
        // Only needed for the final energy call. It is resolved here so that the spawn path does
        // not search the hierarchy again for it.
        controlCargaNiveles = GameObject.Find("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>();
    }

    /// <summary>
    /// Entry point for a level. It clears the pickup flag, checks eligibility, loads the per-scene
    /// data and, if that data has positions, spawns the clone, initialises it and then passes the
    /// energy amount. Calling it twice on an eligible level spawns a second clone, because nothing
    /// here tracks an existing one.
    /// </summary>
    public void InicializarDiamanteExtra()
    {
        // Done before the eligibility test, so a true left over from an earlier level never
        // carries into this one, whether or not a new diamond is placed.
        diamanteRecogido = false;

        // All three must hold: the honour medal is held on the selected level, the extra diamond
        // has not yet been collected there, and extra diamonds are not blocked in the selected
        // setting. The && operators short-circuit, so with the medal held and the diamond already
        // collected, the third flag is never queried and nothing is spawned or added.
        if(gestorPartida.MedallaHonorNivelSel() == true &&
           gestorPartida.DiamanteExtraRecogidoNivelSel() == false && 
           gestorPartida.DiamantesExtraBloqueadosEnEscenarioSel() == false)
        {
            // Must come before the Length check, because the array tested next is the one this
            // call assigns; without it, the array from a previous level (or null on the first
            // call) would be read.
            ObtenerDatosNivel();

            // An empty array, which the default branch returns for a scene name missing from the
            // table, skips both the spawn and the energy call. A listed scene with positions
            // passes even when its energy value is 0.
            if(posicionesCogerDiamanteExtra.Length > 0)
            {
                // Instantiate on a Transform returns the Transform of the new clone, which lets
                // the following lines set its name and parent directly.
                Transform diamanteExtra = Instantiate(prefabDiamanteExtra);
                // Gives the clone a fixed name instead of the one Unity derives from the prefab
                // name.
                diamanteExtra.name = "DiamanteExtra";

                // Root-level lookup by path, done on every spawn. If no root object with this name
                // exists, padreNiveles is null and the next line throws, leaving the clone
                // unparented at the scene root and the energy not added.
                GameObject padreNiveles = GameObject.Find("/Nivel");
                // Puts the clone under the level root. Assigning Transform.parent keeps the
                // clone's world position, and as a child it is destroyed together with that root.
                diamanteExtra.parent = padreNiveles.transform;

                // Hands over the array reference in list order, repeats included. Because
                // ObtenerDatosNivel builds a fresh array on each call, a later initialisation does
                // not alter the array held from this one.
                diamanteExtra.GetComponent<RecogerDiamanteExtra>().Inicializar(posicionesCogerDiamanteExtra);

                // Runs last, after the clone exists and is initialised, so an exception in any
                // earlier step means no energy is passed. Scenes with a value of 0 but a non-empty
                // list, such as "0x10", still reach this call with 0.
                controlCargaNiveles.sumaEnergiaExtraAlNivel(nivelEnergiaExtraParaRecogerDiamante);
            }
        }
    }

    /// <summary>
    /// Only flips the flag. It stays true until the next InicializarDiamanteExtra call resets it,
    /// and it does not touch the spawned clone or the game manager.
    /// </summary>
    public void AnotarDiamanteExtraRecogido()
    {
        diamanteRecogido = true;
    }

    /// <summary>
    /// Reports the flag for the current initialisation. It returns false both before any pickup and
    /// when no diamond was spawned at all, so a false result does not tell the two cases apart.
    /// </summary>
    public bool ConsultarDiamanteExtraRecogido()
    {
        return diamanteRecogido;
    }

          
    /// <summary>
    /// Fills the energy value and the position array from one switch on the selected scene name. C#
    /// string switches compare exactly and case-sensitively, so a name differing only in case or
    /// spacing falls to default. Each array lists points with z 0, and the list order is the order
    /// passed on.
    /// </summary>
    void ObtenerDatosNivel()
    {
        // Starts from 0 before the switch; each branch then assigns its own value.
        nivelEnergiaExtraParaRecogerDiamante = 0;

        // The static scene-name accessor is evaluated once for the switch and called again only
        // inside the log message below.
        switch (GestorPartida.NombreEscenaEnUnityDelNivelSel()) 
        {
            // Energy -20 with four positions, all at height 6 and with x increasing (2.85, 8, 12,
            // 15.5). As with every negative entry, the value reaches sumaEnergiaExtraAlNivel
            // unchanged once the clone is set up.
            case "0x0":                nivelEnergiaExtraParaRecogerDiamante = -20;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 2.85f , 6.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 15.5f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy -30 with six positions. The third sits at height 7 and the others at 6, and x
            // runs 2, 0, 4, -1, 6, 9, so the component receives them in list order, not sorted by
            // x.
            case "0x1":                nivelEnergiaExtraParaRecogerDiamante = -30;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 2.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 0.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 6.0f , 0.0f ) 
                                              }; 
                break;

            // Energy -35 with six positions, all at y 6. The x values are 0, 4, 1, -2, 2, 5; the
            // negative one is simply a coordinate left of the origin.
            case "0x2":                nivelEnergiaExtraParaRecogerDiamante = -35;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 0.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -2.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 2.0f , 6.0f , 0.0f ) , 
                                                     new Vector3(  5.0f , 6.0f , 0.0f )
                                              }; 
                break;

            // Energy -60 with seven positions. (4, 6, 0) appears as both the first and the fourth
            // entry, and nothing here removes repeats, so the array is passed with both copies.
            case "0x3":                nivelEnergiaExtraParaRecogerDiamante = -60;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 4.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 2.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 5.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 6.0f , 0.0f )
                                               };
                break;

            // Energy -60, the same as "0x3", with six positions. (3, 6, 0) occurs at index 1 and
            // again at index 4.
            case "0x4":                nivelEnergiaExtraParaRecogerDiamante = -60;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 8.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 10.0f , 6.0f , 0.0f )
                                               };
                break;

            // Energy -35 with six positions. The last two rise to heights 7 and 8 (x 12.5 and 15);
            // the rest sit at 6.
            case "0x5":                nivelEnergiaExtraParaRecogerDiamante = -35;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 10.5f , 6.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 6.0f , 0.0f ) ,
                                                         new Vector3( 10.0f , 6.0f , 0.0f ) ,
                                                         new Vector3( 6.0f , 6.0f , 0.0f ) , 
                                                         new Vector3( 12.5f , 7.0f , 0.0f ) , 
                                                         new Vector3( 15.0f , 8.0f , 0.0f )
                                               }; 
                break;

            // Energy -25 with five positions, all at heights 11 or 12, with x between 7 and 18.
            case "0x61":                nivelEnergiaExtraParaRecogerDiamante = -25;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 15.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( 10.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( 18.0f , 12.0f , 0.0f )
                                               }; 
                break;

            // Energy -20 with six positions, all at y 11, with x spanning 6 to 22 in an unsorted
            // order.
            case "0x62":                nivelEnergiaExtraParaRecogerDiamante = -20;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 12.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 20.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 18.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 22.0f , 11.0f , 0.0f )
                                               }; 
                break;

            // Energy -40 with only three positions, written as int literals. C# converts them
            // implicitly to float for the Vector3 constructor, so (13, 12, 0) equals (13f, 12f,
            // 0f).
            case "0x63":                nivelEnergiaExtraParaRecogerDiamante = -40;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3(13 , 12 , 0 ) , 
                                                     new Vector3(11 , 11 , 0 ) , 
                                                     new Vector3(18 , 8 , 0 )
                                               }; 
                break;

            // Energy -60 with seven positions at y 11, with x ranging from 6 to 23.
            case "0x64":                nivelEnergiaExtraParaRecogerDiamante = -60;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 6.0f , 11.0f , 0.0f ) ,  
                                                     new Vector3( 14.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 19.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 16.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 21.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 23.0f , 11.0f , 0.0f )
                                               }; 
                break;

            // Energy -24 with five positions at y 6. (-1, 6, 0) is both the first and the fourth
            // entry.
            case "0x9":                nivelEnergiaExtraParaRecogerDiamante = -24;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 5.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 2.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 6.0f , 0.0f ) 
                                              }; 
                break;

            // Energy -24, the same as "0x9", with four positions. The first is at height 7 and the
            // other three at 6.
            case "0x75":                  nivelEnergiaExtraParaRecogerDiamante = -24;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 3.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( -2.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 11.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy -19 with seven positions, all at height 6, with x from 0 up to 19.
            case "0x76":                  nivelEnergiaExtraParaRecogerDiamante = -19;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 0.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 5.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 10.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 17.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 19.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy -24 with seven positions at height 6. The x values start at -1 and -3 before
            // moving right as far as 13.
            case "0x68":                  nivelEnergiaExtraParaRecogerDiamante = -24;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -3.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 2.5f , 6.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // The first entry in the table with a positive value, 15, passed as is. There are five
            // positions, the first at height 12.5 and the rest at 11.
            case "0x65":                   nivelEnergiaExtraParaRecogerDiamante = 15;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 10.0f , 12.5f , 0.0f ) , 
                                                     new Vector3( 6.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 16.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 17.0f , 11.0f , 0.0f )
                                               }; 
                break;

            // Energy +20 with eight positions in two bands: four at y 11 with x between -0.5 and
            // 4, then four at y 15 with x between 9 and 15.
            case "0x70":                   nivelEnergiaExtraParaRecogerDiamante = 20;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -0.5f , 11.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 0.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 15.0f , 0.0f ) , 
                                                     new Vector3( 14.0f , 15.0f , 0.0f ) , 
                                                     new Vector3( 10.5f , 15.0f , 0.0f ) , 
                                                     new Vector3( 15.0f , 15.0f , 0.0f )
                                               }; 
                break;

            // Energy 0 but eight positions, so the length check still passes: the clone is spawned
            // and sumaEnergiaExtraAlNivel is called with 0.
            case "0x10":                   nivelEnergiaExtraParaRecogerDiamante = 0;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 0.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 2.0f , 6.0f , 0.0f) , 
                                                     new Vector3( 7.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 5.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 11.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy 0 with six positions. As with "0x10", spawning depends only on the array
            // length and not on the energy value.
            case "0x73":                   nivelEnergiaExtraParaRecogerDiamante = 0;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 1.75f , 6.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 9.75f , 6.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy -60 with eight positions. Three sit at y 13, then y steps down through 11.25,
            // 10.25, 8.25 and 7.25 to 5.25 while x alternates between 2 and 4.
            case "0x7":
                nivelEnergiaExtraParaRecogerDiamante = -60;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 1.0f , 13.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 13.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 13.0f , 0.0f ) , 
                                                     new Vector3( 2.0f , 11.25f , 0.0f ) , 
                                                     new Vector3( 4.0f , 10.25f , 0.0f ) , 
                                                     new Vector3( 2.0f , 8.25f , 0.0f ) , 
                                                     new Vector3( 4.0f , 7.25f , 0.0f ) , 
                                                     new Vector3( 2.0f , 5.25f , 0.0f )
                                               }; 
                break;

            // Energy 0 with five positions, all at y 8, with x between 6 and 21.
            case "0x59":                   nivelEnergiaExtraParaRecogerDiamante = 0;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 9.75f , 8.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 17.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 21.0f , 8.0f , 0.0f )
                                               }; 
                break;

            // A key that is not in the hexadecimal-looking form, matched only by this exact
            // literal. Energy -25 with eight positions, all at negative x; (-13, 6, 0) appears at
            // index 2 and at index 4.
            case "final-0":
                nivelEnergiaExtraParaRecogerDiamante = -25;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -22.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -17.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -13.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -9.5f , 6.0f , 0.0f ) , 
                                                     new Vector3( -13.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -7.5f , 6.0f , 0.0f ) , 
                                                     new Vector3( -10.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -4.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy -10 with five positions at height 6, with x from 2 to 16.
            case "0x15":
                 nivelEnergiaExtraParaRecogerDiamante = -10;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 2.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 16.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy +25 with six positions. Four are at height 5, and the other two are at 9 and
            // 9.25.
            case "0x32":
                nivelEnergiaExtraParaRecogerDiamante = 25;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 5.5f , 5.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 5.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 5.0f , 0.0f ) , 
                                                     new Vector3( 16.5f , 9.0f , 0.0f ) , 
                                                     new Vector3( 12.35f , 5.0f , 0.0f ) , 
                                                     new Vector3( 18.0f , 9.25f , 0.0f )
                                               }; 
                break;
            
            // Energy +20 with four positions at height 6, one of them at x -1.
            case "0x8":
                nivelEnergiaExtraParaRecogerDiamante = 20;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 3.0f , 6.0f , 0.0f ) ,
                                                     new Vector3( 6.0f , 6.0f , 0.0f ) ,
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy -5 with six positions, with heights ranging from 6 to 10.
            case "0x11":
                nivelEnergiaExtraParaRecogerDiamante = -5;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 9.25f , 0.0f ) , 
                                                     new Vector3( 5.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 2.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 9.0f , 0.0f )
                                               }; 
                break;

            // Energy +35 with seven positions. Height falls along the list from 23 down to 7.75.
            case "0x51":
                nivelEnergiaExtraParaRecogerDiamante = 35;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 0.0f , 23.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 23.0f , 0.0f ) , 
                                                     new Vector3( 10.5f , 20.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 17.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 17.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 14.0f , 0.0f ) , 
                                                     new Vector3( 7f , 7.75f , 0.0f )
                                               }; 
                break;

            // Energy -20 with five positions, all at y 6.
            case "0x12":
                nivelEnergiaExtraParaRecogerDiamante = -20;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 5.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 2.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 6.0f , 0.0f )
                                               };  
                break;

            // Energy +31 with six positions. (7, 8, 0) appears at index 0 and at index 3, and one
            // entry sits at height 4.
            case "0x16":
                nivelEnergiaExtraParaRecogerDiamante = 31;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 7.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -1.5f , 4.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 14.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 18.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy -20 with nine positions: six at y 10, then three at y 6.
            case "0x20":
                nivelEnergiaExtraParaRecogerDiamante = -20;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 2.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 5.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 10.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 16.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 11.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy -5 with ten positions, the third-longest list, containing two repeats: (7, 5,
            // 0) at index 3 and 6, and (10, 5, 0) at index 4 and 7.
            case "0x27":
                nivelEnergiaExtraParaRecogerDiamante = -5;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 7.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 1.0f , 5.0f , 0.0f ) , 
                                                     new Vector3( 4.9f , 5.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 5.0f , 0.0f ) , 
                                                     new Vector3( 10.0f , 5.0f , 0.0f ) , 
                                                     new Vector3( 3.5f , 5.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 5.0f , 0.0f ) , 
                                                     new Vector3( 10.0f , 5.0f , 0.0f ) , 
                                                     new Vector3( 13.65f , 5.0f , 0.0f ) , 
                                                     new Vector3( 10.75f , 10.65f , 0.0f )
                                               }; 
                break;

            // Energy +50 with six positions, with heights from 9 to 16.
            case "0x40":
                nivelEnergiaExtraParaRecogerDiamante = 50;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 2.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( -2.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 16.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 16.0f , 0.0f ) , 
                                                     new Vector3( 15.0f , 14.0f , 0.0f ) , 
                                                     new Vector3( 19.0f , 11.0f , 0.0f )
                                               }; 
                break;

            // Energy -12 with seven positions, all at y 9. (4, 9, 0) appears at index 1 and at
            // index 3.
            case "0x49":
                nivelEnergiaExtraParaRecogerDiamante = -12;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -1.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 11.0f , 9.0f , 0.0f ) 
                                               }; 
                break;

            // Energy -15 with nine positions. They start at y 50.5, the greatest height in the
            // table, and drop in steps of about 4 down to 23.
            case "0x17":
            nivelEnergiaExtraParaRecogerDiamante = -15;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -1.5f , 50.5f , 0.0f ) , 
                                                     new Vector3( 1.0f , 47.25f , 0.0f ) , 
                                                     new Vector3( -2.5f , 43.25f , 0.0f ) , 
                                                     new Vector3( -6.0f , 39.25f , 0.0f ) , 
                                                     new Vector3( -2.5f , 35.25f , 0.0f ) , 
                                                     new Vector3( -6.0f , 31.25f , 0.0f ) , 
                                                     new Vector3( -9.5f , 27.25f , 0.0f ) , 
                                                     new Vector3( -6.85f , 23.0f , 0.0f ) , 
                                                     new Vector3( -5.5f , 23.0f , 0.0f )
                                               }; 
                break;

            // Energy -10 with five positions. The last jumps to y 24 from heights between 9 and
            // 13.5.
            case "0x43":
                nivelEnergiaExtraParaRecogerDiamante = -10;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 2.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 5.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 2.0f , 13.5f , 0.0f ) , 
                                                     new Vector3( 0.5f , 9.0f , 0.0f ) , 
                                                     new Vector3( 1.0f , 24.0f , 0.0f )
                                               }; 
                break;

            // Energy -5 with eight positions. (8, 8, 0) appears at index 1 and at index 4, and the
            // last entry is at x 22.75.
            case "0x33":
                nivelEnergiaExtraParaRecogerDiamante = -5;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 3.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 10.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 18.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 15.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 22.75f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy +25 with five positions at heights 6 or 7.75.
            case "0x23":
                nivelEnergiaExtraParaRecogerDiamante = 25;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 4.0f , 7.75f , 0.0f ) , 
                                                     new Vector3( 0.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 7.75f , 0.0f ) , 
                                                     new Vector3( 6.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 14.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy +20 with four positions: two at y 9, then two at 16 and 17.
            case "0x71":
                nivelEnergiaExtraParaRecogerDiamante = 20;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 1.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( -2.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 13.6f , 16.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 17.0f , 0.0f )
                                               }; 
                break;

            // Energy +80 with five positions, climbing from y 12 to 19.
            case "0x74":
                nivelEnergiaExtraParaRecogerDiamante = 80;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 2.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( 1.2f , 15.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 19.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 19.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 17.0f , 0.0f )
                                               }; 
                break;

            // Energy +5 with five positions, all at negative x, with -23 the leftmost.
            case "final-1":
                nivelEnergiaExtraParaRecogerDiamante = 5;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -11.5f , 6.0f , 0.0f ) , 
                                                     new Vector3( -14.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -23.0f , 6.0f , 0.0f ) ,
                                                     new Vector3( -13.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -6.0f , 4.0f , 0.0f )
                                               }; 
                break;

            // Energy +15 with five positions, all at y 10, with x from 0.25 to 15.
            case "0x21":
                nivelEnergiaExtraParaRecogerDiamante = 15;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 8.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 0.25f , 10.0f , 0.0f ) , 
                                                     new Vector3( 15.0f , 10.0f , 0.0f )
                                               }; 
                break;

            // Energy +10 with six positions. The first is at (0, 6); the others are at heights 9
            // or 10 with x between 12 and 19.
            case "0x36":
                nivelEnergiaExtraParaRecogerDiamante = 10;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 0.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 14.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 18.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 15.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 19.0f , 10.0f , 0.0f )
                                               }; 
                break;

            // Energy +12 with seven positions at y 6. The last, at x 28, lies well right of the
            // others.
            case "0x25":
                nivelEnergiaExtraParaRecogerDiamante = 12;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -4.25f , 6.0f , 0.0f ) , 
                                                     new Vector3( -6.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 1.5f , 6.0f , 0.0f ) , 
                                                     new Vector3( -1.5f , 6.0f , 0.0f ) , 
                                                     new Vector3( 9.35f , 6.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 28.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy -5 with six positions. (1.75, 6, 0) appears at index 0 and at index 4, and
            // the last is at (-6, 14).
            case "0x52":
                nivelEnergiaExtraParaRecogerDiamante = -5;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 1.75f , 6.0f , 0.0f ) , 
                                                     new Vector3( 5.0f , 9.5f , 0.0f ) , 
                                                     new Vector3( 8.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 1.75f , 6.0f , 0.0f ) , 
                                                     new Vector3( -6.0f , 14.0f , 0.0f )
                                               }; 
                break;

            // Energy +25 with twelve positions, the second-longest list. (-2, 12, 0) appears three
            // times, at index 3, 5 and 7, and (-6, 12, 0) twice, at index 2 and 6.
            case "0x6":
                nivelEnergiaExtraParaRecogerDiamante = 25;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 0.5f , 17.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 17.0f , 0.0f ) , 
                                                     new Vector3( -6.0f , 12.0f , 0.0f ) ,
                                                     new Vector3( -2.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( -0.3f , 10.0f , 0.0f ) , 
                                                     new Vector3( -2.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( -6.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( -2.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( -5.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( -3.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( -7.7f , 12.0f , 0.0f ) , 
                                                     new Vector3( -6.0f , 19.0f , 0.0f )
                                               }; 
                break;

            // Energy +17 with four positions, all at y 6.
            case "0x67":
                nivelEnergiaExtraParaRecogerDiamante = 17;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 0.75f , 6.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 8.8f , 6.0f , 0.0f ) , 
                                                     new Vector3( 13.5f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy +20 with seven positions, with heights from 11.1 up to 29.
            case "0x44":
                nivelEnergiaExtraParaRecogerDiamante = 20;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 3.0f , 11.1f , 0.0f ) , 
                                                     new Vector3( -2.0f , 20.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 24.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 24.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 29.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 29.0f , 0.0f ) , 
                                                     new Vector3( 4.5f , 24.0f , 0.0f )
                                               }; 
                break;

            // Energy -9 with six positions: three at y 12 with x from -9 to 3, then three at y 6
            // with x from 9 to 17.
            case "0x28":
                nivelEnergiaExtraParaRecogerDiamante = -9;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -5.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( -9.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 12.0f , 0.0f ) ,
                                                     new Vector3( 13.0f , 6.0f , 0.0f ) ,
                                                     new Vector3( 9.0f , 6.0f , 0.0f ) ,
                                                     new Vector3( 17.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy +75 with nine positions and two repeated pairs: (12.25, 9, 0) at index 1 and
            // 3, and (-1, 6, 0) at index 5 and 7.
            case "0x19":
                nivelEnergiaExtraParaRecogerDiamante = 75;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 2.75f , 6.0f , 0.0f ) , 
                                                     new Vector3( 12.25f , 9.0f , 0.0f ) , 
                                                     new Vector3( 9.25f , 9.0f , 0.0f ) , 
                                                     new Vector3( 12.25f , 9.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 3.25f , 6.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 13.75f , 9.0f , 0.0f )
                                               }; 
                break;

            // Energy +30 with four positions. The third, at y 1, is the lowest height anywhere in
            // the table.
            case "0x14":
                nivelEnergiaExtraParaRecogerDiamante = 30;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 5.0f , 0.0f ) , 
                                                     new Vector3( 15.0f , 1.0f , 0.0f ) , 
                                                     new Vector3( 11.0f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy -5 with five positions, including fractional coordinates such as (20.6, 8.2).
            case "0x29":
                nivelEnergiaExtraParaRecogerDiamante = -5;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 4.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 2.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 5.0f , 0.0f ) ,
                                                     new Vector3( 20.6f , 8.2f , 0.0f ) ,
                                                     new Vector3( 17.0f , 5.5f , 0.0f )
                                               }; 
                break;

            // Energy +5 with seven positions. (12, 10, 0) appears at index 3 and at index 5.
            case "0x37":
                nivelEnergiaExtraParaRecogerDiamante = 5;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 8.1f , 6.0f , 0.0f ) , 
                                                     new Vector3( 6.0f, 6.0f, 0.0f) , 
                                                     new Vector3( 4.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 14.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 18.0f , 10.0f , 0.0f )
                                               }; 
                break;

            // Energy +55 with four positions at y 10, with x from -1 to 13.
            case "0x22":
                nivelEnergiaExtraParaRecogerDiamante = 55;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -1.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 10.0f , 0.0f )
                                               }; 
                break;

            // Energy +40 with eight positions: four at y 8.1 with x stepping by -3 from -3.5 to
            // -12.5, then four higher ones moving right.
            case "0x41":
                nivelEnergiaExtraParaRecogerDiamante = 40;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -3.5f , 8.1f , 0.0f ) , 
                                                     new Vector3( -6.5f , 8.1f , 0.0f ) , 
                                                     new Vector3( -9.5f , 8.1f , 0.0f ) , 
                                                     new Vector3( -12.5f , 8.1f , 0.0f ) , 
                                                     new Vector3( -6.0f , 16.0f , 0.0f ) , 
                                                     new Vector3( 0.0f , 16.0f , 0.0f ) ,
                                                     new Vector3( 7.0f , 16.0f , 0.0f ) ,
                                                     new Vector3( 11.0f , 13.0f , 0.0f )
                                               }; 
                break;

            // Energy +215, the second-largest value in the table, with six positions. The last
            // jumps back to x -12 after 25.
            case "0x24":
                nivelEnergiaExtraParaRecogerDiamante = 215;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -4.5f , 17.0f , 0.0f ) , 
                                                     new Vector3( 2.0f , 21.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 16.0f , 0.0f ) , 
                                                     new Vector3( 17.0f , 17.0f , 0.0f ) , 
                                                     new Vector3( 25.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( -12.0f , 21.0f , 0.0f )
                                               }; 
                break;

            // Energy +26 with six positions. The last, at x 27.35, sits far right of the rest.
            case "0x50":
                nivelEnergiaExtraParaRecogerDiamante = 26;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 3.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 5.6f , 6.0f , 0.0f ) , 
                                                     new Vector3( 13.75f , 8.0f , 0.0f ) , 
                                                     new Vector3( 27.35f , 7.0f , 0.0f )
                                               }; 
                break;

            // Energy +15 with nine positions. (7, 10, 0) appears at index 1 and at index 3; five
            // entries are at y 10, then the rest drop to 7 and 6.75.
            case "0x31":
                nivelEnergiaExtraParaRecogerDiamante = 15;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 5.0f, 10.0f, 0.0f) ,
                                                     new Vector3( 7.0f, 10.0f, 0.0f) ,
                                                     new Vector3( 3.0f, 10.0f, 0.0f) ,
                                                     new Vector3( 7.0f, 10.0f, 0.0f) ,
                                                     new Vector3( 4.0f, 10.0f, 0.0f) ,
                                                     new Vector3( 6.75f,  7.0f, 0.0f) ,
                                                     new Vector3( 8.75f,  7.0f, 0.0f) ,
                                                     new Vector3( 6.0f ,  7.0f, 0.0f) ,
                                                     new Vector3( 10.0f , 6.75f, 0.0f)
                                               }; 
                break;

            // Energy +172, the third-largest value, with eight positions at heights from 15 to 27.
            case "0x53":
                nivelEnergiaExtraParaRecogerDiamante = 172;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 0.0f , 18.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 18.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 21.0f , 0.0f ) , 
                                                     new Vector3( 17.0f , 24.0f , 0.0f ) , 
                                                     new Vector3( 14.5f , 27.0f , 0.0f ) , 
                                                     new Vector3( 20.5f , 18.0f , 0.0f ) , 
                                                     new Vector3( 17.5f , 18.0f , 0.0f ) , 
                                                     new Vector3( 14.0f , 15.0f , 0.0f )
                                               }; 
                break;

            // Energy +320, the largest value in the table, with four positions at y 6.
            case "0x26":
                nivelEnergiaExtraParaRecogerDiamante = 320;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -5.45f , 6.0f , 0.0f ) , 
                                                     new Vector3( 5.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( -6.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 6.5f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy +47 with nine positions. (6, 11, 0) appears at index 4 and at index 6.
            case "0x34":
                nivelEnergiaExtraParaRecogerDiamante = 47;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 1.75f , 7.0f , 0.0f ) , 
                                                     new Vector3( 5.5f , 7.0f , 0.0f ) , 
                                                     new Vector3( 4.5f , 9.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 1.0f , 14.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 2.5f , 14.0f , 0.0f ) , 
                                                     new Vector3( -2.0f , 15.0f , 0.0f )
                                               }; 
                break;

            // Energy +10 with seven positions. (-11.4, 6, 0) appears at index 0 and at index 3,
            // and the last three are at y 12.
            case "final-2":
                nivelEnergiaExtraParaRecogerDiamante = 10;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -11.4f , 6.0f , 0.0f ) , 
                                                     new Vector3( -13.5f , 6.0f , 0.0f ) , 
                                                     new Vector3( -9.25f , 6.0f , 0.0f ) ,
                                                     new Vector3( -11.4f , 6.0f , 0.0f ) , 
                                                     new Vector3( -8.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( -5.5f , 12.0f , 0.0f ) , 
                                                     new Vector3( -3.0f , 12.0f , 0.0f )
                                               }; 
                break;

            // Energy -18 with six positions, with heights descending from 14 through 11 to 8.
            case "0x35":
                nivelEnergiaExtraParaRecogerDiamante = -18;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 19.0f , 14.0f , 0.0f ) , 
                                                     new Vector3( 12.5f , 11.0f , 0.0f ) , 
                                                     new Vector3( 16.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 11.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 14.0f , 8.0f , 0.0f )
                                               }; 
                break;

            // Energy +15 with eight positions at y 7, with x from 9 to 29.
            case "0x46":
                nivelEnergiaExtraParaRecogerDiamante = 15;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 9.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 11.75f , 7.0f , 0.0f ) , 
                                                     new Vector3( 10.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 13.5f , 7.0f , 0.0f ) , 
                                                     new Vector3( 17.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 20.75f , 7.0f , 0.0f ) , 
                                                     new Vector3( 18.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 29.0f , 7.0f , 0.0f )
                                               }; 
                break;

            // Energy +60 with six positions. The second is at y 2.75, well below the others.
            case "0x42":
                nivelEnergiaExtraParaRecogerDiamante = 60;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 7.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 13.0f , 2.75f , 0.0f ) , 
                                                     new Vector3( 12.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 14.0f , 0.0f ) , 
                                                     new Vector3( 5.0f , 16.0f , 0.0f ) , 
                                                     new Vector3( -2.0f , 16.0f , 0.0f )
                                               }; 
                break;

            // Energy +20 with six positions, all at y 7.
            case "0x38":
                nivelEnergiaExtraParaRecogerDiamante = 20;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 10.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 14.0f , 7.0f , 0.0f ) ,
                                                     new Vector3( 18.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 21.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 24.0f , 7.0f , 0.0f )
                                               }; 
                break;

            // Energy +31 with eight positions. (7, 15, 0) appears at index 4 and at index 6.
            case "0x58":
                nivelEnergiaExtraParaRecogerDiamante = 31;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -5.5f , 20.0f , 0.0f ) , 
                                                     new Vector3( 0.0f , 21.0f , 0.0f ) , 
                                                     new Vector3( -2.75f , 20.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 22.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 15.0f , 0.0f ) , 
                                                     new Vector3( 3.5f , 16.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 15.0f , 0.0f ) , 
                                                     new Vector3( -2.0f , 16.0f , 0.0f )
                                               }; 
                break;

            // Energy +10 with six positions, at heights 20, 17 and 14.
            case "0x56":
                nivelEnergiaExtraParaRecogerDiamante = 10;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -4.0f , 20.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 20.0f , 0.0f ) , 
                                                     new Vector3( 3.0f , 17.0f , 0.0f ) , 
                                                     new Vector3( 8.0f , 14.0f , 0.0f ) , 
                                                     new Vector3( 13.75f , 14.0f , 0.0f ) , 
                                                     new Vector3( 18.0f , 14.0f , 0.0f )
                                               }; 
                break;

            // Energy +25 with five positions, at heights between 18 and 20.
            case "0x55":
                nivelEnergiaExtraParaRecogerDiamante = 25;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 0.75f , 18.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 20.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 18.0f , 0.0f ) , 
                                                     new Vector3( 4.75f , 19.0f , 0.0f ) , 
                                                     new Vector3( 15.0f , 20.0f , 0.0f )
                                               }; 
                break;

            // Energy -25 with five positions. The first three alternate x between -0.6 and 0.6
            // while y drops by 1.5 each time (12.15, 10.65, 9.15); the last two are at 7.15.
            case "0x30":
                nivelEnergiaExtraParaRecogerDiamante = -25;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -0.6f , 12.15f , 0.0f ) , 
                                                     new Vector3( 0.6f , 10.65f , 0.0f ) , 
                                                     new Vector3( -0.6f , 9.15f , 0.0f ) , 
                                                     new Vector3( 0.0f , 7.15f , 0.0f ) , 
                                                     new Vector3( 7.0f , 7.15f , 0.0f )
                                               }; 
                break;

            // Energy +63 with five positions, with x from 9 to 28.
            case "0x47":
                nivelEnergiaExtraParaRecogerDiamante = 63;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 13.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 9.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 23.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 17.0f , 7.0f , 0.0f ) , 
                                                     new Vector3( 28.0f , 8.0f , 0.0f )
                                               }; 
                break;

            // Energy 0 with seven positions, still spawned. The x value of 39.5 is the largest in
            // the table.
            case "0x39":
                nivelEnergiaExtraParaRecogerDiamante = 0;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 11.0f , 7.0f , 0.0f ) ,
                                                     new Vector3( 8.0f , 7.0f , 0.0f ) ,
                                                     new Vector3( 21.75f , 9.0f , 0.0f ) , 
                                                     new Vector3( 19.25f , 9.0f , 0.0f ) ,
                                                     new Vector3( 38.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 34.0f , 11.0f , 0.0f ) ,
                                                     new Vector3( 39.5f , 11.0f , 0.0f )
                                               }; 
                break;

            // Energy 0 with five positions at y 6, so only the spawn has an effect here.
            case "0x69":
                nivelEnergiaExtraParaRecogerDiamante = 0;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -1.65f , 6.0f , 0.0f ) , 
                                                     new Vector3( 8.75f , 6.0f , 0.0f ) , 
                                                     new Vector3( 15.75f , 6.0f , 0.0f ) , 
                                                     new Vector3( 14.25f , 6.0f , 0.0f ) , 
                                                     new Vector3( 16.5f , 6.0f , 0.0f )
                                               }; 
                break;

            // Energy +57 with nine positions, all at y 20. (7, 20, 0) appears at index 4 and at
            // index 7.
            case "0x57":
                nivelEnergiaExtraParaRecogerDiamante = 57;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -5.0f , 20.0f , 0.0f ) , 
                                                     new Vector3( 1.0f , 20.0f , 0.0f ) , 
                                                     new Vector3( -3.0f , 20.0f , 0.0f ) , 
                                                     new Vector3( 4.75f , 20.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 20.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 20.0f , 0.0f ) , 
                                                     new Vector3( 12.0f , 20.0f , 0.0f ) , 
                                                     new Vector3( 7.0f , 20.0f , 0.0f ) , 
                                                     new Vector3( 15.0f , 20.0f , 0.0f )
                                               }; 
                break;

            // Energy +20 with six positions: two at y 18, then four at y 15.
            case "0x54":
                nivelEnergiaExtraParaRecogerDiamante = 20;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 0.75f , 18.0f , 0.0f ) , 
                                                     new Vector3( -1.25f , 18.0f , 0.0f ) , 
                                                     new Vector3( 5.35f , 15.0f , 0.0f ) , 
                                                     new Vector3( 10.85f , 15.0f , 0.0f ) , 
                                                     new Vector3( 7.25f , 15.0f , 0.0f ) , 
                                                     new Vector3( 14.0f , 15.0f , 0.0f )
                                               }; 
                break;

            // Energy -25 with eight positions, with x values ending in .7 interleaved with whole
            // numbers.
            case "0x66":
                nivelEnergiaExtraParaRecogerDiamante = -25;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 8.7f , 11.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 12.7f , 11.0f , 0.0f ) , 
                                                     new Vector3( 11.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 16.7f , 11.0f , 0.0f ) , 
                                                     new Vector3( 21.0f , 11.0f , 0.0f ) , 
                                                     new Vector3( 18.7f , 11.0f , 0.0f ) , 
                                                     new Vector3( 24.0f , 12.0f , 0.0f )
                                               }; 
                break;

            // Energy +20 with five positions. The second, at y 26, stands above the others at 18.
            case "0x72":
                nivelEnergiaExtraParaRecogerDiamante = 20;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( -3.0f , 18.0f , 0.0f ) , 
                                                     new Vector3( 11.35f , 26.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 18.0f , 0.0f ) , 
                                                     new Vector3( 11.65f , 18.0f , 0.0f ) , 
                                                     new Vector3( 15.0f , 18.0f , 0.0f )
                                               }; 
                break;

            // Energy -60 with five positions, all at y 9.
            case "0x48":
                nivelEnergiaExtraParaRecogerDiamante = -60;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 1.5f , 9.0f , 0.0f ) , 
                                                     new Vector3( -1.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 7.35f , 9.0f , 0.0f ) , 
                                                     new Vector3( 4.0f , 9.0f , 0.0f ) , 
                                                     new Vector3( 11.0f , 9.0f , 0.0f ) 
                                               }; 
                break;

            // Energy +65 with eight positions. (18, 8, 0) appears at index 3 and at index 6.
            case "0x45":
                nivelEnergiaExtraParaRecogerDiamante = 65;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 0.75f , 6.0f , 0.0f ) , 
                                                     new Vector3( 6.0f , 6.0f , 0.0f ) , 
                                                     new Vector3( 14.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 18.0f , 8.0f , 0.0f ) ,
                                                     new Vector3( 11.0f , 5.5f , 0.0f ) , 
                                                     new Vector3( 20.5f , 9.0f , 0.0f ) , 
                                                     new Vector3( 18.0f , 8.0f , 0.0f ) , 
                                                     new Vector3( 23.25f , 10.0f , 0.0f )
                                               }; 
                break;

            // Energy +135 with eighteen positions, the longest list. It contains the repeats
            // (10.75, 7, 0) at index 2 and 6, and (27, 14, 0) at index 10 and 14.
            case "0x60":
                nivelEnergiaExtraParaRecogerDiamante = 135;
                posicionesCogerDiamanteExtra = new Vector3[] 
                                               {
                                                     new Vector3( 5.25f , 11.0f , 0.0f ) , 
                                                     new Vector3( 12.65f , 7.0f , 0.0f ) , 
                                                     new Vector3( 10.75f , 7.0f , 0.0f ) , 
                                                     new Vector3( 18.25f , 8.0f , 0.0f ) , 
                                                     new Vector3( 21.25f , 9.0f , 0.0f ) , 
                                                     new Vector3( 24.25f , 10.0f , 0.0f ) , 
                                                     new Vector3( 10.75f , 7.0f , 0.0f ) , 
                                                     new Vector3( 20.75f , 9.0f , 0.0f ) , 
                                                     new Vector3( 25.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 28.0f , 12.0f , 0.0f ) , 
                                                     new Vector3( 27.0f , 14.0f , 0.0f ) , 
                                                     new Vector3( 28.0f , 16.0f , 0.0f ) , 
                                                     new Vector3( 27.0f , 18.0f , 0.0f ) , 
                                                     new Vector3( 24.0f , 10.0f , 0.0f ) , 
                                                     new Vector3( 27.0f , 14.0f , 0.0f ) , 
                                                     new Vector3( 23.0f , 18.0f , 0.0f ) , 
                                                     new Vector3( 19.0f , 18.0f , 0.0f ) , 
                                                     new Vector3( 15.0f , 15.0f , 0.0f )
                                               }; 
                break;

            // Any unlisted scene name ends here with energy 0 and an empty array, so
            // InicializarDiamanteExtra spawns nothing and never calls sumaEnergiaExtraAlNivel.
            default:
                nivelEnergiaExtraParaRecogerDiamante = 0;
                posicionesCogerDiamanteExtra = new Vector3[] {};
                break;
        }

        // Checked after the switch, so it sees the final assigned value; 999 is the marker tested
        // here.
        if(nivelEnergiaExtraParaRecogerDiamante == 999)
        {
            // Only logs, with the scene name in brackets. The method still returns normally, and
            // both fields keep their values for the caller to use.
            Debug.LogError("[" + GestorPartida.NombreEscenaEnUnityDelNivelSel() + "] IMPORTANTE: (nivelEnergiaExtraParaRecogerDiamante = 999) ==> ..$$.. falta ajustar tiempo ..$$..");
        }

    }
}
