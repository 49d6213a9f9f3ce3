// Stand-in for the Anti-Cheat Toolkit plug-in, written for this project from its callers: ObscuredPrefs kept through
// the PlayerPrefs stand-in, and ObscuredInt. Nothing is obscured here.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
        public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);
        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
        public static bool GetBool(string key, bool defaultValue = false) => PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
        public static string GetString(string key, string defaultValue = "") => PlayerPrefs.GetString(key, defaultValue);
        public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
    }

    [System.Serializable]
    public struct ObscuredInt
    {
        /// <summary>
        /// The int is held and serialized as is, whereas the real ObscuredInt keeps it encrypted in
        /// memory with a crypto key.
        /// </summary>
        int value;
        ObscuredInt(int value) { this.value = value; }
        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt o) => o.value;
        public static ObscuredInt operator ++(ObscuredInt o) => new ObscuredInt(o.value + 1);
        public static ObscuredInt operator --(ObscuredInt o) => new ObscuredInt(o.value - 1);
        public override string ToString() => value.ToString();
    }
}
