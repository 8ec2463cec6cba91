using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A concrete gateway, so a scene object can carry it and set AnalyticsGateway.instance.
/// </summary>
public class UnityAnalyticsGateway : AnalyticsGateway
{
    public override void Initialize() { }

    public override void PostEvent(string name, Dictionary<string, object> parameters) { }
}
