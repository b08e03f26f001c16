// Stand-in for Unity's Animator: it keeps the parameters and the state the scripts set; no animation runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public string playing { get; private set; }

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }

        /// <summary>
        /// Gives 1 for any name here; Unity looks the layer up and gives -1 for an unknown one.
        /// </summary>
        public int GetLayerIndex(string layerName) { return 1; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { playing = stateName; }
    }
}
