// Builds the objects a scene holds, as the Unity editor would have laid them out: objects by path,
// their components, and the public fields the scene wires. A scene root is built inactive and
// activated at the end, so that every script wakes up with its fields already set.
using System;
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Escena
{
    // the object at "/A/B/C" (created with its parents if missing), with the given components added
    public static GameObject Crear(string ruta, params Type[] componentes)
    {
        // TrimStart makes "/A/B" and "A/B" the same path.
        string[] partes = ruta.TrimStart('/').Split('/');
        // GetRootGameObjects also returns inactive roots, which GameObject.Find cannot see, so an
        // inactive root such as one from Inactivo is reused instead of duplicated.
        GameObject go = SceneManager.GetActiveScene().GetRootGameObjects().FirstOrDefault(g => g.name == partes[0])
            ?? GameObject.Find("/" + partes[0]) ?? new GameObject(partes[0]);
        foreach (string parte in partes.Skip(1))
        {
            // Transform.Find sees inactive children too; a missing child is created and attached
            // without keeping its world position, so it starts at its parent's origin.
            Transform hijo = go.transform.Find(parte);
            if (hijo == null)
            {
                hijo = new GameObject(parte).transform;
                hijo.SetParent(go.transform, false);
            }
            go = hijo.gameObject;
        }
        // A component is added only when missing, so repeating a path returns the same object with
        // its existing components, e.g. Con<Text> on a text that already exists.
        foreach (Type t in componentes) if (go.GetComponent(t) == null) go.AddComponent(t);
        return go;
    }

    // the object at "/A/B/C", active or not (Unity's Transform.Find from the root)
    public static GameObject Buscar(string ruta)
    {
        // Splits into at most two parts, so "/Menu/MenuEnergia/Indicador/Texto" becomes the root
        // "Menu" and the path "MenuEnergia/Indicador/Texto" for one Transform.Find. A missing
        // one-part path gives null, while a missing deeper path ends in a NullReferenceException.
        string[] partes = ruta.TrimStart('/').Split(new[] { '/' }, 2);
        GameObject raiz = SceneManager.GetActiveScene().GetRootGameObjects().FirstOrDefault(g => g.name == partes[0]) ?? GameObject.Find("/" + partes[0]);
        return partes.Length == 1 ? raiz : raiz.transform.Find(partes[1]).gameObject;
    }

    /// <summary>
    /// Creates the path if needed and returns its T, adding T only if absent.
    /// </summary>
    public static T Con<T>(string ruta) where T : Component { return Crear(ruta, typeof(T)).GetComponent<T>(); }

    public static GameObject Inactivo(string ruta)
    {
        // An object that already existed and was active is deactivated as well.
        GameObject go = Crear(ruta);
        go.SetActive(false);
        return go;
    }

    public static void Sonidos()
    {
        // The plain sound objects get only an AudioSource; the music controller is then given
        // named clips and one volume per kind of music.
        foreach (string s in new[] { "CartelaEntra", "GUI_In", "GUI_Out" }) Crear("/Sonidos/" + s, typeof(AudioSource));
        var musica = Crear("/Sonidos/MusicaGeneral", typeof(AudioSource), typeof(ControlMusicaGeneral)).GetComponent<ControlMusicaGeneral>();
        musica.musicaHome = new AudioClip { name = "home" };
        musica.musicaMenus = new AudioClip { name = "menus" };
        musica.musicaTheEnd = new AudioClip { name = "the end" };
        musica.musicaJuego = new[] { new AudioClip { name = "juego 1" }, new AudioClip { name = "juego 2" } };
        musica.volumenHome = 0.8f;
        musica.volumenMenus = 0.6f;
        musica.volumenTheEnd = 0.7f;
        musica.volumenJuego = 0.5f;
    }

    // the "2-home" scene: its sounds and the canvas with ControlPanelesUI_Intro, ControlFocoHome and the panels
    public static ControlPanelesUI_Intro Home()
    {
        Sonidos();
        // The canvas stays inactive until every field is wired, and is activated just before
        // returning.
        GameObject canvas = Inactivo("/Canvas");
        var ui = canvas.AddComponent<ControlPanelesUI_Intro>();
        var foco = canvas.AddComponent<ControlFocoHome>();
        // Reflection gives every public ControlFocoBoton[] field of ControlFocoHome an empty
        // array, so none is left null.
        foreach (var f in typeof(ControlFocoHome).GetFields().Where(f => f.FieldType == typeof(ControlFocoBoton[]))) f.SetValue(foco, new ControlFocoBoton[0]);

        ui.panelEvitarInteraccionUsuario = Crear("/Canvas/PanelEvitarInteraccionUsuario");
        ui.panelFondo = Crear("/Canvas/PanelFondo", typeof(CanvasGroup));
        ui.panelFondoPanelPregunta = Crear("/Canvas/PanelFondoPanelPregunta", typeof(CanvasGroup));
        ui.textoBotonPlay = Con<Text>("/Canvas/MenuPrincipal/BotonPlay/Text");
        ui.botonObtenerVidasHome = Crear("/Canvas/MenuPrincipal/BotonObtenerVidas");
        ui.numPetardos = Con<Text>("/Canvas/MenuPrincipal/BotonObtenerVidas/NumPetardos");
        ui.textoBotonObtenerMasPetardos = Con<Text>("/Canvas/MenuPrincipal/BotonObtenerVidas/Text");
        ui.TimesText = Con<Text>("/Canvas/MenuPrincipal/TimesText");
        ui.privacyButton = Crear("/Canvas/MenuPrincipal/Privacy");

        ui.panelIdiomas = Panel("PanelIdiomas", "MargenesSeguridad/PanelCentral/Titulo");
        ui.panelCompartirSparks = Panel("PanelCompartirSparks", "PanelCentral/Titulo");
        ui.panelOpcionesConfiguracion = Panel("PanelOpcionesConfiguracion", "MargenesSeguridad/PanelCentral/Titulo");
        // These option texts only have to exist in the hierarchy; they are not stored in any field
        // of the intro controller.
        foreach (string b in new[] { "BotonTipoControl", "BotonMusica", "BotonMarcadorTiempo", "BotonModoDaltonico", "BotonTransicionesRapidas", "BotonHapticFeedback", "BotonIdioma", "GDPR" })
            Con<Text>("/Canvas/PanelOpcionesConfiguracion/MargenesSeguridad/PanelCentral/PanelOpciones/" + b + "/Text");
        ui.panelVidas = Panel("PanelVidas", "MargenesSeguridad/PanelCentral/Titulo", "MargenesSeguridad/PanelCentral/NumPetardosAnterior",
            "MargenesSeguridad/PanelCentral/NumPetardosActual", "MargenesSeguridad/BotonContinuar/Text");
        ui.panelObtenerVidas = Panel("PanelObtenerVidas", "MargenesSeguridad/PanelCentral/BotonRestorePurchase/Text",
            "MargenesSeguridad/PanelCentral-2/PanelBloqueoAnuncios/LiteralTiempoHastaDesbloqueo", "MargenesSeguridad/PanelCentral-2/PanelBloqueoAnuncios/Label-locked",
            "MargenesSeguridad/PanelCentral-2/PanelBloqueoIntersitialAds/Label-locked");
        // Each of the four buttons gets a Button, a CanvasGroup and its three texts.
        foreach (string b in new[] { "BotonMasPetardosGratis", "BotonMasPetardosPropaganda", "BotonMasPetardosIntersitialAds", "BotonMasPetardosInfinitos" })
        {
            string boton = "/Canvas/PanelObtenerVidas/MargenesSeguridad/PanelCentral/" + b;
            Crear(boton, typeof(Button), typeof(CanvasGroup));
            foreach (string t in new[] { "NumPetardos", "LiteralPetardos", "blue-box/Precio" }) Con<Text>(boton + "/" + t);
        }
        Con<Image>("/Canvas/PanelObtenerVidas/MargenesSeguridad/PanelCentral/BotonMasPetardosGratis/ProximoPetardo/Progreso");
        ui.panelErrorObtenerVidas = Panel("PanelErrorObtenerVidas", "PanelCentral/Titulo", "PanelCentral/Texto");
        ui.panelPopupNuevosPetardos = Panel("PanelPopupNuevosPetardos", "PanelCentral/Description", "PanelCentral/Button CTA/Text");
        ui.panelPregunta = Panel("PanelPregunta", "Contenido/PanelCentral/TextoPregunta", "Contenido/Botones/Cancelar/Text", "Contenido/Botones/Aceptar/Text");
        Crear("/Canvas/PanelPregunta/Contenido/Botones/Aceptar/VideoAdImage");
        canvas.SetActive(true);
        return ui;
    }

    // a hidden panel of the canvas, with a CanvasGroup and the texts at the given paths
    static GameObject Panel(string nombre, params string[] textos)
    {
        // The panel itself is deactivated after its texts are created under it, apart from the
        // canvas's own activation.
        GameObject panel = Crear("/Canvas/" + nombre, typeof(CanvasGroup));
        foreach (string t in textos) Con<Text>("/Canvas/" + nombre + "/" + t);
        panel.SetActive(false);
        return panel;
    }

    // a button as the scene lays it out for the gamepad: Button with its focus
    public static ControlFocoBoton BotonConFoco(string ruta, Action alPulsar)
    {
        GameObject go = Crear(ruta, typeof(Button), typeof(ControlFocoBoton));
        // The listener wraps alPulsar, so each click runs the given action.
        go.GetComponent<Button>().onClick.AddListener(() => alPulsar());
        return go.GetComponent<ControlFocoBoton>();
    }

    /// <summary>
    /// Taps through the object's TapGesture; GetComponent gives null when there is none, and the
    /// call then throws.
    /// </summary>
    public static void Tocar(GameObject boton) { boton.GetComponent<TapGesture>().Tap(); }
}
