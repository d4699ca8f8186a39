/*
 * A task that is also its own awaiter and moves once from Pending to Succeeded or Faulted.
 * Continuations registered while it is pending are combined into one delegate, which Complete
 * invokes inline. Continuations registered after completion run at once.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Model
{
    /// <summary>
    /// The awaitable of the game's single-threaded async code: continuations run synchronously on
    /// the thread that completes the task (the main loop).
    /// </summary>
    [AsyncMethodBuilder(typeof(AsyncXTaskMethodBuilder))]
    public class XTask : ICriticalNotifyCompletion
    {
        /// <summary>
        /// Already Succeeded, so awaiting it resumes immediately; because it is shared, completing
        /// it again would throw.
        /// </summary>
        public static XTask CompletedTask { get; } = new XTask { state = XTaskState.Succeeded };

        private XTaskState state;
        private ExceptionDispatchInfo exception;
        private Action continuation;

        public bool IsCompleted => state != XTaskState.Pending;

        public XTask GetAwaiter()
        {
            return this;
        }

        public void GetResult()
        {
            if (state == XTaskState.Faulted)
            {
                // ExceptionDispatchInfo rethrows the exception with its original stack trace kept.
                exception.Throw();
            }

            if (state == XTaskState.Pending)
            {
                throw new InvalidOperationException("XTask is not completed");
            }
        }

        public void OnCompleted(Action action)
        {
            UnsafeOnCompleted(action);
        }

        public void UnsafeOnCompleted(Action action)
        {
            if (state != XTaskState.Pending)
            {
                action();
                return;
            }

            // Multicast: when several awaiters wait on one task, each resumes, in the order they
            // registered.
            continuation += action;
        }

        internal void SetResult()
        {
            Complete(XTaskState.Succeeded);
        }

        internal void SetException(Exception e)
        {
            exception = ExceptionDispatchInfo.Capture(e);
            Complete(XTaskState.Faulted);
        }

        private void Complete(XTaskState result)
        {
            // A second SetResult or SetException throws, so a task completes at most once.
            if (state != XTaskState.Pending)
            {
                throw new InvalidOperationException("XTask is already completed");
            }

            state = result;
            // The delegate is detached before it runs. State is already set, so if a continuation
            // throws, the task stays completed and the exception propagates out of whoever called
            // SetResult.
            var c = continuation;
            continuation = null;
            c?.Invoke();
        }
    }

    internal enum XTaskState
    {
        Pending,
        Succeeded,
        Faulted
    }
}
