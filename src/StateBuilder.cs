/*
 * Fluent builder for a tree of states. Each constructor creates a new T and at once attaches it to
 * the parent state. The nested State overloads return builders whose parent type is this builder,
 * so End walks back up one level with its type kept. Enter, Exit, Update, Condition and Event wrap
 * the user callbacks so that each one receives the built state.
 */
using System;

namespace Hotfix
{
    public class StateBuilder<T, TParent> : IStateBuilder<T, TParent> where T : AbstractState, new()
    {
        private readonly TParent parentBuilder;
        /// <summary>
        /// The state under construction, and the parent of any nested builders.
        /// </summary>
        private T state;
        
        /// <summary>
        /// The child is attached here rather than by End, so a builder that is never ended still
        /// leaves its state in the tree.
        /// </summary>
        public StateBuilder(TParent parentBuilder, AbstractState parentState)
        {
            this.parentBuilder = parentBuilder;
            state = new T();
            parentState.AddChild(state);
        }
        
        /// <summary>
        /// Same as above, but the child is registered under a name.
        /// </summary>
        public StateBuilder(TParent parentBuilder, AbstractState parentState, string name)
        {
            this.parentBuilder = parentBuilder;
            state = new T();
            parentState.AddChild(state, name);
        }
        
        /// <summary>
        /// Creates a child of this builder's state; calling End on the returned builder comes back
        /// here.
        /// </summary>
        public IStateBuilder<NewStateT, IStateBuilder<T,TParent>> State<NewStateT>() where NewStateT : AbstractState, new()
        {
            return new StateBuilder<NewStateT, IStateBuilder<T,TParent>>(this, state);
        }
        
        public IStateBuilder<NewStateT, IStateBuilder<T,TParent>> State<NewStateT>(string name) where NewStateT : AbstractState, new()
        {
            return new StateBuilder<NewStateT, IStateBuilder<T,TParent>>(this, state, name);
        }

        /// <summary>
        /// Named child using the plain State type.
        /// </summary>
        public IStateBuilder<State, IStateBuilder<T, TParent>> State(string name)
        {
            return new StateBuilder<State, IStateBuilder<T,TParent>>(this, state, name);
        }

        public IStateBuilder<T, TParent> Enter(Action<T> onEnter)
        {
            // The closure captures this builder's state, so the callback always receives the typed
            // T.
            state.SetEnterAction(() => onEnter(state));
            return this;
        }

        public IStateBuilder<T, TParent> Exit(Action<T> onExit)
        {
            state.SetExitAction(() => onExit(state));
            return this;
        }

        public IStateBuilder<T, TParent> Update(Action<T, float> onUpdate)
        {
            state.SetUpdateAction((dt) => onUpdate(state, dt));
            return this;
        }

        /// <summary>
        /// The action runs with the state; when it fires is decided by AbstractState.
        /// </summary>
        public IStateBuilder<T, TParent> Condition(Func<bool> predicate, Action<T> action)
        {
            state.SetCondition(predicate, () => action(state));
            return this;
        }

        public IStateBuilder<T, TParent> Event(string identifier, Action<T> action)
        {
            // The event arguments are discarded, so the action only receives the state.
            state.SetEvent<EventArgs>(identifier, _ => action(state));
            return this;
        }

        public IStateBuilder<T, TParent> Event<TEvent>(string identifier, Action<T, TEvent> action) where TEvent : EventArgs
        {
            state.SetEvent<TEvent>(identifier, (args) => action(state, args));
            return this;
        }

        /// <summary>
        /// Returns the builder that created this one, which lets chained calls climb back up.
        /// </summary>
        public TParent End()
        {
            return parentBuilder;
        }

        
    }
}
