using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Tan.Util
{
    /// <summary>
    /// Small helpers, mostly extension methods. (Coroutine is written in full because the namespace
    /// Tan.Coroutine would shadow it here.)
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Depth-first search of all descendants, inactive ones too; null if none has the name.
        /// </summary>
        public static Transform FindDeeply(this Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                if (child.name == name)
                {
                    return child;
                }
                Transform found = child.FindDeeply(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Inclusive at both ends.
        /// </summary>
        public static bool IsWithIn(this int value, int min, int max)
        {
            return min <= value && value <= max;
        }

        /// <summary>
        /// Stops the coroutine held in the ref, if any, then starts the routine and keeps it there.
        /// </summary>
        public static void StartCoroutineSingleton(this MonoBehaviour mono, ref UnityEngine.Coroutine coroutine, IEnumerator routine)
        {
            if (coroutine != null)
            {
                mono.StopCoroutine(coroutine);
            }
            coroutine = mono.StartCoroutine(routine);
        }

        /// <summary>
        /// The same as a plain static method: `using static` (Timer) does not import extension
        /// methods for a call by simple name.
        /// </summary>
        public static void StartCoroutineSingleton<T>(T mono, ref UnityEngine.Coroutine coroutine, IEnumerator routine) where T : MonoBehaviour
        {
            StartCoroutineSingleton((MonoBehaviour)mono, ref coroutine, routine);
        }

        public static void StopCoroutineSingleton(this MonoBehaviour mono, UnityEngine.Coroutine coroutine)
        {
            if (coroutine != null)
            {
                mono.StopCoroutine(coroutine);
            }
        }

        /// <summary>
        /// The same as a plain static method, for `using static`.
        /// </summary>
        public static void StopCoroutineSingleton<T>(T mono, UnityEngine.Coroutine coroutine) where T : MonoBehaviour
        {
            StopCoroutineSingleton((MonoBehaviour)mono, coroutine);
        }

        public static void SetAlpha(this SpriteRenderer renderer, float alpha)
        {
            Color color = renderer.color;
            color.a = alpha;
            renderer.color = color;
        }

        public static void SetAlpha(this Graphic graphic, float alpha)
        {
            Color color = graphic.color;
            color.a = alpha;
            graphic.color = color;
        }

        public static void SetLocalPositionY(this Transform transform, float y)
        {
            Vector3 position = transform.localPosition;
            position.y = y;
            transform.localPosition = position;
        }

        /// <summary>
        /// The vector offset by x, y and z.
        /// </summary>
        public static Vector3 Relate(this Vector3 vector, float x, float y, float z = 0)
        {
            return new Vector3(vector.x + x, vector.y + y, vector.z + z);
        }

        /// <summary>
        /// Rotates about z so the transform's up axis points at target.
        /// </summary>
        public static void HeadTo2D(this Transform transform, Vector3 target)
        {
            Vector3 direction = target - transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90;
            transform.rotation = Quaternion.Euler(0, 0, angle);
        }

        public static void ResetLocalScale(this Transform transform)
        {
            transform.localScale = Vector3.one;
        }

        public static void SetLocalScale(this Transform transform, float x, float y, float z)
        {
            transform.localScale = new Vector3(x, y, z);
        }

        public static void SetLocalScaleX(this Transform transform, float x)
        {
            Vector3 scale = transform.localScale;
            scale.x = x;
            transform.localScale = scale;
        }

        public static void SetLocalScaleY(this Transform transform, float y)
        {
            Vector3 scale = transform.localScale;
            scale.y = y;
            transform.localScale = scale;
        }

        public static void SetActiveAll(this GameObject[] gameObjects, bool active)
        {
            foreach (GameObject go in gameObjects)
            {
                go.SetActive(active);
            }
        }

        /// <summary>
        /// GetComponentsInChildren without the ones on this object itself.
        /// </summary>
        public static T[] GetComponentsInChildrenNoneRoot<T>(this Component root) where T : Component
        {
            return System.Array.FindAll(root.GetComponentsInChildren<T>(), c => c.gameObject != root.gameObject);
        }

        /// <summary>
        /// The mean of the x and y positions, with z 0.
        /// </summary>
        public static Vector3 Center2D(this Transform[] transforms)
        {
            float x = 0, y = 0;
            foreach (Transform t in transforms)
            {
                x += t.position.x;
                y += t.position.y;
            }
            return new Vector3(x / transforms.Length, y / transforms.Length, 0);
        }

        /// <summary>
        /// Fisher-Yates, in place.
        /// </summary>
        public static void Shuffle<T>(T[] array)
        {
            for (int i = array.Length - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T temp = array[i];
                array[i] = array[j];
                array[j] = temp;
            }
        }

        /// <summary>
        /// A JSON string of the object's public and [SerializeField] fields, as Unity saves them.
        /// </summary>
        public static string SerializeObjToString<T>(T obj)
        {
            return JsonUtility.ToJson(obj);
        }

        public static T DeserializeStringSerializedToObj<T>(string serialized)
        {
            return JsonUtility.FromJson<T>(serialized);
        }

        /// <summary>
        /// The index wrapped into the array's range, negative ones too: length 3 maps 4 to 1, -1 to 2.
        /// </summary>
        public static int GetCircularIndex<T>(T[] array, int index)
        {
            return (index % array.Length + array.Length) % array.Length;
        }

        /// <summary>
        /// Sets the pivot to the sprite's own pivot, so a native-sized image sits like its sprite.
        /// </summary>
        public static void UpdatePivot(this Image image, RectTransform rectTransform)
        {
            if (image.sprite == null)
            {
                return;
            }
            Vector2 size = image.sprite.rect.size;
            rectTransform.pivot = new Vector2(image.sprite.pivot.x / size.x, image.sprite.pivot.y / size.y);
        }
    }
}
