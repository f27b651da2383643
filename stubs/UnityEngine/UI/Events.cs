// Stand-in for Unity's UnityEvent and UnityAction (UnityEngine.Events), written for this project (Unity is not available here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        // A listener that is a method of a UnityEngine.Object is kept as (target, method), like Unity's persistent calls,
        // so Instantiate's copy (which remaps Object references inside the copied hierarchy) rebinds it to the copy.
        // Any other delegate (a closure) is kept as it is.
        class Call
        {
            public Object target;
            public MethodInfo method;
            public UnityAction action;
        }

        List<Call> _calls = new List<Call>();

        public void AddListener(UnityAction call)
        {
            Object target = call.Target as Object;
            if (target != null && call.GetInvocationList().Length == 1)
                _calls.Add(new Call { target = target, method = call.Method });
            else
                _calls.Add(new Call { action = call });
        }

        public void RemoveListener(UnityAction call)
        {
            _calls.RemoveAll(c => c.action != null ? c.action == call : (object)c.target == call.Target && c.method == call.Method);
        }

        public void RemoveAllListeners()
        {
            _calls.Clear();
        }

        public void Invoke()
        {
            foreach (Call c in _calls.ToArray())
            {
                if (c.action != null)
                    c.action();
                else if (c.target != null)   // a destroyed target is skipped, as in Unity
                    ((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), c.target, c.method))();
            }
        }
    }
}
