using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using pririto.storage;
using pririto.extensions;

/// <summary>
/// Daily event component.
/// </summary>
public class DailyEventComponent
{
    private DateTime updatedAt;
    public string name;

    /// <summary>
    /// Initializes a new instance of the <see cref="DailyEventComponent"/> class.
    /// </summary>
    /// <param name="name">Name. Will be used as the storage key</param>
    public DailyEventComponent(string name)
    {
        // The prefix separates this entry from other PlayerPrefs keys. The calculator passes the
        // unprefixed name to AverageEventCalculator.
        this.name = "daily_event_component_" + name;

        if (PlayerPrefs.HasKey(this.name))
        {
            Load();
        }
        else
        {
            // A new component is stamped with the current time, so it counts as tracked for its
            // first 24 hours.
            Reset();
        }
    }

    /// <summary>
    /// Gets the JSON dictionary.
    /// </summary>
    /// <value>The JSON dictionary.</value>
    Dictionary<string, object> JSONDictionary
    {
        get
        {
            var obj = new Dictionary<string, object>();
            obj.Add("name", name);
            obj.Add("updatedAt", updatedAt);
            return obj;
        }
    }

    // load the daily component
    void Load()
    {
        var saved = new JsonDictionary(Json.Deserialize(PlayerPrefs.GetString(name)) as Dictionary<string, object>);
        // A missing or empty updatedAt makes DateTime.Parse throw.
        updatedAt = DateTime.Parse(saved.getString("updatedAt", string.Empty));
    }

    /// <summary>
    /// Determines whether this instance is tracked.
    /// </summary>
    /// <returns><c>true</c> if this instance is tracked; otherwise, <c>false</c>.</returns>
    public bool IsTracked()
    {
        // MinValue means never stamped. This is a rolling 24-hour window from the last stamp, not
        // a calendar day.
        return updatedAt == DateTime.MinValue ? false : (DateTime.UtcNow - updatedAt).TotalDays < 1;
    }

    /// <summary>
    /// Reset this instance.
    /// </summary>
    public void Reset()
    {
        updatedAt = DateTime.UtcNow;
        // The new stamp is written to PlayerPrefs immediately.
        PlayerPrefs.SetString(name, ToString());
    }

    /// <summary>
    /// Retrieves a string representation of this <see cref="DailyEventComponent"/> in json.
    /// </summary>
    /// <returns>The string.</returns>
    public override string ToString()
    {
        return Json.Serialize(JSONDictionary);
    }
}

/// <summary>
/// Daily average calculator.
/// </summary>
public class DailyAverageCalculator
{
    private DailyEventComponent dailyComponent;
    private AverageEventCalculator averageCalculator;
    private string name;

    /// <summary>
    /// Initializes a new instance of the <see cref="DailyAverageCalculator"/> class.
    /// </summary>
    /// <param name="name">Name.</param>
    public DailyAverageCalculator(string name)
    {
        this.name = name;
        dailyComponent = new DailyEventComponent(name);
        averageCalculator = new AverageEventCalculator(name);
    }

    /// <summary>
    /// Average this instance.
    /// </summary>
    /// <returns>The average.</returns>
    public float Average
    {
        get
        {
            return averageCalculator.Average;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is tracked.
    /// </summary>
    /// <value><c>true</c> if this instance is tracked; otherwise, <c>false</c>.</value>
    public bool IsTracked
    {
        get
        {
            return dailyComponent.IsTracked();
        }
    }

    /// <summary>
    /// Calculate the specified value.
    /// </summary>
    /// <param name="newValue">New value.</param>
    public void Calculate(float newValue)
    {

        // At most one value is averaged per 24 hours. Values arriving inside the window are
        // dropped, not queued. Because a new component is stamped on creation, nothing is averaged
        // until a day after first use.
        if (IsTracked)
        {
            return;
        }

        averageCalculator.Calculate(newValue);

        // The stamp is set after averaging, which starts the next 24-hour window.
        dailyComponent.Reset();
    }
}
