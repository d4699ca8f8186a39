/*
 * Implements a hierarchical state machine: each AbstractState keeps named children and a stack of
 * active ones. Update and TriggerEvent pass down the top of each stack until they reach a state
 * with no active child, and only that state runs its update action, conditions and event handlers.
 * Enter and Exit run only the state's own actions. A child is entered by its parent's ChangeState
 * or PushState, which need the child registered by AddChild first.
 */
using System;
using System.Collections.Generic;

namespace Hotfix
{
    /// <summary>
    /// One state of a hierarchical state machine. A state holds named child states; the active ones form a stack
    /// (ChangeState replaces its top, PushState/PopState stack them), and Update and TriggerEvent go to the
    /// deepest active state only.
    /// </summary>
    public interface IState
    {
        IState Parent { get; set; }

        void ChangeState(string stateName);

        void PushState(string stateName);

        void PopState();

        void Update(float deltaTime);

        void Enter();

        void Exit();

        void TriggerEvent(string name);

        void TriggerEvent(string name, EventArgs eventArgs);
    }

    public abstract class AbstractState : IState
    {
        /// <summary>
        /// A guard checked on every update while its state is the deepest active one; the action
        /// runs on each such update for as long as the predicate holds.
        /// </summary>
        private class Condition
        {
            public Func<bool> Predicate;
            public Action Action;
        }

        private readonly Dictionary<string, IState> children = new Dictionary<string, IState>();
        private readonly Stack<IState> activeChildren = new Stack<IState>();
        private readonly List<Condition> conditions = new List<Condition>();
        private readonly Dictionary<string, Action<EventArgs>> events = new Dictionary<string, Action<EventArgs>>();
        private Action onEnter;
        private Action onExit;
        private Action<float> onUpdate;

        public IState Parent { get; set; }

        public void ChangeState(string stateName)
        {
            // Looked up before anything changes, so an unknown name throws and leaves the current
            // top active.
            IState newState = GetChild(stateName);
            if (activeChildren.Count > 0)
            {
                activeChildren.Pop().Exit();
            }
            activeChildren.Push(newState);
            newState.Enter();
        }

        public void PushState(string stateName)
        {
            IState newState = GetChild(stateName);
            // The state below stays entered, but while it is off the top it gets no updates or
            // events until PopState.
            activeChildren.Push(newState);
            newState.Enter();
        }

        public void PopState()
        {
            // Stack.Pop throws on an empty stack. The uncovered state is not entered again, since
            // it never exited.
            activeChildren.Pop().Exit();
        }

        private IState GetChild(string stateName)
        {
            if (!children.TryGetValue(stateName, out IState state))
            {
                throw new InvalidOperationException($"Tried to change to state \"{stateName}\", but it is not in the list of children.");
            }
            return state;
        }

        /// <summary>
        /// Only the deepest active state runs its update action and checks its conditions.
        /// </summary>
        public virtual void Update(float deltaTime)
        {
            if (activeChildren.Count > 0)
            {
                activeChildren.Peek().Update(deltaTime);
                return;
            }

            onUpdate?.Invoke(deltaTime);

            // Copied first, so an action may call SetCondition without breaking the loop;
            // conditions it adds are checked from the next update.
            foreach (Condition condition in conditions.ToArray())
            {
                if (condition.Predicate())
                {
                    condition.Action();
                }
            }
        }

        public virtual void Enter()
        {
            onEnter?.Invoke();
        }

        public virtual void Exit()
        {
            onExit?.Invoke();
        }

        public void TriggerEvent(string name)
        {
            TriggerEvent(name, EventArgs.Empty);
        }

        public void TriggerEvent(string name, EventArgs eventArgs)
        {
            if (activeChildren.Count > 0)
            {
                activeChildren.Peek().TriggerEvent(name, eventArgs);
                return;
            }

            // A name with no handler is ignored.
            if (events.TryGetValue(name, out Action<EventArgs> action))
            {
                action(eventArgs);
            }
        }

        /// <summary>
        /// Adds a child under its class name.
        /// </summary>
        public void AddChild(IState newState)
        {
            // Two children of one class need explicit names, because the second would clash and
            // throw.
            AddChild(newState, newState.GetType().Name);
        }

        public void AddChild(IState newState, string stateName)
        {
            if (children.ContainsKey(stateName))
            {
                throw new InvalidOperationException($"State with name \"{stateName}\" already exists in list of children.");
            }
            children.Add(stateName, newState);
            newState.Parent = this;
        }

        public void SetEnterAction(Action onEnter)
        {
            // Replaces any earlier action; the exit and update setters do the same.
            this.onEnter = onEnter;
        }

        public void SetExitAction(Action onExit)
        {
            this.onExit = onExit;
        }

        public void SetUpdateAction(Action<float> onUpdate)
        {
            this.onUpdate = onUpdate;
        }

        public void SetCondition(Func<bool> predicate, Action action)
        {
            conditions.Add(new Condition { Predicate = predicate, Action = action });
        }

        /// <summary>
        /// The event's arguments must be a TEvent when it is triggered.
        /// </summary>
        public void SetEvent<TEvent>(string identifier, Action<TEvent> eventTriggeredAction) where TEvent : EventArgs
        {
            // Dictionary.Add throws when the identifier is already set.
            events.Add(identifier, args =>
            {
                // TriggerEvent(name) passes EventArgs.Empty, a plain EventArgs, so this throws
                // unless TEvent is EventArgs itself.
                if (!(args is TEvent e))
                {
                    throw new InvalidOperationException($"Could not invoke event \"{identifier}\" with argument of type {args.GetType().Name}. Expected {typeof(TEvent).Name}");
                }
                eventTriggeredAction(e);
            });
        }
    }
}
