// Stand-in for the Google Analytics V3 Unity plugin (GoogleAnalyticsV3, EventHitBuilder): records and prints what it is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static readonly List<string> Sent = new List<string>();

    public void StartSession()
    {
        Record("StartSession");
    }

    public void LogEvent(EventHitBuilder builder)
    {
        Record("Event " + builder);
    }

    static void Record(string hit)
    {
        Sent.Add(hit);
        Debug.Log("GoogleAnalyticsV3: " + hit);
    }
}

public class EventHitBuilder
{
    public string EventCategory { get; private set; } = "";
    public string EventAction { get; private set; } = "";
    public string EventLabel { get; private set; } = "";
    public long EventValue { get; private set; }

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        EventCategory = eventCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        EventAction = eventAction;
        return this;
    }

    public EventHitBuilder SetEventLabel(string eventLabel)
    {
        EventLabel = eventLabel;
        return this;
    }

    public EventHitBuilder SetEventValue(long eventValue)
    {
        EventValue = eventValue;
        return this;
    }

    public override string ToString()
    {
        return "category=" + EventCategory + " action=" + EventAction + " label=" + EventLabel + " value=" + EventValue;
    }
}
