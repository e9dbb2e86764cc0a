// Stand-in for the Amplitude analytics SDK: events are recorded in a list and logged, nothing is sent.
using System.Collections.Generic;
using System.Linq;

public class Amplitude
{
    public struct Event
    {
        public string name;
        public IDictionary<string, object> properties;
    }

    private static Amplitude instance;
    public static Amplitude Instance => instance ??= new Amplitude();
    /// <summary>
    /// This stub adds this list, which the real SDK does not have; every logged event stays in it
    /// for the whole run.
    /// </summary>
    public static readonly List<Event> LoggedEvents = new List<Event>();

    public bool logging { get; set; }
    public string apiKey { get; private set; }
    public string userId { get; private set; }

    public void init(string apiKey) => init(apiKey, null);

    public void init(string apiKey, string userId)
    {
        this.apiKey = apiKey;
        this.userId = userId;
        if (logging) UnityEngine.Debug.Log("Amplitude: init " + (userId ?? "(no user id)"));
    }

    public void logEvent(string name) => logEvent(name, null);

    public void logEvent(string name, IDictionary<string, object> properties)
    {
        LoggedEvents.Add(new Event { name = name, properties = properties });
        if (logging)
            UnityEngine.Debug.Log("Amplitude: event " + name + (properties == null ? "" :
                " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}"));
    }
}
