/*
 * Works out at startup whether GDPR consent rules apply, and keeps that answer and the consent
 * choice in PlayerPrefs. Before the first scene loads, Initialize uses a cached applicability
 * value if one exists. Otherwise it creates a persistent object to host a coroutine that queries a
 * web service. Any network, HTTP or parse failure counts as applicable. Each path through
 * Initialize and the response handler ends by setting IsInitialized, and the properties built on
 * the stored values report whether tracking is allowed and whether to ask for consent.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Scripting;
using System;
using System.Collections;

namespace Noodle.Gdpr
{
    /// <summary>
    /// Empty component that gives the static class a MonoBehaviour to run its coroutine on.
    /// </summary>
    public class CoroutineRunner : MonoBehaviour { }

    public static class Gdpr
    {
        /// <summary>
        /// Gates the informational logs only. Failures are logged whatever its value.
        /// </summary>
        public static bool DebugMode = true;

        // Keys for logging consent settings in PlayerPrefs
        private const string consentKey = "Gdpr.IsGdprConsentGiven";
        private const string isApplicableKey = "Gdpr.IsGdprApplicable";

        public static bool IsInitialized { get; private set; }

        public static bool IsGdprApplicable
        {
            get
            {
                // reading this before initialization has completed is an error
                if (!PlayerPrefs.HasKey(isApplicableKey))
                    throw new InvalidOperationException("[GDPR] Cannot check consent until after initalization is complete");

                // The default of 0 never applies here because the key was checked above. A stored
                // 1 means applicable.
                return PlayerPrefs.GetInt(isApplicableKey, 0) != 0;
            }
            set
            {
                // Saved immediately, so the value survives a quit and serves as the cache on the
                // next launch.
                PlayerPrefs.SetInt(isApplicableKey, (value ? 1 : 0));
                PlayerPrefs.Save();
            }
        }

        public static bool IsTrackingAllowed
        {
            get
            {
                // Once a choice is stored, it wins. Before that, tracking is allowed only where
                // GDPR does not apply, and this read throws if initialization has not finished.
                return PlayerPrefs.HasKey(consentKey)
                    ? PlayerPrefs.GetInt(consentKey, 0) != 0
                    : !IsGdprApplicable;
            }
            set
            {
                PlayerPrefs.SetInt(consentKey, (value ? 1 : 0));
                PlayerPrefs.Save();
            }
        }

        public static bool DidPromptForGdprConsent
        {
            get
            {
                return PlayerPrefs.HasKey(consentKey);
            }
        }

        public static bool IsConsentPromptRequired
        {
            get
            {
                // IsInitialized is tested first, so the applicability read cannot throw before
                // startup completes.
                return IsInitialized && IsGdprApplicable && !DidPromptForGdprConsent;
            }
        }

        [Serializable]
        public class GdprResponse
        {
            /// <summary>
            /// JsonUtility fills this from the response's "isgdpr" field. If the field is absent,
            /// it stays false.
            /// </summary>
            public bool isgdpr;
        }

        private static GameObject coroutineRunner;

        [Preserve]
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Initialize()
        {
            // A stored value means an earlier run already settled applicability, so no request is
            // made.
            if (PlayerPrefs.HasKey(isApplicableKey))
            {
                if (DebugMode)
                    Debug.Log("[GDPR] Cached IsApplicable value = " + IsGdprApplicable);

                IsInitialized = true;
                if (DebugMode)
                    Debug.Log("[GDPR] Initialization complete");
                return;
            }
            
            coroutineRunner = new GameObject("GdprCoroutineRunner", typeof(CoroutineRunner));
            // Kept across scene loads so the request can outlive the first scene. It is destroyed
            // once the response has been handled.
            GameObject.DontDestroyOnLoad(coroutineRunner);
            
            coroutineRunner.GetComponent<CoroutineRunner>().StartCoroutine(UpdateApplicableStatusCoroutine());
        }
        
        private static IEnumerator UpdateApplicableStatusCoroutine()
        {
            if (DebugMode)
                Debug.Log("[GDPR] Updating IsApplicable using isgdpr webservice...");

            const string isGdprUrl = "https://gdpr-service.example/isgdpr";
            using (var webRequest = UnityWebRequest.Get(isGdprUrl))
            {
                webRequest.timeout = 10;
                var operation = webRequest.SendWebRequest();
                
                yield return new WaitUntil(() => operation.isDone);
                
                // Either error flag passes the error text on, and the handler then ignores the
                // body.
                var error = webRequest.isNetworkError || webRequest.isHttpError
                    ? webRequest.error
                    : null;
                HandleWebServiceResponse(error, webRequest.downloadHandler.text);
            }

            GameObject.Destroy(coroutineRunner);
        }
        private static void HandleWebServiceResponse(string error, string response)
        {
            if (!string.IsNullOrEmpty(error))
            {
                Debug.LogError("[GDPR] isgdpr failed: " + error);
                IsGdprApplicable = true;
                IsInitialized = true;
                if (DebugMode)
                    Debug.Log("[GDPR] Initialization completed with failure");
                return;
            }

            try
            {
                if (DebugMode)
                    Debug.Log("[GDPR] isgdpr responded [...]\r\n" + response);

                // For example, {"isgdpr":false} stores false, while malformed text throws and the
                // catch stores true.
                var gdprResponse = JsonUtility.FromJson<GdprResponse>(response);
                IsGdprApplicable = gdprResponse.isgdpr;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                IsGdprApplicable = true;
            }
            finally
            {
                // Runs after both a successful parse and a failed one, so initialization completes
                // here in either case.
                IsInitialized = true;
                if (DebugMode)
                    Debug.Log("[GDPR] Initialization complete. IsApplicable = " + IsGdprApplicable);
            }
        }
    }
}
