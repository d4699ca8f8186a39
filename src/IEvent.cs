/*
 * Defines hotfix event handlers. Each AEvent<A> reports A through GetEventType, so a handler can
 * be matched to the argument type it takes. Handle runs the subclass's Run and logs any exception
 * instead of passing it to the caller.
 */
using System;

namespace Hotfix
{
    /// <summary>
    /// 事件标记类
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class EventAttribute : Attribute
    {
    }

    public interface IEvent
    {
        Type GetEventType();
    }

    /// <summary>
    /// 热更层事件基类
    /// </summary>
    /// <typeparam name="A"></typeparam>
    [Event]
    public abstract class AEvent<A> : IEvent
    {
        public Type GetEventType()
        {
            return typeof(A);
        }

        public void Handle(A a)
        {
            try
            {
                this.Run(a);
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }

        protected abstract void Run(A a);
    }
}
