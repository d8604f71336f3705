using System;

namespace Carbon.WebService
{
	/// <summary>
	/// End of a background download: the file written, or the error.
	/// </summary>
	public class DownloadAsyncCompletedEventArgs : EventArgs
	{
		public DownloadAsyncCompletedEventArgs(string filePath, Exception error, bool cancelled)
		{
			FilePath = filePath;
			Error = error;
			Cancelled = cancelled;
		}

		public string FilePath { get; private set; }
		public Exception Error { get; private set; }
		public bool Cancelled { get; private set; }
	}
}
