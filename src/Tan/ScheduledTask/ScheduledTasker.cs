/*
 * Runs delayed tasks in booking order from a list of reusable slots. Book fills the next slot, or
 * appends one when all are taken, with the task and its due realtime. The first booking of a batch
 * starts a coroutine. The coroutine handles due tasks front to back each frame. Once it passes the
 * last booked slot, it resets both cursors so later bookings reuse slots from index 0. Subclasses
 * supply HandleTask; Clear stops the coroutine and rewinds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tan.ScheduledTask
{
    public abstract class ScheduledTasker<T> : MonoBehaviour where T : struct
    {
        /// <summary>
        /// Initial slot count; extra slots appended during use are kept for reuse.
        /// </summary>
        public int startCapacity;

        private List<ScheduledTask> recyclableScheduledTasks;
        /// <summary>
        /// Index of the newest booked slot, or -1 when nothing is booked.
        /// </summary>
        private int lastTaskCursor;
        /// <summary>
        /// Index of the next slot the coroutine will check.
        /// </summary>
        private int handleTaskCursor;
        private UnityEngine.Coroutine process;

        protected abstract void HandleTask(T task);

        private void Start()
        {
            // The slot list exists only after Start, and Book relies on it.
            recyclableScheduledTasks = new List<ScheduledTask>();
            for (int i = 0; i < startCapacity; i++)
            {
                recyclableScheduledTasks.Add(new ScheduledTask());
            }
            ResetCursor();
        }

        private void ResetCursor()
        {
            lastTaskCursor = -1;
            handleTaskCursor = 0;
        }

        public void Book(T task, float delay)
        {
            lastTaskCursor++;
            // With 2 slots, the third booking moves the cursor to 2, which is above Count - 1 = 1,
            // so a new slot is appended.
            if (!IsTaskFull())
            {
                recyclableScheduledTasks[lastTaskCursor].task = task;
                recyclableScheduledTasks[lastTaskCursor].targetRealTime = Time.realtimeSinceStartup + delay;
            }
            else
            {
                recyclableScheduledTasks.Add(CreateScheduledTask(task, delay));
            }

            // Cursor 0 means nothing was pending before this booking, so processing starts; later
            // bookings join the running coroutine.
            if (lastTaskCursor == 0)
            {
                Util.Util.StartCoroutineSingleton(this, ref process, Process());
            }
        }

        public class ScheduledTask
        {
            public T task;
            public float targetRealTime;
        }

        private ScheduledTask CreateScheduledTask(T task, float delay)
        {
            return new ScheduledTask
            {
                task = task,
                targetRealTime = Time.realtimeSinceStartup + delay
            };
        }

        private bool IsTaskFull()
        {
            if (recyclableScheduledTasks.Count - 1 < lastTaskCursor)
            {
                return true;
            }
            return false;
        }

        private System.Collections.IEnumerator Process()
        {
            handleTaskCursor = 0;

            while (true)
            {
                // Only the slot at the cursor is tested, so a later booking with a shorter delay
                // waits behind earlier ones. Book 5 s, then 1 s, and both run at 5 s.
                while (IsTimeToHandle(recyclableScheduledTasks[handleTaskCursor]))
                {
                    HandleTask(recyclableScheduledTasks[handleTaskCursor].task);
                    handleTaskCursor++;
                    // Past the last booked slot: rewind and finish; the next Book starts
                    // processing again.
                    if (lastTaskCursor < handleTaskCursor)
                    {
                        ResetCursor();
                        yield break;
                    }
                }
                yield return null;
            }
        }

        private bool IsTimeToHandle(ScheduledTask sTask)
        {
            if (sTask.targetRealTime <= Time.realtimeSinceStartup)
            {
                return true;
            }
            return false;
        }

        public void Clear()
        {
            // Pending tasks are dropped; their slots stay in the list for reuse.
            Util.Util.StopCoroutineSingleton(this, process);
            ResetCursor();
        }
    }
}
