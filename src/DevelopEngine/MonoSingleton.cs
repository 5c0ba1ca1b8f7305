/*
 * Gives each subclass T one shared instance. Instance returns the cached T, or else finds one in
 * the scene, or else creates a GameObject named "_" plus the type name that survives scene loads.
 * CreateInstance resolves that instance and runs OnCreate on it.
 */
using UnityEngine;

namespace DevelopEngine
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance = null;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType(typeof(T)) as T;
                    if (instance == null)
                    {
                        instance = new GameObject("_" + typeof(T).Name).AddComponent<T>();
                        // Only instances created here are kept across scene loads; one found in
                        // the scene keeps its normal lifetime.
                        DontDestroyOnLoad(instance);
                    }
                }
                return instance;
            }
        }

        private void OnApplicationQuit()
        {
            if (instance != null)
            {
                instance = null;
            }
        }

        /// <summary>
        /// OnCreate runs on every call, so calling this twice runs it twice.
        /// </summary>
        public static T CreateInstance()
        {
            if (Instance != null)
            {
                Instance.OnCreate();
            }
            return Instance;
        }

        protected virtual void OnCreate()
        {
        }
    }
}
