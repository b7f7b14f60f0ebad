// Stand-in for Unity's Application: the network state, and Quit, which ends the player loop.
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying = true;

        public static NetworkReachability internetReachability
        {
            // Loopback counts: the servers' stand-in runs on this machine.
            get { return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up) ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            isPlaying = false;
        }
    }
}
