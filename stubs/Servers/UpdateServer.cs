// Stand-in for the maker's update server: serves the files of its data folder, the version text
// (AppsConfig.UpdateVersionURL, e.g. /version.txt holding "6.0.1.0") and the setup file
// (AppsConfig.UpdateURL, e.g. /CarbonSetup.exe). GET /<name> answers the file <name> of the folder;
// a name the folder does not hold is answered with 404.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Carbon.StandIns
{
	public class UpdateServer : HttpStandIn
	{
		private readonly string dataFolder;

		public UpdateServer(int port, string dataFolder)
		{
			this.dataFolder = dataFolder;
			Start("update", port);
		}

		protected override void Answer(HttpListenerContext context)
		{
			string name = Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath));
			string path = Path.Combine(dataFolder, name);
			bool found = name.Length > 0 && File.Exists(path);
			byte[] data = found ? File.ReadAllBytes(path) : Encoding.UTF8.GetBytes("not found\n");
			Write(context, found ? 200 : 404, name.EndsWith(".txt") ? "text/plain; charset=utf-8" : "application/octet-stream", data);
		}
	}
}
