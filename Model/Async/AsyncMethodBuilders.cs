/*
 * Builders the C# compiler uses for async methods that return XTask, XTask<T> or XVoid. Create
 * makes the task that the method returns. Start runs the state machine on the caller's stack until
 * it reaches an await that is still pending. Each such await passes MoveNext to the awaiter as its
 * continuation, so the method resumes on whatever thread completes that awaiter. SetResult or
 * SetException then completes the task. The XVoid builder keeps no task and logs an escaping
 * exception instead of rethrowing it.
 */
using System;
using System.Runtime.CompilerServices;

namespace Model
{
    public struct AsyncXTaskMethodBuilder
    {
        private XTask task;

        public static AsyncXTaskMethodBuilder Create()
        {
            // The task is created here, not on first use, so Task and the later SetResult or
            // SetException act on one instance.
            return new AsyncXTaskMethodBuilder { task = new XTask() };
        }

        public XTask Task => task;

        public void SetResult()
        {
            task.SetResult();
        }

        public void SetException(Exception exception)
        {
            task.SetException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            // No execution or synchronization context is captured: MoveNext is registered
            // directly, so it runs inline when the awaiter completes.
            awaiter.OnCompleted(stateMachine.MoveNext);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            awaiter.UnsafeOnCompleted(stateMachine.MoveNext);
        }

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            // Runs the body synchronously; a method that never meets a pending await has completed
            // its task before the caller receives it.
            stateMachine.MoveNext();
        }

        /// <summary>
        /// Nothing to store, since continuations are bound to stateMachine.MoveNext directly.
        /// </summary>
        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }
    }

    /// <summary>
    /// Same flow as the non-generic builder, except that the method's return value goes to
    /// SetResult and comes back through GetResult at the await.
    /// </summary>
    public struct AsyncXTaskMethodBuilder<T>
    {
        private XTask<T> task;

        public static AsyncXTaskMethodBuilder<T> Create()
        {
            return new AsyncXTaskMethodBuilder<T> { task = new XTask<T>() };
        }

        public XTask<T> Task => task;

        public void SetResult(T result)
        {
            task.SetResult(result);
        }

        public void SetException(Exception exception)
        {
            task.SetException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            awaiter.OnCompleted(stateMachine.MoveNext);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            awaiter.UnsafeOnCompleted(stateMachine.MoveNext);
        }

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }
    }

    public struct AsyncXVoidMethodBuilder
    {
        public static AsyncXVoidMethodBuilder Create()
        {
            return new AsyncXVoidMethodBuilder();
        }

        /// <summary>
        /// Every XVoid is the same empty value, so the caller gets nothing to await.
        /// </summary>
        public XVoid Task => default(XVoid);

        public void SetResult()
        {
        }

        public void SetException(Exception exception)
        {
            // The exception stops here: it is logged, not rethrown, so a faulting fire-and-forget
            // method does not unwind into the code that resumed it.
            Log.Error(exception.ToString());
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            awaiter.OnCompleted(stateMachine.MoveNext);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            awaiter.UnsafeOnCompleted(stateMachine.MoveNext);
        }

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }
    }
}
