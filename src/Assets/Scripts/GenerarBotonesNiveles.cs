/*
 * Builds a horizontally scrolling level-select menu for the selected scenario, with one button per
 * level that is either unlocked, showing its saved scores, or locked. Start reads the score list
 * from GestorPartida and chooses per index between an unlocked and a locked button. The unlocked
 * builders record the highest unlocked index, the first level without its extra diamond and the
 * star and diamond totals, and Start then uses these to pick the initial selection and fill the
 * totals. Update moves the static GestorPartida.nivelSel left or right with an auto-repeat that
 * speeds up while held, and scrolls the list to it. Choosing a level or going back both run
 * ProgramarIrEscena, which sets irEscenaProgramado to block further input, fades out and loads the
 * scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GenerarBotonesNiveles : MonoBehaviour
{
	/// <summary>
	/// Caches the music controller only if it exists, blanks the totals so no prefab text shows
	/// before Start fills them, and calls DarElFoco on the same button whose TieneElFoco check
	/// gates all input in Update.
	/// </summary>
	private void Awake()
	{
		GameObject musicaGeneral = GameObject.Find("/Sonidos/MusicaGeneral");
		if (musicaGeneral != null)
		{
			this.controlMusicaGeneral = musicaGeneral.GetComponent<ControlMusicaGeneral>();
		}
		this.textoTotalEstrellas.text = string.Empty;
		this.textoTotalDiamantes.text = string.Empty;
		this.botonAuxFocoNiveles.DarElFoco();
	}

	private void Start()
	{
		Debug.Log("Push X from Level Select");
		// IrHome is pushed here and popped by IrHome itself, so the back entry lives exactly as
		// long as this menu is active.
		NoodleBackHandler.backHandlerInstance.PushToBackStack(this.IrHome);
		NoodleBackHandler.backHandlerInstance.backEnabled = true;
		this.gestorPartida = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>();
		// Only scenarios 0 to 3 are handled; a larger value is clamped to 3, and nivelSel is then
		// set from NumNivelesEscenarioSel, which by then counts the levels of scenario 3.
		if (GestorPartida.escenarioSel > 3)
		{
			Debug.LogError("*** ERROR *** El menu actual, para la seleccion de niveles, no permite acceder a GestorPartida.escenarioSel=" + GestorPartida.escenarioSel);
			GestorPartida.escenarioSel = 3;
			GestorPartida.nivelSel = GestorPartida.NumNivelesEscenarioSel() - 1;
		}
		this.nombreEscenario.text = Idioma.Texto("SeleccionEscenario-NombreEscenario-" + GestorPartida.escenarioSel, true);
		if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_HISTORIA)
		{
			this.puntuacionesNiveles = this.gestorPartida.PuntuacionesNivelesEscenarioSel();
			this.animatorZoomSeleccionBoton = new Animator[GestorPartida.NumNivelesEscenarioSel()];
			// Unlock rule: an index with a score entry is unlocked; the index equal to the entry
			// count is unlocked if it is level 0 or the last entry has a non-negative best time;
			// all later indices are locked. Example with 5 levels and 2 entries: last best time
			// 12.3 gives levels 0-2 unlocked and 3-4 locked; last best time -1 gives 0-1 unlocked.
			// Unlocked levels always form a prefix.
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
			// A negative nivelSel means no level is chosen yet. The default is the last unlocked
			// level, but when extra diamonds are not locked, an earlier level without its diamond
			// wins. Example: last unlocked 4 and first missing 1 gives 1; first missing 4 keeps 4.
			if (GestorPartida.nivelSel < 0)
			{
				GestorPartida.nivelSel = this.ultimoNivelSinBloquear;
				if (!this.gestorPartida.DiamantesExtraBloqueadosEnEscenarioSel() && this.primerNivelSinCompletarObjetivos >= 0 && this.primerNivelSinCompletarObjetivos < this.ultimoNivelSinBloquear)
				{
					GestorPartida.nivelSel = this.primerNivelSinCompletarObjetivos;
				}
			}
			// Zero duration, so the list opens already scrolled to the selection instead of
			// animating.
			this.PosicionarMenuEnNivelSel(0f);
			// Three stars and one diamond per level; scenario 3 counts one level fewer. Example:
			// 10 levels in scenario 3 gives 27 stars and 9 diamonds.
			this.numEstrellasTotales = GestorPartida.NumNivelesEscenarioSel() * 3;
			this.numDiamantesTotales = GestorPartida.NumNivelesEscenarioSel();
			if (GestorPartida.escenarioSel == 3)
			{
				this.numEstrellasTotales -= 3;
				this.numDiamantesTotales--;
			}
			// The earned counts were accumulated by GenerarBotonNivel inside the loop above, so
			// these texts must be built after it. The rich-text tag dims the total.
			this.textoTotalEstrellas.text = this.numEstrellasConseguidas + " / <color=#ffffff80>" + this.numEstrellasTotales + "</color>";
			this.textoTotalDiamantes.text = this.numDiamantesConseguidos + " / <color=#ffffff80>" + this.numDiamantesTotales + "</color>";
			// With diamonds locked, the diamond counter is hidden and the star counter is moved to
			// x = 0; otherwise the button spacing is set to 35.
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
		// Piñata mode uses the same unlock rule on its own score list, defaults to the last
		// unlocked level with no diamond check, and hides both progress counters.
		if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_PINYATA)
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

	/// <summary>
	/// Maps nivelSel onto the 0-1 horizontal scroll position as nivelSel / (levels - 1); for
	/// example, 5 levels and nivelSel 2 give 0.5. The previous sequence is killed so quick moves
	/// never leave two tweens driving the scroll at once, and the new tween starts from wherever
	/// the scroll currently is.
	/// </summary>
	private void PosicionarMenuEnNivelSel(float duracionTween = 0.75f)
	{
		float posicionNivelSel = (float)GestorPartida.nivelSel / (GestorPartida.NumNivelesEscenarioSel() - 1);
		if (this.sequenceIrEscenarioDestino != null)
		{
			this.sequenceIrEscenarioDestino.Kill(false);
		}
		this.sequenceIrEscenarioDestino = DOTween.Sequence().SetLoops(1);
		this.sequenceIrEscenarioDestino.Append(DOTween.To(() => this.scrollRect.horizontalNormalizedPosition, delegate(float x)
		{
			this.scrollRect.horizontalNormalizedPosition = x;
		}, posicionNivelSel, duracionTween).SetEase(Ease.OutQuad));
		this.sequenceIrEscenarioDestino.Play();
	}

	private void Update()
	{
		// Input is read only while the focus button has focus and no scene change is scheduled.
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
			// Horizontal moves count only while the vertical axis is at or below 0.3.
			if (Input.GetAxisRaw("Vertical") <= 0.3f)
			{
				// Releasing the horizontal axis re-arms movement at once and resets the repeat
				// delay to 0.5 s.
				if (Input.GetAxisRaw("Horizontal") == 0f)
				{
					this.contabilizarSeleccionInputAxis = true;
					this.esperaVolverContabilizarSeleccionInputAxis = 0.5f;
				}
				else
				{
					// While the axis is held, each elapsed delay allows one more move and shortens
					// the next delay by 0.075 s while it is above 0.2, giving waits of 0.5, 0.425,
					// 0.35, 0.275, then 0.2 from then on.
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
								// The old button's animator is set to Normal and the new one to
								// Pressed; both indices stay inside the unlocked prefix, so their
								// animator slots are filled.
								this.animatorZoomSeleccionBoton[GestorPartida.nivelSel].SetBool("Normal", true);
								GestorPartida.nivelSel--;
								this.animatorZoomSeleccionBoton[GestorPartida.nivelSel].SetBool("Pressed", true);
								this.PosicionarMenuEnNivelSel(0.75f);
							}
						}
						else if (GestorPartida.nivelSel < this.ultimoNivelSinBloquear)
						{
							// Moving right stops at ultimoNivelSinBloquear, so locked buttons,
							// which have no animator slot, are never selected.
							this.animatorZoomSeleccionBoton[GestorPartida.nivelSel].SetBool("Normal", true);
							GestorPartida.nivelSel++;
							this.animatorZoomSeleccionBoton[GestorPartida.nivelSel].SetBool("Pressed", true);
							this.PosicionarMenuEnNivelSel(0.75f);
						}
						// The timestamp and block apply even when the selection is already at an
						// end and nothing moved.
						this.ultimaSeleccionInputAxis = Time.time;
						this.contabilizarSeleccionInputAxis = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Called in ascending index order, so ultimoNivelSinBloquear ends as the highest unlocked
	/// index, and primerNivelSinCompletarObjetivos keeps the first index whose extra diamond is not
	/// collected. The button is parented with worldPositionStays false so the content layout places
	/// it, and its position under contentPanel follows call order.
	/// </summary>
	private void GenerarBotonNivel(int nNivel)
	{
		this.ultimoNivelSinBloquear = nNivel;
		if (this.primerNivelSinCompletarObjetivos < 0 && !this.gestorPartida.DiamanteExtraRecogidoNivelEscenario(nNivel, GestorPartida.escenarioSel))
		{
			this.primerNivelSinCompletarObjetivos = nNivel;
		}
		GameObject botonNivel = Instantiate(this.prefabBotonNivel);
		botonNivel.transform.SetParent(this.contentPanel, false);
		this.animatorZoomSeleccionBoton[nNivel] = botonNivel.GetComponentInChildren<Animator>();
		InfoBotonNivel infoBotonNivel = botonNivel.GetComponent<InfoBotonNivel>();
		infoBotonNivel.numNivelSelBoton = nNivel;
		// The icon is loaded from Resources by scene name; if none is found, the scene-name label
		// is shown instead and an error is logged.
		Sprite sprite = Resources.Load<Sprite>("Menus/IconosNiveles/" + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel));
		if (sprite != null)
		{
			infoBotonNivel.imagenNivel.GetComponent<Image>().sprite = sprite;
		}
		else
		{
			infoBotonNivel.nombreEscenaUnity.gameObject.SetActive(true);
			Debug.LogError("*** Error *** No se encuentra el icono en Resources/Menus/IconosNiveles/" + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel));
		}
		// Visible label is scenario+1 and level+1; for example, scenario 0 level 2 shows "1-3".
		infoBotonNivel.numNivelVeUsuario.text = (GestorPartida.escenarioSel + 1).ToString() + "-" + (nNivel + 1).ToString();
		infoBotonNivel.nombreEscenaUnity.text = "[ " + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel) + " ]";
		// An index with a score entry shows stats; the index just past the list is the newly
		// unlocked level and leaves nuevoNivel as the prefab has it.
		if (nNivel < this.puntuacionesNiveles.Count)
		{
			infoBotonNivel.nuevoNivel.SetActive(false);
			if (this.puntuacionesNiveles[nNivel].mejorTiempo < 0f)
			{
				infoBotonNivel.mejorTiempo.text = string.Empty;
				infoBotonNivel.iconoReloj.SetActive(false);
			}
			else
			{
				infoBotonNivel.mejorTiempo.text = this.puntuacionesNiveles[nNivel].mejorTiempo.ToString("0.0") + Idioma.Texto("PanelNiveles-segundos", true);
				// Times of 10 s or more, such as 12.3 as opposed to 9.8, shift the time text and
				// clock icon 10 units left.
				if (this.puntuacionesNiveles[nNivel].mejorTiempo >= 10f)
				{
					infoBotonNivel.mejorTiempo.rectTransform.Translate(-10f, 0f, 0f);
					infoBotonNivel.iconoReloj.transform.Translate(-10f, 0f, 0f);
				}
			}
			infoBotonNivel.numIntentos.text = "Intentos:" + this.puntuacionesNiveles[nNivel].numIntentos.ToString();
			infoBotonNivel.numMuertes.text = "Muertes:" + this.puntuacionesNiveles[nNivel].numMuertes.ToString();
			if (this.puntuacionesNiveles[nNivel].mejorTiempo < 0f)
			{
				infoBotonNivel.medallaBronceVacia.SetActive(false);
				infoBotonNivel.medallaBronce.SetActive(false);
				infoBotonNivel.medallaPlataVacia.SetActive(false);
				infoBotonNivel.medallaPlata.SetActive(false);
				infoBotonNivel.medallaHonorVacia.SetActive(false);
				infoBotonNivel.medallaHonor.SetActive(false);
				infoBotonNivel.diamanteExtra.SetActive(false);
				infoBotonNivel.minimoParaMedallaHonor.text = string.Empty;
				infoBotonNivel.medallaEnUnIntento.SetActive(false);
				infoBotonNivel.medallaEnUnIntentoVacia.SetActive(false);
				infoBotonNivel.literalMedallaEnUnIntento.text = string.Empty;
			}
			else
			{
				// A medal is earned when the best time is at or below its threshold, and each
				// earned medal adds one star, with the empty variant shown otherwise. Example
				// thresholds: bronze 30, silver 20, honor 15; a best time of 18 earns bronze and
				// silver, 2 stars.
				infoBotonNivel.medallaBronce.SetActive(this.puntuacionesNiveles[nNivel].mejorTiempo <= this.puntuacionesNiveles[nNivel].minimoTiempoObtenerMedallaBronce);
				infoBotonNivel.medallaBronceVacia.SetActive(!infoBotonNivel.medallaBronce.activeInHierarchy);
				if (infoBotonNivel.medallaBronce.activeSelf)
				{
					this.numEstrellasConseguidas++;
				}
				infoBotonNivel.medallaPlata.SetActive(this.puntuacionesNiveles[nNivel].mejorTiempo <= this.puntuacionesNiveles[nNivel].minimoTiempoObtenerMedallaPlata);
				infoBotonNivel.medallaPlataVacia.SetActive(!infoBotonNivel.medallaPlata.activeInHierarchy);
				if (infoBotonNivel.medallaPlata.activeSelf)
				{
					this.numEstrellasConseguidas++;
				}
				infoBotonNivel.medallaHonor.SetActive(this.puntuacionesNiveles[nNivel].mejorTiempo <= this.puntuacionesNiveles[nNivel].minimoTiempoObtenerMedallaHonor);
				infoBotonNivel.medallaHonorVacia.SetActive(!infoBotonNivel.medallaHonor.activeInHierarchy);
				if (infoBotonNivel.medallaHonor.activeSelf)
				{
					this.numEstrellasConseguidas++;
					// The filled diamond needs the honor medal plus a positive
					// numIntentoDiamanteExtraRecogido, and only then adds to
					// numDiamantesConseguidos; without honor, diamanteBloqueado and diamanteVacio
					// keep their prefab state.
					infoBotonNivel.diamanteLleno.SetActive(this.puntuacionesNiveles[nNivel].numIntentoDiamanteExtraRecogido > 0);
					infoBotonNivel.diamanteBloqueado.SetActive(false);
					if (infoBotonNivel.diamanteLleno.activeSelf)
					{
						infoBotonNivel.diamanteVacio.SetActive(false);
						this.numDiamantesConseguidos++;
					}
				}
				else
				{
					infoBotonNivel.diamanteLleno.SetActive(false);
				}
				// With diamonds locked in the scenario, the diamond block is hidden and the medals
				// are moved to x = 0.
				if (this.gestorPartida.DiamantesExtraBloqueadosEnEscenarioSel())
				{
					infoBotonNivel.diamanteExtra.SetActive(false);
					infoBotonNivel.medallas.anchoredPosition = new Vector2(0f, infoBotonNivel.medallas.anchoredPosition.y);
				}
				// A negative honor threshold hides the target-time hint.
				if (this.puntuacionesNiveles[nNivel].minimoTiempoObtenerMedallaHonor < 0f)
				{
					infoBotonNivel.minimoParaMedallaHonor.text = string.Empty;
				}
				else
				{
					infoBotonNivel.minimoParaMedallaHonor.text = Idioma.Texto("PanelNiveles-PrevioMinimoTiempoObtenerMedallaHonor", true) + "\n" + this.puntuacionesNiveles[nNivel].minimoTiempoObtenerMedallaHonor.ToString("0.0") + " " + Idioma.Texto("PanelNiveles-segundos", true);
				}
				// The one-attempt medal shows when numIntentoPrimeraVezEnUnIntento is positive.
				infoBotonNivel.medallaEnUnIntento.SetActive(this.puntuacionesNiveles[nNivel].numIntentoPrimeraVezEnUnIntento > 0);
				infoBotonNivel.medallaEnUnIntentoVacia.SetActive(!infoBotonNivel.medallaEnUnIntento.activeInHierarchy);
				infoBotonNivel.literalMedallaEnUnIntento.text = Idioma.Texto("PanelNiveles-EnUnIntento", true);
			}
		}
		else
		{
			// A level with no score entry shows no time, counts or medals.
			infoBotonNivel.mejorTiempo.text = string.Empty;
			infoBotonNivel.iconoReloj.SetActive(false);
			infoBotonNivel.numIntentos.text = string.Empty;
			infoBotonNivel.numMuertes.text = string.Empty;
			infoBotonNivel.medallaBronce.SetActive(false);
			infoBotonNivel.medallaBronceVacia.SetActive(false);
			infoBotonNivel.medallaPlata.SetActive(false);
			infoBotonNivel.medallaPlataVacia.SetActive(false);
			infoBotonNivel.medallaHonor.SetActive(false);
			infoBotonNivel.medallaHonorVacia.SetActive(false);
			infoBotonNivel.diamanteExtra.SetActive(false);
			infoBotonNivel.minimoParaMedallaHonor.text = string.Empty;
			infoBotonNivel.medallaEnUnIntento.SetActive(false);
			infoBotonNivel.medallaEnUnIntentoVacia.SetActive(false);
			infoBotonNivel.literalMedallaEnUnIntento.text = string.Empty;
		}
	}

	/// <summary>
	/// Builds the same button as GenerarBotonNivel from the piñata scores, but never counts stars
	/// or diamonds, never sets primerNivelSinCompletarObjetivos and always hides the medals. Here
	/// the time text and clock are explicitly reactivated when a best time exists.
	/// </summary>
	private void GenerarBotonNivelPinyata(int nNivel)
	{
		this.ultimoNivelSinBloquear = nNivel;
		GameObject botonNivel = Instantiate(this.prefabBotonNivel);
		botonNivel.transform.SetParent(this.contentPanel, false);
		this.animatorZoomSeleccionBoton[nNivel] = botonNivel.GetComponentInChildren<Animator>();
		InfoBotonNivel infoBotonNivel = botonNivel.GetComponent<InfoBotonNivel>();
		infoBotonNivel.numNivelSelBoton = nNivel;
		Sprite sprite = Resources.Load<Sprite>("Menus/IconosNiveles/" + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel));
		if (sprite != null)
		{
			infoBotonNivel.imagenNivel.GetComponent<Image>().sprite = sprite;
		}
		else
		{
			infoBotonNivel.nombreEscenaUnity.gameObject.SetActive(true);
			Debug.LogError("*** Error *** No se encuentra el icono en Resources/Menus/IconosNiveles/" + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel));
		}
		infoBotonNivel.numNivelVeUsuario.text = (GestorPartida.escenarioSel + 1).ToString() + "-" + (nNivel + 1).ToString();
		infoBotonNivel.nombreEscenaUnity.text = "[ " + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel) + " ]";
		if (nNivel < this.puntuacionesNivelesPinyata.Count)
		{
			infoBotonNivel.nuevoNivel.SetActive(false);
			if (this.puntuacionesNivelesPinyata[nNivel].mejorTiempo < 0f)
			{
				infoBotonNivel.mejorTiempo.text = string.Empty;
				infoBotonNivel.iconoReloj.SetActive(false);
			}
			else
			{
				infoBotonNivel.mejorTiempo.text = this.puntuacionesNivelesPinyata[nNivel].mejorTiempo.ToString("0.0") + Idioma.Texto("PanelNiveles-segundos", true);
				if (this.puntuacionesNivelesPinyata[nNivel].mejorTiempo >= 10f)
				{
					infoBotonNivel.mejorTiempo.rectTransform.Translate(-10f, 0f, 0f);
					infoBotonNivel.iconoReloj.transform.Translate(-10f, 0f, 0f);
				}
				infoBotonNivel.mejorTiempo.gameObject.SetActive(true);
				infoBotonNivel.iconoReloj.SetActive(true);
			}
			infoBotonNivel.numIntentos.text = "Intentos:" + this.puntuacionesNivelesPinyata[nNivel].numIntentos.ToString();
			infoBotonNivel.numMuertes.text = "Muertes:" + this.puntuacionesNivelesPinyata[nNivel].numMuertes.ToString();
			infoBotonNivel.medallaBronceVacia.SetActive(false);
			infoBotonNivel.medallaBronce.SetActive(false);
			infoBotonNivel.medallaPlataVacia.SetActive(false);
			infoBotonNivel.medallaPlata.SetActive(false);
			infoBotonNivel.medallaHonorVacia.SetActive(false);
			infoBotonNivel.medallaHonor.SetActive(false);
			infoBotonNivel.diamanteExtra.SetActive(false);
			infoBotonNivel.minimoParaMedallaHonor.text = string.Empty;
			infoBotonNivel.medallaEnUnIntento.SetActive(false);
			infoBotonNivel.medallaEnUnIntentoVacia.SetActive(false);
			infoBotonNivel.literalMedallaEnUnIntento.text = string.Empty;
		}
		else
		{
			infoBotonNivel.mejorTiempo.text = string.Empty;
			infoBotonNivel.iconoReloj.SetActive(false);
			infoBotonNivel.numIntentos.text = string.Empty;
			infoBotonNivel.numMuertes.text = string.Empty;
			infoBotonNivel.medallaBronce.SetActive(false);
			infoBotonNivel.medallaBronceVacia.SetActive(false);
			infoBotonNivel.medallaPlata.SetActive(false);
			infoBotonNivel.medallaPlataVacia.SetActive(false);
			infoBotonNivel.medallaHonor.SetActive(false);
			infoBotonNivel.medallaHonorVacia.SetActive(false);
			infoBotonNivel.diamanteExtra.SetActive(false);
			infoBotonNivel.minimoParaMedallaHonor.text = string.Empty;
			infoBotonNivel.medallaEnUnIntento.SetActive(false);
			infoBotonNivel.medallaEnUnIntentoVacia.SetActive(false);
			infoBotonNivel.literalMedallaEnUnIntento.text = string.Empty;
		}
	}

	/// <summary>
	/// Locked buttons get no animator slot, and their text children are found by the names
	/// NumNivelVeUsuario and NombreEscenaUnity.
	/// </summary>
	private void GenerarNivelBloqueado(int nNivel)
	{
		GameObject nivelBloqueado = Instantiate(this.prefabNivelBloqueado);
		nivelBloqueado.transform.Find("NumNivelVeUsuario").GetComponent<Text>().text = (GestorPartida.escenarioSel + 1).ToString() + "-" + (nNivel + 1).ToString();
		nivelBloqueado.transform.Find("NombreEscenaUnity").GetComponent<Text>().text = "[ " + GestorPartida.NombreEscenaEnUnityDel(nNivel, GestorPartida.escenarioSel) + " ]";
		nivelBloqueado.transform.SetParent(this.contentPanel, false);
	}

	/// <summary>
	/// The chosen level is the static GestorPartida.nivelSel, so only the target scene name is
	/// passed on.
	/// </summary>
	private void IrNivelSel()
	{
		GameObject sonidoGUIIn = GameObject.Find("/Sonidos/GUI_In");
		if (sonidoGUIIn != null)
		{
			sonidoGUIIn.GetComponent<AudioSource>().Play();
		}
		base.StartCoroutine(this.ProgramarIrEscena("5-juego"));
	}

	public void HomeAd()
	{
	}

	/// <summary>
	/// Pops the back entry pushed in Start and disables back handling until ProgramarIrEscena turns
	/// it on again just before loading.
	/// </summary>
	public void IrHome()
	{
		Debug.Log("Alex - IrHome");
		NoodleBackHandler.backHandlerInstance.PopStack();
		NoodleBackHandler.backHandlerInstance.backEnabled = false;
		GameObject sonidoGUIOut = GameObject.Find("/Sonidos/GUI_Out");
		if (sonidoGUIOut != null)
		{
			sonidoGUIOut.GetComponent<AudioSource>().Play();
		}
		base.StartCoroutine(this.ProgramarIrEscena("3-seleccion escenario"));
	}

	private IEnumerator ProgramarIrEscena(string nombreEscena)
	{
		// Set first so Update stops reading input during the fade.
		this.irEscenaProgramado = true;
		float duracionFade = 0.5f;
		GameObject panelFadeOut = GameObject.Find("/Canvas").transform.Find("PanelFadeInOut").gameObject;
		panelFadeOut.SetActive(true);
		panelFadeOut.GetComponent<CanvasGroup>().DOFade(1f, duracionFade).SetEase(Ease.OutQuad);
		// Only for the game scene does the music fade out alongside the panel and switch to the
		// game music after the wait.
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
	}

	/// <summary>
	/// Clicked by the Pause input in Update; may be left null.
	/// </summary>
	public Button botonPauseEnMenuNiveles;

	public ControlFocoBoton botonAuxFocoNiveles;

	public GameObject prefabBotonNivel;

	public GameObject prefabNivelBloqueado;

	/// <summary>
	/// Parent of all level buttons; buttons appear in creation order, and Start reads its
	/// HorizontalLayoutGroup.
	/// </summary>
	public Transform contentPanel;

	public ScrollRect scrollRect;

	public Text nombreEscenario;

	public RectTransform progresoEstrellas;

	public Text textoTotalEstrellas;

	public GameObject progresoDiamentes;

	public Text textoTotalDiamantes;

	/// <summary>
	/// -1 means no unlocked level without its extra diamond has been found yet.
	/// </summary>
	private int primerNivelSinCompletarObjetivos = -1;

	/// <summary>
	/// False right after a move, until the repeat delay passes or the axis is released.
	/// </summary>
	private bool contabilizarSeleccionInputAxis = true;

	private float esperaVolverContabilizarSeleccionInputAxis = 0.5f;

	private List<GestorPartida.PuntuacionNivel> puntuacionesNiveles;

	private List<GestorPartida.PuntuacionNivelPinyata> puntuacionesNivelesPinyata;

	/// <summary>
	/// Highest unlocked index; it stays 0 if no unlocked button is built.
	/// </summary>
	private int ultimoNivelSinBloquear;

	private float ultimaSeleccionInputAxis;

	/// <summary>
	/// One slot per level index; slots for locked levels stay null.
	/// </summary>
	private Animator[] animatorZoomSeleccionBoton;

	private Sequence sequenceIrEscenarioDestino;

	private ControlMusicaGeneral controlMusicaGeneral;

	/// <summary>
	/// Incremented only by GenerarBotonNivel, before Start writes the totals text.
	/// </summary>
	private int numEstrellasConseguidas;

	private int numEstrellasTotales;

	private int numDiamantesConseguidos;

	private int numDiamantesTotales;

	private GestorPartida gestorPartida;

	/// <summary>
	/// Never reset in this class; loading the next scene ends the menu.
	/// </summary>
	private bool irEscenaProgramado;
}
