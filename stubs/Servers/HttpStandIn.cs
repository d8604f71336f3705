// What the HTTP stand-ins share (not a server of its own): an HttpListener on
// http://127.0.0.1:<port>/<path>, a background thread that hands each request to Answer (an error is
// written to stderr with the stand-in's log name), the writing of an answer and Dispose.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Carbon.StandIns
{
	public abstract class HttpStandIn : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();
		private string logName;

		/// <summary>Starts listening; each stand-in calls it at the end of its constructor, once its data is read.</summary>
		protected void Start(string logName, int port, string path = "")
		{
			this.logName = logName;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/" + path);
			listener.Start();
			new Thread(Run) { IsBackground = true, Name = GetType().Name }.Start();
		}

		protected abstract void Answer(HttpListenerContext context);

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
					Answer(context);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(logName + ": " + ex.Message);
				}
			}
		}

		/// <summary>Adds the form-encoded pairs of the request's body to values and returns them.</summary>
		protected static NameValueCollection ReadForm(HttpListenerRequest request, NameValueCollection values)
		{
			if (request.HasEntityBody)
			{
				using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				{
					foreach (string pair in reader.ReadToEnd().Split('&'))
					{
						int i = pair.IndexOf('=');
						if (i > 0)
							values[Uri.UnescapeDataString(pair.Substring(0, i))] = Uri.UnescapeDataString(pair.Substring(i + 1).Replace('+', ' '));
					}
				}
			}
			return values;
		}

		protected static void Write(HttpListenerContext context, int status, string contentType, string body)
		{
			Write(context, status, contentType, Encoding.UTF8.GetBytes(body));
		}

		protected static void Write(HttpListenerContext context, int status, string contentType, byte[] data)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = data.Length;
			context.Response.OutputStream.Write(data, 0, data.Length);
			context.Response.Close();
		}

		public void Dispose()
		{
			try
			{
				listener.Stop();
				listener.Close();
			}
			catch (Exception)
			{
			}
		}
	}
}
