/*
 * The same one-shot Pending-to-done task as XTask, but it also stores a value of type T. GetResult
 * on a pending task throws rather than blocking.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Model
{
    /// <summary>
    /// The awaitable with a result. An exception set on the task is rethrown at the await.
    /// </summary>
    [AsyncMethodBuilder(typeof(AsyncXTaskMethodBuilder<>))]
    public class XTask<T> : ICriticalNotifyCompletion
    {
        private XTaskState state;
        private T result;
        private ExceptionDispatchInfo exception;
        private Action continuation;

        public bool IsCompleted => state != XTaskState.Pending;

        public XTask<T> GetAwaiter()
        {
            return this;
        }

        public T GetResult()
        {
            switch (state)
            {
                case XTaskState.Succeeded:
                    return result;
                case XTaskState.Faulted:
                    exception.Throw();
                    // Never reached, because Throw always throws; the line only satisfies the
                    // compiler.
                    return default(T);
                default:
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

            // With two awaiters, both resume from one Complete call, the first registered running
            // first.
            continuation += action;
        }

        internal void SetResult(T value)
        {
            // The value is written before Complete, so continuations that call GetResult see it.
            result = value;
            Complete(XTaskState.Succeeded);
        }

        internal void SetException(Exception e)
        {
            exception = ExceptionDispatchInfo.Capture(e);
            Complete(XTaskState.Faulted);
        }

        private void Complete(XTaskState value)
        {
            if (state != XTaskState.Pending)
            {
                throw new InvalidOperationException("XTask is already completed");
            }

            // State is set before continuations run, so IsCompleted and GetResult already report
            // the outcome inside them.
            state = value;
            var c = continuation;
            continuation = null;
            c?.Invoke();
        }
    }
}
