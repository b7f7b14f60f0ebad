// The engine's player loop, which Unity runs itself: here the example and the tests drive it.
namespace UnityEngine
{
    public static class Engine
    {
        public static void Frame()
        {
            Time.frameCount++;
            foreach (GameObject go in GameObject.all.ToArray())
            {
                foreach (MonoBehaviour b in go.components.ToArray())
                {
                    b.Frame();
                }
            }
        }

        // The application goes to the background (true) or comes back (false).
        public static void Pause(bool pauseStatus)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                foreach (MonoBehaviour b in go.components.ToArray())
                {
                    b.Call("OnApplicationPause", pauseStatus);
                }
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
    }
}
