using UnityEngine;

namespace Tan.Pattern
{
    /// <summary>
    /// Be aware this will not prevent a non singleton constructor
    ///   such as `T myT = new T();`
    /// To prevent that, add `protected T () {}` to your singleton class.
    /// </summary>
    public abstract class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject
    {
        private static T instance;
        public static T Instance
        {
            get
            {
                // A destroyed or unloaded asset counts as missing and triggers another search.
                if (!instance)
                {
                    // Only assets already loaded in memory are found. If none is loaded, Instance
                    // returns null; it never creates one.
                    T[] assets = Resources.FindObjectsOfTypeAll<T>();
                    if (assets != null && assets.Length > 0)
                    {
                        instance = assets[0];
                    }
                }

                return instance;
            }
        }

        protected SingletonScriptableObject() { }
    }
}
