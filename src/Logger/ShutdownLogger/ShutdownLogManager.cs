namespace Carbon.Logger.ShutdownLogger
{
	/// <summary> Records the steps of the program's shutdown, so a hanging close can be traced. </summary>
	public sealed class ShutdownLogManager
	{
		private readonly SimpleLog log = new SimpleLog("shutdownlog");

		public static ShutdownLogManager Instance { get; } = new ShutdownLogManager();

		private ShutdownLogManager()
		{
		}

		public void WriteShutdownLog(string step, string info)
		{
			log.WriteLog(string.IsNullOrEmpty(info) ? step : step + " | " + info);
		}
	}
}
