using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using Carbon.Logger;
using Carbon.WebService;

namespace Carbon.SilentDownload
{
	/// <summary>
	/// Downloads a file into a folder in the background and raises DownloadAsyncCompleted once the file is in
	/// place (not after an error or a cancel).
	/// Without a file name, the name is the last part of the URL.
	/// </summary>
	public class SilentDownloader
	{
		private readonly string url;
		private readonly string filePath;
		private WebClient client;

		public SilentDownloader(string url, string targetFolder, string fileName)
		{
			this.url = url;
			if (string.IsNullOrEmpty(fileName))
			{
				fileName = Path.GetFileName(new Uri(url).AbsolutePath);
			}
			filePath = Path.Combine(targetFolder, string.IsNullOrEmpty(fileName) ? "update.exe" : fileName);
		}

		public event EventHandler<DownloadAsyncCompletedEventArgs> DownloadAsyncCompleted;

		public string FilePath
		{
			get { return filePath; }
		}

		public bool IsBusy
		{
			get { return client != null && client.IsBusy; }
		}

		/// <summary>Starts the download; the file is written under a temporary name and renamed at the end.</summary>
		public void Download()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(filePath));
			client = new WebClient();
			client.DownloadFileCompleted += OnDownloadFileCompleted;
			client.DownloadFileAsync(new Uri(url), filePath + ".part");
		}

		public void Cancel()
		{
			if (client != null)
			{
				client.CancelAsync();
			}
		}

		private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			Exception error = e.Error;
			if (error == null && !e.Cancelled)
			{
				try
				{
					if (File.Exists(filePath))
					{
						File.Delete(filePath);
					}
					File.Move(filePath + ".part", filePath);
				}
				catch (Exception ex)
				{
					error = ex;
				}
			}
			if (error != null)
			{
				ErrorLogging.GetInstance().WriteLogException("SilentDownloader", url, error.Message);
			}
			client.Dispose();
			EventHandler<DownloadAsyncCompletedEventArgs> handler = DownloadAsyncCompleted;
			if (handler != null && error == null && !e.Cancelled)
			{
				handler(this, new DownloadAsyncCompletedEventArgs(filePath, error, e.Cancelled));
			}
		}
	}
}
