/*
 * Starts a state tree: the constructor makes a root State, the top-level State overloads attach
 * children to it, and Build returns that same root.
 */
namespace Hotfix
{
    public class StateMachineBuilder
    {
        readonly State rootState;

        public StateMachineBuilder()
        {
            rootState = new State();
        }
    
        /// <summary>
        /// The child is attached to the root as soon as this builder is created.
        /// </summary>
        public IStateBuilder<T, StateMachineBuilder> State<T>() where T : AbstractState, new()
        {
            return new StateBuilder<T, StateMachineBuilder>(this, rootState);
        }

        public IStateBuilder<T, StateMachineBuilder> State<T>(string stateName) where T : AbstractState, new()
        {
            return new StateBuilder<T, StateMachineBuilder>(this, rootState, stateName);
        }
        
        public IStateBuilder<State, StateMachineBuilder> State(string stateName)
        {
            return new StateBuilder<State, StateMachineBuilder>(this, rootState, stateName);
        }

        /// <summary>
        /// Returns the live root, not a copy; calling State after Build still adds children to the
        /// returned machine.
        /// </summary>
        public IState Build()
        {
            return rootState;
        }
    }
}
