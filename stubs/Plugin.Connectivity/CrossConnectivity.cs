// Stands in for the Plugin.Connectivity package (CrossConnectivity.Current, IConnectivity.IsConnected):
// the answer comes from the machine's network interfaces; tests can force it through Override.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new ConnectivityImplementation();
    }

    public class ConnectivityImplementation : IConnectivity
    {
        // Test hook: false forces offline, true forces online, null (the default) asks the machine.
        public static bool? Override { get; set; }

        public bool IsConnected => Override ?? MachineIsConnected();

        private static bool MachineIsConnected()
        {
            try
            {
                return NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                    n.OperationalStatus == OperationalStatus.Up
                    && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            }
            catch (NetworkInformationException)
            {
                return NetworkInterface.GetIsNetworkAvailable();
            }
        }
    }
}
