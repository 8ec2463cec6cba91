/*
 * Abstract analytics backend that initializes itself, persists across scene loads and registers as
 * the shared instance that AnalyticsEvents posts through.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AnalyticsGateway : MonoBehaviour
{
    public static AnalyticsGateway instance;

    void Start()
    {
        // Initialize runs before instance is assigned, so no event reaches a gateway that has not
        // finished setting up.
        Initialize();
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    public abstract void Initialize();

    public abstract void PostEvent(string name, Dictionary<string, object> parameters);
}
