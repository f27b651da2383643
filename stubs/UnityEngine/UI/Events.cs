// Stand-in for Unity's UnityEvent and UnityAction (UnityEngine.Events), written for this project (Unity is not available here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        // Each listener is a method of a UnityEngine.Object (the only kind added here), kept as (target, method) like
        // Unity's persistent calls, so Instantiate's copy (which remaps Object references inside the copied hierarchy)
        // rebinds it to the copy.
        class Call
        {
            public Object target;
            public MethodInfo method;
        }

        List<Call> _calls = new List<Call>();

        public void AddListener(UnityAction call)
        {
            _calls.Add(new Call { target = (Object)call.Target, method = call.Method });
        }

        public void Invoke()
        {
            foreach (Call c in _calls.ToArray())
            {
                if (c.target != null)   // a destroyed target is skipped, as in Unity
                    ((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), c.target, c.method))();
            }
        }
    }
}
