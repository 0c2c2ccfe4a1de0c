// Stands in for the game events (EventsController's start-up popups, GameEventsManager's events with
// their tickets and progress). No event is played here; the state its callers change is kept and logged.
using UnityEngine;

public class EventsController
{
	public static bool simulated;

	public static void SimulateStart(bool force)
	{
		simulated = force;
		Debug.Log("EventsController: start simulated, no event popups");
	}
}

public class GameEventsManager : MonoBehaviour
{
	public int tickets;
	public float progress;

	public void restartAllEvents()
	{
		tickets = 0;
		progress = 0f;
		Debug.Log("GameEventsManager: events restarted");
	}

	// Tickets never go below zero.
	public void allEventsPlusTickets(int count)
	{
		tickets = Mathf.Max(0, tickets + count);
		Debug.Log("GameEventsManager: tickets " + tickets);
	}

	public void almostCompleteAllEvents()
	{
		progress = 0.99f;
		Debug.Log("GameEventsManager: events almost complete");
	}
}
