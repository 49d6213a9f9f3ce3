using UnityEngine;

namespace Tan.Pattern
{
    /// <summary>
    /// Be aware this will not prevent a non singleton constructor
    ///   such as `T myT = new T();`
    /// To prevent that, add `protected T () {}` to your singleton class.
    /// 
    /// As a note, this is made as MonoBehaviour because we need Coroutines.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    // Find First instance.
                    var instances = FindObjectsOfType<T>();
                    // If several exist, whichever FindObjectsOfType returns first is used.
                    if (instances.Length > 0)
                    {
                        instance = instances[0];
                    }

                    // Debug Multiple Instance Error.
                    if (instances.Length > 1)
                    {
                        Debug.LogError("There is more than one " + typeof(T).Name + " in the scene.");
                    }

                    // Allocate instance.
                    if (instance == null)
                    {
                        // The full type name includes the namespace, e.g.
                        // "Tan.Application.Config". An existing GameObject with that name gets the
                        // component added.
                        string goName = typeof(T).ToString();

                        GameObject go = GameObject.Find(goName);
                        if (go == null)
                        {
                            go = new GameObject(goName);
                        }

                        instance = go.AddComponent<T>();
                    }
                }

                // Unity's null check treats a destroyed instance as null, so the next access
                // searches again.
                return instance;
            }
        }

        protected Singleton() { }
    }
}
