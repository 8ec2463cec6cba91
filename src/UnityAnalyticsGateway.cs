using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// A concrete gateway, so a scene object can carry it and set AnalyticsGateway.instance; events go
/// on to Unity Analytics.
/// </summary>
public class UnityAnalyticsGateway : AnalyticsGateway
{
    public override void Initialize() { }

    public override void PostEvent(string name, Dictionary<string, object> parameters) {
        Analytics.CustomEvent(name, parameters);
    }
}
