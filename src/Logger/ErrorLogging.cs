using Carbon.Configs;

namespace Carbon.Logger
{
	/// <summary> The error log, one instance for the whole program. </summary>
	public class ErrorLogging : SimpleLog
	{
		private static readonly ErrorLogging instance = new ErrorLogging();

		private ErrorLogging() : base("errorlog")
		{
		}

		public static ErrorLogging GetInstance()
		{
			return instance;
		}

		public void WriteLogException(string method, string info, string message)
		{
			WriteLog("EXCEPTION | " + method + " | " + info + " | " + message);
		}

		public void WriteLogMessage(string method, string message)
		{
			WriteLog("MESSAGE | " + method + " | " + message);
		}

		/// <summary> Written only in a debug build or with the enhanced-logging plugin. </summary>
		public void WriteLogDebugOrEnhanced(string method, string message)
		{
			if (AppsConfig.IsDebugBuild || VO.Classes.PluginManager.HasEnhancedLogging)
			{
				WriteLog("DEBUG | " + method + " | " + message);
			}
		}
	}
}
