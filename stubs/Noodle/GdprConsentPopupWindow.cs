// Stand-in for the Noodle SDK's GDPR consent popup. It reads the game's own Noodle.Gdpr.Gdpr state
// (found by name, since the plug-in is built apart from the game): once Gdpr is initialised it answers
// at once when no prompt is needed; otherwise it stays open until the user answers (Answer), which
// sets Gdpr.IsTrackingAllowed.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Noodle.Gdpr.UI
{
    public class GdprConsentPopupWindow : MonoBehaviour
    {
        static GdprConsentPopupWindow open;
        Action<bool> callback;
        bool? answer;

        public static bool IsOpen { get { return open != null; } }

        public static void ShowIfRequired(Action<bool> onComplete)
        {
            var go = new GameObject("GdprConsentPopupWindow");
            DontDestroyOnLoad(go);
            go.AddComponent<GdprConsentPopupWindow>().callback = onComplete;
        }

        // the user's tap on the popup's accept or decline button
        public static void Answer(bool allowTracking)
        {
            if (open != null) open.answer = allowTracking;
        }

        static PropertyInfo Property(string name)
        {
            Type gdpr = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("Noodle.Gdpr.Gdpr")).First(t => t != null);
            return gdpr.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
        }

        void OnDestroy() { if (open == this) open = null; }

        IEnumerator Start()
        {
            yield return new WaitUntil(() => (bool)Property("IsInitialized").GetValue(null));
            if ((bool)Property("IsConsentPromptRequired").GetValue(null))
            {
                open = this;
                Debug.Log("[GDPR popup] asking the user for consent");
                yield return new WaitUntil(() => answer.HasValue);
                open = null;
                Property("IsTrackingAllowed").SetValue(null, answer.Value);
                Debug.Log("[GDPR popup] user answered: tracking " + (answer.Value ? "allowed" : "declined"));
            }
            bool allowed = (bool)Property("IsTrackingAllowed").GetValue(null);
            Destroy(gameObject);
            callback(allowed);
        }
    }
}
