// Stand-in servers for Carbon: starts the named stand-ins on 127.0.0.1 and runs until stdin closes
// or the process is killed. Usage: CarbonStandIns.exe <name>=<port> ...
using System;
using System.Collections.Generic;
using System.Threading;

namespace Carbon.StandIns
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			List<IDisposable> running = new List<IDisposable>();
			foreach (string arg in args)
			{
				string[] parts = arg.Split('=');
				int port = int.Parse(parts[1]);
				switch (parts[0])
				{
					case "licence": running.Add(new LicenceServer(port)); break;
					case "spider": running.Add(new SpiderExchangeServer(port)); break;
					case "push": running.Add(new AlternatePushServer(port)); break;
					case "bridge": running.Add(new InterfaceBridgeServer(port)); break;
					case "listing": running.Add(new ListingPageServer(port)); break;
					case "routing": running.Add(new RoutingServer(port, parts.Length > 2 ? parts[2] : string.Empty, parts.Length > 3 ? parts[3] : System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "routing.txt"))); break;
					case "update": running.Add(new UpdateServer(port, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "update"))); break;
					default:
						Console.Error.WriteLine("unknown stand-in: " + parts[0]);
						return 2;
				}
				Console.WriteLine(parts[0] + " listening on 127.0.0.1:" + port);
			}
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
