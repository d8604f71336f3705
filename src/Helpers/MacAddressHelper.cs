using System.Linq;
using System.Net.NetworkInformation;

namespace Carbon.Helpers
{
	public static class MacAddressHelper
	{
		/// <summary>
		/// The MAC address ("00-11-22-33-44-55") of the first working network adapter that is not a
		/// loopback or tunnel; empty when there is none.
		/// </summary>
		public static string GetLocalMacAddress()
		{
			try
			{
				var adapters = NetworkInterface.GetAllNetworkInterfaces()
					.Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
					.Select(n => new { n.OperationalStatus, Bytes = n.GetPhysicalAddress().GetAddressBytes() })
					.Where(n => n.Bytes.Length == 6 && n.Bytes.Any(b => b != 0))
					.OrderBy(n => n.OperationalStatus == OperationalStatus.Up ? 0 : 1)
					.ToList();
				return adapters.Count == 0 ? string.Empty : string.Join("-", adapters[0].Bytes.Select(b => b.ToString("X2")));
			}
			catch (NetworkInformationException)
			{
				return string.Empty;
			}
		}
	}
}
