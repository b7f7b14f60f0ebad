// Stand-in for Unity's MonoBehaviour: its messages (Awake, Start, Update, ...) called by name, and its coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Object
    {
        public GameObject gameObject;
        bool started;
        List<Coroutine> coroutines = new List<Coroutine>();

        class Coroutine
        {
            public IEnumerator routine;
            public int frame;
            public float waitUntil;
        }

        // Calls the message if this behaviour has it; an IEnumerator it returns runs as a coroutine.
        internal bool Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || destroyed)
            {
                return false;
            }
            object result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
            if (result is IEnumerator)
            {
                StartCoroutine((IEnumerator)result);
            }
            return true;
        }

        // One frame: Start before the first Update, then Update, then the coroutines whose wait is over.
        internal void Frame()
        {
            if (!started)
            {
                started = true;
                Call("Start");
            }
            Call("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!destroyed && c.frame < Time.frameCount && c.waitUntil <= Time.realtimeSinceStartup)
                {
                    Step(c);
                }
            }
        }

        // As in Unity, the coroutine runs at once up to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.routine = routine;
            coroutines.Add(c);
            Step(c);
        }

        public void StartCoroutine(string methodName)
        {
            Call(methodName);
        }

        void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = Time.frameCount;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.waitUntil = wait == null ? 0 : Time.realtimeSinceStartup + wait.seconds;
        }
    }
}
