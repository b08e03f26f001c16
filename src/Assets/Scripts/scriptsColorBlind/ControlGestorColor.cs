/*
 * Switches the game's visuals between a normal palette and a colour-blind mode, chosen by the
 * PlayerPrefs key "mostrarModoDaltonico" (1 means colour-blind). AplicarModoColorSeleccionado runs
 * on Start and can be called again after the preference changes. It first sets the background
 * camera colour and skybox. It then refreshes the colour-blind helper components under "/Nivel",
 * and for one game type the colour sequence. After that it updates each group of materials and
 * toggles listed objects. The changes are made on Material assets, so every renderer sharing one
 * of them is affected.
 */
using UnityEngine;

/* ANDROID *******************************************************
 * 
 * https://developer.android.com/guide/topics/ui/accessibility/apps.html?hl=es-419#color-blind
 */

/**
 * Creamos el shader Unlit_Ellipse_CB para que tenga como color final para
 * fragmentcolor los valores:
 * float grayscale = dot(col.rgb, float3(0.3, 0.59, 0.11));
 * col.rgb = lerp(col.rgb, grayscale, 0.9999999f);
 * https://docs.unity3d.com/ScriptReference/Shader.Find.html
 */
public class ControlGestorColor : MonoBehaviour {

	[System.Serializable]
	public struct MaterialConCambioCompleto{
		public Material material;
		public Material materialNormal;
		public Material materialCB;
	}
	public MaterialConCambioCompleto[] materialesConCambioCompleto;

	/// <summary>
	/// These materials only get their shader switched between shaderUnlitTexture_CB and the
	/// built-in "Unlit/Texture" looked up in Awake.
	/// </summary>
	public Material[] materialesConCambioDeShader;
	public Shader shaderUnlitTexture_CB;
	Shader shaderUnlitTexture_Normal;

	/// <summary>
	/// Same shader switch, but between shader2_Standard_CB and the built-in "Standard".
	/// </summary>
	public Material[] materialesConCambioDeShader2;
	public Shader shader2_Standard_CB;
	Shader shader2_Standard_Normal;

	[System.Serializable]
	public struct MaterialConCambioDeColor{
		public Material material;
		public Color colorNormal;
		public Color colorCB;
	}
	public MaterialConCambioDeColor[] materialesConCambioDeColor;

	[System.Serializable]
	public struct MaterialParaAutoBN{
		public Material material;
		public Color colorNormal;
	}
	public MaterialParaAutoBN[] materialesParaAutoBN;

	public GameObject[] objetosDesactivarSiCB;
	public GameObject fondoSkybox;

	void Awake(){
		// Looked up in Awake so both normal shaders are available when Start first applies the
		// mode.
		shaderUnlitTexture_Normal = Shader.Find("Unlit/Texture");
		shader2_Standard_Normal = Shader.Find("Standard");
	}

	void Start () {
		AplicarModoColorSeleccionado ();
	}

	public void AplicarModoColorSeleccionado(){
		AplicarModoColorEnElementosDeLaEscenaJuego ();
		AplicarModoColorEnElementosDelNivel ();

		// Only this game type has a colour sequence, which ControlLlamaDiamante on
		// "/ControlCargaNiveles" updates.
		if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_PINYATA) { //juego de secuencia (colores secundarios)
			GameObject.Find ("/ControlCargaNiveles").GetComponent<ControlLlamaDiamante> ().AplicarModoColorEnSecuenciaColor ();
		}

		// The preference is read on every call, so changing it and calling again switches the
		// mode.
		if(PlayerPrefs.GetInt("mostrarModoDaltonico", 0) == 1){ //modo CD
			AplicarMaterialCBEnMaterialesConCambioCompleto ();
			AplicarCambioDeShaderEnMaterialesConCambioDeShader (shaderUnlitTexture_CB);
			AplicarCambioDeShaderEnMaterialesConCambioDeShader2 (shader2_Standard_CB);
			AplicarColorCBEnMaterialesConCambioDeColor ();
			AplicarBNEnMaterialesParaAutoBN ();
			// Passing false hides these objects in colour-blind mode; the normal branch shows them
			// again.
			AplicarVisibilidadObjetosDesactivarSiCB (false);
		}else{ //modo normal
			AplicarMaterialNormalEnMaterialesConCambioCompleto ();
			AplicarCambioDeShaderEnMaterialesConCambioDeShader (shaderUnlitTexture_Normal);
			AplicarCambioDeShaderEnMaterialesConCambioDeShader2 (shader2_Standard_Normal);
			AplicarColorNormalEnMaterialesConCambioDeColor ();
			AplicarColorNormalEnMaterialesParaAutoBN ();
			AplicarVisibilidadObjetosDesactivarSiCB (true);
		}
	}

	void AplicarModoColorEnElementosDeLaEscenaJuego(){
		if(PlayerPrefs.GetInt("mostrarModoDaltonico", 0) == 1){ //modo CD
			// In colour-blind mode the background becomes light grey and the skybox is always
			// hidden.
			GameObject.Find ("/FondoColoreado/FondoCamera").GetComponent<Camera> ().backgroundColor = new Color32 (241, 241, 241, 255);
			fondoSkybox.SetActive (false);
		}else{ //modo normal
			GameObject.Find ("/FondoColoreado/FondoCamera").GetComponent<Camera> ().backgroundColor = new Color32 (186, 255, 249, 255);
			// The skybox is shown again only for escenarioSel 3 or 4, or 2 with scene "final-2";
			// in other scenarios it is left as it is.
			if (GestorPartida.escenarioSel == 3 || GestorPartida.escenarioSel == 4 || (GestorPartida.escenarioSel == 2 && GestorPartida.NombreEscenaEnUnityDelNivelSel () == "final-2")) {
				fondoSkybox.SetActive (true);
			}
		}
	}

	void AplicarModoColorEnElementosDelNivel(){
		GameObject nivel = GameObject.Find ("/Nivel");
		// Without a "/Nivel" object, the level-specific particle and image elements are skipped.
		if (nivel != null) {
			//ColorOverLifeTime
			ColorOverLifeTimeCB[] colorOverLifeTimeCBs = nivel.GetComponentsInChildren<ColorOverLifeTimeCB> ();
			foreach (ColorOverLifeTimeCB colorOverLifeTimeCB in colorOverLifeTimeCBs) {
				colorOverLifeTimeCB.AplicarColorOverLifeTime ();
			}

			//StartColor
			StartColorCB[] startColorCBs = nivel.GetComponentsInChildren<StartColorCB> ();
			foreach (StartColorCB startColorCB in startColorCBs) {
				startColorCB.AplicarStartColor ();
			}

			//RawimageTexture
			RawImageTextureCB[] rawImageTextureCBs = nivel.GetComponentsInChildren<RawImageTextureCB> ();
			foreach (RawImageTextureCB rawImageTextureCB in rawImageTextureCBs) {
				rawImageTextureCB.AplicarRawImageTexture ();
			}

			//StartRandomColor
			StartRandomColorCB[] startRandomColorCBs = nivel.GetComponentsInChildren<StartRandomColorCB> ();
			foreach (StartRandomColorCB startRandomColorCB in startRandomColorCBs) {
				startRandomColorCB.AplicarStartRandomColor ();
			}
		}
	}

	void AplicarMaterialNormalEnMaterialesConCambioCompleto(){
		for (int i = 0; i < materialesConCambioCompleto.Length; i++) {
			// The shader is set first and then the template's values are copied, so the material
			// ends up matching the chosen template.
			materialesConCambioCompleto[i].material.shader = materialesConCambioCompleto [i].materialNormal.shader;
			materialesConCambioCompleto[i].material.CopyPropertiesFromMaterial(materialesConCambioCompleto [i].materialNormal);
		}
	}

	void AplicarMaterialCBEnMaterialesConCambioCompleto(){
		for (int i = 0; i < materialesConCambioCompleto.Length; i++) {
			materialesConCambioCompleto[i].material.shader = materialesConCambioCompleto [i].materialCB.shader;
			materialesConCambioCompleto[i].material.CopyPropertiesFromMaterial(materialesConCambioCompleto [i].materialCB);
		}
	}

	void AplicarCambioDeShaderEnMaterialesConCambioDeShader(Shader shaderAplicar){
		for (int i = 0; i < materialesConCambioDeShader.Length; i++) {
			materialesConCambioDeShader[i].shader = shaderAplicar;
		}
	}

	void AplicarCambioDeShaderEnMaterialesConCambioDeShader2 (Shader shaderAplicar){
		for (int i = 0; i < materialesConCambioDeShader2.Length; i++) {
			materialesConCambioDeShader2[i].shader = shaderAplicar;
		}
	}

	void AplicarColorNormalEnMaterialesConCambioDeColor(){
		for (int i = 0; i < materialesConCambioDeColor.Length; i++) {
			materialesConCambioDeColor[i].material.color = materialesConCambioDeColor [i].colorNormal;
		}
	}

	void AplicarColorCBEnMaterialesConCambioDeColor(){
		for (int i = 0; i < materialesConCambioDeColor.Length; i++) {
			materialesConCambioDeColor[i].material.color = materialesConCambioDeColor [i].colorCB;
		}
	}

	void AplicarColorNormalEnMaterialesParaAutoBN(){
		for (int i = 0; i < materialesParaAutoBN.Length; i++) {
			materialesParaAutoBN[i].material.color = materialesParaAutoBN [i].colorNormal;
		}
	}

	void AplicarBNEnMaterialesParaAutoBN(){
		for (int i = 0; i < materialesParaAutoBN.Length; i++) {
			// Color.grayscale weights the channels 0.299, 0.587 and 0.114. Example: pure red
			// (1,0,0) becomes about (0.299,0.299,0.299), with the original alpha kept.
			float valueGrayscale = materialesParaAutoBN [i].colorNormal.grayscale;
			materialesParaAutoBN[i].material.color = new Color (valueGrayscale, valueGrayscale, valueGrayscale, materialesParaAutoBN [i].colorNormal.a);
		}
	}

	void AplicarVisibilidadObjetosDesactivarSiCB(bool visibles){
		for (int i = 0; i < objetosDesactivarSiCB.Length; i++) {
			// Called with true in normal mode and false in colour-blind mode.
			objetosDesactivarSiCB [i].SetActive (visibles);
		}
	}
}
