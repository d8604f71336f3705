// Stand-in for the maker's alternate push feed server (what ARClient connects to), on TCP.
// Wire format (UTF-8 lines): the client sends "HELLO <channel> <clientId> <version>"; an empty
// client id is refused with "REFUSED unknown id" and the connection is closed. Otherwise the
// server answers "OK" and sends, as "CAR <xml>" lines, every <Car> of its data file whose Channel
// attribute is the client's channel (without that attribute, on one line), then keeps the
// connection open until the client closes it. The data file is read anew for each connection.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Carbon.StandIns
{
	public class AlternatePushServer : IDisposable
	{
		private readonly TcpListener listener;
		private readonly string dataFile;
		private int attempts;

		public AlternatePushServer(int port, string dataFile = null)
		{
			this.dataFile = dataFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "push.xml");
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(Run) { IsBackground = true, Name = "AlternatePushServer" }.Start();
		}

		/// <summary>Number of HELLO lines received so far.</summary>
		public int Attempts { get { return attempts; } }

		private void Run()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		private void Serve(TcpClient client)
		{
			try
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.UTF8);
					StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
					string[] hello = (reader.ReadLine() ?? string.Empty).Split(' ');
					Interlocked.Increment(ref attempts);
					if (hello.Length < 3 || hello[0] != "HELLO" || hello[2].Length == 0)
					{
						writer.WriteLine("REFUSED unknown id");
						return;
					}
					writer.WriteLine("OK");
					foreach (XElement car in XDocument.Load(dataFile).Root.Elements("Car").Where(x => (string)x.Attribute("Channel") == hello[1]))
					{
						XElement copy = new XElement(car);
						copy.SetAttributeValue("Channel", null);
						writer.WriteLine("CAR " + copy.ToString(SaveOptions.DisableFormatting));
					}
					while (reader.ReadLine() != null)
					{
					}
				}
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("push: " + ex.Message);
			}
		}

		public void Dispose()
		{
			listener.Stop();
		}
	}
}
