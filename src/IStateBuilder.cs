/*
 * Describes a fluent builder for a tree of states: each State call opens a builder for a child,
 * typed by its parent builder, and End climbs back to that parent.
 */
using System;

namespace Hotfix
{
    /// <summary>
    /// Fluent builder of one state of type T; TParent is the builder that End() returns to.
    /// </summary>
    public interface IStateBuilder<T, TParent> where T : AbstractState, new()
    {
        IStateBuilder<NewStateT, IStateBuilder<T, TParent>> State<NewStateT>() where NewStateT : AbstractState, new();

        IStateBuilder<NewStateT, IStateBuilder<T, TParent>> State<NewStateT>(string name) where NewStateT : AbstractState, new();

        /// <summary>
        /// Builds a child of type State under the given name.
        /// </summary>
        IStateBuilder<State, IStateBuilder<T, TParent>> State(string name);

        IStateBuilder<T, TParent> Enter(Action<T> onEnter);

        IStateBuilder<T, TParent> Exit(Action<T> onExit);

        IStateBuilder<T, TParent> Update(Action<T, float> onUpdate);

        IStateBuilder<T, TParent> Condition(Func<bool> predicate, Action<T> action);

        IStateBuilder<T, TParent> Event(string identifier, Action<T> action);

        IStateBuilder<T, TParent> Event<TEvent>(string identifier, Action<T, TEvent> action) where TEvent : EventArgs;

        /// <summary>
        /// Returns the parent builder, so chained calls continue one level up.
        /// </summary>
        TParent End();
    }
}
