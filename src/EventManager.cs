using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Named events: listeners are kept by event name, and triggering a name no one listens to does
/// nothing.
/// </summary>
public class EventManager
{
	static Dictionary<string, UnityAction> EventDictionary = new Dictionary<string, UnityAction>();

	public static void StartListening(string EventName_, UnityAction Listener_)
	{
		UnityAction ThisEvent;
		EventDictionary.TryGetValue(EventName_, out ThisEvent);
		EventDictionary[EventName_] = ThisEvent + Listener_;
	}

	public static void StopListening(string EventName_, UnityAction Listener_)
	{
		UnityAction ThisEvent;
		if (EventDictionary.TryGetValue(EventName_, out ThisEvent))
		{
			EventDictionary[EventName_] = ThisEvent - Listener_;
		}
	}

	public static void TriggerEvent(string EventName_)
	{
		UnityAction ThisEvent;
		if (EventDictionary.TryGetValue(EventName_, out ThisEvent) && ThisEvent != null)
		{
			ThisEvent();
		}
	}
}
