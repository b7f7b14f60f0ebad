// The engine's player loop, which Unity runs itself: here the example and the tests drive it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static void Frame()
        {
            Time.frameCount++;
            foreach (MonoBehaviour b in Behaviours())
            {
                b.Frame();
            }
        }

        // The application goes to the background (true) or comes back (false).
        public static void Pause(bool pauseStatus)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                b.Call("OnApplicationPause", pauseStatus);
            }
        }

        // Destroys every object, as a new start of the game.
        public static void Clear()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                Object.Destroy(go);
            }
        }

        // The behaviours living now: those added during the walk wait for the next one.
        static List<MonoBehaviour> Behaviours()
        {
            return GameObject.all.SelectMany(go => go.components).ToList();
        }
    }
}
