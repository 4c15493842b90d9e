// Stand-in for Microsoft.VisualBasic.Devices.Network of the .NET Framework (not on Debian's Mono):
// only the member that the main program calls.
using System.Net.NetworkInformation;

namespace Microsoft.VisualBasic.Devices
{
    public class Network
    {
        /// <summary>Whether any network connection is available.</summary>
        public bool IsAvailable
        {
            get { return NetworkInterface.GetIsNetworkAvailable(); }
        }
    }
}
