/*
 * Keeps pending waits keyed by id, each with its due time in milliseconds of real time since
 * startup. WaitAsync registers a timer and returns its pending task. Each Update collects the
 * timers that are due, orders them, and completes their tasks, which runs the awaiting code
 * inline. Cancelling a wait removes its timer, so its task stays pending.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Model
{
    /// <summary>
    /// Waits in real time; Model.Init updates it every frame, and a finished wait resumes its
    /// awaiter there, on the main loop.
    /// </summary>
    public class TimerComponent
    {
        public static TimerComponent Instance { get; private set; }

        private class Timer
        {
            public long Id;
            public long Time;
            public XTask Task;
        }

        private readonly Dictionary<long, Timer> timers = new Dictionary<long, Timer>();
        private readonly List<Timer> due = new List<Timer>();
        private long nextId;

        public TimerComponent()
        {
            Instance = this;
        }

        /// <summary>
        /// Seconds scaled to milliseconds and truncated, e.g. 12.3456 s gives 12345.
        /// </summary>
        private static long Now => (long)((double)Time.realtimeSinceStartup * 1000);

        public XTask WaitAsync(long milliseconds, XCancellationToken cancellationToken = null)
        {
            var task = new XTask();
            if (cancellationToken != null && cancellationToken.IsCancelled)
            {
                // Already cancelled: the task is returned with no timer behind it, so it never
                // completes.
                return task;
            }

            // Ids rise from 1 and break ties between timers due in the same millisecond.
            var timer = new Timer { Id = ++nextId, Time = Now + milliseconds, Task = task };
            timers.Add(timer.Id, timer);
            cancellationToken?.Register(() => timers.Remove(timer.Id));
            return task;
        }

        public void Update()
        {
            if (timers.Count == 0)
            {
                return;
            }

            long now = Now;
            foreach (var timer in timers.Values)
            {
                if (timer.Time <= now)
                {
                    // Collected first instead of completed in this loop, since continuations may
                    // add or remove timers, and changing the dictionary while enumerating it
                    // throws.
                    due.Add(timer);
                }
            }

            // E.g. timers due at 500 with id 3, at 500 with id 1, and at 400 resume in the order
            // 400, then id 1, then id 3.
            due.Sort((a, b) => a.Time != b.Time ? a.Time.CompareTo(b.Time) : a.Id.CompareTo(b.Id));
            foreach (var timer in due)
            {
                // A wait cancelled by an earlier continuation in this frame is gone from timers.
                if (timers.Remove(timer.Id))
                {
                    timer.Task.SetResult();
                }
            }

            due.Clear();
        }
    }
}
