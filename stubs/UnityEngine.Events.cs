// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// A list of zero-argument listeners, called in the order they were added.
    /// </summary>
    public class UnityEvent
    {
        private List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in calls.ToArray())
                call();
        }
    }
}
