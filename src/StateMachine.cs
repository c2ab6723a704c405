/*
 * Runs one entity's states: ChangeState and RevertState only queue a state, and Tick applies the
 * queue by exiting the old state, entering the new one and restarting the timer, then executes the
 * current state. Messages reach the current state first and the global state only if unhandled.
 */
using UnityEngine;

public class StateMachine<T> where T: Entity
{
    #region Private variables

    private T _entity;
    private State<T> _globalState;
    private State<T> _lastState;
    private State<T> _currentState;
    private State<T> _nextState;
    private float _timeStartState;

    #endregion


    #region Public Methods

    public StateMachine(T entity)
    {
        _entity = entity;
    }

    public void SetInitialState(State<T> state)
    {
        _currentState = state;
        _currentState.OnEnter(_entity);
        _timeStartState = Time.time;
    }

    public void SetGlobalState(State<T> state)
    {
        _globalState = state;
    }

    public void ChangeState(State<T> state)
    {
        _nextState = state;
    }

    /// <summary>
    /// Before any change _lastState is null, so this clears any queued state instead; after
    /// changes, repeated reverts toggle between the two latest states.
    /// </summary>
    public void RevertState()
    {
        _nextState = _lastState;
    }

    public State<T> GetCurrentState()
    {
        return _currentState;
    }

    public float TimeInState()
    {
        return Time.time - _timeStartState;
    }

    public void Tick()
    {
        if (_nextState != null)
        {
            if (_currentState != null)
                _currentState.OnExit(_entity);

            _lastState = _currentState;
            _currentState = _nextState;
            _nextState = null;

            _currentState.OnEnter(_entity);
            _timeStartState = Time.time;
        }

        if (_currentState != null)
            _currentState.OnExecute(_entity);
    }

    public bool HandleMessage(EntityMessage message)
    {
        bool handled = false;

        if (_currentState != null)
            handled = _currentState.HandleMessage(_entity, message);

        // The global state is never entered, exited or executed; it only answers messages.
        if (!handled && _globalState != null)
            handled = _globalState.HandleMessage(_entity, message);


        return handled;
    }

    #endregion
}
