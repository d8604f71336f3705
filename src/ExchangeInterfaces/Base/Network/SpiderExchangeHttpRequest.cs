using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Carbon.Classes.Network.ManagedSockets;
using Carbon.Configs;

namespace Carbon.ExchangeInterfaces.Base.Network
{
    /// <summary>
    /// Sends spider requests to one host over HTTP and hands the answer out as chunks, one
    /// top-level XML element each. The connection is kept alive between requests; after an error
    /// the next request opens a new one.
    /// </summary>
    public class SpiderExchangeHttpRequest
    {
        private const int TIMEOUT_IN_MS = 30000;

        private readonly SpiderExchangeHost host;
        private string connectionGroup = Guid.NewGuid().ToString();
        private HttpWebResponse response;
        private XmlReader reader;
        private WebHeaderCollection lastHeaders;
        private bool shouldReconnect;
        private bool httpError;

        public SpiderExchangeHttpRequest(SpiderExchangeHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Sends the request; false when no host is set. An HTTP error status still counts as sent
        /// (CheckHttpError tells it); a network failure throws SocketManagerException.
        /// </summary>
        public bool Send(SpiderExchangeRequestContent content)
        {
            CloseResponse();
            httpError = false;

            if (string.IsNullOrEmpty(host.Host))
                return false;

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(host.BaseUrl + content.LastPath);
                request.Method = "POST";
                request.ConnectionGroupName = connectionGroup;
                request.Timeout = TIMEOUT_IN_MS;
                request.ReadWriteTimeout = TIMEOUT_IN_MS;
                request.UserAgent = AppsConfig.AppUserAgent;
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes(content.GetBody());
                request.ContentLength = body.Length;

                using (var stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }

                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    response = (HttpWebResponse)ex.Response;
                    httpError = true;
                }

                lastHeaders = response.Headers;

                if (!httpError)
                {
                    reader = XmlReader.Create(response.GetResponseStream(), new XmlReaderSettings
                    {
                        ConformanceLevel = ConformanceLevel.Fragment,
                        DtdProcessing = DtdProcessing.Prohibit,
                        XmlResolver = null,
                        IgnoreWhitespace = true
                    });
                }
                else
                {
                    CloseResponse();
                }

                return true;
            }
            catch (Exception ex) when (ex is WebException || ex is IOException)
            {
                CloseResponse();
                throw new SocketManagerException(string.Format("Anfrage an {0} fehlgeschlagen", host.Host), ex);
            }
        }

        /// <summary>
        /// Reads the next chunk. Receiving stays true while more chunks follow; a broken answer
        /// ends the reading with Error set.
        /// </summary>
        public SpiderExchangeBufferedContent ReceiveBuffered()
        {
            var content = new SpiderExchangeBufferedContent();

            if (reader == null)
                return content;

            try
            {
                if (reader.MoveToContent() == XmlNodeType.Element)
                    content.Buffer = reader.ReadOuterXml();

                content.Receiving = reader.MoveToContent() == XmlNodeType.Element;
            }
            catch (XmlException)
            {
                content.Error = true;
                shouldReconnect = true;
            }
            catch (Exception ex) when (ex is WebException || ex is IOException)
            {
                CloseResponse();
                throw new SocketManagerException(string.Format("Empfang von {0} fehlgeschlagen", host.Host), ex);
            }

            if (!content.Receiving)
                CloseResponse();

            return content;
        }

        /// <summary>
        /// The next request goes over a new connection.
        /// </summary>
        public void ShouldReconnectOnExternalError()
        {
            shouldReconnect = true;
        }

        /// <summary>
        /// Closes the connection after an error or an HTTP error status; true if it did.
        /// </summary>
        public bool DisconnectIfNecessary()
        {
            if (!shouldReconnect && !httpError)
                return false;

            CloseResponse();
            string oldGroup = connectionGroup;
            connectionGroup = Guid.NewGuid().ToString();
            shouldReconnect = false;

            try
            {
                ServicePointManager.FindServicePoint(new Uri(host.BaseUrl)).CloseConnectionGroup(oldGroup);
            }
            catch (UriFormatException)
            {
            }

            return true;
        }

        /// <summary>
        /// True if the last answer had an HTTP error status.
        /// </summary>
        public bool CheckHttpError()
        {
            return httpError;
        }

        public string GetHttpHeaderValue(string name)
        {
            return lastHeaders == null ? null : lastHeaders[name];
        }

        private void CloseResponse()
        {
            if (reader != null)
            {
                reader.Dispose();
                reader = null;
            }

            if (response != null)
            {
                response.Close();
                response = null;
            }
        }
    }
}
