/// <summary>
/// Hooks for one state of an entity; HandleMessage returns whether it took the message.
/// </summary>
public abstract class State<T> where T : Entity
{
    public abstract void OnEnter(T entity);
    public abstract void OnExecute(T entity);
    public abstract void OnExit(T entity);
    public abstract bool HandleMessage(T entity, EntityMessage message);
}
