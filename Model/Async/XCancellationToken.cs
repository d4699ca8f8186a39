using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// Cancels the waits it was given to: a cancelled wait never resumes.
    /// </summary>
    public class XCancellationToken
    {
        private readonly List<Action> actions = new List<Action>();

        internal bool IsCancelled { get; private set; }

        internal void Register(Action action)
        {
            actions.Add(action);
        }

        public void Cancel()
        {
            if (IsCancelled)
            {
                return;
            }

            IsCancelled = true;
            foreach (var action in actions.ToArray())
            {
                action();
            }

            actions.Clear();
        }
    }
}
