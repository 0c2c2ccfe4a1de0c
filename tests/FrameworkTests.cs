/*
 * Tests two framework pieces. OnClickDispatchEvent sends a named event either only to listeners
 * registered on the clicked object or to every listener of that name, depending on its local flag.
 * FD.Execute calls a feature's method only when the feature is registered, available and the
 * method is marked [FeatureAction]; otherwise it returns the supplied default.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FrameworkTests : EngineTest
{
	/// <summary>
	/// Records each event it hears as "eventName@dispatcherName", so tests can check both who heard
	/// an event and who sent it.
	/// </summary>
	class Listener : MonoBehaviour
	{
		public List<string> heard = new List<string>();

		public void Listen(string eventName, GameObject dispatcher)
		{
			this.AddEventListener(eventName, dispatcher, Heard);
		}

		void Heard(IEventObject e)
		{
			heard.Add(e.eventName + "@" + e.dispatcher.name);
		}
	}

	[Fact]
	public void D10_TapDispatchesLocallyOrGlobally()
	{
		GameObject button = new GameObject("button");
		OnClickDispatchEvent click = button.AddComponent<OnClickDispatchEvent>();
		Set(click, "eventName", "OpenGoals");
		Listener here = new GameObject("here").AddComponent<Listener>();
		here.Listen("OpenGoals", button);
		Listener elsewhere = new GameObject("elsewhere").AddComponent<Listener>();
		elsewhere.Listen("OpenGoals", elsewhere.gameObject);

		EngineHost.Tap(button);
		Assert.Equal(new[] { "OpenGoals@button" }, here.heard);
		Assert.Empty(elsewhere.heard);

		// With local off the event also reaches "elsewhere", whose listener is registered on its
		// own object, while the dispatcher is still reported as "button".
		Set(click, "local", false);
		EngineHost.Tap(button);
		Assert.Equal(2, here.heard.Count);
		Assert.Equal(new[] { "OpenGoals@button" }, elsewhere.heard);
	}

	class Feature : MonoBehaviour, IFeature
	{
		public bool on = true;

		public bool IsAvailable
		{
			get { return on; }
		}

		[FeatureAction]
		public bool isHighRollerEnabled()
		{
			return true;
		}

		public bool notAnAction()
		{
			return true;
		}
	}

	[Fact]
	public void FD_ExecuteGivesDefaultUnlessFeatureRegisteredAndOn()
	{
		FD fd = FD.Instance;
		Assert.False(fd.Execute<Feature, bool>("isHighRollerEnabled", false));
		Feature feature = new GameObject("feature").AddComponent<Feature>();
		fd.RegisterManager(feature);
		Assert.True(fd.IsAvailable<Feature>());
		Assert.True(fd.Execute<Feature, bool>("isHighRollerEnabled", false));
		// The method exists and returns true, but without [FeatureAction] Execute falls back to
		// the default.
		Assert.False(fd.Execute<Feature, bool>("notAnAction", false));
		feature.on = false;
		// Turning IsAvailable off brings back the default even though the feature stays
		// registered.
		Assert.False(fd.Execute<Feature, bool>("isHighRollerEnabled", false));
	}
}
