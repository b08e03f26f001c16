using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GenerarBotonesNiveles : MonoBehaviour
{
	private void Awake()
	{
		GameObject gameObject = GameObject.Find("/Sonidos/MusicaGeneral");
		if (gameObject != null)
		{
			this.controlMusicaGeneral = gameObject.GetComponent<ControlMusicaGeneral>();
		}
		this.textoTotalEstrellas.text = string.Empty;
		this.textoTotalDiamantes.text = string.Empty;
		this.botonAuxFocoNiveles.DarElFoco();
	}

	private void Start()
	{
		Debug.Log("Push X from Level Select");
		NoodleBackHandler.backHandlerInstance.PushToBackStack(new NoodleBackHandler.BackDelegate(this.IrHome));
		NoodleBackHandler.backHandlerInstance.backEnabled = true;
		this.gestorPartida = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>();
		if (GestorPartida.escenarioSel > 3)
		{
			Debug.LogError("*** ERROR *** El menu actual, para la seleccion de niveles, no permite acceder a GestorPartida.escenarioSel=" + GestorPartida.escenarioSel);
			GestorPartida.escenarioSel = 3;
			GestorPartida.nivelSel = GestorPartida.NumNivelesEscenarioSel() - 1;
		}
		this.nombreEscenario.text = Idioma.Texto("SeleccionEscenario-NombreEscenario-" + GestorPartida.escenarioSel, true);
		if (GestorPartida.tipoJuegoSel == TipoJuego.JuegoNormal)
		{
			this.puntuacionesNiveles = this.gestorPartida.PuntuacionesNivelesEscenarioSel();
			this.animatorZoomSeleccionBoton = new Animator[GestorPartida.NumNivelesEscenarioSel()];
			for (int i = 0; i < GestorPartida.NumNivelesEscenarioSel(); i++)
			{
				if (i < this.puntuacionesNiveles.Count)
				{
					this.GenerarBotonNivel(i);
				}
				else if (i == this.puntuacionesNiveles.Count)
				{
					if (i == 0)
					{
						this.GenerarBotonNivel(i);
					}
					else if (this.puntuacionesNiveles[this.puntuacionesNiveles.Count - 1].mejorTiempo < 0f)
					{
						this.GenerarNivelBloqueado(i);
					}
					else
					{
						this.GenerarBotonNivel(i);
					}
				}
				else
				{
					this.GenerarNivelBloqueado(i);
				}
			}
			if (GestorPartida.nivelSel < 0)
			{
				GestorPartida.nivelSel = this.ultimoNivelSinBloquear;
				if (!this.gestorPartida.DiamantesExtraBloqueadosEnEscenarioSel() && this.primerNivelSinCompletarObjetivos >= 0 && this.primerNivelSinCompletarObjetivos < this.ultimoNivelSinBloquear)
				{
					GestorPartida.nivelSel = this.primerNivelSinCompletarObjetivos;
				}
			}
			this.PosicionarMenuEnNivelSel(0f);
			this.numEstrellasTotales = GestorPartida.NumNivelesEscenarioSel() * 3;
			this.numDiamantesTotales = GestorPartida.NumNivelesEscenarioSel();
			if (GestorPartida.escenarioSel == 3)
			{
				this.numEstrellasTotales -= 3;
				this.numDiamantesTotales--;
			}
			this.textoTotalEstrellas.text = string.Concat(new object[]
			{
				this.numEstrellasConseguidas,
				" / <color=#ffffff80>",
				this.numEstrellasTotales,
				"</color>"
			});
			this.textoTotalDiamantes.text = string.Concat(new object[]
			{
				this.numDiamantesConseguidos,
				" / <color=#ffffff80>",
				this.numDiamantesTotales,
				"</color>"
			});
			if (this.gestorPartida.DiamantesExtraBloqueadosEnEscenarioSel())
			{
				this.progresoDiamentes.SetActive(false);
				this.progresoEstrellas.anchoredPosition = new Vector2(0f, this.progresoEstrellas.anchoredPosition.y);
			}
			else
			{
				this.contentPanel.GetComponent<HorizontalLayoutGroup>().spacing = 35f;
			}
		}
		if (GestorPartida.tipoJuegoSel == TipoJuego.JuegoPinyata)
		{
			this.puntuacionesNivelesPinyata = this.gestorPartida.PuntuacionesNivelesPinyataEscenarioSel();
			this.animatorZoomSeleccionBoton = new Animator[GestorPartida.NumNivelesEscenarioSel()];
			for (int j = 0; j < GestorPartida.NumNivelesEscenarioSel(); j++)
			{
				if (j < this.puntuacionesNivelesPinyata.Count)
				{
					this.GenerarBotonNivelPinyata(j);
				}
				else if (j == this.puntuacionesNivelesPinyata.Count)
				{
					if (j == 0)
					{
						this.GenerarBotonNivelPinyata(j);
					}
					else if (this.puntuacionesNivelesPinyata[this.puntuacionesNivelesPinyata.Count - 1].mejorTiempo < 0f)
					{
						this.GenerarNivelBloqueado(j);
					}
					else
					{
						this.GenerarBotonNivelPinyata(j);
					}
				}
				else
				{
					this.GenerarNivelBloqueado(j);
				}
			}
			if (GestorPartida.nivelSel < 0)
			{
				GestorPartida.nivelSel = this.ultimoNivelSinBloquear;
			}
			this.PosicionarMenuEnNivelSel(0f);
			this.progresoDiamentes.SetActive(false);
			this.progresoEstrellas.gameObject.SetActive(false);
		}
	}

	private void PosicionarMenuEnNivelSel(float duracionTween = 0.75f)
	{
		float num = (float)GestorPartida.nivelSel / (float)(GestorPartida.NumNivelesEscenarioSel() - 1);
		if (this.sequenceIrEscenarioDestino != null)
		{
			this.sequenceIrEscenarioDestino.Kill(false);
		}
		this.sequenceIrEscenarioDestino = DOTween.Sequence().SetLoops(1);
		this.sequenceIrEscenarioDestino.Append(DOTween.To(() => this.scrollRect.horizontalNormalizedPosition, delegate(float x)
		{
			this.scrollRect.horizontalNormalizedPosition = x;
		}, num, duracionTween).SetEase(Ease.OutQuad));
		this.sequenceIrEscenarioDestino.Play<Sequence>();
	}

	private void Update()
	{
		if (this.botonAuxFocoNiveles.TieneElFoco() && !this.irEscenaProgramado)
		{
			if (Input.GetButtonDown("Submit"))
			{
				Debug.Log("Submit => IrNivelSel ()");
				this.IrNivelSel();
			}
			if (Input.GetButtonDown("Pause") && this.botonPauseEnMenuNiveles != null)
			{
				this.botonPauseEnMenuNiveles.onClick.Invoke();
			}
			if (Input.GetAxisRaw("Vertical") <= 0.3f)
			{
				if (Input.GetAxisRaw("Horizontal") == 0f)
				{
					this.contabilizarSeleccionInputAxis = true;
					this.esperaVolverContabilizarSeleccionInputAxis = 0.5f;
				}
				else
				{
					if (Time.time > this.ultimaSeleccionInputAxis + this.esperaVolverContabilizarSeleccionInputAxis)
					{
						this.contabilizarSeleccionInputAxis = true;
						if (this.esperaVolverContabilizarSeleccionInputAxis > 0.2f)
						{
							this.esperaVolverContabilizarSeleccionInputAxis -= 0.075f;
						}
					}
					if (this.contabilizarSeleccionInputAxis && Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.05f)
					{
						if (Input.GetAxisRaw("Horizontal") < 0f)
						{
							if (GestorPartida.nivelSel > 0)
							{
								this.animatorZoomSeleccionBoton[GestorPartida.nivelSel].SetBool("Normal", true);
								GestorPartida.nivelSel--;
								this.animatorZoomSeleccionBoton[GestorPartida.nivelSel].SetBool("Pressed", true);
								this.PosicionarMenuEnNivelSel(0.75f);
							}
						}
						else if (GestorPartida.nivelSel < this.ultimoNivelSinBloquear)
						{
							this.animatorZoomSeleccionBoton[GestorPartida.nivelSel].SetBool("Normal", true);
							GestorPartida.nivelSel++;
							this.animatorZoomSeleccionBoton[GestorPartida.nivelSel].SetBool("Pressed", true);
							this.PosicionarMenuEnNivelSel(0.75f);
						}
						this.ultimaSeleccionInputAxis = Time.time;
						this.contabilizarSeleccionInputAxis = false;
					}
				}
			}
		}
	}

	private void GenerarBotonNivel(int nNivel)
	{
		this.ultimoNivelSinBloquear = nNivel;
		if (this.primerNivelSinCompletarObjetivos < 0 && !this.gestorPartida.DiamanteExtraRecogidoNivelEscenario(nNivel, GestorPartida.escenarioSel))
		{
			this.primerNivelSinCompletarObjetivos = nNivel;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.prefabBotonNivel);
		gameObject.transform.SetParent(this.contentPanel, false);
		this.animatorZoomSeleccionBoton[nNivel] = gameObject.GetComponentInChildren<Animator>();
		InfoBotonNivel component = gameObject.GetComponent<InfoBotonNivel>();
		component.numNivelSelBoton = nNivel;
		Sprite sprite = Resources.Load<Sprite>("Menus/IconosNiveles/" + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel));
		if (sprite != null)
		{
			component.imagenNivel.GetComponent<Image>().sprite = sprite;
		}
		else
		{
			component.nombreEscenaUnity.gameObject.SetActive(true);
			Debug.LogError("*** Error *** No se encuentra el icono en Resources/Menus/IconosNiveles/" + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel));
		}
		component.numNivelVeUsuario.text = (GestorPartida.escenarioSel + 1).ToString() + "-" + (nNivel + 1).ToString();
		component.nombreEscenaUnity.text = "[ " + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel) + " ]";
		if (nNivel < this.puntuacionesNiveles.Count)
		{
			component.nuevoNivel.SetActive(false);
			if (this.puntuacionesNiveles[nNivel].mejorTiempo < 0f)
			{
				component.mejorTiempo.text = string.Empty;
				component.iconoReloj.SetActive(false);
			}
			else
			{
				component.mejorTiempo.text = this.puntuacionesNiveles[nNivel].mejorTiempo.ToString("0.0") + Idioma.Texto("PanelNiveles-segundos", true);
				if (this.puntuacionesNiveles[nNivel].mejorTiempo >= 10f)
				{
					component.mejorTiempo.rectTransform.Translate(-10f, 0f, 0f);
					component.iconoReloj.transform.Translate(-10f, 0f, 0f);
				}
			}
			component.numIntentos.text = "Intentos:" + this.puntuacionesNiveles[nNivel].numIntentos.ToString();
			component.numMuertes.text = "Muertes:" + this.puntuacionesNiveles[nNivel].numMuertes.ToString();
			if (this.puntuacionesNiveles[nNivel].mejorTiempo < 0f)
			{
				component.medallaBronceVacia.SetActive(false);
				component.medallaBronce.SetActive(false);
				component.medallaPlataVacia.SetActive(false);
				component.medallaPlata.SetActive(false);
				component.medallaHonorVacia.SetActive(false);
				component.medallaHonor.SetActive(false);
				component.diamanteExtra.SetActive(false);
				component.minimoParaMedallaHonor.text = string.Empty;
				component.medallaEnUnIntento.SetActive(false);
				component.medallaEnUnIntentoVacia.SetActive(false);
				component.literalMedallaEnUnIntento.text = string.Empty;
			}
			else
			{
				component.medallaBronce.SetActive(this.puntuacionesNiveles[nNivel].mejorTiempo <= this.puntuacionesNiveles[nNivel].minimoTiempoObtenerMedallaBronce);
				component.medallaBronceVacia.SetActive(!component.medallaBronce.activeInHierarchy);
				if (component.medallaBronce.activeSelf)
				{
					this.numEstrellasConseguidas++;
				}
				component.medallaPlata.SetActive(this.puntuacionesNiveles[nNivel].mejorTiempo <= this.puntuacionesNiveles[nNivel].minimoTiempoObtenerMedallaPlata);
				component.medallaPlataVacia.SetActive(!component.medallaPlata.activeInHierarchy);
				if (component.medallaPlata.activeSelf)
				{
					this.numEstrellasConseguidas++;
				}
				component.medallaHonor.SetActive(this.puntuacionesNiveles[nNivel].mejorTiempo <= this.puntuacionesNiveles[nNivel].minimoTiempoObtenerMedallaHonor);
				component.medallaHonorVacia.SetActive(!component.medallaHonor.activeInHierarchy);
				if (component.medallaHonor.activeSelf)
				{
					this.numEstrellasConseguidas++;
					component.diamanteLleno.SetActive(this.puntuacionesNiveles[nNivel].numIntentoDiamanteExtraRecogido > 0);
					component.diamanteBloqueado.SetActive(false);
					if (component.diamanteLleno.activeSelf)
					{
						component.diamanteVacio.SetActive(false);
						this.numDiamantesConseguidos++;
					}
				}
				else
				{
					component.diamanteLleno.SetActive(false);
				}
				if (this.gestorPartida.DiamantesExtraBloqueadosEnEscenarioSel())
				{
					component.diamanteExtra.SetActive(false);
					component.medallas.anchoredPosition = new Vector2(0f, component.medallas.anchoredPosition.y);
				}
				if (this.puntuacionesNiveles[nNivel].minimoTiempoObtenerMedallaHonor < 0f)
				{
					component.minimoParaMedallaHonor.text = string.Empty;
				}
				else
				{
					component.minimoParaMedallaHonor.text = Idioma.Texto("PanelNiveles-PrevioMinimoTiempoObtenerMedallaHonor", true) + "\n" + this.puntuacionesNiveles[nNivel].minimoTiempoObtenerMedallaHonor.ToString("0.0") + " " + Idioma.Texto("PanelNiveles-segundos", true);
				}
				component.medallaEnUnIntento.SetActive(this.puntuacionesNiveles[nNivel].numIntentoPrimeraVezEnUnIntento > 0);
				component.medallaEnUnIntentoVacia.SetActive(!component.medallaEnUnIntento.activeInHierarchy);
				component.literalMedallaEnUnIntento.text = Idioma.Texto("PanelNiveles-EnUnIntento", true);
			}
		}
		else
		{
			component.mejorTiempo.text = string.Empty;
			component.iconoReloj.SetActive(false);
			component.numIntentos.text = string.Empty;
			component.numMuertes.text = string.Empty;
			component.medallaBronce.SetActive(false);
			component.medallaBronceVacia.SetActive(false);
			component.medallaPlata.SetActive(false);
			component.medallaPlataVacia.SetActive(false);
			component.medallaHonor.SetActive(false);
			component.medallaHonorVacia.SetActive(false);
			component.diamanteExtra.SetActive(false);
			component.minimoParaMedallaHonor.text = string.Empty;
			component.medallaEnUnIntento.SetActive(false);
			component.medallaEnUnIntentoVacia.SetActive(false);
			component.literalMedallaEnUnIntento.text = string.Empty;
		}
	}

	private void GenerarBotonNivelPinyata(int nNivel)
	{
		this.ultimoNivelSinBloquear = nNivel;
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.prefabBotonNivel);
		gameObject.transform.SetParent(this.contentPanel, false);
		this.animatorZoomSeleccionBoton[nNivel] = gameObject.GetComponentInChildren<Animator>();
		InfoBotonNivel component = gameObject.GetComponent<InfoBotonNivel>();
		component.numNivelSelBoton = nNivel;
		Sprite sprite = Resources.Load<Sprite>("Menus/IconosNiveles/" + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel));
		if (sprite != null)
		{
			component.imagenNivel.GetComponent<Image>().sprite = sprite;
		}
		else
		{
			component.nombreEscenaUnity.gameObject.SetActive(true);
			Debug.LogError("*** Error *** No se encuentra el icono en Resources/Menus/IconosNiveles/" + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel));
		}
		component.numNivelVeUsuario.text = (GestorPartida.escenarioSel + 1).ToString() + "-" + (nNivel + 1).ToString();
		component.nombreEscenaUnity.text = "[ " + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel) + " ]";
		if (nNivel < this.puntuacionesNivelesPinyata.Count)
		{
			component.nuevoNivel.SetActive(false);
			if (this.puntuacionesNivelesPinyata[nNivel].mejorTiempo < 0f)
			{
				component.mejorTiempo.text = string.Empty;
				component.iconoReloj.SetActive(false);
			}
			else
			{
				component.mejorTiempo.text = this.puntuacionesNivelesPinyata[nNivel].mejorTiempo.ToString("0.0") + Idioma.Texto("PanelNiveles-segundos", true);
				if (this.puntuacionesNivelesPinyata[nNivel].mejorTiempo >= 10f)
				{
					component.mejorTiempo.rectTransform.Translate(-10f, 0f, 0f);
					component.iconoReloj.transform.Translate(-10f, 0f, 0f);
				}
				component.mejorTiempo.gameObject.SetActive(true);
				component.iconoReloj.SetActive(true);
			}
			component.numIntentos.text = "Intentos:" + this.puntuacionesNivelesPinyata[nNivel].numIntentos.ToString();
			component.numMuertes.text = "Muertes:" + this.puntuacionesNivelesPinyata[nNivel].numMuertes.ToString();
			component.medallaBronceVacia.SetActive(false);
			component.medallaBronce.SetActive(false);
			component.medallaPlataVacia.SetActive(false);
			component.medallaPlata.SetActive(false);
			component.medallaHonorVacia.SetActive(false);
			component.medallaHonor.SetActive(false);
			component.diamanteExtra.SetActive(false);
			component.minimoParaMedallaHonor.text = string.Empty;
			component.medallaEnUnIntento.SetActive(false);
			component.medallaEnUnIntentoVacia.SetActive(false);
			component.literalMedallaEnUnIntento.text = string.Empty;
		}
		else
		{
			component.mejorTiempo.text = string.Empty;
			component.iconoReloj.SetActive(false);
			component.numIntentos.text = string.Empty;
			component.numMuertes.text = string.Empty;
			component.medallaBronce.SetActive(false);
			component.medallaBronceVacia.SetActive(false);
			component.medallaPlata.SetActive(false);
			component.medallaPlataVacia.SetActive(false);
			component.medallaHonor.SetActive(false);
			component.medallaHonorVacia.SetActive(false);
			component.diamanteExtra.SetActive(false);
			component.minimoParaMedallaHonor.text = string.Empty;
			component.medallaEnUnIntento.SetActive(false);
			component.medallaEnUnIntentoVacia.SetActive(false);
			component.literalMedallaEnUnIntento.text = string.Empty;
		}
	}

	private void GenerarNivelBloqueado(int nNivel)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.prefabNivelBloqueado);
		gameObject.transform.Find("NumNivelVeUsuario").GetComponent<Text>().text = (GestorPartida.escenarioSel + 1).ToString() + "-" + (nNivel + 1).ToString();
		gameObject.transform.Find("NombreEscenaUnity").GetComponent<Text>().text = "[ " + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel) + " ]";
		gameObject.transform.SetParent(this.contentPanel, false);
	}

	private void IrNivelSel()
	{
		GameObject gameObject = GameObject.Find("/Sonidos/GUI_In");
		if (gameObject != null)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
		base.StartCoroutine(this.ProgramarIrEscena("5-juego"));
	}

	public void HomeAd()
	{
	}

	public void IrHome()
	{
		Debug.Log("Alex - IrHome");
		NoodleBackHandler.backHandlerInstance.PopStack();
		NoodleBackHandler.backHandlerInstance.backEnabled = false;
		GameObject gameObject = GameObject.Find("/Sonidos/GUI_Out");
		if (gameObject != null)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
		base.StartCoroutine(this.ProgramarIrEscena("3-seleccion escenario"));
	}

	private IEnumerator ProgramarIrEscena(string nombreEscena)
	{
		this.irEscenaProgramado = true;
		float duracionFade = 0.5f;
		GameObject panelFadeOut = GameObject.Find("/Canvas").transform.Find("PanelFadeInOut").gameObject;
		panelFadeOut.SetActive(true);
		panelFadeOut.GetComponent<CanvasGroup>().DOFade(1f, duracionFade).SetEase(Ease.OutQuad);
		if (nombreEscena == "5-juego" && this.controlMusicaGeneral != null)
		{
			this.controlMusicaGeneral.FadeOut(duracionFade);
		}
		yield return new WaitForSeconds(duracionFade);
		if (nombreEscena == "5-juego" && this.controlMusicaGeneral != null)
		{
			this.controlMusicaGeneral.PlayMusicaJuego();
		}
		NoodleBackHandler.backHandlerInstance.backEnabled = true;
		SceneManager.LoadScene(nombreEscena);
		yield break;
	}

	public GenerarBotonesNiveles()
	{
	}

	public Button botonPauseEnMenuNiveles;

	public ControlFocoBoton botonAuxFocoNiveles;

	public GameObject prefabBotonNivel;

	public GameObject prefabNivelBloqueado;

	public Transform contentPanel;

	public ScrollRect scrollRect;

	public Text nombreEscenario;

	public RectTransform progresoEstrellas;

	public Text textoTotalEstrellas;

	public GameObject progresoDiamentes;

	public Text textoTotalDiamantes;

	private int primerNivelSinCompletarObjetivos = -1;

	private bool contabilizarSeleccionInputAxis = true;

	private float esperaVolverContabilizarSeleccionInputAxis = 0.5f;

	private List<GestorPartida.PuntuacionNivel> puntuacionesNiveles;

	private List<GestorPartida.PuntuacionNivelPinyata> puntuacionesNivelesPinyata;

	private int ultimoNivelSinBloquear;

	private float ultimaSeleccionInputAxis;

	private Animator[] animatorZoomSeleccionBoton;

	private Sequence sequenceIrEscenarioDestino;

	private ControlMusicaGeneral controlMusicaGeneral;

	private int numEstrellasConseguidas;

	private int numEstrellasTotales;

	private int numDiamantesConseguidos;

	private int numDiamantesTotales;

	private GestorPartida gestorPartida;

	private bool irEscenaProgramado;
}
