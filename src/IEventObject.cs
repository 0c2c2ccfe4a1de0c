using UnityEngine;

/// <summary>
/// What an event listener receives: the event's name and the object that dispatched it.
/// </summary>
public interface IEventObject
{
	string eventName { get; }
	GameObject dispatcher { get; }
}
