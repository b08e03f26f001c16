using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;

/// <summary>
/// A firecracker that takes a random prefab and random body colours, lights its fuse after a random
/// delay, then explodes and hides itself, leaving a cloned explosion effect in its place.
/// </summary>
public class IdentidadPetardoAux : MonoBehaviour {

	public Transform[] prefabsTipoPetardo;
	public float minTiempoEncenderMecha = 1f;
	public float maxTiempoEncenderMecha = 8f;
	public float minTiempoExplosion = 1f;
	public float maxTiempoExplosion = 10f;
	public RuntimeAnimatorController animatorControlerPersonalizado = null;

	private GameObject efectoExplosionOriginal = null;
	private GameObject efectoExplosion = null;
	private Light lightEfectoExplosion = null;
	private GameObject spriteExplosion = null;
	private Nivel0x0ControlTutorial nivel0x0ControlTutorial = null;

	private Color[] listaColoresLegales = null;
	private Color[] coloresCuerpo = null;

	private GestorPartida gestorPartida;

	// Use this for initialization
	void Start() {
		// Requires a root object named "GestorPartida"; otherwise Find returns null and this line
		// throws.
		gestorPartida = GameObject.Find("/GestorPartida").GetComponent<GestorPartida>();

		// Para los niveles del 0-0 que salen diamantes extra tras finalizar, no se muestra el sprite del petardo
		bool ocultarPetardo = false;
		// The petardo hides only in "5-juego" scenes of level 0-0. There it hides outside story
		// mode, or when extra diamonds are not locked and this level's one is not yet collected
		// (&& binds before ||).
		if(SceneManager.GetActiveScene().name.StartsWith("5-juego")
			&& (GestorPartida.escenarioSel == 0 && GestorPartida.nivelSel == 0)
		) {
			if ((GestorPartida.tipoJuegoSel != GestorPartida.LVL_TIPO_HISTORIA
					|| !gestorPartida.DiamantesExtraBloqueadosEnEscenarioSel() && !gestorPartida.DiamanteExtraRecogidoNivelSel()
				)
			) {
				ocultarPetardo = true;
			}
		}

		if(ocultarPetardo) {
			gameObject.SetActive(false);
		}
		else {
			// Order matters: the colour list must exist before colours are drawn, and
			// coloresCuerpo must be set before it is handed to the confeti below.
			InicializarListaColoresLegales();
			GenerarNuevaIdentidadPetardo();

			// Si estamos en el prólogo, buscar el "GameObject" "Nivel0x0ControlTutorial"
			if(GameObject.Find("Nivel0x0ControlTutorial") != null) {
				nivel0x0ControlTutorial =
					GameObject.Find("Nivel0x0ControlTutorial").GetComponent<Nivel0x0ControlTutorial>();
			}

			// Ponernos en estado de petardo no encendido
			transform.Find("personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5").Find("mecha-encendida").gameObject.SetActive(false);

			// Obtener referencias de los GameObjects originales de efectos de explosión
			efectoExplosionOriginal = GameObject.Find("/Efectos").transform.Find("explosion").gameObject;

			// Clonar los efectos de explosión, y colocar el clon como hermano de this
			efectoExplosion = GameObject.Instantiate(efectoExplosionOriginal);
			// Made a sibling, not a child, so that deactivating this petardo when it explodes does
			// not also deactivate the explosion.
			efectoExplosion.transform.parent = transform.parent;

			// Activar el clon explosion, que fue desactivado en el Asset preparado para clonar
			efectoExplosion.GetComponent<DesactivarEnAwake>().desactivar = false;
			ModificarColorConfeti modificarColorConfeti = efectoExplosion.transform.Find("confeti").GetComponent<ModificarColorConfeti>();
			modificarColorConfeti.forzarSetColores = true;
			// Shares the array reference. A later GenerarNuevaIdentidadPetardo assigns a new
			// array, so the confeti keeps the earlier colours.
			modificarColorConfeti.setColoresForzados = coloresCuerpo;

			// Obtener referencias de objetos del clon explosion
			lightEfectoExplosion = efectoExplosion.transform.Find("luz-explota").GetComponent<Light>();

			// Iniciar tiempo hasta encender mecha
			StartCoroutine(ProgramarEncenderMecha(Random.Range(minTiempoEncenderMecha, maxTiempoEncenderMecha)));
		}
	}

	/// <summary>
	/// The character must exist first, because GenerarColoresPetardo reads the materials of the
	/// "personaje" child.
	/// </summary>
	public void GenerarNuevaIdentidadPetardo() {
		// Materializar aleatoriamente uno de los "prefabsTipoPetardo"
		MaterializarPrefabPersonaje();

		coloresCuerpo = GenerarColoresPetardo();
	}

	private void MaterializarPrefabPersonaje() {
		// The upper bound is exclusive for ints, so any prefab can be picked; an empty array
		// throws.
		Transform prefabTipoPetardo = GameObject.Instantiate(
			prefabsTipoPetardo[Random.Range(0, prefabsTipoPetardo.Length)]);
		// Every Find path in this class starts at "personaje".
		prefabTipoPetardo.name = "personaje";
		prefabTipoPetardo.parent = transform;
		prefabTipoPetardo.localPosition = new Vector3(0f, -0.5f, 0f);
		prefabTipoPetardo.localRotation = Quaternion.Euler(0f, 90f, 0f);

		// Pasarle el "RuntimeAnimatorController" personalizado que apareció en el inspector (si no es "null")
		if(animatorControlerPersonalizado != null) {
			prefabTipoPetardo.GetComponentInChildren<Animator>().runtimeAnimatorController =
				animatorControlerPersonalizado;
		}
	}

	public Color ColorConfeti() {
		// Valid only after GenerarNuevaIdentidadPetardo has run; before that coloresCuerpo is
		// null.
		return coloresCuerpo[Random.Range(0, coloresCuerpo.Length)];
	}

	private Color[] GenerarColoresPetardo() {
		// Recoger la lista de materiales que se pueden recolorear
		Material[] materiales = transform.Find("personaje").Find("cuerpo").gameObject.GetComponent<Renderer>().materials;
		System.Array.Sort(materiales, (mat1, mat2) => mat1.name.CompareTo(mat2.name));

		// Rellenar la lista de colores
		Color[] coloresGenerados = new Color[materiales.Length];
		if(materiales.Length == 1) {
			materiales[0].color = listaColoresLegales[Random.Range(0, listaColoresLegales.Length)];
			coloresGenerados[0] = materiales[0].color;
		}
		else {

			// Values 0-5 each pick a pattern with chance 1/10; 6-9 fall to default, so multicolour
			// has chance 4/10.
			int caso = Random.Range(0, 10);

			for (int i = 0; i < materiales.Length; i++) {
				switch (caso) {
					// 2 colores alternados en un ortoedro petardo
					case 0:
						if (i < 2) {
							materiales[i].color = listaColoresLegales[Random.Range(0, listaColoresLegales.Length)];

							// Hay que asegurarse de que los 2 colores son diferentes
							if (i == 1) {
								// Redraws until the two differ, which needs at least two distinct
								// colours in the list.
								while (materiales[0].color == materiales[1].color) {
									materiales[i].color = listaColoresLegales[Random.Range(0, listaColoresLegales.Length)];
								}
							}
						} else {
							// With 6 materials: A B A B A B.
							materiales[i].color = materiales[i % 2].color;
						}
						break;

					// 3 colores alternados en un ortoedro petardo
					case 1:
						if (i < 3) {
							materiales[i].color = listaColoresLegales[Random.Range(0, listaColoresLegales.Length)];
						} else {
							materiales[i].color = materiales[i % 3].color;
						}
						break;

					// 4 colores alternados en un ortoedro petardo
					case 2:
						if (i < 4) {
							materiales[i].color = listaColoresLegales[Random.Range(0, listaColoresLegales.Length)];
						} else {
							materiales[i].color = materiales[i % 4].color;
						}
						break;

					// Mitad de cada color
					case 3:
						if (i < materiales.Length/2) {
							materiales[i].color = listaColoresLegales[Random.Range(0, listaColoresLegales.Length)];
						} else {
							// Mirrors the first half: with 6 materials, i=3,4,5 copy 2,1,0, giving
							// A B C C B A.
							materiales[i].color = materiales[materiales.Length/2 - 1 - (i % (materiales.Length/2))].color;
						}
						break;

					// Bicolor en "espina de pescado"
					case 4:
						if (i % 2 == 0) {
							materiales[i].color = listaColoresLegales[Random.Range(0, listaColoresLegales.Length)];
						} else {
							// Pairs: A A B B C C.
							materiales[i].color = materiales[i-1].color;
						}
						break;

					// Bicolor en "punta de lanza"
					case 5:
						// The first three share one colour; each later material gets its own.
						if(i < 3) {
							if (i == 0) {
								materiales[i].color = listaColoresLegales[Random.Range(0, listaColoresLegales.Length)];
							}
							else {
								materiales[i].color = materiales[0].color;
							}
						}
						else {
							materiales[i].color = listaColoresLegales[Random.Range(0, listaColoresLegales.Length)];
						}
						break;

					// Multicolor
					default:
						materiales[i].color = listaColoresLegales[Random.Range(0, listaColoresLegales.Length)];
						break;
				}
				
                coloresGenerados[i] = materiales[i].color;
			}
		}

		return coloresGenerados;
	}

	private void InicializarListaColoresLegales() {
		listaColoresLegales = new Color[14];

		listaColoresLegales[0] = new Color32(251, 139, 84, 255);
		listaColoresLegales[1] = new Color32(95, 236, 166, 255);
		listaColoresLegales[2] = new Color32(46, 120, 181, 255);
		listaColoresLegales[3] = new Color32(95, 146, 235, 255);
		listaColoresLegales[4] = new Color32(161, 49, 87, 255);
		listaColoresLegales[5] = new Color32(55, 181, 128, 255);
		listaColoresLegales[6] = new Color32(48, 150, 158, 255);
		listaColoresLegales[7] = new Color32(237, 73, 128, 255);
		listaColoresLegales[8] = new Color32(53, 204, 196, 255);
		listaColoresLegales[9] = new Color32(214, 55, 55, 255);
		listaColoresLegales[10] = new Color32(250, 142, 96, 255);
		listaColoresLegales[11] = new Color32(244, 187, 106, 255);
		listaColoresLegales[12] = new Color32(248, 144, 207, 255);
		listaColoresLegales[13] = new Color32(245, 100, 94, 255);
	}

	/// <summary>
	/// In the prologue, first waits for permission to light. It then counts the delay down in 0.1 s
	/// steps until explosion is allowed, and waits any remainder divided by 2.25. Example: 6 s with
	/// permission after 2 s leaves about 4 s, so about 1.8 s more.
	/// </summary>
	IEnumerator ProgramarEncenderMecha(float tiempoHastaEncender) {
		// Esperar hasta el permiso de tiempo de encender las mechas del nivel 0 del prólogo (solo OPCIONAL)
		if(nivel0x0ControlTutorial != null) {
			while(!nivel0x0ControlTutorial.PermisoEncenderMechas()) {
				yield return new WaitForSeconds(0.1f);
			}

			while(tiempoHastaEncender >= 0f && !nivel0x0ControlTutorial.PermisoProgramarExplosion()) {
				yield return new WaitForSeconds(0.1f);
				tiempoHastaEncender -= 0.1f;
			}
			if(tiempoHastaEncender >= 0f) {
				yield return new WaitForSeconds(tiempoHastaEncender / 2.25f);
			}
		}
		// Situacion normal, no esperar el permiso
		else {
			yield return new WaitForSeconds(tiempoHastaEncender);
		}

		// Encender mecha del petardo
		transform.Find("personaje/Armature/espalda0/espalda1/cabeza/mecha1/mecha2/mecha3/mecha5").Find("mecha-encendida").gameObject.SetActive(true);

		// Esperar hasta el permiso de explotar de los niveles del prólogo (solo OPCIONAL)
		if(nivel0x0ControlTutorial != null) {
			while(!nivel0x0ControlTutorial.PermisoProgramarExplosion()) {
				yield return new WaitForSeconds(0.1f);
			}
		}

		// The explosion delay is drawn only now, so it starts counting from the moment the fuse
		// lights.
		StartCoroutine(ProgramarExplosion(Random.Range(minTiempoExplosion, maxTiempoExplosion)));
	}

	IEnumerator ProgramarExplosion(float tiempoHastaExplosion) {
		// Estado inicial del tamaño de la mecha consumiendose poco a poco
		int numActualizacionesMecha = 20;
		Animator animatorPetardoAux = GetComponentInChildren<Animator>();
		int indiceLayerMecha = animatorPetardoAux.GetLayerIndex("Mecha");
		// - Un cálculo sencillo para matener la misma animación, independientemente del tiempo hasta explotar la mecha
		numActualizacionesMecha = 5 * Mathf.CeilToInt(tiempoHastaExplosion);

		// Consumo progresivo de la mecha para explotar
		for (int i = 0; i < numActualizacionesMecha; i++) {
			// Five steps per started second, e.g. 3.2 s gives ceil 4, so 20 steps of 0.16 s. The
			// normalized time (i+1)/n reaches 1 on the last step.
			yield return new WaitForSeconds(tiempoHastaExplosion / numActualizacionesMecha);
			animatorPetardoAux.Play("Consumo mecha", indiceLayerMecha, (i + 1f) / numActualizacionesMecha);
		}

		// Situar, rotar y activar el efecto de explosión
		efectoExplosion.transform.position = transform.position;
        // A random yaw so that stains from several explosions do not look the same.
        efectoExplosion.transform.Find("ManchaPetardoExplotado").localRotation = Quaternion.Euler(90f, Random.Range(0, 360), 0f);
        efectoExplosion.SetActive(true);

		// Desactivar el sprite del petardo antes de iniciar el efecto de explosión del petardo
		spriteExplosion = efectoExplosion.transform.Find("SpriteExplosion").gameObject;
		// The petardo deactivates itself next. There is no further yield, so the light tween still
		// starts in this same step.
		spriteExplosion.SetActive(false);

		// Desactivar el petardo
		gameObject.SetActive(false);

		// Parpadeo y efecto de explosión sincronizados
		lightEfectoExplosion.DOIntensity(8f, 0.05f).SetEase(Ease.OutBounce).SetLoops(2, LoopType.Yoyo);
	}
}
