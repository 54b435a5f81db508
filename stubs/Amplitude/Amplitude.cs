// Stand-in for the Amplitude analytics SDK's Amplitude class: records and logs events, sends nothing.
using System.Collections.Generic;

public class Amplitude
{
    public class LoggedEvent
    {
        public string Name;
        public Dictionary<string, object> Properties;
    }

    private static readonly Amplitude instance = new Amplitude();

    public static Amplitude Instance { get { return instance; } }

    public bool logging;

    /// <summary>Every logEvent call, in order, with a copy of its properties.</summary>
    public readonly List<LoggedEvent> Events = new List<LoggedEvent>();

    public void trackSessionEvents(bool enabled)
    {
    }

    public void init(string apiKey)
    {
    }

    public void setUserId(string userId)
    {
    }

    public void logEvent(string eventType, Dictionary<string, object> eventProperties)
    {
        Dictionary<string, object> properties = eventProperties == null ? null : new Dictionary<string, object>(eventProperties);
        lock (Events)
        {
            Events.Add(new LoggedEvent { Name = eventType, Properties = properties });
        }
        UnityEngine.Debug.Log("Amplitude: " + eventType + (properties == null ? string.Empty : " " + MiniJSON.Json.Serialize(properties)));
    }
}
