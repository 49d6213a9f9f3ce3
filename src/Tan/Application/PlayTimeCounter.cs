/*
 * Tracks seconds of play: a lifetime total loaded from obscured prefs and a per-session count
 * starting at zero. A coroutine adds whole elapsed seconds of unscaled time to both about once a
 * second. Only the total is written back, when the app pauses or quits.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Tan.Application
{
    public class PlayTimeCounter : MonoBehaviour
    {
        internal int TotalPlayTime => totalPlayTime;
        internal int PlayTime => playTime;

        [SerializeField] private int totalPlayTime;
        [SerializeField] private int playTime;

        private float lastRealtimeSinceStartup;

        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            if (!ObscuredPrefs.HasKey("totalPlayTime"))
            {
                // Stored as text; int.Parse below reads it back as an integer.
                ObscuredPrefs.SetString("totalPlayTime", 0.ToString());
            }
            totalPlayTime = int.Parse(ObscuredPrefs.GetString("totalPlayTime"));
            playTime = 0;
        }

        private void Start()
        {
            StartCoroutine(UpdatePlayTime());
        }

        System.Collections.IEnumerator UpdatePlayTime()
        {
            while (true)
            {
                lastRealtimeSinceStartup = Time.realtimeSinceStartup;
                yield return Coroutine.Yielders.WaitForRealSeconds(1f);
                // Both timestamps are truncated before subtracting. A wait from 10.9 to 12.2 adds
                // 2, and one from 10.1 to 11.4 adds 1; fractions are not carried over.
                int delta = (int)Time.realtimeSinceStartup - (int)lastRealtimeSinceStartup;
                totalPlayTime += delta;
                playTime += delta;
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // Only entering pause saves; resuming does nothing and the coroutine simply continues.
            if (pauseStatus)
            {
                SavePlayTime();
            }
        }

        private void OnApplicationQuit()
        {
            SavePlayTime();
        }

        private void SavePlayTime()
        {
            ObscuredPrefs.SetString("totalPlayTime", totalPlayTime.ToString());
        }
    }
}
