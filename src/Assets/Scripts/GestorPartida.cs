/*
 * Keeps the player's progress in one persistent object: story-mode and Pinyata-mode records for
 * each level, lives and an install code, all held in a DatosPartida struct. Start loads the slot
 * file from Application.persistentDataPath through RecuperarEstado, which decrypts it, expands the
 * shortened tags, deserializes the XML and migrates older data. GuardarEstado runs the reverse
 * path on quit, on pause and after each won level. Other scripts choose a level through the static
 * escenarioSel, nivelSel and tipoJuegoSel and then call the ...NivelSel methods, which read or
 * update the matching record in one of two lists and send analytics events. Static tables hold the
 * scene name and medal times of every level, and their lengths set how many levels each scenario
 * has.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Noodle.Gdpr.UI;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;


/// <summary>
/// Clase que gestiona el estado de la aplicacion almacenando informacion sobre el escenario de la habitacion al salir de la app y resituarlo al volver a jugar
/// Implementa funciones de guardado y carga del fichero de estado a disco valiendose de los mecanismos de serialización de C#
/// </summary>
public class GestorPartida : MonoBehaviour {

	//Para forzar el inicio en un cierto escenario y nivel (para hacer pruebas)
	public int escenarioFORZADO;
	public int nivelFORZADO;
	/// <summary>
	/// Awake copies this value into tipoJuegoSel, so 0 starts in LVL_TIPO_HISTORIA and 1 in
	/// LVL_TIPO_PINYATA.
	/// </summary>
	public int tipoJuegoFORZADO;

    public static bool enableDevelopmentTools = false;

	/// <summary>
	/// When true, DiamantesExtraBloqueadosEnEscenarioSel reports the extra diamonds as locked in
	/// story mode, whatever the unlock state of the scenarios.
	/// </summary>
	public static bool modoOcultarDiamantes = false;

	public static bool modoDemoSparks = false;
	
	/// <summary>
	/// Prepended to the name of every Analytics.CustomEvent sent from here, so a non-empty prefix
	/// moves all events to a separate set of names. Awake logs a banner whenever it is set.
	/// </summary>
	public static string prefijoAnalytics = string.Empty;

	/// <summary>
	/// Value-type holder of everything written to disk. Its versionDatosPartida stays null until
	/// Start fills it, and GuardarEstado and OnApplicationPause take that null to mean loading has
	/// not run yet.
	/// </summary>
	private DatosPartida datosPartida;

	/// <summary>
	/// Written into every save. A loaded file that says "1.0" is migrated by
	/// MaterializarDatosPartida and relabelled with this value.
	/// </summary>
	private string versionDatosPartida = "1.1";
	
	/// <summary>
	/// One entry per scenario, and each entry's index equals its escenario field. Each entry holds
	/// that scenario's story records, indexed by level. After data is loaded or created,
	/// datosPartida refers to these same List objects, so adding to the inner lists changes what
	/// GuardarEstado writes. A level is unlocked once it has a record, so an inner Count is also
	/// the number of unlocked levels.
	/// </summary>
	private List<PuntuacionesEscenario> puntuacionesEscenarios = new List<PuntuacionesEscenario> ();
	/// <summary>
	/// Pinyata-mode counterpart of puntuacionesEscenarios, with the same indexing and sharing rules
	/// but smaller records.
	/// </summary>
	private List<PuntuacionesEscenarioPinyata> puntuacionesEscenariosPinyata = new List<PuntuacionesEscenarioPinyata> ();

    /// <summary>
    /// Chooses which of the two record lists the ...NivelSel methods, CompletadoNivelEscenario and
    /// EscenarioBloqueado work on. It also shortens the level counts that NumNivelesEscenario
    /// returns.
    /// </summary>
    public static int tipoJuegoSel = 0;

    // Valores de tipoJuegoSel
    public const int LVL_TIPO_HISTORIA = 0;
    public const int LVL_TIPO_PINYATA = 1;

    // ---- DATOS DE NIVELES ---- 
    private static int numEscenarios = 5;

    /// <summary>
    /// Current scenario, shared statically with other scripts. Most methods here read escenarioSel
    /// and nivelSel instead of taking parameters, so both must hold a valid selection before those
    /// methods are called.
    /// </summary>
    public static int escenarioSel = 0;
	public static int nivelSel = 0;     // 0-n

    /// <summary>
    /// Medal time limits in seconds, indexed [escenario][nivel], each row {honor, plata, bronce}.
    /// Values rise from left to right, so the honor limit is the strictest; for example, level 0 of
    /// scenario 0 needs 4.4 s for honor, 9 s for silver and 15 s for bronze. Only
    /// MaterializarDatosPartida reads this table, when it migrates "1.0" saves. The row counts are
    /// 21, 18, 21, 19 and 1, the same as nombreEscenaEnUnityDelNivel, and the last row of scenarios
    /// 3 and 4 holds -1.
    /// </summary>
    private static float[][][] estrellasPorNivel = new float[][][]{
        new float[][] {
               new float[] {4.4f,9f,15f},
               new float[] {3.7f,6f,8f},
               new float[] {2f,4f,6f},
               new float[] {3.3f,5.5f,7.5f},
               new float[] {3.8f,7f,10.5f},
               new float[] {7.6f,9f,11f},
               new float[] {4.3f,5.5f,7f},
               new float[] {7.5f,9f,13.5f},
               new float[] {5f,6.5f,8f},
               new float[] {5.2f,7f,9.5f},
               new float[] {3.5f,5f,6.5f},
               new float[] {5f,6.5f,8f},
               new float[] {4.1f,5.5f,6.5f},
               new float[] {5.9f,6.5f,8f},
               new float[] {4.1f,5.5f,6.5f},
               new float[] {5.9f,6.5f,7.5f},
               new float[] {4.3f,5.5f,6.5f},
               new float[] {5f,6f,7.5f},
               new float[] {2.1f,5.0f,10f},
               new float[] {5f,7f,8.5f},
               new float[] {15f,16.5f,18f}   
            },
        new float[][] {
               new float[] {6.8f,8.5f,10f},
               new float[] {7f,8f,9f},
               new float[] {3f,3.6f,4.2f},
               new float[] {4.4f,5.5f,7.6f},
               new float[] {9.8f,11.5f,13f},
               new float[] {4.6f,6.5f,9f},
               new float[] {8.6f,10.5f,12f},
               new float[] {4f,7f,9.5f},
               new float[] {9.1f,12f,15f},
               new float[] {6f,7.5f,9f},
               new float[] {4.9f,7f,9f},
               new float[] {3.8f,6f,8f},
               new float[] {12.5f,15f,17f},
               new float[] {9f,12f,14f},
               new float[] {5.1f,6f,7f},
               new float[] {6f,7.5f,9f},
               new float[] {16f,18.5f,20.5f},
               new float[] {13.2f,14.5f,16f}   
            },
        new float[][] {
               new float[] {5.5f,8f,10f},
               new float[] {6.7f,7.5f,8.5f},
               new float[] {9.9f,10.7f,11.5f},
               new float[] {11.3f,15f,18f},
               new float[] {11.7f,17f,21f},
               new float[] {5.3f,5.8f,6.3f},
               new float[] {11.5f,13f,15f},
               new float[] {9.4f,10.5f,13f},
               new float[] {7.9f,11.5f,15f},
               new float[] {12.5f,13.5f,15f},
               new float[] {9f,10f,11.5f},
               new float[] {15.2f,15.6f,16f},
               new float[] {4.3f,6f,7.5f},
               new float[] {10.2f,12f,14f},
               new float[] {12.6f,20.2f,20.6f},
               new float[] {9.1f,9.5f,9.9f},
               new float[] {6.7f,8f,9.5f},
               new float[] {9.5f,20.6f,22.4f},
               new float[] {14.8f,15.2f,15.6f},
               new float[] {7.4f,8f,9.5f},
               new float[] {11.5f,12f,13f}   
            },
        new float[][] {
                new float[] {7.1f,8f,9.5f},
               new float[] {5.8f,6.2f,6.6f},
               new float[] {12.5f,13.2f,14f},
               new float[] {5.3f,5.7f,6.1f},
               new float[] {7f,7.5f,8.5f},
               new float[] {7.5f,8.5f,9.5f},
               new float[] {5.5f,6.2f,7f},
               new float[] {10.4f,11.5f,13f},
               new float[] {10.1f,10.5f,10.9f},
               new float[] {14f,14.5f,15.5f},
               new float[] {6f,6.5f,7f},
               new float[] {6.1f,6.5f,6.9f},
               new float[] {4.8f,5.2f,5.6f},
               new float[] {7.3f,8f,10f},
               new float[] {6.2f,6.9f,7.7f},
               new float[] {5f,6.5f,8f},
               new float[] {10.8f,11.4f,12f},
               new float[] {14.1f,14.5f,14.9f},
               new float[] {-1,-1,-1}   
            },
         new float[][] {
               new float[] {-1,-1,-1}   
            }
    };
    
    /// <summary>
    /// Unity scene name of each level, indexed [escenario][nivel]. Scenario 0 has 21 names, 1 has
    /// 18, 2 has 21, 3 has 19 and 4 has 1. Each scenario ends with a name starting with "final-",
    /// or with "the-end" for scenario 4, and AnalyticsProgresoPartida tests that prefix to send its
    /// milestone event.
    /// </summary>
    private static string[][] nombreEscenaEnUnityDelNivel = new string[][]{
        new string[] {"0x0","0x1","0x2","0x3","0x4",    //0 1 2 3 4
                      "0x5","0x61","0x62","0x63","0x64",    //5 6 7 8 9
                      "0x9","0x75","0x76","0x68","0x65",   //10 11 12 13 14
                      "0x70","0x10","0x73","0x7","0x59",   //15 16 17 18 19
                      "final-0"},                          //20
        new string[] {"0x15","0x32","0x8","0x11","0x51",    //0 1 2 3 4
                      "0x12","0x16","0x20","0x27","0x40",       //5 6 7 8 9
                      "0x49","0x17","0x43","0x33","0x23",   //10 11 12 13 14
                      "0x71","0x74","final-1"},                     //15 16 17
        new string[] {"0x21","0x36","0x25","0x52","0x6",    //0 1 2 3 4
                      "0x67","0x44","0x28","0x19","0x14",       //5 6 7 8 9
                      "0x29","0x37","0x22","0x41","0x24",   //10 11 12 13 14
                      "0x50","0x31","0x53","0x26","0x34",   //15 16 17 18 19
                      "final-2"},
        new string[] {"0x35","0x46","0x42","0x38","0x58",   //0 1 2 3 4
                      "0x56","0x55","0x30","0x47","0x39",       //5 6 7 8 9
                      "0x69","0x57","0x54","0x66","0x72",   //10 11 12 13 14
                      "0x48","0x45","0x60","final-3"},              //15 16 17 18
        new string[] {"the-end"}
    };

    /// <summary>
    /// Level counts taken from the name table, {21, 18, 21, 19, 1}, so adding a scene name to a row
    /// adds a level everywhere. estrellasPorNivel then needs a row at the same position, or a "1.0"
    /// migration would index past the end of that table.
    /// </summary>
    private static int[] numNivelesEscenarios = new int[] {
        nombreEscenaEnUnityDelNivel[0].Length,
        nombreEscenaEnUnityDelNivel[1].Length,
        nombreEscenaEnUnityDelNivel[2].Length,
        nombreEscenaEnUnityDelNivel[3].Length,
        nombreEscenaEnUnityDelNivel[4].Length
    };

    /// <summary>
    /// Appended to prefijoNombreSlot to build the file name. With the values shown the file is
    /// SlotA0.dat when written, and SlotA0.dat or SlotA0.xml when read.
    /// </summary>
    private static int numSlotSeleccionado = 0;
        

    private static string prefijoNombreSlot="SlotA"; //('Vacia','Test','SlotA')

    /// <summary>
    /// Found by path in Start. After each won level it receives the scenario, the level and the
    /// whole record list through FinNivelOk or FinNivelPinyataOk.
    /// </summary>
    GestorGameCenter gestorGameCenter;
    
    private void Awake() {
        // FindGameObjectsWithTag also returns this object, so a count above 1 means an earlier
        // instance already exists. Only the first instance reaches DontDestroyOnLoad and keeps the
        // data across scene loads.
        if (GameObject.FindGameObjectsWithTag("GestorPartida").Length > 1) {
			// Ya hay otro GestorPartida (debido a que el gestorPartida se creo en el main scene de Unity,
			// solo tiene que existir uno, el primero que se ha creado, destruir este)
			Destroy (gameObject);
		} else {
			// Only the surviving instance goes on to set the frame rate, the forced selection and
			// the mute below.
			DontDestroyOnLoad (gameObject);
Application.targetFrameRate = 60;
			if(prefijoAnalytics!=string.Empty) {
				Debug.LogWarning("********************************************************************");
				Debug.LogWarning("**********       ANALYTICS con prefijoAnalytics='" + prefijoAnalytics + "'       **********");
				Debug.LogWarning("********************************************************************");					
			}
			
            Debug.Log("..$$.. se fuerza el inicio de GestorPartida con escenarioSel=" + escenarioFORZADO + 
                                                                    " nivelSel=" + nivelFORZADO);
			
			// The inspector values overwrite the static selection, so until a menu changes it,
			// level actions apply to escenarioFORZADO and nivelFORZADO in the mode given by
			// tipoJuegoFORZADO.
			escenarioSel = escenarioFORZADO;
			nivelSel     = nivelFORZADO;
            tipoJuegoSel = tipoJuegoFORZADO;
			// A scene name starting with "5-juego" at Awake means play began in a level scene, not
			// in the menu, and all audio is then muted through AudioListener.volume.
			if(SceneManager.GetActiveScene().name.StartsWith("5-juego")) {
				Debug.Log("..$$.. Como se ha empezado directamente en " + SceneManager.GetActiveScene().name + 
                                                ", se desactiva el sonido (se supone que se hacen pruebas en el editor)." );
				AudioListener.volume=0;
			} 
            
			
		}
    }
    
	private void Start () {
        Debug.Log("[GestorPartida] Start() -- This is the place GestorPartida starts....");
        
        // The consent result arrives in a callback. The news client, ads and NoodleFlurryHandler
        // are started only from inside it. NoodleNewsClient receives the inverse of the tracking
        // flag, and StartFlurry runs only when tracking is allowed.
        GdprConsentPopupWindow.ShowIfRequired(trackingAllowed =>
        {
            NoodleNewsClient.StartSession("google", !trackingAllowed);
            NoodleAdHandler.InitAds(trackingAllowed);
            if(trackingAllowed) {
                NoodleFlurryHandler.StartFlurry();
            }
        });

        // Precondition: a root-level object named GestorGameCenter with that component must exist,
        // because the leading slash restricts Find to the root of the hierarchy.
        gestorGameCenter = GameObject.Find("/GestorGameCenter").GetComponent<GestorGameCenter>();
		
        // Defaults for a first run. Setting the version here also marks loading as started, which
        // allows later saves. When a file loads, Deserialize replaces the whole struct, so these
        // values remain only when there is no file or the read fails; a failed read leaves vidas
        // at 10.
        datosPartida.versionDatosPartida = this.versionDatosPartida;
        datosPartida.vidas = 10;
        datosPartida.vidasConsumidas = 0; 
        datosPartida.vidasConsumidasPinyata = 0; 
        datosPartida.anunciosVistos = 0;
        datosPartida.comprasDeVidas = 0;
        datosPartida.vidasInfinitas = false;

        // Runs after the defaults, so an absent file leaves them in place, and before the
        // notification update.
        RecuperarEstado();
        GestorNotificaciones.UpdateNotificationsScheduling();
	}

	/// <summary>
	/// Writes the slot file when the application quits.
	/// </summary>
	private void OnApplicationQuit() {
		GuardarEstado();
	}

	private void OnApplicationPause(bool pauseStatus) {
		// Only the change into pause saves. On resume (pauseStatus false) the file is left as it
		// is, but notifications are still rescheduled.
		if (pauseStatus==true) {
			GuardarEstado();
		}
        // The null check also keeps this from running before Start has prepared the data.
        if(datosPartida.versionDatosPartida!=null) { // se evita mostrar una notificacion la primera vez que arranca el juego
		    GestorNotificaciones.UpdateNotificationsScheduling();
        }
    }
    
    /// <summary>
    /// Public entry point for other scripts to force a write. The lives and unlock methods in this
    /// class change memory only.
    /// </summary>
    public void GuardarDatosPartida() {
		GuardarEstado();
	}

    /// <summary>
    /// Returns the version held in memory: null before Start, "1.1" after the defaults or a
    /// migration, or any other value exactly as a loaded file stored it.
    /// </summary>
    public string ObtenerVersionDatosPartidaActual() {
        return datosPartida.versionDatosPartida;
    }

    // ============================ OPERACIONES DE PERSISTENCIA ==============================
    private void GuardarEstado() {
        if(datosPartida.versionDatosPartida!=null) { // se evita guardar los datos la primera vez que arranca el juego por si hubiera datos guardados que no se han cargado y se perderian.
            // Before each write, the version and both lists held in the fields are copied into the
            // struct, so the file always reflects the current lists.
            datosPartida.versionDatosPartida = this.versionDatosPartida;
            datosPartida.puntuacionesEscenarios = this.puntuacionesEscenarios;
            datosPartida.puntuacionesEscenariosPinyata = this.puntuacionesEscenariosPinyata;
    
            // XmlSerializer writes the public fields of DatosPartida as elements named after them.
            // ComprimirEtiquetasXML matches those exact names, so renaming a field needs matching
            // changes there and in DescomprimirEtiquetasXML, and older saves would lose that
            // field's value when loaded.
            XmlSerializer serializer = new XmlSerializer (datosPartida.GetType ());
            StringWriter sw = new StringWriter ();
            serializer.Serialize (sw, datosPartida);
    
            // The name is the prefix plus the slot number, for example "SlotA0"; SaveArchivoXML
            // adds ".dat".
            SaveArchivoXML (prefijoNombreSlot + numSlotSeleccionado, sw.ToString ());
        } else {
            Debug.LogError("*** ERROR [datosPartida.versionDatosPartida == null] *** GuardarEstado () => No se guarda el estado para no perder los posibles datos guardados anteriormente");
        }
	}
    
	private void RecuperarEstado() {
        bool hayDatosQueCargar = false;
        // The encrypted .dat file is looked for first and a plain .xml file is the fallback.
        // extensionCargada records which one was found, so LoadArchivoXML knows whether to
        // decrypt. When neither exists, a new empty game is created.
        string extensionCargada = ".dat";

        string pathDirDatos = Application.persistentDataPath;
        string file = prefijoNombreSlot + numSlotSeleccionado + extensionCargada;

        FileInfo fileInfo = new FileInfo (pathDirDatos + "/" + file);
        if(fileInfo.Exists) {
    		hayDatosQueCargar = true;
        } else {
            extensionCargada = ".xml";
            file = prefijoNombreSlot + numSlotSeleccionado + extensionCargada;
            FileInfo fileInfoOld = new FileInfo (pathDirDatos + "/" + file);
            if(fileInfoOld.Exists) {
                hayDatosQueCargar = true;
            }
        }
    
		if(hayDatosQueCargar) {

            try {
            // Reading, decrypting and deserializing share one try block, so bad Base64, a
            // decryption error and malformed XML all end in the catch.
            XmlSerializer serializer = new XmlSerializer (typeof(DatosPartida));
            StringReader sr = new StringReader (LoadArchivoXML (prefijoNombreSlot + numSlotSeleccionado, extensionCargada));
            XmlReaderSettings settings = new XmlReaderSettings ();
            // The reader rejects documents that contain a DTD and resolves no external references.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            // Deserialize replaces the whole struct, including lives, the install code and the
            // version set in Start.
            datosPartida = (DatosPartida)serializer.Deserialize (XmlReader.Create (sr, settings));
            } catch (Exception e) { // archivo dañado: se sigue con las puntuaciones vacias
                Debug.LogError("*** ERROR *** RecuperarEstado () => no se puede leer " + file + ": " + e.Message);
                // On failure the struct keeps Start's defaults and receives the field lists, which
                // are still empty at this point. The Count checks below then build empty
                // scenarios.
                datosPartida.puntuacionesEscenarios = this.puntuacionesEscenarios;
                datosPartida.puntuacionesEscenariosPinyata = this.puntuacionesEscenariosPinyata;
            }

            Debug.Log ("RecuperarEstado () \n" + 
                            pathDirDatos + "/" + file + "\n " +
                            " datosPartida.puntuacionesEscenarios.Count:" + datosPartida.puntuacionesEscenarios.Count
                            +"\n "+
                            " datosPartida.puntuacionesEscenariosPinyata.Count:" + datosPartida.puntuacionesEscenariosPinyata.Count
                              );
            // A file with no story scenarios gets five empty entries.
            // CrearPuntuacionesEscenariosVacio appends them to the field list and points the
            // struct at it, and MaterializarDatosPartida later copies the struct lists back, so
            // both end up sharing one list.
            if (datosPartida.puntuacionesEscenarios.Count == 0) {
                Debug.LogWarning("*** AVISO *** No hay registros en 'datosPartida.puntuacionesEscenarios' revisar si es debido a pruebas realizadas en el editor de Unity");
                CrearPuntuacionesEscenariosVacio ();
            }
            // Checked separately, so a file that has story records but no Pinyata entries keeps
            // its story records.
            if (datosPartida.puntuacionesEscenariosPinyata.Count == 0) {
                Debug.LogWarning("*** AVISO *** No hay registros en 'datosPartida.puntuacionesEscenariosPinyata' revisar si es debido a pruebas realizadas en el editor de Unity");
                CrearPuntuacionesEscenariosPinyataVacio ();
            }
			
			// Reached only when a file existed: it migrates old data, adopts the loaded lists and
			// verifies the install code.
			MaterializarDatosPartida();

		}else{
			// No file: empty records and a new install code are created, and lives keep Start's
			// defaults.
			CrearDatosPartidaVacia();
		}
	}

	private void CrearDatosPartidaVacia() {
        // Both lists get five empty scenarios appended. The lists must already be empty, as they
        // are on first load or after ResetPartida clears them; otherwise the new entries would
        // follow the old ones and break the rule that each entry's index equals its scenario
        // number.
        CrearPuntuacionesEscenariosVacio();
        CrearPuntuacionesEscenariosPinyataVacio();
		
        PlayerPrefs.SetInt("cIn",UnityEngine.Random.Range(10000,100000)); // se almacena el codigo de instalacion en el player prefs
        // Random.Range with int arguments excludes the upper bound, so cIn lies between 10000 and
        // 99999 and the stored code between 30000 and 299997. MaterializarDatosPartida recomputes
        // cIn*3 and compares it with this value.
        datosPartida.codigoInstalacion = PlayerPrefs.GetInt("cIn")*3;     // para detectad manipulaciones del GuardarEstado
    }

    private void CrearPuntuacionesEscenariosVacio() {
        // Adds entries numbered 0 to 4, each with an empty level list, meaning no level has a
        // record yet.
        for (int i = 0; i < numEscenarios; i++) {
            // PuntuacionesEscenario is a struct, so both fields are set before Add copies it into
            // the list. The copy and this local refer to the same inner List.
            PuntuacionesEscenario escenario;
            escenario.escenario = i;
            escenario.puntuacionesNiveles =  new List<PuntuacionNivel>();

            puntuacionesEscenarios.Add (escenario);
        }
        // The struct now refers to the same List object as the field.
        datosPartida.puntuacionesEscenarios = this.puntuacionesEscenarios;
               
    }
    
    private void CrearPuntuacionesEscenariosPinyataVacio() {
        // Same construction for the Pinyata list: five numbered entries with empty level lists.
        for (int i = 0; i < numEscenarios; i++) {
            PuntuacionesEscenarioPinyata escenario;
            escenario.escenario = i;
            escenario.puntuacionesNivelesPinyata =  new List<PuntuacionNivelPinyata>();

            puntuacionesEscenariosPinyata.Add (escenario);
        }
Debug.Log("puntuacionesEscenariosPinyata.Count:" + puntuacionesEscenariosPinyata.Count);
        datosPartida.puntuacionesEscenariosPinyata = this.puntuacionesEscenariosPinyata;

       
    }
   
	private void MaterializarDatosPartida () {

		// Migration for "1.0" files: each existing story record has its three medal limits
		// replaced from estrellasPorNivel. Levels without a record are skipped by the Count check,
		// and attempt counts and medal attempt numbers are left as they were.
		if (datosPartida.versionDatosPartida=="1.0") {
			// Actualizacion de los datos cargados para la versión 1.0
			// En esta versión hay que actualizar el registro de los 
			// datosPartida.puntuacionesEscenarios[escenario].puntuacionesNiveles[nivel].minimoTiempoObtenerMedallaHonor
			// datosPartida.puntuacionesEscenarios[escenario].puntuacionesNiveles[nivel].minimoTiempoObtenerMedallaPlata
			// datosPartida.puntuacionesEscenarios[escenario].puntuacionesNiveles[nivel].minimoTiempoObtenerMedallaBronce
			for (int escenario=0; escenario<numEscenarios; escenario++) {
				for (int nivel=0; nivel<numNivelesEscenarios[escenario]; nivel++) {
					Debug.Log("nEscenario=" + escenario + " nNivel=" + nivel);

					// Records exist only for unlocked levels, so this check keeps indexing inside
					// the list.
					if (nivel<datosPartida.puntuacionesEscenarios[escenario].puntuacionesNiveles.Count) {
						// PuntuacionNivel is a struct, so the record is copied out, changed and
						// written back by index. Changing only the copy would not reach the list.
						PuntuacionNivel puntuacionNivel = datosPartida.puntuacionesEscenarios[escenario].puntuacionesNiveles[nivel];
						Debug.Log("MH: " + puntuacionNivel.minimoTiempoObtenerMedallaHonor + " vs. " + estrellasPorNivel[escenario][nivel][0]);
						Debug.Log("MP: " + puntuacionNivel.minimoTiempoObtenerMedallaPlata + " vs. " + estrellasPorNivel[escenario][nivel][1]);
						Debug.Log("MB: " + puntuacionNivel.minimoTiempoObtenerMedallaBronce + " vs. " + estrellasPorNivel[escenario][nivel][2]);
						puntuacionNivel.minimoTiempoObtenerMedallaHonor = estrellasPorNivel[escenario][nivel][0];
						puntuacionNivel.minimoTiempoObtenerMedallaPlata = estrellasPorNivel[escenario][nivel][1];
						puntuacionNivel.minimoTiempoObtenerMedallaBronce = estrellasPorNivel[escenario][nivel][2];
						datosPartida.puntuacionesEscenarios[escenario].puntuacionesNiveles[nivel] = puntuacionNivel;
					}
				}
			}
			// Relabelled so the next save stores "1.1" and the migration does not run again.
			datosPartida.versionDatosPartida = "1.1";
		}

		// From here on, the fields and the struct refer to the same lists.
		this.puntuacionesEscenarios = datosPartida.puntuacionesEscenarios ;       
        this.puntuacionesEscenariosPinyata = datosPartida.puntuacionesEscenariosPinyata ;


        // The file must carry cIn*3 from PlayerPrefs; for example, cIn 12345 requires 37035. On a
        // mismatch a new code is drawn and stored in both places, and infinite lives are switched
        // off, while records and life counts are kept.
        if( datosPartida.codigoInstalacion != (PlayerPrefs.GetInt("cIn")*3) ) {
            Debug.LogError("..$$.. ERROR VERIFICACION CODIGO DE INSTALACION ..$$.. (" + 
                datosPartida.codigoInstalacion + " vs. " + (PlayerPrefs.GetInt("cIn")*3) );
            PlayerPrefs.SetInt("cIn",UnityEngine.Random.Range(10000,100000));
            datosPartida.codigoInstalacion = PlayerPrefs.GetInt("cIn")*3;
            datosPartida.vidasInfinitas = false;
        }
 
	}
    
	private static void SaveArchivoXML (string nombreXML, string _data) {
		string pathDirDatos = Application.persistentDataPath;
		string fileExtension = ".dat";
		string file = nombreXML + fileExtension;

		FileInfo fileInfo = new FileInfo (pathDirDatos + "/" + file);
		StreamWriter writer;

		// An existing file is deleted and recreated, so the new content replaces the old content
		// entirely.
		if (!fileInfo.Exists) {
			writer = fileInfo.CreateText ();
		}
		else {
			fileInfo.Delete ();
			writer = fileInfo.CreateText ();
		}
        
		// Tags are shortened before encryption, and the Base64 ciphertext becomes the whole file.
		// LoadArchivoXML undoes these steps in reverse order.
		writer.Write (Encrypt( ComprimirEtiquetasXML(_data) ) );
		writer.Close ();
	}

	public static string LoadArchivoXML (string nombreXML, string extensionXML) {
		string pathDirDatos = Application.persistentDataPath;
		string file = nombreXML + extensionXML;

		// File.OpenText throws when the file does not exist. RecuperarEstado checks for the file
		// first and calls this method inside its try block.
		StreamReader reader = File.OpenText (pathDirDatos + "/" + file);
		string stringDevuelto;
        try {
        // Only .dat content is decrypted; any other extension is read as plain text. Both paths go
        // through DescomprimirEtiquetasXML, so a plain file may contain full or shortened tags.
        if(extensionXML==".dat") {
    		stringDevuelto = DescomprimirEtiquetasXML(Decrypt (reader.ReadToEnd ()));
        } else {
            stringDevuelto = DescomprimirEtiquetasXML(reader.ReadToEnd ());
        }
        } finally {
       
		// Closing in finally releases the file even when decryption throws.
		reader.Close ();
        }
		return stringDevuelto;
	}

	/// <summary>
	/// Deletes only the .dat copy of a slot. An .xml file for the same slot remains, and
	/// RecuperarEstado would fall back to it.
	/// </summary>
	public static void BorrarArchivoXML (string nombreXML) {
		string pathDirDatos = Application.persistentDataPath;
		string fileExtension = ".dat";
		string file = nombreXML + fileExtension;

		FileInfo fileInfo = new FileInfo (pathDirDatos + "/" + file);
		if (fileInfo.Exists) {
			fileInfo.Delete ();
		}
    }
    // ================= FIN DE OPERACIONES DE PERSISTENCIA ==============================


    // ========================= DEVUELVE INFORMACION DE ESCENARIOS Y NIVELES ============
    public static string NombreEscenaEnUnityDelNivelSel() {
        // The index order is [escenario][nivel], and the selection must be in range; for example,
        // scenario 1 accepts nivelSel from 0 to 17.
        return nombreEscenaEnUnityDelNivel[escenarioSel][nivelSel];
    }

    /// <summary>
    /// Parameters come level first and scenario second, the reverse of the table's index order.
    /// </summary>
    public static string NombreEscenaEnUnityDel(int nivel, int escenario) {
        return nombreEscenaEnUnityDelNivel[escenario][nivel];
    }

    public static string NombreEscenarioSel() {
        string nombreEscenario=string.Empty;
     
        // Only scenarios 0 to 2 have a name. Any other value logs a warning and returns
        // string.Empty.
        switch(escenarioSel) {
            case 0: nombreEscenario = "Habitacion";
            break;
            case 1: nombreEscenario = "Cocina";
            break;
            case 2: nombreEscenario = "Comedor";
            break;
         
            default:
                Debug.LogWarning("*** ERROR *** Valor no esperado, escenarioSel="+escenarioSel);
            break;
        }
        return nombreEscenario;
    }

    public static int NumEscenarios() {
        // Counts all five scenarios, including the last one, which holds only the closing scene.
        return numEscenarios;
    }

    public static int NumNivelesEscenarioSel() {
        return NumNivelesEscenario(escenarioSel);
    }

    public static int NumNivelesEscenario(int indiceEscenario) {
        // Story mode returns the table count. Pinyata mode drops the last level of the penultimate
        // scenario and every level of the last one, so scenario 3 gives 19 − 1 = 18 and scenario 4
        // gives 0, while scenarios 0 to 2 keep 21, 18 and 21.
        int numNivelesDevuelto = numNivelesEscenarios[indiceEscenario];
        if(tipoJuegoSel==LVL_TIPO_PINYATA) { // modo Pinyata
            if(indiceEscenario==(numEscenarios-2)) { // penultimo escenario (tiene un nivel menos que el resto en modo Pinyata
                numNivelesDevuelto= numNivelesDevuelto - 1;
            } 
            if(indiceEscenario==(numEscenarios-1)) { // ultimo escenario (no tiene niveles en modo Pinyata
                numNivelesDevuelto= 0;
            }
        }
        
        return numNivelesDevuelto;
    }

	public List<PuntuacionNivel> PuntuacionesNivelesEscenarioSel() {
		// The check only logs. The entry at index escenarioSel is returned even when its escenario
		// number differs.
		if(puntuacionesEscenarios[escenarioSel].escenario!=escenarioSel){
			Debug.LogError ("*** ERROR *** El orden de los escenarios en 'this.puntuacionesEscenarios' no es el esperado");
		}
		// Returns the live inner list, not a copy, so changes the caller makes appear in the next
		// save.
		return puntuacionesEscenarios[escenarioSel].puntuacionesNiveles;
	}
    
    
	public List<PuntuacionNivelPinyata> PuntuacionesNivelesPinyataEscenarioSel() {
		// Same contract as PuntuacionesNivelesEscenarioSel, applied to the Pinyata list.
		if(puntuacionesEscenariosPinyata[escenarioSel].escenario!=escenarioSel){
			Debug.LogError ("*** ERROR *** El orden de los escenarios en 'this.puntuacionesEscenarios' no es el esperado");
		}
		return puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata;
	}
    
	/// <summary>
	/// Records a won story attempt at the selected level. A level without a record gets one created
	/// as attempt 1; an existing record has its attempt count, best time, medal limits and
	/// first-achievement attempts updated. The file is saved in both cases before analytics,
	/// gestorGameCenter and NoodleFlurryHandler are notified. A medal counts when the time is at or
	/// under its limit, and the returned value is the updated record.
	/// </summary>
	public PuntuacionNivel ActualizarPuntuacionNivelSel(float segundosTranscurridos, float segundosObtenerMedallaHonor,
                                                        float segundosObtenerMedallaPlata, float segundosObtenerMedallaBronce,
                                                        bool conseguidoEnUnIntento,  bool diamanteExtraRecogido)  {
        Debug.Log("ActualizarPuntuacionNivelSel ("
                  +segundosTranscurridos +"," 
                  +segundosObtenerMedallaHonor +","
                  +segundosObtenerMedallaPlata +","
                  +segundosObtenerMedallaBronce +","
                  +conseguidoEnUnIntento +","
                  +diamanteExtraRecogido
                  +")  [escenarioSel=" + escenarioSel + ", nivelSel=" + nivelSel+ "]" );    
		PuntuacionNivel puntuacionNivel;
		// Count is both the number of records and the index the next record takes. nivelSel equal
		// to Count means this is the level's first record; nivelSel above Count means earlier
		// levels have no records, so those are filled first and the new record lands at index
		// nivelSel.
		if (nivelSel >= puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count) {
			if (nivelSel > puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count) {
				Debug.LogError("*** ERROR *** El nivelSel " + nivelSel + "es mayor del esperado (teoricamente deberia estar bloqueado)");
				DesbloquearNivelesAnterioresAlNivelSel();
			}
			// New record. For example, a time of 5.0 s with limits 4.4/9/15 gives honor -1 and
			// silver and bronze 1, because only the honor limit is below 5.0. A -1 in a numIntento
			// field means not achieved yet.
			puntuacionNivel.numIntentos = 1;
			puntuacionNivel.numMuertes = 0;
			puntuacionNivel.mejorTiempo = segundosTranscurridos;
			puntuacionNivel.numIntentoMejorTiempo = puntuacionNivel.numIntentos;
			puntuacionNivel.minimoTiempoObtenerMedallaHonor = segundosObtenerMedallaHonor;
			puntuacionNivel.minimoTiempoObtenerMedallaPlata = segundosObtenerMedallaPlata;
			puntuacionNivel.minimoTiempoObtenerMedallaBronce = segundosObtenerMedallaBronce;
			if (segundosTranscurridos <= puntuacionNivel.minimoTiempoObtenerMedallaHonor) {
			  puntuacionNivel.numIntentoPrimeraMedallaHonor = puntuacionNivel.numIntentos;
			} else {
			  puntuacionNivel.numIntentoPrimeraMedallaHonor = -1;
			}
			if (segundosTranscurridos <= puntuacionNivel.minimoTiempoObtenerMedallaPlata) {
			  puntuacionNivel.numIntentoPrimeraMedallaPlata = puntuacionNivel.numIntentos;
			} else {
			  puntuacionNivel.numIntentoPrimeraMedallaPlata = -1;
			}
			if (segundosTranscurridos <= puntuacionNivel.minimoTiempoObtenerMedallaBronce) {
			  puntuacionNivel.numIntentoPrimeraMedallaBronce = puntuacionNivel.numIntentos;
			} else {
			  puntuacionNivel.numIntentoPrimeraMedallaBronce = -1;
			}
			if (conseguidoEnUnIntento) {
			  puntuacionNivel.numIntentoPrimeraVezEnUnIntento = puntuacionNivel.numIntentos;
			} else {
			  puntuacionNivel.numIntentoPrimeraVezEnUnIntento = -1;
			}
			if (diamanteExtraRecogido) {
			  puntuacionNivel.numIntentoDiamanteExtraRecogido = puntuacionNivel.numIntentos;
			} else {
			  puntuacionNivel.numIntentoDiamanteExtraRecogido = -1;
			}

			// Add copies the struct into the shared inner list. firstCompleteLevel is sent only on
			// this path.
			puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Add (puntuacionNivel);
			NoodleFlurryHandler.firstCompleteLevel(escenarioSel, nivelSel);

			// The save happens right away, so a crash after a first win keeps the unlock.
			GuardarEstado ();
		} else {
            
            
			// Copy of the stored struct; it is changed below and written back by index.
			puntuacionNivel = puntuacionesEscenarios[escenarioSel] .puntuacionesNiveles[nivelSel];
			puntuacionNivel.numIntentos = puntuacionNivel.numIntentos + 1;
            
			// A negative best time comes from a record created by a failure, an empty unlock or a
			// reset, so the first win always replaces it. For example, a best of -1 followed by a
			// win in 8.2 s on attempt 2 stores 8.2 and 2.
			if (puntuacionNivel.mejorTiempo > segundosTranscurridos  ||  puntuacionNivel.mejorTiempo < 0f) {
				  puntuacionNivel.mejorTiempo = segundosTranscurridos;
				  puntuacionNivel.numIntentoMejorTiempo = puntuacionNivel.numIntentos;
			} 
            
            // The caller's limits always overwrite the stored ones. This happens before the medal
            // checks, so those checks compare against the new limits; records created by failures
            // hold -1 limits until this point.
            if(puntuacionNivel.minimoTiempoObtenerMedallaHonor != segundosObtenerMedallaHonor) {
                Debug.Log("..$$.. se actualiza el minimoTiempoObtenerMedallaHonor de " +
                            puntuacionNivel.minimoTiempoObtenerMedallaHonor + " a " + segundosObtenerMedallaHonor);
              puntuacionNivel.minimoTiempoObtenerMedallaHonor = segundosObtenerMedallaHonor;
            }
            
            if(puntuacionNivel.minimoTiempoObtenerMedallaPlata != segundosObtenerMedallaPlata) {
                Debug.Log("..$$.. se actualiza el minimoTiempoObtenerMedallaPlata de " +
                            puntuacionNivel.minimoTiempoObtenerMedallaPlata + " a " + segundosObtenerMedallaPlata);
              puntuacionNivel.minimoTiempoObtenerMedallaPlata = segundosObtenerMedallaPlata;
            }
            
            if(puntuacionNivel.minimoTiempoObtenerMedallaBronce != segundosObtenerMedallaBronce) {
                Debug.Log("..$$.. se actualiza el minimoTiempoObtenerMedallaBronce de " +
                            puntuacionNivel.minimoTiempoObtenerMedallaBronce + " a " + segundosObtenerMedallaBronce);
              puntuacionNivel.minimoTiempoObtenerMedallaBronce = segundosObtenerMedallaBronce;
            }
            
            if(puntuacionNivel.numIntentoPrimeraMedallaHonor==0) { // no se ha conseguido o es un registro de una partida anterior con este campo con valor 0
                puntuacionNivel.numIntentoPrimeraMedallaHonor = -1;
                Debug.LogError("..$$.. se actualiza numIntentoPrimeraMedallaHonor =-1 por ser un registro con 0 (de una partida anterior que no tenia este registro)");
            } 
            // A medal is recorded once, on the first attempt that meets its limit. Later faster
            // runs do not change that attempt number.
            if( (puntuacionNivel.numIntentoPrimeraMedallaHonor < 0) && (segundosTranscurridos <= puntuacionNivel.minimoTiempoObtenerMedallaHonor) ) {
              puntuacionNivel.numIntentoPrimeraMedallaHonor = puntuacionNivel.numIntentos;
            } 
            
            if(puntuacionNivel.numIntentoPrimeraMedallaPlata==0) { // no se ha conseguido o es un registro de una partida anterior con este campo con valor 0
            if(puntuacionNivel.numIntentoPrimeraMedallaHonor>0) { // la medalla de honor es implicita en la medalla plata
              // Honor is repaired and checked before silver and bronze so its attempt number can
              // be copied here; for example, a stored honor attempt of 3 with silver 0 becomes
              // silver 3.
              puntuacionNivel.numIntentoPrimeraMedallaPlata=puntuacionNivel.numIntentoPrimeraMedallaHonor;
              Debug.LogError("..$$.. se actualiza numIntentoPrimeraMedallaPlata =" + puntuacionNivel.numIntentoPrimeraMedallaPlata + 
                             " por ser un registro con 0 (de una partida anterior que no tenia este registro pero que ya tenia numIntentoPrimeraMedallaHonor=" + 
                             puntuacionNivel.numIntentoPrimeraMedallaHonor + ")");
            } else {
              puntuacionNivel.numIntentoPrimeraMedallaPlata = -1;
              Debug.LogError("..$$.. se actualiza numIntentoPrimeraMedallaPlata =-1 por ser un registro con 0 (de una partida anterior que no tenia este registro)");
            }
            } 
            // With limits 4.4/9/15, a run of 7.0 s earns silver and bronze but not honor.
            if( (puntuacionNivel.numIntentoPrimeraMedallaPlata < 0) && (segundosTranscurridos <= puntuacionNivel.minimoTiempoObtenerMedallaPlata) ) {
              puntuacionNivel.numIntentoPrimeraMedallaPlata = puntuacionNivel.numIntentos;
            }
            
            if(puntuacionNivel.numIntentoPrimeraMedallaBronce==0) { // no se ha conseguido o es un registro de una partida anterior con este campo con valor 0
            if(puntuacionNivel.numIntentoPrimeraMedallaHonor>0) { // la medalla de honor es implicita en la medalla de bronce
              puntuacionNivel.numIntentoPrimeraMedallaBronce=puntuacionNivel.numIntentoPrimeraMedallaHonor;
              Debug.LogError("..$$.. se actualiza numIntentoPrimeraMedallaBronce =" + puntuacionNivel.numIntentoPrimeraMedallaBronce + 
                             " por ser un registro con 0 (de una partida anterior que no tenia este registro pero que ya tenia numIntentoPrimeraMedallaHonor=" + 
                             puntuacionNivel.numIntentoPrimeraMedallaHonor + ")");
            } else {
              puntuacionNivel.numIntentoPrimeraMedallaBronce = -1;
              Debug.LogError("..$$.. se actualiza numIntentoPrimeraMedallaBronce =-1 por ser un registro con 0 (de una partida anterior que no tenia este registro)");
            }
            }
            // A bronze of 0 is repaired the same way as silver, inheriting the honor attempt when
            // there is one.
            if( (puntuacionNivel.numIntentoPrimeraMedallaBronce < 0) && (segundosTranscurridos <= puntuacionNivel.minimoTiempoObtenerMedallaBronce) ) {
              puntuacionNivel.numIntentoPrimeraMedallaBronce = puntuacionNivel.numIntentos;
            }       
            
            if(puntuacionNivel.numIntentoPrimeraVezEnUnIntento==0) { // no se ha conseguido o es un registro de una partida anterior con este campo con valor 0
              puntuacionNivel.numIntentoPrimeraVezEnUnIntento = -1;
              Debug.LogError("..$$.. se actualiza numIntentoPrimeraVezEnUnIntento =-1 por ser un registro con 0 (de una partida anterior que no tenia este registro)");
            } 
            // Flag-based achievements follow the same rule: only the first attempt on which the
            // caller reports the flag is stored.
            if( (puntuacionNivel.numIntentoPrimeraVezEnUnIntento < 0) && conseguidoEnUnIntento) {
              puntuacionNivel.numIntentoPrimeraVezEnUnIntento = puntuacionNivel.numIntentos;
            }
            
            if(puntuacionNivel.numIntentoDiamanteExtraRecogido==0) { // no se ha conseguido o es un registro de una partida anterior con este campo con valor 0
              puntuacionNivel.numIntentoDiamanteExtraRecogido = -1;
              Debug.LogError("..$$.. se actualiza numIntentoDiamanteExtraRecogido =-1 por ser un registro con 0 (de una partida anterior que no tenia este registro)");
            } 
            if( (puntuacionNivel.numIntentoDiamanteExtraRecogido < 0) && diamanteExtraRecogido) {
              puntuacionNivel.numIntentoDiamanteExtraRecogido = puntuacionNivel.numIntentos;
            }			
            
            
			// Writes the changed copy back; without this step only the local struct would change.
			puntuacionesEscenarios[escenarioSel].puntuacionesNiveles[nivelSel] = puntuacionNivel;

			GuardarEstado ();
		}	
		
		// The analytics read the already updated record, so they can tell whether this attempt was
		// the first for each achievement.
		AnalyticsProgresoPartida(puntuacionNivel);
        
        Debug.LogWarning("--- Analytics.CustomEvent '" + prefijoAnalytics + "FinNivelOK' ---");	
        // Sent on every win, with the cumulative values of the record.
        Analytics.CustomEvent (prefijoAnalytics + "FinNivelOK", new Dictionary<string, object>
        {
            { "nombreEscena", NombreEscenaEnUnityDelNivelSel()},
            { "numIntentos", puntuacionNivel.numIntentos},
            { "numMuertes", puntuacionNivel.numMuertes},
            { "mejorTiempo", puntuacionNivel.mejorTiempo},
            { "numIntentoMejorTiempo", puntuacionNivel.numIntentoMejorTiempo},
            { "numIntentoPrimeraMedallaHonor", puntuacionNivel.numIntentoPrimeraMedallaHonor},
            { "numIntentoPrimeraMedallaPlata", puntuacionNivel.numIntentoPrimeraMedallaPlata},
            { "numIntentoPrimeraMedallaBronce", puntuacionNivel.numIntentoPrimeraMedallaBronce},
            { "numIntentoDiamanteExtraRecogido", puntuacionNivel.numIntentoDiamanteExtraRecogido}
        });
        
        Debug.Log("FinNivelOK ["+NombreEscenaEnUnityDelNivelSel()+"] =>  escenarioSel="
              + escenarioSel + " nivelSel=" + nivelSel 
              + " numIntentos=" + puntuacionNivel.numIntentos
              + " numMuertes=" + puntuacionNivel.numMuertes
              + " mejorTiempo=" + puntuacionNivel.mejorTiempo
              + " numIntentoMejorTiempo=" + puntuacionNivel.numIntentoMejorTiempo
              + " minimoTiempoObtenerMedallaHonor="+ puntuacionNivel.minimoTiempoObtenerMedallaHonor
              + " minimoTiempoObtenerMedallaPlata=" + puntuacionNivel.minimoTiempoObtenerMedallaPlata
              + " minimoTiempoObtenerMedallaBronce=" + puntuacionNivel.minimoTiempoObtenerMedallaBronce
              + " numIntentoPrimeraMedallaHonor=" + puntuacionNivel.numIntentoPrimeraMedallaHonor
              + " numIntentoPrimeraMedallaPlata=" + puntuacionNivel.numIntentoPrimeraMedallaPlata
              + " numIntentoPrimeraMedallaBronce=" + puntuacionNivel.numIntentoPrimeraMedallaBronce
              + " numIntentoPrimeraVezEnUnIntento=" + puntuacionNivel.numIntentoPrimeraVezEnUnIntento
              + " numIntentoDiamanteExtraRecogido=" + puntuacionNivel.numIntentoDiamanteExtraRecogido
               );
  
        // Receives the whole story list, not just this record.
        gestorGameCenter.FinNivelOk(escenarioSel, nivelSel, puntuacionesEscenarios); 
        NoodleFlurryHandler.completeLevel(escenarioSel, nivelSel);

        return puntuacionNivel;
	}

    private void AnalyticsProgresoPartida(PuntuacionNivel puntuacionNivel) {

		// Each win adds an attempt without a death, and each failure adds both, so attempts minus
		// deaths counts finishes that were not failures. The difference is 1 only on the first
		// such finish; for example, three failures followed by a win give 4 − 3 = 1.
		if(puntuacionNivel.numIntentos - puntuacionNivel.numMuertes == 1) {
		    // Primera vez que se consigue el nivel
			Debug.LogWarning("*********** Primera vez que se consigue el nivel *************  ==> Analytics.CustomEvent");
			Analytics.CustomEvent(prefijoAnalytics + NombreEscenaEnUnityDelNivelSel(), 
				new Dictionary<string, object>
				{
					{ "Intentos", puntuacionNivel.numIntentos}
				});
			
			// Milestone levels are the 5th, 10th and 15th of a scenario (nivelSel 4, 9 and 14; 19
			// is excluded by nivelSel<19) and every level whose scene name starts with "final-".
			// For example, scenario 0 with nivelSel 9 sends "Hasta fin 1-10" with the lives used
			// so far.
			if(((nivelSel+1)%5==0 && nivelSel<19) || NombreEscenaEnUnityDelNivelSel().StartsWith("final-")) {
                Debug.LogWarning("*********** Total vidas consumidas hasta primera vez que se consigue el nivel *************  ==> Analytics.CustomEvent");
                Debug.Log("     Hasta fin " + (escenarioSel + 1) + "-" + (nivelSel + 1) + "  ==> vidasConsumidas="+datosPartida.vidasConsumidas);			
				Analytics.CustomEvent(prefijoAnalytics + "Hasta fin " + (escenarioSel + 1) + "-" + (nivelSel + 1),
				new Dictionary<string, object>
				{
					{ "vidasConsumidas", datosPartida.vidasConsumidas}
				});
			}            
		}
		// True only on the attempt that set numIntentoPrimeraMedallaHonor, because
		// ActualizarPuntuacionNivelSel leaves that field unchanged once it is positive, so the
		// event fires once per level.
		if(puntuacionNivel.numIntentos == puntuacionNivel.numIntentoPrimeraMedallaHonor) {
		    // Primera vez que se consigue la medalla de honor
			Debug.LogWarning("*********** Primera vez que se consigue la medalla de honor *************  ==> Analytics.CustomEvent");
			Analytics.CustomEvent(prefijoAnalytics + "MH [" + NombreEscenaEnUnityDelNivelSel() + "]",
				new Dictionary<string, object>
				{
					{ "Intentos", puntuacionNivel.numIntentos},
					{ "TiempoMedallaHonor", puntuacionNivel.minimoTiempoObtenerMedallaHonor}
				});
		}
		// Same first-time test for finishing a level in one attempt.
		if(puntuacionNivel.numIntentos == puntuacionNivel.numIntentoPrimeraVezEnUnIntento) {
		    // Primera vez que se consigue el nivel en un intento
			Debug.LogWarning("*********** Primera vez que se consigue en un intento *************  ==> Analytics.CustomEvent");
			Analytics.CustomEvent(prefijoAnalytics + "UnInt [" + NombreEscenaEnUnityDelNivelSel() + "]",
				new Dictionary<string, object>
				{
					{ "Intentos", puntuacionNivel.numIntentos}
				});
		}
		// Same first-time test for collecting the extra diamond.
		if(puntuacionNivel.numIntentos == puntuacionNivel.numIntentoDiamanteExtraRecogido) {
		    // Primera vez que se recoge el diamante extra del nivel
			Debug.LogWarning("*********** Primera vez que se consigue recoger el diamante extra *************  ==> Analytics.CustomEvent");
			Analytics.CustomEvent(prefijoAnalytics + "Diamante [" + NombreEscenaEnUnityDelNivelSel() + "]",
				new Dictionary<string, object>
				{
					{ "Intentos", puntuacionNivel.numIntentos}
				});
		}
	}

	/// <summary>
	/// Pinyata version of ActualizarPuntuacionNivelSel. It keeps only attempts, deaths and best
	/// time, with no medals, and follows the same order: create or update, save, analytics, then
	/// gestorGameCenter and NoodleFlurryHandler.
	/// </summary>
	public PuntuacionNivelPinyata ActualizarPuntuacionNivelSelPinyata(float segundosTranscurridos)  {
        Debug.Log("ActualizarPuntuacionNivelSelPinyata ("+segundosTranscurridos
              +")  [escenarioSel=" + escenarioSel + ", nivelSel=" + nivelSel+ "]" );    
		PuntuacionNivelPinyata puntuacionNivel;
		// Same Count rule as story mode: equal means a first record, and larger means earlier
		// levels are filled first.
		if (nivelSel >= puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Count) {
			if (nivelSel > puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Count) {
				Debug.LogError("*** ERROR *** El nivelSel " + nivelSel + "es mayor del esperado (teoricamente deberia estar bloqueado)");
				DesbloquearNivelesAnterioresAlNivelSel();
			}
			puntuacionNivel.numIntentos = 1;
			puntuacionNivel.numMuertes = 0;
			puntuacionNivel.mejorTiempo = segundosTranscurridos;
			puntuacionNivel.numIntentoMejorTiempo = puntuacionNivel.numIntentos;

			puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Add (puntuacionNivel);
			NoodleFlurryHandler.firstCompleteLevelPinyata(escenarioSel, nivelSel);

			GuardarEstado ();
		} else {
			puntuacionNivel = puntuacionesEscenariosPinyata[escenarioSel] .puntuacionesNivelesPinyata[nivelSel];
			puntuacionNivel.numIntentos = puntuacionNivel.numIntentos + 1;
            
			// Same negative-best rule as story mode, so a level that has only failed takes its
			// first winning time.
			if (puntuacionNivel.mejorTiempo > segundosTranscurridos  ||  puntuacionNivel.mejorTiempo < 0f) {
				  puntuacionNivel.mejorTiempo = segundosTranscurridos;
				  puntuacionNivel.numIntentoMejorTiempo = puntuacionNivel.numIntentos;
			} 
            
			// Writes the changed struct copy back into the list.
			puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata[nivelSel] = puntuacionNivel;

			GuardarEstado ();
		}	
		
		AnalyticsProgresoPartidaPinyata(puntuacionNivel);
        
        Debug.LogWarning("--- Analytics.CustomEvent '" + prefijoAnalytics + "FinNivelPinyataOK' ---");	
        Analytics.CustomEvent (prefijoAnalytics + "FinNivelPinyataOK", new Dictionary<string, object>
        {
            { "nombreEscena", NombreEscenaEnUnityDelNivelSel()},
            { "numIntentos", puntuacionNivel.numIntentos},
            { "numMuertes", puntuacionNivel.numMuertes},
            { "mejorTiempo", puntuacionNivel.mejorTiempo},
            { "numIntentoMejorTiempo", puntuacionNivel.numIntentoMejorTiempo},
        });
        
        Debug.Log("FinNivelPinyataOK ["+NombreEscenaEnUnityDelNivelSel()+"] =>  escenarioSel="
              + escenarioSel + " nivelSel=" + nivelSel 
              + " numIntentos=" + puntuacionNivel.numIntentos
              + " numMuertes=" + puntuacionNivel.numMuertes
              + " mejorTiempo=" + puntuacionNivel.mejorTiempo
              + " numIntentoMejorTiempo=" + puntuacionNivel.numIntentoMejorTiempo
               );
  
        // Receives the whole Pinyata list.
        gestorGameCenter.FinNivelPinyataOk(escenarioSel, nivelSel, puntuacionesEscenariosPinyata); 
		NoodleFlurryHandler.completeLevelPinyata(escenarioSel, nivelSel);

        return puntuacionNivel;
	}

    private void AnalyticsProgresoPartidaPinyata(PuntuacionNivelPinyata puntuacionNivelPinyata) {

		// Same first-finish and milestone rules as AnalyticsProgresoPartida, with " (pinyata)"
		// added to the event names and the Pinyata life counter reported.
		if(puntuacionNivelPinyata.numIntentos - puntuacionNivelPinyata.numMuertes == 1) {
		    // Primera vez que se consigue el nivel
			Debug.LogWarning("*********** Primera vez que se consigue el nivel (modo pinyata)*************  ==> Analytics.CustomEvent");
			Analytics.CustomEvent(prefijoAnalytics + NombreEscenaEnUnityDelNivelSel() + " (pinyata)", 
				new Dictionary<string, object>
				{
					{ "Intentos", puntuacionNivelPinyata.numIntentos}
				});
			
			if(((nivelSel+1)%5==0 && nivelSel<19) || NombreEscenaEnUnityDelNivelSel().StartsWith("final-")) {
                Debug.LogWarning("*********** Total vidas consumidas hasta primera vez que se consigue el nivel (modo pinyata)*************  ==> Analytics.CustomEvent");
                Debug.Log("     Hasta fin " + (escenarioSel + 1) + "-" + (nivelSel + 1) + " (modo pinyata)  ==> vidasConsumidasPinyata="+
                                                                 datosPartida.vidasConsumidasPinyata);			
				Analytics.CustomEvent(prefijoAnalytics + "Hasta fin " + (escenarioSel + 1) + "-" + (nivelSel + 1) + " (pinyata)",
				new Dictionary<string, object>
				{
					{ "vidasConsumidasPinyata", datosPartida.vidasConsumidasPinyata}
				});
			}            
		}
	}

	/// <summary>
	/// Called by name through Invoke, so renaming this method silently stops the interstitial.
	/// </summary>
	private void DelayShowInterstitial() {
		CytarenSdk.Instance.ShowInterstitial();		
	}

	public void ActualizarIntentoFallidoNivelSel() {
		// Waits half a second. The rest of this method runs immediately, before the ad appears.
		Invoke ("DelayShowInterstitial", 0.5f);
		
        Debug.Log("==============================  Failed   ===============================");
        // The story and Pinyata branches are separate ifs on tipoJuegoSel. Any other value records
        // nothing, although the interstitial is still scheduled.
        if(tipoJuegoSel==LVL_TIPO_HISTORIA) { // modo historia
   		    if (nivelSel >= puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count) {
                if (nivelSel > puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count) {
                    Debug.LogError("*** ERROR *** El nivelSel " + nivelSel + " es mayor del esperado (teoricamente deberia estar bloqueado)");
                    DesbloquearNivelesAnterioresAlNivelSel();
                }
			    PuntuacionNivel puntuacionNivel;
			    // A failure on a level with no record creates one with attempts and deaths at 1
			    // and every time and achievement at -1, so the level counts as unlocked but not
			    // completed.
			    puntuacionNivel.numIntentos = 1;
			    puntuacionNivel.numMuertes = 1;
			    puntuacionNivel.mejorTiempo = -1f;
			    puntuacionNivel.numIntentoMejorTiempo = -1;
    			puntuacionNivel.minimoTiempoObtenerMedallaHonor = -1f;
                puntuacionNivel.minimoTiempoObtenerMedallaPlata = -1f;
                puntuacionNivel.minimoTiempoObtenerMedallaBronce = -1f;
                puntuacionNivel.numIntentoPrimeraMedallaHonor = -1;
                puntuacionNivel.numIntentoPrimeraMedallaPlata = -1;
                puntuacionNivel.numIntentoPrimeraMedallaBronce = -1;
                puntuacionNivel.numIntentoPrimeraVezEnUnIntento = -1;
                puntuacionNivel.numIntentoDiamanteExtraRecogido = -1;    			
    
			    puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Add (puntuacionNivel);
		    } else {
			    PuntuacionNivel puntuacionNivel = puntuacionesEscenarios [escenarioSel].puntuacionesNiveles [nivelSel];
			    // A failure raises attempts and deaths together, which keeps attempts minus deaths
			    // unchanged for AnalyticsProgresoPartida.
			    puntuacionNivel.numIntentos = puntuacionNivel.numIntentos + 1;
                puntuacionNivel.numMuertes = puntuacionNivel.numMuertes + 1;

			    puntuacionesEscenarios [escenarioSel].puntuacionesNiveles [nivelSel] = puntuacionNivel;
		    }

		    // vidas goes down only when vidasInfinitas is false. vidasConsumidas counts every
		    // failure in any case and feeds the milestone analytics.
		    if(!datosPartida.vidasInfinitas) {
		        datosPartida.vidas = datosPartida.vidas - 1;
		    }
		              
            datosPartida.vidasConsumidas = datosPartida.vidasConsumidas + 1;

			NoodleFlurryHandler.lostLife(escenarioSel, nivelSel);
			
			GestorNotificaciones.AddLostLife();
        }
        
        if(tipoJuegoSel==LVL_TIPO_PINYATA) { // modo pinyata
   		    // Same create-or-increment logic for the Pinyata list; a new record starts with one
   		    // attempt, one death and a best time of -1.
   		    if (nivelSel >= puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Count) {
                if (nivelSel > puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Count) {
                    Debug.LogError("*** ERROR *** El nivelSel " + nivelSel + " es mayor del esperado (teoricamente deberia estar bloqueado) [modo pinyata]");
                    DesbloquearNivelesAnterioresAlNivelSel();
                }
			    PuntuacionNivelPinyata puntuacionNivelPinyata;
			    puntuacionNivelPinyata.numIntentos = 1;
			    puntuacionNivelPinyata.numMuertes = 1;
			    puntuacionNivelPinyata.mejorTiempo = -1f;
			    puntuacionNivelPinyata.numIntentoMejorTiempo = -1;
    
			    puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Add (puntuacionNivelPinyata);

		    } else {
			    PuntuacionNivelPinyata puntuacionNivelPinyata = puntuacionesEscenariosPinyata [escenarioSel].puntuacionesNivelesPinyata [nivelSel];
			    puntuacionNivelPinyata.numIntentos = puntuacionNivelPinyata.numIntentos + 1;
                puntuacionNivelPinyata.numMuertes = puntuacionNivelPinyata.numMuertes + 1;

			    puntuacionesEscenariosPinyata [escenarioSel].puntuacionesNivelesPinyata [nivelSel] = puntuacionNivelPinyata;
		    }

		    // Pinyata failures share the same vidas counter but count in vidasConsumidasPinyata.
		    if(!datosPartida.vidasInfinitas) {
		        datosPartida.vidas = datosPartida.vidas - 1;
		    }
		              
            datosPartida.vidasConsumidasPinyata = datosPartida.vidasConsumidasPinyata + 1;

			NoodleFlurryHandler.lostLifePinyata(escenarioSel, nivelSel);
			
			GestorNotificaciones.AddLostLife();
        }

	}

	/// <summary>
	/// Counts a story finish that has no time, medal or achievement. A new record has a best time
	/// of -1 and numIntentoMejorTiempo of -1, so CompletadoNivelEscenario still reports the level
	/// as not completed. Nothing is saved here.
	/// </summary>
	public void ActualizarFinDeNivelSelOkSinAgua() {
        Debug.Log("ActualizarFinDeNivelSelOkSinAgua ()  [escenarioSel=" + escenarioSel + ", nivelSel=" + nivelSel+ "]" );    
		PuntuacionNivel puntuacionNivel;

		if (nivelSel >= puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count) {
			if (nivelSel > puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count) {
				Debug.LogError("*** ERROR *** El nivelSel " + nivelSel + " es mayor del esperado (teoricamente deberia estar bloqueado)");
				DesbloquearNivelesAnterioresAlNivelSel();
			}
			puntuacionNivel.numIntentos = 1;
			puntuacionNivel.numMuertes = 0;
			puntuacionNivel.mejorTiempo = -1f;
			puntuacionNivel.numIntentoMejorTiempo = -1;
			puntuacionNivel.minimoTiempoObtenerMedallaHonor = -1f;
            puntuacionNivel.minimoTiempoObtenerMedallaPlata = -1f;
            puntuacionNivel.minimoTiempoObtenerMedallaBronce = -1f;
            puntuacionNivel.numIntentoPrimeraMedallaHonor = -1;
            puntuacionNivel.numIntentoPrimeraMedallaPlata = -1;
            puntuacionNivel.numIntentoPrimeraMedallaBronce = -1;
            puntuacionNivel.numIntentoPrimeraVezEnUnIntento = -1;
            puntuacionNivel.numIntentoDiamanteExtraRecogido = -1;
       
        
			puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Add (puntuacionNivel);

		} else {
			puntuacionNivel = puntuacionesEscenarios[escenarioSel] .puntuacionesNiveles[nivelSel];
			// Only attempts go up, which increases attempts minus deaths, so
			// AnalyticsProgresoPartida can send the first-finish event on this call.
			puntuacionNivel.numIntentos = puntuacionNivel.numIntentos + 1;

			puntuacionesEscenarios[escenarioSel].puntuacionesNiveles[nivelSel] = puntuacionNivel;
		}	
		AnalyticsProgresoPartida(puntuacionNivel);
	}

	/// <summary>
	/// Replaces the selected record with an empty one (attempts 0, every time and achievement -1)
	/// instead of removing it. The level stays unlocked and later levels keep their indexes, and
	/// the change stays in memory until the next save.
	/// </summary>
	public void BorrarDatosNivelSel() {
        if(tipoJuegoSel==LVL_TIPO_HISTORIA) { // modo historia
		  PuntuacionNivel puntuacionNivel;
		  puntuacionNivel.numIntentos = 0;
		  puntuacionNivel.numMuertes = 0;
		  puntuacionNivel.mejorTiempo = -1f;
		  puntuacionNivel.numIntentoMejorTiempo = -1;
		  puntuacionNivel.minimoTiempoObtenerMedallaHonor = -1f;
          puntuacionNivel.minimoTiempoObtenerMedallaPlata = -1f;
          puntuacionNivel.minimoTiempoObtenerMedallaBronce = -1f;
          puntuacionNivel.numIntentoPrimeraMedallaHonor = -1;
          puntuacionNivel.numIntentoPrimeraMedallaPlata = -1;
          puntuacionNivel.numIntentoPrimeraMedallaBronce = -1;
          puntuacionNivel.numIntentoPrimeraVezEnUnIntento = -1;
          puntuacionNivel.numIntentoDiamanteExtraRecogido = -1;
          
          Debug.Log("BorrarDatosNivelSel ()  [escenarioSel=" + escenarioSel + ", nivelSel=" + nivelSel+ "]" );    
          
		  // When the selected level has no record, earlier gaps are filled and the empty record is
		  // appended, which unlocks the level.
		  if (nivelSel >= puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count) {
			if (nivelSel > puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count) {
				Debug.LogError("*** ERROR *** El nivelSel "+ nivelSel + "es mayor del esperado (teoricamente deberia estar bloqueado)");
				DesbloquearNivelesAnterioresAlNivelSel();
			}
			puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Add (puntuacionNivel);

		  } else {
  			puntuacionesEscenarios[escenarioSel].puntuacionesNiveles[nivelSel] = puntuacionNivel;
		  }	
        }
        if(tipoJuegoSel==LVL_TIPO_PINYATA) { // modo pinyata
		  PuntuacionNivelPinyata puntuacionNivelPinyata;
		  puntuacionNivelPinyata.numIntentos = 0;
		  puntuacionNivelPinyata.numMuertes = 0;
		  puntuacionNivelPinyata.mejorTiempo = -1f;
		  puntuacionNivelPinyata.numIntentoMejorTiempo = -1;

          Debug.Log("BorrarDatosNivelSel ()  [escenarioSel=" + escenarioSel + ", nivelSel=" + nivelSel+ "]" );    
          
		  // Same replace-or-append rule for the Pinyata list.
		  if (nivelSel >= puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Count) {
			if (nivelSel > puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Count) {
				Debug.LogError("*** ERROR *** El nivelSel "+ nivelSel + "es mayor del esperado (teoricamente deberia estar bloqueado)");
				DesbloquearNivelesAnterioresAlNivelSel();
			}
			puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Add (puntuacionNivelPinyata);

		  } else {
  			puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata[nivelSel] = puntuacionNivelPinyata;
		  }	
        }
	}

	/// <summary>
	/// Empties both lists in place; the struct refers to the same objects. It then builds five
	/// empty scenarios and draws a new install code. Lives and counters are not changed, and
	/// nothing is written until the next save.
	/// </summary>
	public void ResetPartida() {
        Debug.LogWarning("..$$.. RESET TEMPORAL");
        
		puntuacionesEscenarios.Clear ();
		puntuacionesEscenariosPinyata.Clear ();
		CrearDatosPartidaVacia ();
	}

	/// <summary>
	/// Fills every scenario up to its level count with empty records through
	/// CrearRegistroVacioDesbloquearNivelSel, which reads the static selection, so the loops drive
	/// escenarioSel and nivelSel directly. Afterwards escenarioSel is 5 and nivelSel holds the end
	/// value of the last scenario, so callers must set a selection before using any ...Sel method.
	/// </summary>
	public void DesbloquearTodosLosNiveles() {
        if(tipoJuegoSel==LVL_TIPO_HISTORIA) {
            Debug.LogWarning("..$$.. DESBLOQUEAR NIVELES TEMPORAL (modo historia)");
		    escenarioSel = 0;
		    while (escenarioSel < numEscenarios) {
			    // Starts at the current Count, so existing records are kept and only the gap up to
			    // the level count is filled.
			    nivelSel=puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count;
			    while (nivelSel < numNivelesEscenarios[escenarioSel]) {
				    CrearRegistroVacioDesbloquearNivelSel();
				    nivelSel = nivelSel + 1;
			    }
			    escenarioSel = escenarioSel + 1;
		    }
		}
        if(tipoJuegoSel==LVL_TIPO_PINYATA) {
           Debug.LogWarning("..$$.. DESBLOQUEAR NIVELES TEMPORAL (modo pinyata)");
		    escenarioSel = 0;
		    while (escenarioSel < numEscenarios) {
			    nivelSel=puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Count;
			    // Pinyata uses the reduced counts from NumNivelesEscenario, so scenario 3 receives
			    // 18 records and scenario 4 none.
			    while (nivelSel < NumNivelesEscenario(escenarioSel)) {
				    CrearRegistroVacioDesbloquearNivelSel();
				    nivelSel = nivelSel + 1;
			    }
			    escenarioSel = escenarioSel + 1;
		    }
        }
	}
	
	/// <summary>
	/// Gives every level before nivelSel a record, so a record for nivelSel itself can then be
	/// added at index nivelSel. For example, with 3 records and nivelSel 6, empty records are added
	/// for levels 3, 4 and 5, and nivelSel is restored to 6.
	/// </summary>
	public void DesbloquearNivelesAnterioresAlNivelSel() {
        Debug.LogWarning("..$$.. DesbloquearNivelesAnterioresAlNivelSel()");
		// CrearRegistroVacioDesbloquearNivelSel works on the static nivelSel, so the target is
		// saved here and restored at the end.
		int nivelSelTemp = nivelSel;
        
        if(tipoJuegoSel==LVL_TIPO_HISTORIA) {
		    nivelSel = puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count;
		    while (nivelSel < nivelSelTemp) {
			    CrearRegistroVacioDesbloquearNivelSel();
			    nivelSel = nivelSel + 1;
		    }
        }
        if(tipoJuegoSel==LVL_TIPO_PINYATA) {
		    nivelSel = puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Count;
		    while (nivelSel < nivelSelTemp) {
			    CrearRegistroVacioDesbloquearNivelSel();
			    nivelSel = nivelSel + 1;
		    }
        }
		nivelSel = nivelSelTemp;
	}
	
	/// <summary>
	/// Appends one empty record (attempts 0, everything else -1) at index nivelSel of the list
	/// chosen by tipoJuegoSel. When nivelSel already has a record, it only logs and leaves that
	/// record unchanged. Callers keep nivelSel equal to Count, so each call adds exactly the next
	/// index.
	/// </summary>
	private void CrearRegistroVacioDesbloquearNivelSel() {
        if(tipoJuegoSel==LVL_TIPO_HISTORIA) {
		  if (nivelSel >= puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count) {
			if (nivelSel > puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count) {
				Debug.LogError("*** ERROR *** El nivelSel " + nivelSel + "es mayor del esperado (teoricamente deberia estar bloqueado)");
				DesbloquearNivelesAnterioresAlNivelSel();
			}
			PuntuacionNivel puntuacionNivel;
			puntuacionNivel.numIntentos = 0;
			puntuacionNivel.numMuertes = 0;
			puntuacionNivel.mejorTiempo = -1f;
			puntuacionNivel.numIntentoMejorTiempo = -1;
			puntuacionNivel.minimoTiempoObtenerMedallaHonor = -1f;
            puntuacionNivel.minimoTiempoObtenerMedallaPlata = -1f;
            puntuacionNivel.minimoTiempoObtenerMedallaBronce = -1f;
            puntuacionNivel.numIntentoPrimeraMedallaHonor = -1;
            puntuacionNivel.numIntentoPrimeraMedallaPlata = -1;
            puntuacionNivel.numIntentoPrimeraMedallaBronce = -1;
            puntuacionNivel.numIntentoPrimeraVezEnUnIntento = -1;
            puntuacionNivel.numIntentoDiamanteExtraRecogido = -1;
       
        
			puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Add (puntuacionNivel);

		  } else {
			Debug.LogError("*** ERROR *** El nivelSel " + nivelSel + "ya existe (se intenta crear un nivel vacio)");
		  }	
        }
        if(tipoJuegoSel==LVL_TIPO_PINYATA) {
		  if (nivelSel >= puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Count) {
			if (nivelSel > puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Count) {
				Debug.LogError("*** ERROR *** El nivelSel " + nivelSel + "es mayor del esperado (teoricamente deberia estar bloqueado)");
				DesbloquearNivelesAnterioresAlNivelSel();
			}
			PuntuacionNivelPinyata puntuacionNivelPinyata;
			puntuacionNivelPinyata.numIntentos = 0;
			puntuacionNivelPinyata.numMuertes = 0;
			puntuacionNivelPinyata.mejorTiempo = -1f;
			puntuacionNivelPinyata.numIntentoMejorTiempo = -1;
        
			puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Add (puntuacionNivelPinyata);

		  } else {
			Debug.LogError("*** ERROR *** El nivelSel " + nivelSel + "ya existe (se intenta crear un nivel vacio)");
		  }	
        }
	}

	/// <summary>
	/// Finds the level after the selection without changing the selection: the next index in the
	/// same scenario, or level 0 of the next scenario when that scenario has levels in the current
	/// mode. For example, story scenario 0 with nivelSel 20 gives (1, 0) and true. Pinyata scenario
	/// 3 with nivelSel 17 finds 18 levels there and none in scenario 4, so it returns false.
	/// </summary>
	public bool SiguienteEscenarioNivel (out int sigEscenario, out int sigNivel) {
		bool sigExiste = false;
		sigEscenario = escenarioSel;
		sigNivel = nivelSel + 1;
		if (sigNivel < NumNivelesEscenarioSel()) {
			sigExiste = true;
		}else {
			sigEscenario = sigEscenario + 1;
			if (sigEscenario < numEscenarios) {
				sigNivel = 0;
                if (sigNivel < NumNivelesEscenario(sigEscenario)) {
                    sigExiste = true;
                }
			}
		}
		// When the result is false, the out values still hold the candidate, and the scenario may
		// be 5.
		return sigExiste;
	}

	/// <summary>
	/// Readable dump of story records only. It lists every level of every scenario, and levels
	/// without a record show only their header line. Time and achievement lines appear only when
	/// their value is positive.
	/// </summary>
	public string PuntuacionesEscenariosToString () {
		string retVal =string.Empty;
		for (int i=0; i<numEscenarios; i++) {
			retVal += "\n";
			retVal += "======================================================================================";
			retVal+="\n";
			retVal += "\n";
			for (int j=0; j<numNivelesEscenarios[i]; j++) {
				retVal+="Nivel "+ (i+1) + "-" + (j+1) + " (" + NombreEscenaEnUnityDel(j,i) + ") :";
				retVal+="\n";
				retVal+="-----------------------------------------------";
				retVal+="\n";
				retVal += "\n";
				if (j < puntuacionesEscenarios[i].puntuacionesNiveles.Count) {
					PuntuacionNivel puntuacionNivel = puntuacionesEscenarios[i] .puntuacionesNiveles[j];
					if (puntuacionNivel.mejorTiempo > 0) {
						retVal += "HighScore: " + (puntuacionNivel.mejorTiempo).ToString ("0.0");
						retVal+="\n";
						retVal += "\n";
					} 
					if (puntuacionNivel.minimoTiempoObtenerMedallaHonor > 0) {
						retVal += "MedallaHonor: " + (puntuacionNivel.minimoTiempoObtenerMedallaHonor).ToString ();
						retVal+="\n";
					}
					if (puntuacionNivel.minimoTiempoObtenerMedallaPlata > 0) {
						retVal += "MedallaPlata: " + (puntuacionNivel.minimoTiempoObtenerMedallaPlata).ToString ();
						retVal+="\n";
					} 
					if (puntuacionNivel.minimoTiempoObtenerMedallaBronce > 0) {
						retVal += "MedallaBronce: "+(puntuacionNivel.minimoTiempoObtenerMedallaBronce).ToString ();
						retVal+="\n";
						retVal+="\n";
					}
					if (puntuacionNivel.mejorTiempo > 0) {
						retVal+="numIntentoMejorTiempo=" + puntuacionNivel.numIntentoMejorTiempo+"";
						retVal+="\n";
						retVal+="\n";
					}
					if (puntuacionNivel.numIntentoPrimeraMedallaHonor > 0) {
						retVal += "numIntentoPrimeraMedallaHonor= "+(puntuacionNivel.numIntentoPrimeraMedallaHonor).ToString ();
						retVal+="\n";
					}
					if (puntuacionNivel.numIntentoPrimeraMedallaPlata > 0) {
						retVal += "numIntentoPrimeraMedallaPlata= "+(puntuacionNivel.numIntentoPrimeraMedallaPlata).ToString ();
						retVal+="\n";
					} 
					if (puntuacionNivel.numIntentoPrimeraMedallaBronce > 0) {
						retVal += "numIntentoPrimeraMedallaBronce= "+(puntuacionNivel.numIntentoPrimeraMedallaBronce).ToString ();
						retVal+="\n";
					}
					if (puntuacionNivel.numIntentoDiamanteExtraRecogido > 0) {
						retVal += "numIntentoDiamanteExtraRecogido= "+(puntuacionNivel.numIntentoDiamanteExtraRecogido).ToString ();
						retVal+="\n";
					}
					retVal+="\n";
					retVal += "Intentos: "+(puntuacionNivel.numIntentos).ToString ();
					retVal+="\n";
					retVal += "Muertes: "+(puntuacionNivel.numMuertes).ToString ();
					if (puntuacionNivel.numMuertes > 0) {
						// Integer division: 3 deaths out of 7 attempts print 42%.
						retVal += "   (" + (100 * puntuacionNivel.numMuertes / puntuacionNivel.numIntentos).ToString () + "%)";
					}
					retVal+="\n";
					retVal += "\n";
					retVal += "\n";
				}
			}
		}
		return retVal;
	}

	/// <summary>
	/// The same data as a semicolon-separated table with one line per level. Labels and values
	/// alternate in cells, a value that is not positive leaves a blank cell, and a level without a
	/// record has only its label and scene name.
	/// </summary>
	public string PuntuacionesEscenariosToStringHojaCalculo () {
		string retVal="";
		for (int i=0; i<numEscenarios; i++) {
			retVal+="\n";
			for (int j=0; j<numNivelesEscenarios[i]; j++) {
				retVal+="Nivel "+ (i+1) + "-" + (j+1) + ";" + NombreEscenaEnUnityDel(j,i) + ";" ;
				if (j < puntuacionesEscenarios[i].puntuacionesNiveles.Count) {
					PuntuacionNivel puntuacionNivel = puntuacionesEscenarios[i] .puntuacionesNiveles[j];
					if (puntuacionNivel.mejorTiempo > 0) {
						retVal += "HighScore;" + (puntuacionNivel.mejorTiempo).ToString ("0.0") + ";";
					} else {
						retVal += "HighScore; ;";
					}
					if (puntuacionNivel.minimoTiempoObtenerMedallaHonor > 0) {
						retVal += "MedallaHonor;" + (puntuacionNivel.minimoTiempoObtenerMedallaHonor).ToString () + ";";
					} else {
						retVal += "MedallaHonor; ;";
					} 
					if (puntuacionNivel.minimoTiempoObtenerMedallaPlata > 0) {
						retVal += "MedallaPlata;" + (puntuacionNivel.minimoTiempoObtenerMedallaPlata).ToString () + ";";
					} else {
						retVal += "MedallaPlata; ;";
					}
					if (puntuacionNivel.minimoTiempoObtenerMedallaBronce > 0) {
						retVal += "MedallaBronce;" + (puntuacionNivel.minimoTiempoObtenerMedallaBronce).ToString () + ";";
					} else {
						retVal += "MedallaBronce; ;";
					}
					if (puntuacionNivel.mejorTiempo > 0) {
						retVal += "numIntentoMejorTiempo;" + puntuacionNivel.numIntentoMejorTiempo + "" + ";";
					} else {
						retVal += "numIntentoMejorTiempo; ;";
					}
					if (puntuacionNivel.numIntentoPrimeraMedallaHonor > 0) {
						retVal += "numIntentoPrimeraMedallaHonor;" + (puntuacionNivel.numIntentoPrimeraMedallaHonor).ToString () + ";";
					} else {
						retVal += "numIntentoPrimeraMedallaHonor; ;";
					}
					if (puntuacionNivel.numIntentoPrimeraMedallaPlata > 0) {
						retVal += "numIntentoPrimeraMedallaPlata;" + (puntuacionNivel.numIntentoPrimeraMedallaPlata).ToString () + ";";
					} else {
						retVal += "numIntentoPrimeraMedallaPlata; ;";
					}
					if (puntuacionNivel.numIntentoPrimeraMedallaBronce > 0) {
						retVal += "numIntentoPrimeraMedallaBronce;" + (puntuacionNivel.numIntentoPrimeraMedallaBronce).ToString () + ";";
					} else {
						retVal += "numIntentoPrimeraMedallaBronce; ;";
					}
					if (puntuacionNivel.numIntentoDiamanteExtraRecogido > 0) {
						retVal += "numIntentoDiamanteExtraRecogido;" + (puntuacionNivel.numIntentoDiamanteExtraRecogido).ToString () + ";";
					} else {
						retVal += "numIntentoDiamanteExtraRecogido; ;";
					}
					retVal += "Intentos;" + (puntuacionNivel.numIntentos).ToString () + ";";
					retVal += "Muertes;" + (puntuacionNivel.numMuertes).ToString () + ";";
					retVal+="\n";
				}  else {
					retVal+="\n";

				}
			}
		}
		return retVal;
	}


    // FUNCIONES SALVADO ARCHIVO .DAT
	// Se abrevian las etiquetas del XML antes de cifrarlo
	public static string ComprimirEtiquetasXML(string texto) {
		// Each Replace swaps a whole tag, angle brackets included, for a shorter one. Because of
		// that, a tag that is a prefix of another, such as puntuacionesEscenarios and
		// puntuacionesEscenariosPinyata or vidas and vidasConsumidas, is not caught by the wrong
		// rule. Tags not listed pass through unchanged.
		texto=texto.Replace("<versionDatosPartida>",
							"<vDP>");
		
		texto=texto.Replace("</versionDatosPartida>",
							"</vDP>");

		// The "<x />" form is a separate rule because an empty list is serialized as a single
		// self-closing element, with no separate opening and closing tags.
		texto=texto.Replace("<puntuacionesEscenarios />",
							"<pEs />");
		
		texto=texto.Replace("<puntuacionesEscenarios>",
							"<pEs>");
		
		texto=texto.Replace("</puntuacionesEscenarios>",
							"</pEs>");

		texto=texto.Replace("<PuntuacionesEscenario>",
							"<PE>");
		
		texto=texto.Replace("</PuntuacionesEscenario>",
							"</PE>");

		texto=texto.Replace("<escenario>",
							"<e>");
		
		texto=texto.Replace("</escenario>",
							"</e>");

		texto=texto.Replace("<puntuacionesNiveles />",
							"<pNs />");
		
		texto=texto.Replace("<puntuacionesNiveles>",
							"<pNs>");
		
		texto=texto.Replace("</puntuacionesNiveles>",
							"</pNs>");

		texto=texto.Replace("<PuntuacionNivel>",
							"<PN>");
		
		texto=texto.Replace("</PuntuacionNivel>",
							"</PN>");

		texto=texto.Replace("<numIntentos>",
							"<nI>");
		
		texto=texto.Replace("</numIntentos>",
							"</nI>");

		texto=texto.Replace("<numMuertes>",
							"<nM>");
		
		texto=texto.Replace("</numMuertes>",
							"</nM>");

		texto=texto.Replace("<mejorTiempo>",
							"<mT>");
		
		texto=texto.Replace("</mejorTiempo>",
							"</mT>");

		texto=texto.Replace("<numIntentoMejorTiempo>",
							"<nIMT>");
		
		texto=texto.Replace("</numIntentoMejorTiempo>",
							"</nIMT>");

		texto=texto.Replace("<minimoTiempoObtenerMedallaHonor>",
							"<mTOMH>");
		
		texto=texto.Replace("</minimoTiempoObtenerMedallaHonor>",
							"</mTOMH>");

		texto=texto.Replace("<minimoTiempoObtenerMedallaPlata>",
							"<mTOMP>");
		
		texto=texto.Replace("</minimoTiempoObtenerMedallaPlata>",
							"</mTOMP>");

		texto=texto.Replace("<minimoTiempoObtenerMedallaBronce>",
							"<mTOMB>");
		
		texto=texto.Replace("</minimoTiempoObtenerMedallaBronce>",
							"</mTOMB>");

		texto=texto.Replace("<numIntentoPrimeraMedallaHonor>",
							"<nIPMH>");
		
		texto=texto.Replace("</numIntentoPrimeraMedallaHonor>",
							"</nIPMH>");

		texto=texto.Replace("<numIntentoPrimeraMedallaPlata>",
							"<nIPMP>");
		
		texto=texto.Replace("</numIntentoPrimeraMedallaPlata>",
							"</nIPMP>");

		texto=texto.Replace("<numIntentoPrimeraMedallaBronce>",
							"<nIPMB>");
		
		texto=texto.Replace("</numIntentoPrimeraMedallaBronce>",
							"</nIPMB>");

		texto=texto.Replace("<numIntentoPrimeraVezEnUnIntento>",
							"<nIPVEUI>");
		
		texto=texto.Replace("</numIntentoPrimeraVezEnUnIntento>",
							"</nIPVEUI>");

		texto=texto.Replace("<numIntentoDiamanteExtraRecogido>",
							"<nIDER>");
		
		texto=texto.Replace("</numIntentoDiamanteExtraRecogido>",
							"</nIDER>");

		texto=texto.Replace("<puntuacionesEscenariosPinyata />",
							"<pEsPi />");
		
		texto=texto.Replace("<puntuacionesEscenariosPinyata>",
							"<pEsPi>");
		
		texto=texto.Replace("</puntuacionesEscenariosPinyata>",
							"</pEsPi>");

		texto=texto.Replace("<PuntuacionesEscenarioPinyata>",
							"<PEPi>");
		
		texto=texto.Replace("</PuntuacionesEscenarioPinyata>",
							"</PEPi>");


		texto=texto.Replace("<puntuacionesNivelesPinyata />",
							"<pNsPi />");
		
		texto=texto.Replace("<puntuacionesNivelesPinyata>",
							"<pNsPi>");
		
		texto=texto.Replace("</puntuacionesNivelesPinyata>",
							"</pNsPi>");

		texto=texto.Replace("<PuntuacionNivelPinyata>",
							"<PNPi>");
		
		texto=texto.Replace("</PuntuacionNivelPinyata>",
							"</PNPi>");

		// From vidas to vidasInfinitas the tags become fixed marker strings. The first marker
		// opens an <o> element and a CDATA section, and the vidasInfinitas rules close both.
		// DescomprimirEtiquetasXML turns each marker back into its tag by plain text search before
		// the XML is parsed.
		texto=texto.Replace("<vidas>",
							"<o><![CDATA[#1#32[7");
		
		texto=texto.Replace("</vidas>",
							"78#2#]");

		texto=texto.Replace("<vidasConsumidas>",
							"92#6#[2");
		
		texto=texto.Replace("</vidasConsumidas>",
							"98#5#]");

		texto=texto.Replace("<vidasConsumidasPinyata>",
							"62#4#[5");
		
		texto=texto.Replace("</vidasConsumidasPinyata>",
							"68#0#]");

		texto=texto.Replace("<anunciosVistos>",
							"110#7#[7");
		
		texto=texto.Replace("</anunciosVistos>",
							"12#9#]");

		texto=texto.Replace("<comprasDeVidas>",
							"738#8#[9");
		
		texto=texto.Replace("</comprasDeVidas>",
							"578#10#]");

		texto=texto.Replace("<codigoInstalacion>",
							"718#11#[8");
		
		texto=texto.Replace("</codigoInstalacion>",
							"136#12#]");

		// The value is part of the matched text, so only the two literal forms true and false are
		// replaced.
		texto=texto.Replace("<vidasInfinitas>true</vidasInfinitas>",
							"&1#3C#[]]]></o>");
		
		texto=texto.Replace("<vidasInfinitas>false</vidasInfinitas>",
							"1&#3D#[]]]></o>");

		return texto;
	}

	/// <summary>
	/// Inverse of ComprimirEtiquetasXML, rule for rule. Any marker added or changed there needs its
	/// reverse here; otherwise files saved with it fail to deserialize and RecuperarEstado starts
	/// from empty records.
	/// </summary>
	public static string DescomprimirEtiquetasXML(string texto) {

		texto=texto.Replace("<vDP>",
							"<versionDatosPartida>");
		
		texto=texto.Replace("</vDP>",
							"</versionDatosPartida>");

		texto=texto.Replace("<pEs />",
							"<puntuacionesEscenarios />");
		
		texto=texto.Replace("<pEs>",
							"<puntuacionesEscenarios>");
		
		texto=texto.Replace("</pEs>",
							"</puntuacionesEscenarios>");

		texto=texto.Replace("<PE>",
							"<PuntuacionesEscenario>");
		
		texto=texto.Replace("</PE>",
							"</PuntuacionesEscenario>");

		texto=texto.Replace("<e>",
							"<escenario>");
		
		texto=texto.Replace("</e>",
							"</escenario>");

		texto=texto.Replace("<pNs />",
							"<puntuacionesNiveles />");
		
		texto=texto.Replace("<pNs>",
							"<puntuacionesNiveles>");
		
		texto=texto.Replace("</pNs>",
							"</puntuacionesNiveles>");

		texto=texto.Replace("<PN>",
							"<PuntuacionNivel>");
		
		texto=texto.Replace("</PN>",
							"</PuntuacionNivel>");

		texto=texto.Replace("<nI>",
							"<numIntentos>");
		
		texto=texto.Replace("</nI>",
							"</numIntentos>");

		texto=texto.Replace("<nM>",
							"<numMuertes>");
		
		texto=texto.Replace("</nM>",
							"</numMuertes>");

		texto=texto.Replace("<mT>",
							"<mejorTiempo>");
		
		texto=texto.Replace("</mT>",
							"</mejorTiempo>");

		texto=texto.Replace("<nIMT>",
							"<numIntentoMejorTiempo>");
		
		texto=texto.Replace("</nIMT>",
							"</numIntentoMejorTiempo>");

		texto=texto.Replace("<mTOMH>",
							"<minimoTiempoObtenerMedallaHonor>");
		
		texto=texto.Replace("</mTOMH>",
							"</minimoTiempoObtenerMedallaHonor>");

		texto=texto.Replace("<mTOMP>",
							"<minimoTiempoObtenerMedallaPlata>");
		
		texto=texto.Replace("</mTOMP>",
							"</minimoTiempoObtenerMedallaPlata>");

		texto=texto.Replace("<mTOMB>",
							"<minimoTiempoObtenerMedallaBronce>");
		
		texto=texto.Replace("</mTOMB>",
							"</minimoTiempoObtenerMedallaBronce>");

		texto=texto.Replace("<nIPMH>",
							"<numIntentoPrimeraMedallaHonor>");
		
		texto=texto.Replace("</nIPMH>",
							"</numIntentoPrimeraMedallaHonor>");

		texto=texto.Replace("<nIPMP>",
							"<numIntentoPrimeraMedallaPlata>");
		
		texto=texto.Replace("</nIPMP>",
							"</numIntentoPrimeraMedallaPlata>");

		texto=texto.Replace("<nIPMB>",
							"<numIntentoPrimeraMedallaBronce>");
		
		texto=texto.Replace("</nIPMB>",
							"</numIntentoPrimeraMedallaBronce>");

		texto=texto.Replace("<nIPVEUI>",
							"<numIntentoPrimeraVezEnUnIntento>");
		
		texto=texto.Replace("</nIPVEUI>",
							"</numIntentoPrimeraVezEnUnIntento>");

		texto=texto.Replace("<nIDER>",
							"<numIntentoDiamanteExtraRecogido>");
		
		texto=texto.Replace("</nIDER>",
							"</numIntentoDiamanteExtraRecogido>");

		texto=texto.Replace("<pEsPi />",
							"<puntuacionesEscenariosPinyata />");
		
		texto=texto.Replace("<pEsPi>",
							"<puntuacionesEscenariosPinyata>");
		
		texto=texto.Replace("</pEsPi>",
							"</puntuacionesEscenariosPinyata>");

		texto=texto.Replace("<PEPi>",
							"<PuntuacionesEscenarioPinyata>");
		
		texto=texto.Replace("</PEPi>",
							"</PuntuacionesEscenarioPinyata>");


		texto=texto.Replace("<pNsPi />",
							"<puntuacionesNivelesPinyata />");
		
		texto=texto.Replace("<pNsPi>",
							"<puntuacionesNivelesPinyata>");
		
		texto=texto.Replace("</pNsPi>",
							"</puntuacionesNivelesPinyata>");

		texto=texto.Replace("<PNPi>",
							"<PuntuacionNivelPinyata>");
		
		texto=texto.Replace("</PNPi>",
							"</PuntuacionNivelPinyata>");

		// These rules turn the marker block back into separate life elements. The strings that
		// open and close the whole block disappear inside the first and the last two replacements.
		texto=texto.Replace("<o><![CDATA[#1#32[7",
							"<vidas>");
		
		texto=texto.Replace("78#2#]",
							"</vidas>");

		texto=texto.Replace("92#6#[2",
							"<vidasConsumidas>");
		
		texto=texto.Replace("98#5#]",
							"</vidasConsumidas>");

		texto=texto.Replace("62#4#[5",
							"<vidasConsumidasPinyata>");
		
		texto=texto.Replace("68#0#]",
							"</vidasConsumidasPinyata>");

		texto=texto.Replace("110#7#[7",
							"<anunciosVistos>");
		
		texto=texto.Replace("12#9#]",
							"</anunciosVistos>");

		texto=texto.Replace("738#8#[9",
							"<comprasDeVidas>");
		
		texto=texto.Replace("578#10#]",
							"</comprasDeVidas>");

		texto=texto.Replace("718#11#[8",
							"<codigoInstalacion>");
		
		texto=texto.Replace("136#12#]",
							"</codigoInstalacion>");

		texto=texto.Replace("&1#3C#[]]]></o>",
							"<vidasInfinitas>true</vidasInfinitas>");
		
		texto=texto.Replace("1&#3D#[]]]></o>",
							"<vidasInfinitas>false</vidasInfinitas>");

		return texto;
	}

	// FUNCIONES DE CIFRADO
	public static string Encrypt(string toEncrypt) {
		// The key is the UTF-8 form of a fixed literal that must stay identical in Decrypt.
		// Rijndael accepts only 16, 24 or 32 bytes, and any change makes every existing .dat file
		// unreadable.
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes("PLACEHOLDER_SAVE_KEY_32_BYTES___");
		
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes (toEncrypt);
		
		RijndaelManaged rDel = new RijndaelManaged ();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform cTransform = rDel.CreateEncryptor ();
		// The whole string is encrypted in one TransformFinalBlock call, and the result is stored
		// as Base64 so it can be written as text.
		byte[] resultArray = cTransform.TransformFinalBlock (toEncryptArray, 0, toEncryptArray.Length);
		return Convert.ToBase64String (resultArray, 0, resultArray.Length);
	}
	
	public static string Decrypt(string toDecrypt) {
		// Same key, mode and padding as Encrypt. Bad Base64 throws FormatException and a padding
		// mismatch throws CryptographicException, and both reach RecuperarEstado's catch.
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes("PLACEHOLDER_SAVE_KEY_32_BYTES___");
		
		byte[] toEncryptArray = Convert.FromBase64String (toDecrypt);
		
		RijndaelManaged rDel = new RijndaelManaged ();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform cTransform = rDel.CreateDecryptor ();
		byte[] resultArray = cTransform.TransformFinalBlock (toEncryptArray, 0, toEncryptArray.Length);
		return UTF8Encoding.UTF8.GetString (resultArray);
	}
	
	// ========================================================

	// ======== FUNCIONES PARA MODIFICAR/COMPROBAR VIDAS ==========
	public bool HayVidasInfinitas() {
		return datosPartida.vidasInfinitas;
	}

	/// <summary>
	/// Defaults to false when called without an argument. The change is not saved until the next
	/// GuardarEstado, and MaterializarDatosPartida clears it on an install-code mismatch.
	/// </summary>
	public void ActualizarOpcionVidasInfinitas(bool nuevoValorVidasInfinitas=false) {
		datosPartida.vidasInfinitas = nuevoValorVidasInfinitas;
	}

	public int VidasActuales() {
		return datosPartida.vidas;
	}

	/// <summary>
	/// Sets an absolute count, while IncrementarNumVidas adds a signed amount. Neither applies
	/// bounds or saves.
	/// </summary>
	public void ActualizarNumVidas(int nuevoValorVidas) {
        Debug.Log("ActualizarNumVidas("+nuevoValorVidas+")");
		datosPartida.vidas = nuevoValorVidas;
        Debug.Log("datosPartida.vidas="+datosPartida.vidas);    
	}
    
    public void IncrementarNumVidas(int nuevoVidasIncrementar) {
		datosPartida.vidas = datosPartida.vidas + nuevoVidasIncrementar;
	}
	// =================

	public PuntuacionNivel ObtenerPuntuacionNivelSel() {
		PuntuacionNivel puntuacionNivel;
		// A level without a record gets a temporary empty record (attempts 0, everything else -1).
		// It is returned but not stored, so asking does not unlock the level.
		if (nivelSel >= puntuacionesEscenarios[escenarioSel].puntuacionesNiveles.Count) {
			puntuacionNivel.numIntentos = 0;
			puntuacionNivel.numMuertes = 0;
			puntuacionNivel.mejorTiempo = -1f;
			puntuacionNivel.numIntentoMejorTiempo = -1;
			puntuacionNivel.minimoTiempoObtenerMedallaHonor = -1f;
            puntuacionNivel.minimoTiempoObtenerMedallaPlata = -1f;
            puntuacionNivel.minimoTiempoObtenerMedallaBronce = -1f;
            puntuacionNivel.numIntentoPrimeraMedallaHonor = -1;
            puntuacionNivel.numIntentoPrimeraMedallaPlata = -1;
            puntuacionNivel.numIntentoPrimeraMedallaBronce = -1;
            puntuacionNivel.numIntentoPrimeraVezEnUnIntento = -1;
            puntuacionNivel.numIntentoDiamanteExtraRecogido = -1;
       
		} else {
			puntuacionNivel = puntuacionesEscenarios[escenarioSel] .puntuacionesNiveles[nivelSel];
		}
		return puntuacionNivel;
	}

	public PuntuacionNivelPinyata ObtenerPuntuacionPinyataNivelSel() {
		PuntuacionNivelPinyata puntuacionNivelPinyata;
		// Pinyata counterpart: returns a temporary empty record without storing it when the level
		// has no record.
		if (nivelSel >= puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata.Count) {
			puntuacionNivelPinyata.numIntentos = 0;
			puntuacionNivelPinyata.numMuertes = 0;
			puntuacionNivelPinyata.mejorTiempo = -1f;
			puntuacionNivelPinyata.numIntentoMejorTiempo = -1;
		} else {
			puntuacionNivelPinyata = puntuacionesEscenariosPinyata[escenarioSel].puntuacionesNivelesPinyata[nivelSel];
		}
		return puntuacionNivelPinyata;
	}
    
    /// <summary>
    /// A level counts as completed once it has been won at least once. A win sets
    /// numIntentoMejorTiempo to a positive attempt number, while failures, empty unlocks and
    /// finishes without a time leave it at -1. Scenarios out of range and levels without records
    /// give false.
    /// </summary>
    public bool CompletadoNivelEscenario(int numNivelVerificar, int numEscenarioVerificar) {
        bool nivelCompletado = false;
        if(numEscenarioVerificar<numEscenarios) {
           
            if(tipoJuegoSel==LVL_TIPO_HISTORIA) { // modo historia
                if (numNivelVerificar < puntuacionesEscenarios[numEscenarioVerificar].puntuacionesNiveles.Count) {
                    nivelCompletado = (puntuacionesEscenarios[numEscenarioVerificar].puntuacionesNiveles[numNivelVerificar].numIntentoMejorTiempo > 0); // si ha ganado el nivel alguna vez
                }
            }
            if(tipoJuegoSel==LVL_TIPO_PINYATA) { // modo pinyata
                if (numNivelVerificar < puntuacionesEscenariosPinyata[numEscenarioVerificar].puntuacionesNivelesPinyata.Count) {
                    nivelCompletado = (puntuacionesEscenariosPinyata[numEscenarioVerificar].puntuacionesNivelesPinyata[numNivelVerificar].numIntentoMejorTiempo > 0); // si ha ganado el nivel alguna vez
                }
            }
        }
        return nivelCompletado;
    }

    public bool CompletadoNivelSel() {
        return CompletadoNivelEscenario(nivelSel, escenarioSel);
    }
    
    public bool MedallaHonorNivelSel() {
        // Uses ObtenerPuntuacionNivelSel, so a level without a record reports no medal.
        return (ObtenerPuntuacionNivelSel().numIntentoPrimeraMedallaHonor>0);
    }

    public bool DiamanteExtraRecogidoNivelSel() {
        return (ObtenerPuntuacionNivelSel().numIntentoDiamanteExtraRecogido>0);
    }

    /// <summary>
    /// Reads story records only, whatever tipoJuegoSel holds.
    /// </summary>
    public bool DiamanteExtraRecogidoNivelEscenario(int numNivelVerificar, int numEscenarioVerificar) {
        bool medallaDiamanteExtraEscenario = false;
        if(numEscenarioVerificar<numEscenarios) {
            if (numNivelVerificar < puntuacionesEscenarios[numEscenarioVerificar].puntuacionesNiveles.Count) {
                medallaDiamanteExtraEscenario = (puntuacionesEscenarios[numEscenarioVerificar].puntuacionesNiveles[numNivelVerificar].numIntentoDiamanteExtraRecogido>0);
            }
        }
        return medallaDiamanteExtraEscenario;
    }
    
    /// <summary>
    /// Scenario 0 is always open. Any other scenario is open once it has a record in the current
    /// mode, or when the previous scenario has a record for every level and its last record has a
    /// positive best time. For example, story scenario 1 opens when scenario 0 has all 21 records
    /// and record 20 has been won; in Pinyata, scenario 4 depends on the 18 levels of scenario 3.
    /// </summary>
    public bool EscenarioBloqueado(int numEscenario) {
        bool escenarioBloqueado = true;    
        if(numEscenario==0) { // escenario inicial (que siempre esta desbloqueado)
            escenarioBloqueado=false;            
        } else {
            if(tipoJuegoSel==LVL_TIPO_HISTORIA) { // modo historia
                if(puntuacionesEscenarios[numEscenario].puntuacionesNiveles.Count>0) {
                    escenarioBloqueado=false;
                } else {
                      if(puntuacionesEscenarios[numEscenario-1].puntuacionesNiveles.Count==numNivelesEscenarios[numEscenario-1]) { // se han desbloqueado todo el escenario anterior
                          if( puntuacionesEscenarios[numEscenario-1].puntuacionesNiveles[numNivelesEscenarios[numEscenario-1] -1].mejorTiempo > 0f) { // el personaje llego al teletransporte en el ultimo nivel del escenario anterior
                             escenarioBloqueado=false;
                          }
                      }
                }
            }
            if(tipoJuegoSel==LVL_TIPO_PINYATA) { // modo pinyata
                if(puntuacionesEscenariosPinyata[numEscenario].puntuacionesNivelesPinyata.Count>0) {
                    escenarioBloqueado=false;
                } else {
                      // Prevents reading index -1 when the previous scenario has no Pinyata
                      // levels.
                      if(NumNivelesEscenario(numEscenario-1)>0) { // el escenario anterior tiene niveles de pinyata
                          if(puntuacionesEscenariosPinyata[numEscenario-1].puntuacionesNivelesPinyata.Count==NumNivelesEscenario(numEscenario-1)) { // se han desbloqueado todo el escenario anterior
                              if( puntuacionesEscenariosPinyata[numEscenario-1].puntuacionesNivelesPinyata[NumNivelesEscenario(numEscenario-1) -1].mejorTiempo > 0f) { // el personaje llego al teletransporte en el ultimo nivel del escenario anterior
                                 escenarioBloqueado=false;
                              }
                          }
                      }
                }
            }
            
        }
        return escenarioBloqueado;
    }
    
    public bool DiamantesExtraBloqueadosEnEscenarioSel() {
        // Extra diamonds of a story scenario stay locked until the next scenario is unlocked, and
        // they are always locked in Pinyata mode.
        bool estanBloqueados = true;
        if(tipoJuegoSel==LVL_TIPO_HISTORIA) { // modo historia
            estanBloqueados=EscenarioBloqueado(escenarioSel+1);
            
            if(modoOcultarDiamantes) {
                Debug.LogError("..$$.. modoOcultarDiamantes activado");
                estanBloqueados=true;
            }
        }
        return estanBloqueados;
    }
    
    public bool TodosLosDiamantesExtraRecogidos() {
        bool recogidosTodosLosDiamantesExtra = true;
        int numEscenarios = NumEscenarios()-1; // el desbloqueo solo es en los escenarios, (dentro NumEscenarios hay un escenario que solo tiene un nivel final)
        int numNivelesTotal=0;
        int numNivelesConMedallaDiamanteExtraConseguida=0;
        // The local numEscenarios hides the static field and equals 4, so scenario 4 is skipped.
        // Scenario 3 also loses its last level, leaving 21 + 18 + 21 + 18 = 78 levels, and all of
        // them need numIntentoDiamanteExtraRecogido above 0.
        for (int i=0; i<numEscenarios; i++) {
          int numNiveles = numNivelesEscenarios[i];
          if(i==NumEscenarios()-2) { // el penultimo escenario no cuenta su ultimo nivel
              numNiveles--;
          }
          numNivelesTotal+=numNiveles;
          for (int j=0; j<numNiveles; j++) {
              // Levels without a record count toward the total but not toward the collected
              // number, so any level without a record makes the result false.
              if (j < puntuacionesEscenarios[i].puntuacionesNiveles.Count) {
                  if(puntuacionesEscenarios[i].puntuacionesNiveles[j].numIntentoDiamanteExtraRecogido>0) {
                      numNivelesConMedallaDiamanteExtraConseguida++;
                  }
              }
          }
        }
        if(numNivelesTotal!=numNivelesConMedallaDiamanteExtraConseguida) {
            recogidosTodosLosDiamantesExtra = false;
        }
        return recogidosTodosLosDiamantesExtra;
    }

    /// <summary>
    /// Root of the save file. XmlSerializer writes each public field as an element named after it,
    /// so the field names are part of the file format and of the tag rules in ComprimirEtiquetasXML
    /// and DescomprimirEtiquetasXML. Assigning the struct copies it, but its two lists remain
    /// references shared with the manager's fields.
    /// </summary>
    public struct DatosPartida {
        public string versionDatosPartida;
        public List<PuntuacionesEscenario> puntuacionesEscenarios;
        public List<PuntuacionesEscenarioPinyata> puntuacionesEscenariosPinyata;
        public int vidas;
        public int vidasConsumidas;
        public int vidasConsumidasPinyata;
        public int anunciosVistos;
        public int comprasDeVidas;
        /// <summary>
        /// Must equal the PlayerPrefs value cIn times 3; this is checked on load.
        /// </summary>
        public int codigoInstalacion;
        public bool vidasInfinitas;
    }

    /// <summary>
    /// One story-level record. Times are in seconds, and -1 means none yet. The numIntento* fields
    /// hold the 1-based attempt on which something first happened, or -1 for not yet. A 0, which a
    /// deserialized record gets when its element is absent, is turned into -1 or the honor attempt
    /// on the next win.
    /// </summary>
    public struct PuntuacionNivel {
        public int numIntentos;
        public int numMuertes;
        public float mejorTiempo;
        public int numIntentoMejorTiempo;
        public float minimoTiempoObtenerMedallaHonor;
        public float minimoTiempoObtenerMedallaPlata;
        public float minimoTiempoObtenerMedallaBronce;
        public int numIntentoPrimeraMedallaHonor;
        public int numIntentoPrimeraMedallaPlata;
        public int numIntentoPrimeraMedallaBronce;
        public int numIntentoPrimeraVezEnUnIntento;
        public int numIntentoDiamanteExtraRecogido;
    }

    /// <summary>
    /// Pinyata record; its fields mean the same as the first four fields of PuntuacionNivel.
    /// </summary>
    public struct PuntuacionNivelPinyata {
        public int numIntentos;
        public int numMuertes;
        public float mejorTiempo;
        public int numIntentoMejorTiempo;
    }

    /// <summary>
    /// escenario must equal the entry's index in the list, and the ...EscenarioSel getters log an
    /// error otherwise.
    /// </summary>
    public struct PuntuacionesEscenario {
        public int escenario;
        public List<PuntuacionNivel> puntuacionesNiveles;
    }

    public struct PuntuacionesEscenarioPinyata {
        public int escenario;
        public List<PuntuacionNivelPinyata> puntuacionesNivelesPinyata;
    }
}
