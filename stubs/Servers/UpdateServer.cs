// Stand-in for the maker's update server: serves the files of its data folder, the version text
// (AppsConfig.UpdateVersionURL, e.g. /version.txt holding "6.0.1.0") and the setup file
// (AppsConfig.UpdateURL, e.g. /CarbonSetup.exe). GET /<name> answers the file <name> of the folder;
// a name the folder does not hold is answered with 404.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Carbon.StandIns
{
	public class UpdateServer : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();
		private readonly string dataFolder;

		public UpdateServer(int port, string dataFolder)
		{
			this.dataFolder = dataFolder;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(Run) { IsBackground = true, Name = "UpdateServer" }.Start();
		}

		private void Run()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					string name = Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath));
					string path = Path.Combine(dataFolder, name);
					bool found = name.Length > 0 && File.Exists(path);
					byte[] data = found ? File.ReadAllBytes(path) : Encoding.UTF8.GetBytes("not found\n");
					context.Response.StatusCode = found ? 200 : 404;
					context.Response.ContentType = name.EndsWith(".txt") ? "text/plain; charset=utf-8" : "application/octet-stream";
					context.Response.ContentLength64 = data.Length;
					context.Response.OutputStream.Write(data, 0, data.Length);
					context.Response.Close();
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine("update: " + ex.Message);
				}
			}
		}

		public void Dispose()
		{
			try
			{
				listener.Close();
			}
			catch (Exception)
			{
			}
		}
	}
}
