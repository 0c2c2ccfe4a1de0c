// Stands in for the game events (EventsController's start-up popups, GameEventsManager's events with
// their tickets). No event is played here; the tickets are kept and each call is logged.
using UnityEngine;

public class EventsController
{
	public static void SimulateStart(bool force)
	{
		Debug.Log("EventsController: start simulated, no event popups");
	}
}

public class GameEventsManager : MonoBehaviour
{
	public int tickets;

	public void restartAllEvents()
	{
		tickets = 0;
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
		Debug.Log("GameEventsManager: events almost complete");
	}
}
