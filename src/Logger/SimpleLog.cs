using System;
using System.IO;
using Carbon.App;

namespace Carbon.Logger
{
	/// <summary>
	/// Appends time-stamped lines to one log file per day in the Logs folder
	/// (name_yyyy-MM-dd.txt). Writing never throws: a log that cannot be written is lost.
	/// </summary>
	public class SimpleLog
	{
		private readonly object writeLock = new object();

		public SimpleLog(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		/// <summary> The file written today. </summary>
		public string CurrentFilePath
		{
			get { return AppPaths.LogsPathWithFile(Name + "_" + DateTime.Now.ToString("yyyy-MM-dd"), "txt"); }
		}

		/// <summary> Raised after each written line (the line as written). </summary>
		public event Action<string> LineWritten;

		public virtual void WriteLog(string text)
		{
			string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + (text ?? string.Empty).Replace("\r", " ").Replace("\n", " ");
			try
			{
				lock (writeLock)
				{
					File.AppendAllText(CurrentFilePath, line + Environment.NewLine);
				}
			}
			catch (Exception)
			{
				// The log is the last resort for errors; there is nowhere else to report this.
			}
			LineWritten?.Invoke(line);
		}
	}
}
