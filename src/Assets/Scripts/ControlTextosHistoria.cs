using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

using DG.Tweening;


/// <summary>
/// Shows the level's story sentences one by one in story mode. The menu controls stay hidden and
/// the fuse permission is held back until the last sentence is dismissed.
/// </summary>
public class ControlTextosHistoria: MonoBehaviour {

	public Canvas canvasUI;
	public Text textoHistoria;
	public GameObject panelTextoHistoria;
	

	public string idTextosNivel;
		
	bool iniciado = false;
	bool avanzandoFrase; // el panel se esta ocultando para pasar a la siguiente frase



	GameObject menuControles;
	GameObject direccionConBotones;
	float yInicialDireccionConBotones;
	
	GameObject filtrosConBotones;
	float xInicialFiltrosConBotones;

	
	
	Transform personaje;
	string nombrePetardo;
	bool generoNombreEsMasculino;
	
	
	ControlCargaNiveles controlCargaNiveles;
	GestorPartida gestorPartida; 
	
	int numFraseActual = 1;//	PRIMERA FRASE
	
	
	
	void Start()
	{
		gestorPartida = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>();
		
		
		// solo se cargan/ejecutan las frases del nivel cuando el tipo de juego es el HISTORIA (los niveles clasicos)
		if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_HISTORIA)
		{				
			// If this check fails, or outside story mode, the panel and this object are
			// deactivated.
			if (gestorPartida.DiamantesExtraBloqueadosEnEscenarioSel() || gestorPartida.DiamanteExtraRecogidoNivelSel())
			{
				personaje = GameObject.Find("/Personaje").transform;
				controlCargaNiveles = GameObject.Find ("/ControlCargaNiveles").GetComponent<ControlCargaNiveles>();
				
				
				// A level reloaded several times in a row skips the story.
				if (controlCargaNiveles.NumVecesSeguidasCargadoNivelActual () <= 1)
				{
					// The permission is released again by FinRetardarPermisoEncenderMecha once the
					// controls are back in place.
					controlCargaNiveles.RetardarPermisoEncenderMecha();
					
					// DESHABILITAR CONTROLES CON LOS CLICKS y EVENTUALMENTE TAMBIÉN LOS DEL GAMEPAD
					
					nombrePetardo = personaje.GetComponent<IdentidadPetardo>().NombrePetardo();
					generoNombreEsMasculino = personaje.GetComponent<IdentidadPetardo>().GeneroNombreEsMasculino();

					menuControles = GameObject.Find("/Menu/MenuControles");					
					
					direccionConBotones = GameObject.Find ("/Menu/MenuControles/Direccion/DireccionConBotones");
					filtrosConBotones = GameObject.Find ("/Menu/MenuControles/Filtros/FiltrosConBotones");
					
					
					// The start positions are read before the instant moves (700 down, 450 right),
					// because SiguienteFrase tweens the controls back to them.
					yInicialDireccionConBotones = direccionConBotones.transform.localPosition.y;
					direccionConBotones.transform.DOLocalMoveY(yInicialDireccionConBotones - 700f, 0).SetEase(Ease.InQuad);
					
					xInicialFiltrosConBotones = filtrosConBotones.transform.localPosition.x;
					filtrosConBotones.transform.DOLocalMoveX(xInicialFiltrosConBotones + 450f, 0).SetEase(Ease.InQuad);

					
					menuControles.SetActive(false);

						
					
					// necesario para deshabilitar el modo placa free aspect y dejar el 4:3
					canvasUI.worldCamera = GameObject.Find("/Menu/MenuCamera").GetComponent<Camera>();
				
					textoHistoria.text = ProcesarTextoFraseActual ();
					
					// The panel stays collapsed and transparent until the coroutine sees that the
					// level has finished loading.
					panelTextoHistoria.transform.localScale = new Vector3(1, 0, 1);
                    panelTextoHistoria.GetComponent<CanvasGroup>().alpha = 0;



                    StartCoroutine(ProgramarInicioCoordinadoConElFinDeLaCargaDelNivel()); // se ejecuta como corrutina mientras se carga el nivel, asi no le afecta este script.
                }
				else
				{
					panelTextoHistoria.SetActive(false);
					this.gameObject.SetActive(false);
				}
				
			}
			else
			{
				panelTextoHistoria.SetActive(false);
				this.gameObject.SetActive(false);
			}
		}
		else
		{
			panelTextoHistoria.SetActive(false);
			this.gameObject.SetActive(false);
		}
	
	}
	
	
	void Update()
	{
		// Empty text means the story has ended, so Submit no longer advances.
		if (iniciado && !avanzandoFrase && textoHistoria.text != string.Empty && Input.GetButtonDown ("Submit"))
		{						
			SiguienteFrase();			
		}				
	}
	
	
	IEnumerator ProgramarInicioCoordinadoConElFinDeLaCargaDelNivel()
	{		
		while (!iniciado)
		{
			yield return new WaitForSeconds (0.1f);//	comprobará si ya ha cargado el nivel desde el hilo general de Unity cada 0.1 segundos
			
				
			if (controlCargaNiveles.PermisoCargarNivel ())
			{	
				
				panelTextoHistoria.transform.DOScaleY(1, 0.1f).SetEase(Ease.InQuad);
				panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(1, 0.1f).SetEase(Ease.InQuad);
				
				iniciado = true;
			}
		}
	}

	public void TextosAvanzar()
	{
		// Further calls are ignored while the closing tween runs, so each press skips exactly one
		// sentence.
		if (avanzandoFrase) return;
		avanzandoFrase = true;
		
		panelTextoHistoria.transform.DOScaleY(0, 0.1f).SetEase(Ease.OutQuad).OnComplete(() => 
			{
				SiguienteFrase ();
			});
			
		panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(0, 0.1f).SetEase(Ease.OutQuad); 

			
	}

	void SiguienteFrase ()
	{
		// Sentence keys are idTextosNivel + "-" + number, starting at 1; with idTextosNivel "A"
		// the second key is "A-2".
		numFraseActual++;
		avanzandoFrase = false;
		
		textoHistoria.text = ProcesarTextoFraseActual ();//	avanza la frase o la deja en blanco si no hay más
		if (textoHistoria.text != string.Empty)
		{
			panelTextoHistoria.transform.DOScaleY(1, 0.1f).SetEase(Ease.InQuad);
			panelTextoHistoria.GetComponent<CanvasGroup>().DOFade(1, 0.1f).SetEase(Ease.InQuad);
		}
		else
		{
			
			// There are no more sentences, so the panel is hidden and the controls are brought
			// back.
			panelTextoHistoria.SetActive(false); 
			 menuControles.SetActive(true);
			 direccionConBotones.transform.DOLocalMoveY(yInicialDireccionConBotones, 0.15f).SetEase(Ease.OutQuad);
			 filtrosConBotones.transform.DOLocalMoveX(xInicialFiltrosConBotones, 0.15f).SetEase(Ease.OutQuad).OnComplete(() => 
				{
					// The fuse permission is returned only after the controls have finished
					// sliding in.
					controlCargaNiveles.FinRetardarPermisoEncenderMecha();
				});
		}
	}

	string ProcesarTextoFraseActual ()
	{
		return Idioma.TextoHistoria(idTextosNivel +"-"+ numFraseActual, nombrePetardo, generoNombreEsMasculino);
	}
			
}
