// Stands in for the outside analytics service: it receives each event and writes it as one log line.
using System.Collections.Generic;
using AnalyticsPack;
using UnityEngine;

public class AnalyticsService : IAnalytics
{
    private bool inited;

    public bool IsInited()
    {
        return inited;
    }

    public void Init()
    {
        inited = true;
    }

    public void InvokeEvent(string name, string key, string val)
    {
        Debug.Log("Analytics event " + name + " " + key + "=" + val);
    }

    public void InvokeEvents(Ev e)
    {
        string line = "Analytics event " + e.name;
        foreach (KeyValuePair<string, string> pair in e.pairs)
            line += " " + pair.Key + "=" + pair.Value;
        Debug.Log(line);
    }
}
