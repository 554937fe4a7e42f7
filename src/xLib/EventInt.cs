/*
 * A UnityEvent with one int argument, subclassed so it can be serialized.
 */
using System;
using UnityEngine.Events;

namespace xLib.xEvent
{
    [Serializable]
    public class EventInt : UnityEvent<int>
    {
    }
}
