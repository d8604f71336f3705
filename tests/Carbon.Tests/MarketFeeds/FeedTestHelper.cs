/*
 * Loads an XML data file from the Data folder beside the test assembly and returns its root
 * element, and polls a condition every 20 ms until it holds, returning false once the timeout has
 * passed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;

namespace Carbon.Tests.MarketFeeds
{
	/// <summary> The stand-ins' shipped data files and waiting for a condition. </summary>
	internal static class FeedTestHelper
	{
		public static XElement Data(string name)
		{
			return XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name)).Root;
		}

		public static bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.ElapsedMilliseconds > timeoutMs)
					return false;
				Thread.Sleep(20);
			}
			return true;
		}
	}
}
