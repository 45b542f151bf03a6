using UnityEngine;
using System;

/// <summary>
/// Immutable event carrying a key and two untyped parameters; receivers must cast the parameters
/// themselves.
/// </summary>
public class GameEvent : IEvent
{
    UInt32 eventkey = 0;
    object param1 = null;
    object param2 = null;

    public GameEvent(UInt32 key, object p1, object p2)
    {
        eventkey = key;
        param1 = p1;
        param2 = p2;
    }
    UInt32 IEvent.GetKey() { return eventkey; }
    object IEvent.GetParam1() { return param1; }
    object IEvent.GetParam2() { return param2; }
}
