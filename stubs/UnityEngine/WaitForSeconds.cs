// Stand-in for Unity's WaitForSeconds: a coroutine that yields it waits that long on the real clock.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
