// Stands in for the maker's ARClient library (the alternate push feed client): connects to the
// push server ("host:port"), announces itself and receives the cars of its channel.
// Wire format (TCP, UTF-8 lines): client "HELLO <channel> <clientId> <version>"; server "OK" or
// "REFUSED <reason>" (raised as IDException), then one "CAR <Car XML>" line per vehicle. Any other
// end of the connection is raised as an IOException.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

namespace ARClient
{
	public class Client : IDisposable
	{
		private static readonly XmlSerializer CarSerializer = new XmlSerializer(typeof(Car));
		private readonly string host;
		private readonly string clientId;
		private readonly Version version;
		private readonly string channel;
		private TcpClient tcpClient;
		private volatile bool disposed;

		public Client(string host, string clientId, Version version, string channel)
		{
			this.host = host;
			this.clientId = clientId;
			this.version = version;
			this.channel = channel;
		}

		public event Action Connected;
		public event Action<Car> CarReceived;
		public event Action<Exception> ClientException;

		/// <summary> Connects and receives on a background thread. </summary>
		public void Connect()
		{
			new Thread(Receive) { IsBackground = true, Name = "ARClient " + channel }.Start();
		}

		private void Receive()
		{
			try
			{
				int colon = host.LastIndexOf(':');
				tcpClient = new TcpClient(host.Substring(0, colon), int.Parse(host.Substring(colon + 1)));
				NetworkStream stream = tcpClient.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.UTF8);
				byte[] hello = Encoding.UTF8.GetBytes(string.Format("HELLO {0} {1} {2}\n", channel, clientId, version));
				stream.Write(hello, 0, hello.Length);

				string answer = reader.ReadLine();
				if (answer == null || !answer.StartsWith("OK"))
					throw new IDException(answer ?? "keine Antwort");
				Connected?.Invoke();

				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.StartsWith("CAR "))
						CarReceived?.Invoke((Car)CarSerializer.Deserialize(new StringReader(line.Substring(4))));
				}
				throw new IOException("Verbindung vom Server getrennt");
			}
			catch (Exception ex)
			{
				if (!disposed)
					ClientException?.Invoke(ex);
			}
			finally
			{
				tcpClient?.Close();
			}
		}

		public void Dispose()
		{
			disposed = true;
			tcpClient?.Close();
		}
	}
}
