/*
 * Counts app launches in obscured prefs. Each Awake seeds the key at 0 if it is absent, then
 * reads, increments and writes it back, keeping the new total in Count.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Tan.Application
{
    public class LaunchAppCounter : MonoBehaviour
    {
        public int Count => count;

        private int count;

        private void Awake()
        {
            Init();
            AddCounter();
        }

        private void Init()
        {
            if (!ObscuredPrefs.HasKey("launchCounter"))
            {
                ObscuredPrefs.SetInt("launchCounter", 0);
            }
        }

        private void AddCounter()
        {
            count = ObscuredPrefs.GetInt("launchCounter");
            // Pre-increment stores the incremented value, so the first launch records and exposes
            // 1.
            ObscuredPrefs.SetInt("launchCounter", ++count);
        }
    }
}
