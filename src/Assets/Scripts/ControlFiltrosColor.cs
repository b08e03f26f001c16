/*
 * Runs four colour filters that the player turns on and off with on-screen PressGesture buttons or
 * with input buttons; only one filter can be on at a time. Turning a filter on moves its object to
 * the character's screen position and scales it up with a DOTween tween. It also schedules each
 * ControlAparecerDesaparecer of that filter's scenery to vanish, delayed by its screen distance
 * from the character. Turning it off collapses the object and makes the scenery reappear. Which
 * filters the player owns is stored in PlayerPrefs, with separate keys for Pinyata mode, and
 * cached in booleans that show or hide the buttons. Awake reads the inventory, Start finds scene
 * objects and subscribes to the buttons, and InicializarNivel must run for each level before any
 * filter or registration is used.
 */
using UnityEngine;
using System.Collections;
using TouchScript.Gestures;
using DG.Tweening;

public class ControlFiltrosColor : MonoBehaviour
{
	/* **********************************************************************************************
	 * CONFIGURACION IN-SPECTOR
	 * ********************************************************************************************** */
	public GameObject filtroIzquierda;
	public GameObject filtroDerecha;
	public GameObject filtroArriba;
	public GameObject filtroAbajo;
	public GameObject botonFiltroIzquierdaOnOff;
	public GameObject botonFiltroDerechaOnOff;
	public GameObject botonFiltroArribaOnOff;
	public GameObject botonFiltroAbajoOnOff;
	/// <summary>
	/// Gates the input-button checks in Update and keeps the right-button blink loop running; the
	/// on-screen buttons do not check it.
	/// </summary>
	public bool permisoAplicarFiltros = false;
	public Transform personaje;
    public Camera camaraPersonaje;
	public Camera camaraPrincipalFiltro;
	
	public MaterialFitroFondoSegunEscenario materialFitroDerechaFondoSegunEscenario;
	public MaterialFitroFondoSegunEscenario materialFitroArribaFondoSegunEscenario;
	public MaterialFitroFondoSegunEscenario materialFitroAbajoFondoSegunEscenario;
	
	/* **********************************************************************************************
	 * VARIABLES
	 * ********************************************************************************************** */
	Vector3 viewPosPersonaje;
	/// <summary>
	/// Found by absolute path in Start; RegistrarActividadUsuario forwards filter use to it.
	/// </summary>
	ControlCargaNiveles controlCargaNiveles = null;
	/// <summary>
	/// Switches between hiding scenery at once, by disabling the whole filter scenery object, and
	/// the delayed per-object disappearing in EfectosActivarFiltro.
	/// </summary>
	bool desaparicionObjetosInstantanea = false;
	/// <summary>
	/// Scenery roots looked up under /Nivel by InicializarNivel; they are toggled only in
	/// instant-disappearing mode.
	/// </summary>
	GameObject nivelFiltroDerecha = null;
	GameObject nivelFiltroIzquierda = null;
	GameObject nivelFiltroArriba = null;
	GameObject nivelFiltroAbajo = null;
	/// <summary>
	/// Containers created under /Nivel that take over the effect controls, so that disabling a
	/// scenery root does not also disable its controls.
	/// </summary>
	GameObject contenedorEfectosFiltroDerecha = null;
	GameObject contenedorEfectosFiltroIzquierda = null;
	GameObject contenedorEfectosFiltroArriba = null;
	GameObject contenedorEfectosFiltroAbajo = null;
	/// <summary>
	/// Per-filter effect controls, filled by InicializarNivel and grown one at a time by the
	/// NuevoControlAparecerDesaparecer methods.
	/// </summary>
	ControlAparecerDesaparecer[] controlesAparecerDesaparecerFiltroDerecha;
	ControlAparecerDesaparecer[] controlesAparecerDesaparecerFiltroIzquierda;
	ControlAparecerDesaparecer[] controlesAparecerDesaparecerFiltroArriba;
	ControlAparecerDesaparecer[] controlesAparecerDesaparecerFiltroAbajo;
	/// <summary>
	/// At most one of these four flags is true, because each Activar method first turns off the
	/// other three.
	/// </summary>
	bool filtroDerechaOn = false;
	Vector3 posFiltroDerechaOn;
	Vector3 posFiltroDerechaOff;
	bool filtroIzquierdaOn = false;
	Vector3 posFiltroIzquierdaOn;
	Vector3 posFiltroIzquierdaOff;
	bool filtroArribaOn = false;
	Vector3 posFiltroArribaOn;
	Vector3 posFiltroArribaOff;
	bool filtroAbajoOn = false;
	Vector3 posFiltroAbajoOn;
	Vector3 posFiltroAbajoOff;
	
	// PlayerPrefs
	bool filtroIzquierdaEnInventario;
	/// <summary>
	/// Cached copies of the PlayerPrefs inventory; ActualizarBotonesInventario sets them, and
	/// Update and ComprobarFiltroEnElInventario read only these copies.
	/// </summary>
	bool filtroDerechaEnInventario;
	bool filtroArribaEnInventario;
	bool filtroAbajoEnInventario;

	GestorPartida gestorPartida = null;
	/// <summary>
	/// True only for scenario 0, levels 3 and 4, as decided in InicializarNivel; it makes the
	/// right-filter button blink while that filter is on.
	/// </summary>
	bool permisoParpadeoBotonFiltroDerecha = false;
	MeshRenderer botonFiltroDerechaOnOffMeshRenderer = null;
	ControlFocoJuego controlFocoJuego;
	/// <summary>
	/// Uniform scale the filter object tweens up to; zero scale is how a filter is hidden.
	/// </summary>
	private float zoomFiltroActivo = 2700f;
	/// <summary>
	/// Duration of the scale-up tween; EfectosActivarFiltro also uses it as a cap and factor in the
	/// delay formula.
	/// </summary>
	public float duracionMoverFiltroIn = 0.45f;

	/* **********************************************************************************************
	 * FUNCIONES
	 * ********************************************************************************************** */
	void Awake()
	{
		// Runs in Awake so the buttons are already shown or hidden before any Start runs.
		ActualizarBotonesInventario();
	}
	
	// Use this for initialization
	void Start ()
	{
		// These lookups use absolute scene paths and fail if the objects are missing or renamed.
		gestorPartida = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>();
		controlCargaNiveles = GameObject.Find("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>();
		
		botonFiltroDerechaOnOffMeshRenderer = botonFiltroDerechaOnOff.GetComponent<MeshRenderer>();
		
		controlFocoJuego = GameObject.Find ("/Menu/PanelesUI").GetComponent<ControlFocoJuego>();
		
		// Must come before the subscriptions so a press can never find an unprepared filter
		// object.
		InicializarFiltros();
		
		// Every button needs a PressGesture component; GetComponent returning null would throw
		// here.
		botonFiltroIzquierdaOnOff.GetComponent<PressGesture>().StateChanged += onPress;
		botonFiltroDerechaOnOff.GetComponent<PressGesture>().StateChanged += onPress;
		botonFiltroArribaOnOff.GetComponent<PressGesture>().StateChanged += onPress;
		botonFiltroAbajoOnOff.GetComponent<PressGesture>().StateChanged += onPress;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The left filter has no input-button mapping here; only its on-screen button toggles it.
		// NoFilters needs no inventory check because turning filters off is always allowed.
		if (permisoAplicarFiltros)
		{
			if (Input.GetButtonDown("GreenFilter") && filtroAbajoEnInventario &&
			    !controlFocoJuego.EvitarInteraccionConElJuego()) 
			{
				FiltroAbajoOnOff();
			}
			if (Input.GetButtonDown("RedFilter") && filtroDerechaEnInventario &&
			    !controlFocoJuego.EvitarInteraccionConElJuego())
			{
				FiltroDerechaOnOff();
			}
			
			if (Input.GetButtonDown("NoFilters") && !controlFocoJuego.EvitarInteraccionConElJuego())
			{
				DesactivarFiltros();
			}
			
			if (Input.GetButtonDown("YellowFilter") && filtroArribaEnInventario &&
			    !controlFocoJuego.EvitarInteraccionConElJuego())
			{
				FiltroArribaOnOff();
			}
		}
	}

	// 1-Pinyata
	public void ActualizarBotonesInventario()
	{
		// Pinyata mode reads its own set of keys, so the two modes keep independent filter
		// inventories; a missing key defaults to 0, meaning not owned.
		if (GestorPartida.tipoJuegoSel != GestorPartida.LVL_TIPO_PINYATA)
		{
			filtroIzquierdaEnInventario = PlayerPrefs.GetInt("filtroIzquierdaEnInventario", 0) == 1;
			filtroDerechaEnInventario = PlayerPrefs.GetInt("filtroDerechaEnInventario", 0) == 1;
			filtroArribaEnInventario = PlayerPrefs.GetInt("filtroArribaEnInventario", 0) == 1;
			filtroAbajoEnInventario = PlayerPrefs.GetInt("filtroAbajoEnInventario", 0) == 1;
		}
		else
		{
			filtroIzquierdaEnInventario = PlayerPrefs.GetInt("filtroIzquierdaPinyataEnInventario", 0) == 1;
			filtroDerechaEnInventario = PlayerPrefs.GetInt("filtroDerechaPinyataEnInventario", 0) == 1;
			filtroArribaEnInventario = PlayerPrefs.GetInt("filtroArribaPinyataEnInventario", 0) == 1;
			filtroAbajoEnInventario = PlayerPrefs.GetInt("filtroAbajoPinyataEnInventario", 0) == 1;
		}
		
		// Activa-Desactiva botones:
		botonFiltroIzquierdaOnOff.SetActive(filtroIzquierdaEnInventario);
		// Hiding a button with SetActive also stops its PressGesture, so only owned filters can be
		// toggled by touch.
		botonFiltroDerechaOnOff.SetActive(filtroDerechaEnInventario);
		botonFiltroArribaOnOff.SetActive(filtroArribaEnInventario);
		botonFiltroAbajoOnOff.SetActive(filtroAbajoEnInventario);
	}

	public void InicializarNivel()
	{
		// Call after the level's /Nivel hierarchy is loaded and before any filter is toggled or
		// any NuevoControlAparecerDesaparecer call.
		Debug.Log("ControlFiltrosColor.InicializarNivel ()");
		Debug.Log("GestorPartida.escenarioSel=" + GestorPartida.escenarioSel);
		
		materialFitroDerechaFondoSegunEscenario.ActualizarMaterialSegunEscenarioSel();
		materialFitroArribaFondoSegunEscenario.ActualizarMaterialSegunEscenarioSel();
		materialFitroAbajoFondoSegunEscenario.ActualizarMaterialSegunEscenarioSel();
		
		nivelFiltroDerecha = GameObject.Find("/Nivel/EscenarioFiltroDerecha");
		nivelFiltroIzquierda = GameObject.Find("/Nivel/EscenarioFiltroIzquierda");
		nivelFiltroArriba = GameObject.Find("/Nivel/EscenarioFiltroArriba");
		nivelFiltroAbajo = GameObject.Find("/Nivel/EscenarioFiltroAbajo");
		// A missing scenery root is only logged; the GetComponentsInChildren call on it further
		// down would then fail.
		if (nivelFiltroDerecha == null)
		{
			Debug.LogError("*** error *** nivelFiltroDerecha==null");
		}
		if (nivelFiltroIzquierda == null)
		{
			Debug.LogError("*** error *** nivelFiltroIzquierda==null");
		}
		if (nivelFiltroArriba == null)
		{
			Debug.LogError("*** error *** nivelFiltroArriba==null");
		}
		if (nivelFiltroAbajo == null)
		{
			Debug.LogError("*** error *** nivelFiltroAbajo==null");
		}
		
		// The arrays are emptied before DesactivarFiltros so that turning off a filter left on
		// from a previous level restores no controls from the old scenery.
		controlesAparecerDesaparecerFiltroDerecha = new ControlAparecerDesaparecer[0];
		controlesAparecerDesaparecerFiltroIzquierda = new ControlAparecerDesaparecer[0];
		controlesAparecerDesaparecerFiltroArriba = new ControlAparecerDesaparecer[0];
		controlesAparecerDesaparecerFiltroAbajo = new ControlAparecerDesaparecer[0];
		
		DesactivarFiltros();
		
		contenedorEfectosFiltroDerecha = new GameObject("ContenedorEfectosFiltroDerecha");
		contenedorEfectosFiltroDerecha.transform.parent = GameObject.Find("/Nivel").transform;
		// GetComponentsInChildren without includeInactive collects only active controls; they are
		// then moved into the container, outside their scenery root.
		controlesAparecerDesaparecerFiltroDerecha = nivelFiltroDerecha.GetComponentsInChildren<ControlAparecerDesaparecer>();
		foreach (ControlAparecerDesaparecer controlAparecerDesaparecer in controlesAparecerDesaparecerFiltroDerecha)
		{
			controlAparecerDesaparecer.transform.parent = contenedorEfectosFiltroDerecha.transform;
		}
		
		contenedorEfectosFiltroIzquierda = new GameObject("ContenedorEfectosFiltroIzquierda");
		contenedorEfectosFiltroIzquierda.transform.parent = GameObject.Find("/Nivel").transform;
		controlesAparecerDesaparecerFiltroIzquierda = nivelFiltroIzquierda.GetComponentsInChildren<ControlAparecerDesaparecer>();
		foreach (ControlAparecerDesaparecer controlAparecerDesaparecer in controlesAparecerDesaparecerFiltroIzquierda)
		{
			controlAparecerDesaparecer.transform.parent = contenedorEfectosFiltroIzquierda.transform;
		}
		
		contenedorEfectosFiltroArriba = new GameObject("ContenedorEfectosFiltroArriba");
		contenedorEfectosFiltroArriba.transform.parent = GameObject.Find("/Nivel").transform;
		controlesAparecerDesaparecerFiltroArriba = nivelFiltroArriba.GetComponentsInChildren<ControlAparecerDesaparecer>();
		foreach (ControlAparecerDesaparecer controlAparecerDesaparecer in controlesAparecerDesaparecerFiltroArriba)
		{
			controlAparecerDesaparecer.transform.parent = contenedorEfectosFiltroArriba.transform;
		}
		
		contenedorEfectosFiltroAbajo = new GameObject("ContenedorEfectosFiltroAbajo");
		contenedorEfectosFiltroAbajo.transform.parent = GameObject.Find("/Nivel").transform;
		controlesAparecerDesaparecerFiltroAbajo = nivelFiltroAbajo.GetComponentsInChildren<ControlAparecerDesaparecer>();
		foreach (ControlAparecerDesaparecer controlAparecerDesaparecer in controlesAparecerDesaparecerFiltroAbajo)
		{
			controlAparecerDesaparecer.transform.parent = contenedorEfectosFiltroAbajo.transform;
		}
		
		permisoParpadeoBotonFiltroDerecha = false;
		// Blinking is decided again on every level load, so it is off everywhere except scenario
		// 0, levels 3 and 4.
		if (GestorPartida.escenarioSel == 0 && (GestorPartida.nivelSel == 3 || GestorPartida.nivelSel == 4))
		{
			permisoParpadeoBotonFiltroDerecha = true;
		}
	}
	
	/// <summary>
	/// Registers a control created after InicializarNivel. Array.Resize copies the array to add one
	/// slot, and the new control goes in the last index. If the filter is already on, the control
	/// is scheduled to vanish after 0.01 s so it matches the rest of the scenery.
	/// </summary>
	public void NuevoControlAparecerDesaparecerFiltroDerecha(ControlAparecerDesaparecer nuevoControlAparecerDesaparecer)
	{
		nuevoControlAparecerDesaparecer.transform.parent = contenedorEfectosFiltroDerecha.transform;

		System.Array.Resize(ref controlesAparecerDesaparecerFiltroDerecha, controlesAparecerDesaparecerFiltroDerecha.Length + 1);
		controlesAparecerDesaparecerFiltroDerecha[controlesAparecerDesaparecerFiltroDerecha.Length - 1] = nuevoControlAparecerDesaparecer;
		if (filtroDerechaOn == true)
		{
			nuevoControlAparecerDesaparecer.ProgramarActivarEfectoDesaparecer(0.01f);
		}
	}

	/// <summary>
	/// Same registration as for the right filter, for the bottom filter's scenery.
	/// </summary>
	public void NuevoControlAparecerDesaparecerFiltroAbajo(ControlAparecerDesaparecer nuevoControlAparecerDesaparecer)
	{
		nuevoControlAparecerDesaparecer.transform.parent = contenedorEfectosFiltroAbajo.transform;
		
		System.Array.Resize(ref controlesAparecerDesaparecerFiltroAbajo, controlesAparecerDesaparecerFiltroAbajo.Length + 1);
		controlesAparecerDesaparecerFiltroAbajo[controlesAparecerDesaparecerFiltroAbajo.Length - 1] = nuevoControlAparecerDesaparecer;
		if (filtroAbajoOn == true)
		{
			nuevoControlAparecerDesaparecer.ProgramarActivarEfectoDesaparecer(0.01f);
		}
	}

	/// <summary>
	/// Same registration as for the right filter, for the top filter's scenery. There is no such
	/// method for the left filter.
	/// </summary>
	public void NuevoControlAparecerDesaparecerFiltroArriba(ControlAparecerDesaparecer nuevoControlAparecerDesaparecer)
	{
		nuevoControlAparecerDesaparecer.transform.parent = contenedorEfectosFiltroArriba.transform;
		
		System.Array.Resize(ref controlesAparecerDesaparecerFiltroArriba, controlesAparecerDesaparecerFiltroArriba.Length + 1);
		controlesAparecerDesaparecerFiltroArriba[controlesAparecerDesaparecerFiltroArriba.Length - 1] = nuevoControlAparecerDesaparecer;
		if (filtroArribaOn == true)
		{
			nuevoControlAparecerDesaparecer.ProgramarActivarEfectoDesaparecer(0.01f);
		}
	}
	
	void onPress(object sender, GestureStateChangeEventArgs gestureStateChangeEventArgs)
	{
		PressGesture gesture = sender as PressGesture;
		// Acts only when the press ends, so a filter toggles on release and once per press.
		if (gestureStateChangeEventArgs.State == Gesture.GestureState.Ended)
		{
			if (gesture.gameObject == botonFiltroIzquierdaOnOff)
			{
				FiltroIzquierdaOnOff();
			}
			if (gesture.gameObject == botonFiltroDerechaOnOff)
			{
				FiltroDerechaOnOff();
			}
			if (gesture.gameObject == botonFiltroArribaOnOff)
			{
				FiltroArribaOnOff();
			}
			if (gesture.gameObject == botonFiltroAbajoOnOff)
			{
				FiltroAbajoOnOff();
			}
		}
	}
	
	/// <summary>
	/// Passes the interaction on only while ControlCargaNiveles reports it is waiting for user
	/// activity.
	/// </summary>
	void RegistrarActividadUsuario()
	{
		// Si estaba esperando actividad de usuario:
		if (controlCargaNiveles.EsperandoActividadUsuario())
		{
			controlCargaNiveles.RegistrarActividadUsuario();
		}
	}

	/// <summary>
	/// Toggles the left filter and plays the matching on or off sound, found by path on every call.
	/// </summary>
	void FiltroIzquierdaOnOff()
	{
		RegistrarActividadUsuario();
		
		if (filtroIzquierdaOn)
		{
			DesactivarFiltroIzquierda();
			
			// Sonido Filtro:
			GameObject.Find("/Sonidos/FiltroIzquierdaOff").GetComponent<AudioSource>().Play();
		}
		else
		{
			ActivarFiltroIzquierda();
			
			// Sonido Filtro:
			GameObject.Find("/Sonidos/FiltroIzquierdaOn").GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Toggles the right filter; the blink handling lives in ActivarFiltroDerecha and
	/// DesactivarFiltroDerecha, not here.
	/// </summary>
	void FiltroDerechaOnOff()
	{
		RegistrarActividadUsuario();
		
		if (filtroDerechaOn)
		{
			DesactivarFiltroDerecha();
			
			// Sonido Filtro:
			GameObject.Find("/Sonidos/FiltroDerechaOff").GetComponent<AudioSource>().Play();
		}
		else
		{
			ActivarFiltroDerecha();
				
			// Sonido Filtro:
			GameObject.Find("/Sonidos/FiltroDerechaOn").GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Toggles the top filter and plays the matching sound.
	/// </summary>
	void FiltroArribaOnOff()
	{
		RegistrarActividadUsuario();
		
		if (filtroArribaOn)
		{
			DesactivarFiltroArriba();
			
			// Sonido Filtro:
			GameObject.Find("/Sonidos/FiltroArribaOff").GetComponent<AudioSource>().Play();
		}
		else
		{
			ActivarFiltroArriba();
			
			// Sonido Filtro:
			GameObject.Find("/Sonidos/FiltroArribaOn").GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Toggles the bottom filter and plays the matching sound.
	/// </summary>
	void FiltroAbajoOnOff()
	{
		RegistrarActividadUsuario();
		
		if (filtroAbajoOn)
		{
			DesactivarFiltroAbajo();
			
			// Sonido Filtro:
			GameObject.Find("/Sonidos/FiltroAbajoOff").GetComponent<AudioSource>().Play();
		}
		else
		{
			ActivarFiltroAbajo();
			
			// Sonido Filtro:
			GameObject.Find("/Sonidos/FiltroAbajoOn").GetComponent<AudioSource>().Play();
		}
	}

	void InicializarFiltros()
	{
		// Filters stay active objects and are hidden by zero scale, so activation only needs to
		// tween the scale.
		filtroDerecha.SetActive(true);
		filtroIzquierda.SetActive(true);
		filtroArriba.SetActive(true);
		filtroAbajo.SetActive(true);
		
		filtroDerecha.transform.localScale = Vector3.zero;
		filtroIzquierda.transform.localScale = Vector3.zero;
		filtroArriba.transform.localScale = Vector3.zero;
		filtroAbajo.transform.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// Converts the character's world position to camaraPersonaje viewport coordinates and clamps x
	/// and y to 0..1, so an off-screen character pins the filter to the nearest edge. It places the
	/// filter at the same viewport point of camaraPrincipalFiltro, keeping its current z offset
	/// from that camera as depth. It also stores viewPosPersonaje, which EfectosActivarFiltro reads
	/// right afterwards.
	/// </summary>
	void ActivarFiltroEnElCentroDelPersonaje(GameObject filtro)
	{
		// Colocar filtro en el personaje:
		viewPosPersonaje = camaraPersonaje.WorldToViewportPoint(personaje.position);
		// Control para las posiciones fuera de límites:
		viewPosPersonaje = new Vector3
				(
						Mathf.Max(0f, Mathf.Min(1f, viewPosPersonaje.x)),
						Mathf.Max(0f, Mathf.Min(1f, viewPosPersonaje.y)),
						0f
				);

		// Llevamos filtro al personaje:
		filtro.transform.position = camaraPrincipalFiltro.ViewportToWorldPoint(
				new Vector3(viewPosPersonaje.x,
						viewPosPersonaje.y,
						filtro.transform.position.z - camaraPrincipalFiltro.transform.position.z));
		
		// Kills any running tween without completing it, so the new scale-up starts from the
		// current scale instead of racing an older tween.
		filtro.transform.DOKill(false);
		filtro.transform.DOScale(zoomFiltroActivo, duracionMoverFiltroIn).SetEase(Ease.OutQuad);
	}

	public void ActivarFiltroDerecha()
	{
		// Turning the others off first keeps the one-filter-on rule and restores their scenery
		// before this filter hides its own.
		DesactivarFiltroIzquierda();
		DesactivarFiltroArriba();
		DesactivarFiltroAbajo();
		
		// Must run before EfectosActivarFiltro, because it refreshes viewPosPersonaje, which the
		// delay calculation measures from.
		ActivarFiltroEnElCentroDelPersonaje(filtroDerecha);
		
		// The flag is set after placement, so a control registered later in this frame is also
		// scheduled to vanish.
		filtroDerechaOn = true;
		
		if (permisoParpadeoBotonFiltroDerecha)
		{
			IniciarParpadeoBotonFiltroDerechaOnOff();
		}
		
		// With instant disappearing on, the controls vanish at once and the whole scenery root is
		// then disabled as well.
		EfectosActivarFiltro(controlesAparecerDesaparecerFiltroDerecha);
			
		// En caso de estar activada la desaparición instantánea:
		if (desaparicionObjetosInstantanea)
		{
			nivelFiltroDerecha.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same sequence as ActivarFiltroDerecha, without the button blink.
	/// </summary>
	public void ActivarFiltroIzquierda()
	{
		DesactivarFiltroDerecha();
		DesactivarFiltroArriba();
		DesactivarFiltroAbajo();
		
		ActivarFiltroEnElCentroDelPersonaje(filtroIzquierda);
		
		filtroIzquierdaOn = true;
		
		EfectosActivarFiltro(controlesAparecerDesaparecerFiltroIzquierda);
		
		// En caso de estar activada la desaparición instantánea:
		if (desaparicionObjetosInstantanea)
		{
			nivelFiltroIzquierda.SetActive(false);
		}
	}

	/// <summary>
	/// Same sequence as ActivarFiltroDerecha for the top filter, without the blink.
	/// </summary>
	public void ActivarFiltroArriba()
	{
		DesactivarFiltroIzquierda();
		DesactivarFiltroDerecha();
		DesactivarFiltroAbajo();
		
		ActivarFiltroEnElCentroDelPersonaje(filtroArriba);
		
		filtroArribaOn = true;
		
		EfectosActivarFiltro(controlesAparecerDesaparecerFiltroArriba);
		
		// En caso de estar activada la desaparición instantánea:
		if (desaparicionObjetosInstantanea)
		{
			nivelFiltroArriba.SetActive(false);
		}
	}

	/// <summary>
	/// Same sequence as ActivarFiltroDerecha for the bottom filter, without the blink.
	/// </summary>
	public void ActivarFiltroAbajo()
	{
		DesactivarFiltroIzquierda();
		DesactivarFiltroDerecha();
		DesactivarFiltroArriba();
		
		ActivarFiltroEnElCentroDelPersonaje(filtroAbajo);
		
		filtroAbajoOn = true;
		
		EfectosActivarFiltro(controlesAparecerDesaparecerFiltroAbajo);
		
		// En caso de estar activada la desaparición instantánea:
		if (desaparicionObjetosInstantanea)
		{
			nivelFiltroAbajo.SetActive(false);
		}
	}
	
	public void DesactivarFiltroDerecha()
	{
		// Guarded by the flag, so calling it on a filter that is already off changes nothing and
		// plays no effects.
		if (filtroDerechaOn == true)
		{
			filtroDerecha.transform.DOKill(false);
			// Collapses at once with no tween, unlike activation.
			filtroDerecha.transform.localScale = Vector3.zero;
			
			filtroDerechaOn = false;

			if (permisoParpadeoBotonFiltroDerecha)
			{
				// Ends the blink and leaves the button visible.
				FinalizarParpadeoBotonFiltroDerechaOnOff();
			}
			
			// All controls reappear at the same time; only disappearing uses distance delays.
			EfectosDesactivarFiltro(controlesAparecerDesaparecerFiltroDerecha);
			
			// En caso de estar activada la desaparición instantánea:
			if (desaparicionObjetosInstantanea)
			{
				nivelFiltroDerecha.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Same guarded shutdown as DesactivarFiltroDerecha, without the blink.
	/// </summary>
	public void DesactivarFiltroIzquierda()
	{
		if (filtroIzquierdaOn == true)
		{
			filtroIzquierda.transform.DOKill(false);
			filtroIzquierda.transform.localScale = Vector3.zero;
			
			filtroIzquierdaOn = false;
			
			EfectosDesactivarFiltro(controlesAparecerDesaparecerFiltroIzquierda);
			
			// En caso de estar activada la desaparición instantánea:
			if (desaparicionObjetosInstantanea)
			{
				nivelFiltroIzquierda.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Same guarded shutdown for the top filter.
	/// </summary>
	public void DesactivarFiltroArriba()
	{
		if (filtroArribaOn == true)
		{
			filtroArriba.transform.DOKill(false);
			filtroArriba.transform.localScale = Vector3.zero;
			
			filtroArribaOn = false;
			
			EfectosDesactivarFiltro(controlesAparecerDesaparecerFiltroArriba);
			
			// En caso de estar activada la desaparición instantánea:
			if (desaparicionObjetosInstantanea)
			{
				nivelFiltroArriba.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Same guarded shutdown for the bottom filter.
	/// </summary>
	public void DesactivarFiltroAbajo()
	{
		if (filtroAbajoOn == true)
		{
			filtroAbajo.transform.DOKill(false);
			filtroAbajo.transform.localScale = Vector3.zero;
			
			filtroAbajoOn = false;
			
			EfectosDesactivarFiltro(controlesAparecerDesaparecerFiltroAbajo);
			
			// En caso de estar activada la desaparición instantánea:
			if (desaparicionObjetosInstantanea)
			{
				nivelFiltroAbajo.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The order does not matter, since at most one filter is on and the others are no-ops.
	/// </summary>
	public void DesactivarFiltros()
	{
		DesactivarFiltroDerecha();
		DesactivarFiltroIzquierda();
		DesactivarFiltroArriba();
		DesactivarFiltroAbajo();
	}
	
	void IniciarParpadeoBotonFiltroDerechaOnOff()
	{
		// Started by name so FinalizarParpadeoBotonFiltroDerechaOnOff can stop it by the same
		// name.
		StartCoroutine("ParpadeoBotonFiltroDerechaOnOff");
	}
	
	void FinalizarParpadeoBotonFiltroDerechaOnOff()
	{
		StopCoroutine("ParpadeoBotonFiltroDerechaOnOff");
		// Stopping can catch the coroutine in its hidden phase, so the renderer is turned back on
		// here.
		botonFiltroDerechaOnOffMeshRenderer.enabled = true;
	}
	
	IEnumerator ParpadeoBotonFiltroDerechaOnOff()
	{
		// One cycle hides the button for 0.25 s and shows it for 0.5 s, 0.75 s in all. The loop
		// ends once permisoAplicarFiltros is false, leaving the button visible.
		while (permisoAplicarFiltros)
		{
			botonFiltroDerechaOnOffMeshRenderer.enabled = false;
			yield return new WaitForSeconds(0.25f);
			botonFiltroDerechaOnOffMeshRenderer.enabled = true;
			yield return new WaitForSeconds(0.5f);
		}
		botonFiltroDerechaOnOffMeshRenderer.enabled = true;
	}
	
	/// <summary>
	/// Makes every control of the filter appear again immediately, with no ordering or delay.
	/// </summary>
	void EfectosDesactivarFiltro(ControlAparecerDesaparecer[] controlesAparecerDesaparecer)
	{
		foreach (ControlAparecerDesaparecer controlAparecerDesaparecer in controlesAparecerDesaparecer)
		{
			controlAparecerDesaparecer.ActivarEfectoAparecer();
		}
	}

	/// <summary>
	/// In delayed mode each control is positioned, then scheduled to vanish after a delay that
	/// grows with its viewport distance from the character, so the scenery vanishes outward from
	/// the filter.
	/// </summary>
	void EfectosActivarFiltro(ControlAparecerDesaparecer[] controlesAparecerDesaparecer)
	{
		foreach (ControlAparecerDesaparecer controlAparecerDesaparecer in controlesAparecerDesaparecer)
		{
			if (desaparicionObjetosInstantanea)
			{
				// Instantáneo:
				controlAparecerDesaparecer.ActivarEfectoDesaparecer();
			}
			else
			{
				// Hacerlo desaparecer en el tiempo estipulado desde la posición del filtro:
				controlAparecerDesaparecer.PosicionarAparecerDesaparecer();

				// Detectar distancia del objeto y retardar la activación en
				// función de la distancia:
				Vector3 viewPosObjetoControlAparecerDesaparecer = camaraPersonaje.WorldToViewportPoint(
						controlAparecerDesaparecer.transform.position);

				// Both points are in camaraPersonaje viewport units; viewPosPersonaje is clamped
				// to 0..1, but the object's point is not.
				float distancia = Vector2.Distance(new Vector2(viewPosPersonaje.x, viewPosPersonaje.y), 
								new Vector2(viewPosObjetoControlAparecerDesaparecer.x, viewPosObjetoControlAparecerDesaparecer.y));
				float espera;
				// Objects within 0.1 viewport units of the character vanish at once.
				if (distancia <= 0.1f)
				{
					espera = 0f;
				}
				else {
					// The delay is capped by the constant and by the tween duration, then
					// rescaled. Example with FactorConversionEscala returning 1 and the default
					// 0.45 s duration: distance 0.3 gives 0.3/1.7 = 0.1765, below both caps, then
					// 0.1765*0.45/(2-0.1765) ≈ 0.0436 s. The largest delay with these defaults is
					// 0.4412*0.45/1.5588 ≈ 0.127 s.
					espera = Mathf.Min(0.44117644f, distancia * AspectoPantalla.FactorConversionEscala() / 1.7f);
					espera = Mathf.Min(duracionMoverFiltroIn, espera);
					espera = (espera * duracionMoverFiltroIn) / (2 - espera);
				}
				controlAparecerDesaparecer.ProgramarActivarEfectoDesaparecer(espera);
			}
		}
	}
	
	/// <summary>
	/// True when any of the four filter flags is set.
	/// </summary>
	bool HayAlgunFiltroActivo()
	{
		return filtroDerechaOn || filtroIzquierdaOn || filtroArribaOn || filtroAbajoOn;
	}
	
	/// <summary>
	/// Defers the inventory update by 0.5 s through a coroutine; it runs only while this component
	/// can run coroutines.
	/// </summary>
	public void RecogerNuevoFiltro(TipoFiltrosColor tipoFiltro)
	{
		StartCoroutine(ProgramarVisualizarNuevoBotonFiltro(0.5f, tipoFiltro));
	}
	
	IEnumerator ProgramarVisualizarNuevoBotonFiltro(float espera, TipoFiltrosColor tipoFiltro)
	{
		yield return new WaitForSeconds(espera);
		
		// 1-Pinyata
		if (GestorPartida.tipoJuegoSel != GestorPartida.LVL_TIPO_PINYATA)
		{
			// Writes 1 to the key for the current mode; an unknown type is only logged, though the
			// save and button refresh still run.
			switch(tipoFiltro)
			{
			case TipoFiltrosColor.Izquierda:
				PlayerPrefs.SetInt("filtroIzquierdaEnInventario", 1);
				break;
			case TipoFiltrosColor.Derecha:
				PlayerPrefs.SetInt("filtroDerechaEnInventario", 1);
				break;
			case TipoFiltrosColor.Arriba:
				PlayerPrefs.SetInt("filtroArribaEnInventario", 1);
				break;
			case TipoFiltrosColor.Abajo:
				PlayerPrefs.SetInt("filtroAbajoEnInventario", 1);
				break;
			default:
				Debug.LogError("*** ERROR *** Tipo filtro no contemplado:" + tipoFiltro);
				break;
			}
		}
		else // Pinyata:
		{
			switch(tipoFiltro)
			{
			case TipoFiltrosColor.Izquierda:
				PlayerPrefs.SetInt("filtroIzquierdaPinyataEnInventario", 1);
				break;
			case TipoFiltrosColor.Derecha:
				PlayerPrefs.SetInt("filtroDerechaPinyataEnInventario", 1);
				break;
			case TipoFiltrosColor.Arriba:
				PlayerPrefs.SetInt("filtroArribaPinyataEnInventario", 1);
				break;
			case TipoFiltrosColor.Abajo:
				PlayerPrefs.SetInt("filtroAbajoPinyataEnInventario", 1);
				break;
			default:
				Debug.LogError("*** ERROR *** Tipo filtro no contemplado (Pinyata):" + tipoFiltro);
				break;
			}
		}
		// Save writes to disk right away, then the cached flags and buttons are refreshed from the
		// stored values.
		PlayerPrefs.Save();
		
		ActualizarBotonesInventario();
	}

	/// <summary>
	/// Reads the cached flags, not PlayerPrefs, so the answer reflects the last
	/// ActualizarBotonesInventario call. An unknown type logs an error and returns false.
	/// </summary>
	public bool ComprobarFiltroEnElInventario(TipoFiltrosColor tipoFiltro)
	{
		bool filtroEnElInventario = false;
		switch(tipoFiltro)
		{
		case TipoFiltrosColor.Izquierda:
			filtroEnElInventario = filtroIzquierdaEnInventario;
			break;
		case TipoFiltrosColor.Derecha:
			filtroEnElInventario = filtroDerechaEnInventario;
			break;
		case TipoFiltrosColor.Arriba:
			filtroEnElInventario = filtroArribaEnInventario;
			break;
		case TipoFiltrosColor.Abajo:
			filtroEnElInventario = filtroAbajoEnInventario;
			break;
		default:
			Debug.LogError("*** ERROR *** Tipo filtro no contemplado:" + tipoFiltro);
			break;
		}
		return filtroEnElInventario;
	}

	/// <summary>
	/// Writes 0 for the current mode's key and refreshes the buttons. A filter that is currently on
	/// is not turned off by this; only its button and input toggle go away.
	/// </summary>
	public void EliminarFiltroDelInventario(TipoFiltrosColor tipoFiltro)
	{
		// 1-Pinyata
		if (GestorPartida.tipoJuegoSel != GestorPartida.LVL_TIPO_PINYATA)
		{
			switch(tipoFiltro)
			{
			case TipoFiltrosColor.Izquierda:
				PlayerPrefs.SetInt("filtroIzquierdaEnInventario", 0);
				break;
			case TipoFiltrosColor.Derecha:
				PlayerPrefs.SetInt("filtroDerechaEnInventario", 0);
				break;
			case TipoFiltrosColor.Arriba:
				PlayerPrefs.SetInt("filtroArribaEnInventario", 0);
				break;
			case TipoFiltrosColor.Abajo:
				PlayerPrefs.SetInt("filtroAbajoEnInventario", 0);
				break;
			default:
				Debug.LogError("*** ERROR *** Tipo filtro no contemplado:" + tipoFiltro);
				break;
			}
		}
		else // Pinyata:
		{
			switch(tipoFiltro)
			{
			case TipoFiltrosColor.Izquierda:
				PlayerPrefs.SetInt("filtroIzquierdaPinyataEnInventario", 0);
				break;
			case TipoFiltrosColor.Derecha:
				PlayerPrefs.SetInt("filtroDerechaPinyataEnInventario", 0);
				break;
			case TipoFiltrosColor.Arriba:
				PlayerPrefs.SetInt("filtroArribaPinyataEnInventario", 0);
				break;
			case TipoFiltrosColor.Abajo:
				PlayerPrefs.SetInt("filtroAbajoPinyataEnInventario", 0);
				break;
			default:
				Debug.LogError("*** ERROR *** Tipo filtro no contemplado (Pinyata):" + tipoFiltro);
				break;
			}
		}
		PlayerPrefs.Save();
		
		ActualizarBotonesInventario();
	}
	
	/// <summary>
	/// The four filter kinds; each one selects its own PlayerPrefs key, cached flag and button.
	/// </summary>
	public enum TipoFiltrosColor
	{
		Izquierda,
		Derecha,
		Arriba,
		Abajo
	};
}
