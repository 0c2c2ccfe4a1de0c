/*
 * Adds debug buttons to the required CollapsableSection. These are bet increment and decrement,
 * sample reset, and four buttons that run 1k to 1M sample spins. Each sampler button stores its
 * spin count in its GameObject name, and the click handler parses that name. The run is invoked
 * 0.2 seconds after the click, once the debug tweak panel is hidden.
 */
using UnityEngine;

[RequireComponent(typeof(CollapsableSection))]
public class MakeSamplerButtons : MonoBehaviour
{
    #region Member Variables
    private CollapsableSection collapsableSection = null;
    private GameObject buttonPrefab = null;
    private int samplesToRun = 0;
    #endregion

    #region Monobehaviour Functions
    /// <summary>
    /// Starts this instance.
    /// </summary>
    private void Start()
    {
        collapsableSection = GetComponent<CollapsableSection>();
        buttonPrefab = Resources.Load<GameObject>("prefabs/Generic Button");
        // A missing prefab is only logged; the buttons below are still created with it.
        if (buttonPrefab == null)
        {
            Debug.LogError("Couldn't find prefabs/Generic Button.");
        }

        NiceButton incrementButton = MakeButton("Increment", "Increment Bet");
        incrementButton.SetColor(.85f);
        UIEventListener.Get(incrementButton.gameObject).onClick += this.OnIncrementBet;

        NiceButton decrementButton = MakeButton("Decrement", "Decrement Bet");
        decrementButton.SetColor(.85f);
        UIEventListener.Get(decrementButton.gameObject).onClick += this.OnDecrementBet;

        NiceButton resetButton = MakeButton("0 Reset", "Clear Sample Data");
        resetButton.SetColor(Color.white);
        UIEventListener.Get(resetButton.gameObject).onClick += this.OnResetClick;

        MakeSamplerButton("Sample 1k Plays", 1000);
        MakeSamplerButton("Sample 10k Plays", 10000);
        MakeSamplerButton("Sample 100k Plays", 100000);
        MakeSamplerButton("Sample 1M Plays", 1000000);
    }
    #endregion

    #region Other Functions
    private NiceButton MakeButton(string name, string labelText)
    {
        GameObject button = collapsableSection.AddChildToContents(buttonPrefab);
        NiceButton newButtonScript = button.GetComponent<NiceButton>();
        newButtonScript.name = name;
        newButtonScript.label.text = labelText;
        // UIDragPanelContents passes drags on the button to the enclosing NGUI draggable panel, so
        // the list still scrolls when a drag starts on a button.
        newButtonScript.gameObject.AddComponent<UIDragPanelContents>();
        return newButtonScript;
    }

    private void MakeSamplerButton(string title, int sampleCount)
    {
        GameObject button = collapsableSection.AddChildToContents(buttonPrefab);
        NiceButton newButtonScript = button.GetComponent<NiceButton>();
        // The name carries the count, for example "100000", which OnSamplerButtonClick parses
        // back.
        newButtonScript.name = sampleCount.ToString();
        newButtonScript.label.text = title;

        UIEventListener.Get(newButtonScript.gameObject).onClick += this.OnSamplerButtonClick;
        newButtonScript.gameObject.AddComponent<UIDragPanelContents>();
    }
    #endregion

    #region Button Delegates
    private void OnResetClick(GameObject sender)
    {
        MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.ResetSampling();
    }

    private void OnSamplerButtonClick(GameObject sender)
    {
        ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
        // Only buttons made by MakeSamplerButton are wired here, so the name is always one of the
        // numeric counts.
        samplesToRun = int.Parse(sender.name);
        // Cancels every pending invoke on this component, so several clicks within 0.2 seconds run
        // only the last count.
        this.CancelInvoke();
        this.Invoke("RunSamples", .2f);
    }

    private void OnIncrementBet(GameObject sender)
    {
        MonoSingletonSelfGenerating<SlotsEngine>.Instance.IncrementBet();
    }

    private void OnDecrementBet(GameObject sender)
    {
        MonoSingletonSelfGenerating<SlotsEngine>.Instance.DecrementBet();
    }
    #endregion

    #region Invoke Functions
    private void RunSamples()
    {
        MonoSingletonSelfGenerating<SlotsEngine>.Instance.SampleSpins(samplesToRun);
    }
    #endregion
}
