// Stand-ins for the EZ Object Pools plug-in and the missing parts of the Color Palette package, written for this
// project from their callers.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    /// <summary>Copies of its template, made as needed up to poolSize; a free copy is an inactive one.</summary>
    public class EZObjectPool : MonoBehaviour
    {
        public GameObject template;
        public int poolSize = 10;
        readonly List<GameObject> copies = new List<GameObject>();

        public bool TryGetNextObject(Vector3 position, Quaternion rotation, out GameObject obj)
        {
            obj = copies.Find(c => c != null && !c.activeSelf);
            if (obj == null && copies.Count < poolSize)
            {
                obj = Instantiate(template, transform);
                obj.SetActive(false);
                copies.Add(obj);
            }
            if (obj == null) return false;
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            obj.SetActive(true);
            return true;
        }
    }
}

namespace PrivoRio.ColorPalette
{
    public class ColorPaletteData : ScriptableObject
    {
        public List<Color> colors = new List<Color>();
    }

    /// <summary>Recolours its SpriteRenderer from its palette.</summary>
    public class ColorPaletteObject : MonoBehaviour
    {
        public ColorPaletteData palette;
        public int colorIndex;

        public void updateColor() => GetComponent<SpriteRenderer>().color = palette.colors[colorIndex];
    }
}
