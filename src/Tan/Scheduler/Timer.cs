/*
 * Repeating countdown that carries over app restarts. Per id, it stores the local time of the last
 * completion in obscured prefs. On each start it computes the remaining seconds as the period
 * minus the time elapsed since that stamp. A coroutine then counts down once per real second and
 * pushes hour, minute and second changes to listeners. At zero it reports how many periods passed,
 * stamps the current time and restarts at the full period. Pausing the app stops the coroutine;
 * resuming restarts it, recomputing from the stamp.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using static Tan.Util.Util;

namespace Tan.Scheduler
{
    public class Timer : MonoBehaviour
    {
        public delegate void OnChangeHour(int hour);

        public delegate void OnChangeMinute(int minute);

        public delegate void OnChangeSecond(int second);

        public delegate void OnComplete(int saveNumber);

        public bool startOnEnable = true;

        [Header("Unique ID")]
        public string id;
        /// <summary>
        /// Starting at -1 makes the first Set differ on every field, so each change callback fires
        /// once at startup.
        /// </summary>
        private int hour = -1;
        private int minute = -1;
        private int second = -1;

        /// <summary>
        /// Length of one countdown period in seconds; restSec restarts from this value after each
        /// completion.
        /// </summary>
        [Header("Sec")]
        public long time;
        private UnityEngine.Coroutine tic;
        private long restSec = 0;

        /// <summary>
        /// Completion counts passed to onComplete are taken modulo this value.
        /// </summary>
        public int maxSaveInvoke = 50;
        /// <summary>
        /// Suffixed with id in Awake, so timers with different ids keep separate stamps.
        /// </summary>
        private string prefKey = "lastStamp";

        public OnChangeHour onChangeHour;
        public OnChangeMinute onChangeMinute;
        public OnChangeSecond onChangeSecond;
        public OnComplete onComplete;

        public int Hour
        {
            get
            {
                return hour;
            }
            set
            {
                // The callback receives the new value before the field updates, so a listener
                // reading Hour still sees the old one.
                if (hour != value)
                {
                    if (onChangeHour != null)
                    {
                        onChangeHour(value);
                    }
                    hour = value;
                }
            }
        }

        public int Minute
        {
            get
            {
                return minute;
            }
            set
            {
                if (minute != value)
                {
                    if (onChangeMinute != null)
                    {
                        onChangeMinute(value);
                    }
                    minute = value;
                }
            }
        }

        public int Second
        {
            get
            {
                return second;
            }
            set
            {
                if (second != value)
                {
                    if (onChangeSecond != null)
                    {
                        onChangeSecond(value);
                    }
                    second = value;
                }
            }
        }

        private void Awake()
        {
            prefKey += id;
            HandleColdStart();
        }

        private void HandleColdStart()
        {
            if (!ObscuredPrefs.HasKey(prefKey))
            {
                // "0" decodes through DateTime.FromBinary to DateTime.MinValue, so the first run
                // sees an enormous elapsed time and completes immediately.
                ObscuredPrefs.SetString(prefKey, "0");
            }
        }

        private void OnEnable()
        {
            if (startOnEnable)
            {
                // tic is passed by ref, so the helper can store the handle of the coroutine it
                // starts.
                StartCoroutineSingleton(this, ref tic, Tic());
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                //  Sleep
                StopCoroutineSingleton(this, tic);
            }
            else
            {
                //  Wake up
                StartCoroutineSingleton(this, ref tic, Tic());
            }
        }

        IEnumerator Tic()
        {
            // Recomputing from the stamp on every start makes time spent paused or closed count
            // toward the countdown.
            UpdateRestSecond();
            Toc();
            while (true)
            {
                yield return Coroutine.Yielders.WaitForRealSeconds(1);
                // The clock is not re-read during the countdown; each real-second wait subtracts
                // exactly one.
                restSec--;
                Toc();
            }
        }

        private void UpdateRestSecond()
        {
            // Elapsed seconds are truncated to a whole number before subtracting.
            restSec = time - (long)GetPassedSecond();
        }

        private double GetPassedSecond()
        {
            string lastAppQuitStampString = ObscuredPrefs.GetString(prefKey);
            long lastAppQuitStamp = Convert.ToInt64(lastAppQuitStampString);
            DateTime lastAppQuitTime = DateTime.FromBinary(lastAppQuitStamp);
            DateTime currentNowTime = DateTime.Now.ToLocalTime();
            return currentNowTime.Subtract(lastAppQuitTime).TotalSeconds;
        }

        private void Toc()
        {
            // After a long absence, restSec can be many periods below zero.
            if (restSec <= 0)
            {
                // With time 60 and restSec -130 (190 s elapsed), -130 / 60 truncates to -2, so 2 +
                // 1 = 3 periods; restSec 0 gives 1, and a count of 51 becomes 1 after the modulo.
                int saveNumber = (int)(-(restSec / time)) + 1;
                saveNumber = saveNumber % maxSaveInvoke;
                if (onComplete != null)
                {
                    onComplete(saveNumber);
                }
                // The stamp is set to now, so any overrun is dropped and the next period starts
                // full.
                Reset();
            }
            else
            {
                Set(restSec);
            }
        }

        void Reset()
        {
            // ToBinary keeps the DateTime kind, which FromBinary in GetPassedSecond reads back.
            long nowStamp = DateTime.Now.ToLocalTime().ToBinary();
            ObscuredPrefs.SetString(prefKey, nowStamp.ToString());
            Set(time);
            restSec = time;
        }

        void Set(long time)
        {
            // For 3725 s, hour is 1, minute is (3725 - 3600) / 60 = 2, and second is 3725 - 120 -
            // 3600 = 5.
            int hour = (int)(time / 3600);
            int minute = (int)((time - hour * 3600) / 60);
            int second = (int)(time - minute * 60 - hour * 3600);
            Hour = hour;
            Minute = minute;
            Second = second;
        }
    }
}
