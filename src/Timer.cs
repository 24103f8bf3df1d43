using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls each added action once, when its time has passed; ticked by its own behaviour, made on
/// first use.
/// </summary>
public sealed class Timer : MonoBehaviour
{
    private static Timer instance;

    private readonly List<KeyValuePair<float, System.Action>> actions = new List<KeyValuePair<float, System.Action>>();

    public static void Add(float seconds, System.Action action)
    {
        if (instance == null)
        {
            instance = Utils.Create<Timer>("Timer");
        }
        instance.actions.Add(new KeyValuePair<float, System.Action>(Time.timeSinceLevelLoad + seconds, action));
    }

    private void Update()
    {
        // A copy, since an action may add timers.
        foreach (var action in actions.ToArray())
        {
            if (action.Key <= Time.timeSinceLevelLoad)
            {
                actions.Remove(action);
                action.Value();
            }
        }
    }
}
