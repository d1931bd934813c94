// Stand-in for the Plugin.Connectivity phone plugin: the machine's real network state, plus the
// phone's airplane-mode switch, which the phone stand-in and tests turn on to take the app offline.
using System.Net.NetworkInformation;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    public static class CrossConnectivity
    {
        static IConnectivity current;

        /// <summary>
        /// While on, the phone reports no connection whatever the machine's network does.
        /// </summary>
        public static bool AirplaneMode { get; set; }

        public static bool IsSupported
        {
            get { return true; }
        }

        public static IConnectivity Current
        {
            get { return current ?? (current = new MachineConnectivity()); }
        }

        public static void Dispose()
        {
            current = null;
        }
    }

    class MachineConnectivity : IConnectivity
    {
        public bool IsConnected
        {
            get { return !CrossConnectivity.AirplaneMode && NetworkInterface.GetIsNetworkAvailable(); }
        }
    }
}
