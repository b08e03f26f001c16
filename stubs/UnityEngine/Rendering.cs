// Stand-ins for Unity's rendering: materials, shaders, renderers, cameras, lights and text meshes hold
// the values the scripts set and read; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// A name seen for the first time creates and caches a new shader, so this never returns
        /// null, unlike Unity's Shader.Find, which returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader;
        public Texture mainTexture;

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            foreach (var p in source.properties) properties[p.Key] = p.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void CopyPropertiesFromMaterial(Material source)
        {
            mainTexture = source.mainTexture;
            foreach (var p in source.properties) properties[p.Key] = p.Value;
        }

        public void SetColor(string name, Color value) { properties[name] = value; }

        public Color GetColor(string name) { return properties.TryGetValue(name, out object v) ? (Color)v : Color.white; }

        public void SetFloat(string name, float value) { properties[name] = value; }

        public float GetFloat(string name) { return properties.TryGetValue(name, out object v) ? (float)v : 0f; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { shared = new[] { value }; }
        }

        public Material[] sharedMaterials { get { return shared; } set { shared = value; } }

        // Unity gives each renderer its own copy of its material when a script asks for it
        public Material material
        {
            get
            {
                if (shared.Length > 0 && !owned) { shared[0] = new Material(shared[0]); owned = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; owned = true; }
        }

        // and its own copies of all its materials
        public Material[] materials
        {
            get
            {
                if (!ownedAll) for (int i = owned ? 1 : 0; i < shared.Length; i++) shared[i] = new Material(shared[i]);
                owned = ownedAll = true;
                // Hands out the renderer's own array, so writing an element changes the renderer,
                // unlike Unity, whose materials getter returns a copy of the array.
                return shared;
            }
            set { shared = value; owned = ownedAll = true; }
        }

        bool owned, ownedAll;
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any camera counts and the first one found wins, unlike Unity, which returns the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().Length > 0 ? FindObjectsOfType<Camera>()[0] : null; } }
        public float fieldOfView = 60f;
        public Color backgroundColor;

        // a plain projection: the view spans 2 * tan(fov/2) * distance units around the camera's position
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float span = Span(Mathf.Abs(d.z));
            return new Vector3(0.5f + d.x / (span * Screen.width / Screen.height), 0.5f + d.y / span, d.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float span = Span(Mathf.Abs(position.z));
            return transform.position + new Vector3((position.x - 0.5f) * span * Screen.width / Screen.height, (position.y - 0.5f) * span, position.z);
        }

        float Span(float distance) { return 2f * Mathf.Max(distance, 1f) * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0); }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    public enum GradientMode { Blend, Fixed }

    public class Gradient
    {
        public GradientMode mode;
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
}
