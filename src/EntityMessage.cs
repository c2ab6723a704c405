/// <summary>
/// Message with no content, passed to the states' message handlers.
/// </summary>
public class EntityMessage
{
}
