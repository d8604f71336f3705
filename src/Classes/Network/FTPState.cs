using System;
using System.Net;
using System.Threading;

namespace Carbon.Classes.Network
{
	/// <summary>
	/// State of one FTP upload, handed through the asynchronous request callbacks: OperationComplete
	/// is set when the upload ended, with OperationException holding the error if it failed.
	/// </summary>
	public class FTPState
	{
		public FTPState()
		{
			OperationComplete = new ManualResetEvent(false);
		}

		public ManualResetEvent OperationComplete { get; private set; }
		public FtpWebRequest Request { get; set; }
		public string FileName { get; set; }
		public Exception OperationException { get; set; }
		public string StatusDescription { get; set; }
	}
}
