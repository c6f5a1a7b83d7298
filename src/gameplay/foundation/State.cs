using System.Collections.Generic;
using strange.extensions.injector.api;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.foundation
{
    /// <summary>
    /// A state of the pushdown gameplay state machine. The root state is started with the
    /// context's injector; every state entered after it is injected with the same injector before
    /// its HandleStart runs. A state that is left, or covered by a pushed state, gets HandleEnd; a
    /// covered state gets HandleStart again when the state above it pops.
    /// </summary>
    public abstract class State
    {
        private IInjector _injector;
        private Stack<State> _stack;

        public void Start(IInjector injector)
        {
            _injector = injector;
            _stack = new Stack<State>();
            Enter(this, null);
        }

        protected virtual void HandleStart(State previousState)
        {
        }

        protected virtual void HandleEnd(State nextState)
        {
        }

        protected void ChangeState(State nextState)
        {
            RequireActive();
            _stack.Pop();
            HandleEnd(nextState);
            Enter(nextState, this);
        }

        protected void PushState(State nextState)
        {
            RequireActive();
            HandleEnd(nextState);
            Enter(nextState, this);
        }

        protected void PopState()
        {
            RequireActive();
            if (_stack.Count < 2)
            {
                throw new UnityException("The root state can't be popped");
            }
            _stack.Pop();
            State resumedState = _stack.Peek();
            HandleEnd(resumedState);
            resumedState.HandleStart(this);
        }

        private void Enter(State state, State previousState)
        {
            state._injector = _injector;
            state._stack = _stack;
            _injector.Inject(state);
            _stack.Push(state);
            state.HandleStart(previousState);
        }

        private void RequireActive()
        {
            if (_stack == null || _stack.Count == 0 || _stack.Peek() != this)
            {
                throw new UnityException("Only the active state can change the state: " + GetType().Name);
            }
        }
    }
}
