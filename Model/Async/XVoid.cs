using System.Runtime.CompilerServices;

namespace Model
{
    /// <summary>
    /// Return type of fire-and-forget async methods; their unhandled exceptions are logged.
    /// </summary>
    [AsyncMethodBuilder(typeof(AsyncXVoidMethodBuilder))]
    public struct XVoid
    {
        /// <summary>
        /// Marks the call as fire-and-forget; nothing waits for it.
        /// </summary>
        public void Coroutine()
        {
        }
    }
}
