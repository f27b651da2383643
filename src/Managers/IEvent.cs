namespace Game.Managers
{
    /// <summary>
    /// Marker for the objects EventsManager dispatches by their type.
    /// </summary>
    public interface IEvent
    {
    }
}
