using System;
using System.Collections.Generic;
using System.Linq;
using Carbon.Logger;
using MobileLookupData.Enums;

namespace Carbon.Controllers
{
	/// <summary>
	/// Counts the vehicles that arrive, per market. The status strip shows the last minute's count;
	/// the hourly logon tick writes the counts since the last log into the run log and starts over.
	/// </summary>
	public class VehicleThroughputController
	{
		private readonly object lockObject = new object();
		private readonly Dictionary<VehicleMarket, int> countSinceLog = new Dictionary<VehicleMarket, int>();
		private readonly Queue<DateTime> lastMinute = new Queue<DateTime>();
		private DateTime logStart = DateTime.Now;

		public void AddVehicle(VehicleMarket market)
		{
			lock (lockObject)
			{
				int count;
				countSinceLog.TryGetValue(market, out count);
				countSinceLog[market] = count + 1;
				lastMinute.Enqueue(DateTime.Now);
			}
		}

		public int GetVehiclesPerMinute()
		{
			lock (lockObject)
			{
				DateTime border = DateTime.Now.AddMinutes(-1);
				while (lastMinute.Count > 0 && lastMinute.Peek() < border)
				{
					lastMinute.Dequeue();
				}
				return lastMinute.Count;
			}
		}

		public void LogVehicleThroughput(RunLogger logger)
		{
			string text;
			lock (lockObject)
			{
				int total = countSinceLog.Values.Sum();
				string perMarket = string.Join(", ", countSinceLog.Select(p => p.Key + ": " + p.Value).ToArray());
				text = "Fahrzeugdurchsatz seit " + logStart.ToString("HH:mm") + ": " + total + " Fahrzeuge" + (perMarket.Length > 0 ? " (" + perMarket + ")" : "");
				countSinceLog.Clear();
				logStart = DateTime.Now;
			}
			if (logger != null)
			{
				logger.WriteLog(text);
			}
		}
	}
}
