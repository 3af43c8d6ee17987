using UnityEngine.EventSystems;

/// <summary>
/// Told when a slot's letter changes; Slot sends it up to the nearest parent that has one.
/// </summary>
public interface IHasChanged : IEventSystemHandler
{
    void HasChanged();
}
