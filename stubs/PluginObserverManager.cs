// Stands in for the plug-in observer: the status each analytics tracker, ad network and purchase
// bridge reports (empty = working). None of these plug-ins runs here, and their statuses say so.
using System.Collections.Generic;

public class PluginObserverManager : MonoSingletonSelfGenerating<PluginObserverManager>
{
	public enum ObserverType
	{
		Tracker,
		AdNetwork,
		PurchaseBridge
	}

	readonly Dictionary<ObserverType, Dictionary<string, string>> statuses = new Dictionary<ObserverType, Dictionary<string, string>>
	{
		{ ObserverType.Tracker, new Dictionary<string, string> { { "Tracker", "" } } },
		{ ObserverType.AdNetwork, new Dictionary<string, string> { { "Chartboost", "not running (stand-in)" }, { "Applovin", "not running (stand-in)" } } },
		{ ObserverType.PurchaseBridge, new Dictionary<string, string> { { "Store", "no billing (stand-in)" } } },
	};

	public Dictionary<string, string> Status(ObserverType type)
	{
		return statuses[type];
	}
}
