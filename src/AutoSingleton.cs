// The one instance of T, created on first use.
public abstract class AutoSingleton<T> where T : AutoSingleton<T>, new()
{
    public static T Instance { get; } = new T();
}
