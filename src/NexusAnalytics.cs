using System.Collections.Generic;
using System.Linq;
using UnityEngine.Analytics;

/// <summary>
/// The game's analytics events over Unity Analytics.
/// </summary>
public class NexusAnalytics : NexusSingleton<NexusAnalytics>
{
    public void SendCustomEvent(string eventName, params KeyValuePair<string, string>[] parameters)
    {
        Analytics.CustomEvent(eventName, parameters.ToDictionary(parameter => parameter.Key, parameter => (object)parameter.Value));
    }
}
