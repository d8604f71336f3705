/*
 * Runs one request cycle against a remote vehicle exchange per SearchVehicles call, which is
 * called repeatedly. Each call prepares the request content and waits out the remainder of the
 * cycle. Unless the API is locked, it then sends the request and reads and parses the buffered
 * response in chunks, raising FoundVehicleEvent for each vehicle the parser reports. The response
 * header then drives error handling, decides whether the next request is a resend, and updates the
 * last id, token and request count that RequestContent keeps across cycles. Error codes can lock
 * this instance, or with code 515 lock every instance through a shared flag and post an
 * AppShutdown notification.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Carbon.Configs;
using Carbon.Classes.Network.ManagedSockets;
using Carbon.ExchangeInterfaces.Base.Network;
using Carbon.ExchangeInterfaces.Base.Parser;
using Carbon.Logger;
using MobileLookupData.Enums;

namespace Carbon.ExchangeInterfaces.Base
{
    public abstract class SpiderExchangeBase
    {

        private const int EXCHANGE_SLEEP_TIME = 250; // Zeit zwischen den einzelnen Exchange-Anfrage-Zyklen
        /// <summary>
        /// Serves as the fixed wait while the API is locked and as the one-time pause after HTTP
        /// errors and 2xx or 3xx codes; it is also the default extra sleep added to every cycle.
        /// </summary>
        private const int ERROR_SLEEP_TIME = 5000;
        /// <summary>
        /// The constructor replaces this initializer's 250 with 100.
        /// </summary>
        private int minSleepTime = 250;


        /// <summary>
        /// Measures the time from the last send to the start of the next cycle; SearchVehicles
        /// subtracts it from the planned cycle length.
        /// </summary>
        public Stopwatch CycleWatchPostSend = new Stopwatch();

        protected SpiderExchangeHost Host;
        private SpiderExchangeParserBase Parser;

        private int exchangeSleepTimeInMilliseconds;

        /// <summary>
        /// Protection for APIs
        /// </summary>
        private int additionalSleepTime;

        private SpiderExchangeHttpRequest RequestManager;
        private SpiderExchangeRequestContent RequestContent;

        /// <summary>
        /// Set by 4xx and 5xx error codes; no code in this class sets it back to false.
        /// </summary>
        private bool APILocked;

        /// <summary>
        /// True when the last response held vehicles but no last database id; such a cycle keeps
        /// LastId and Token unchanged unless LastId is 0.
        /// </summary>
        private bool IsResend;

        /// <summary>
        /// One-shot pause: GetErrorSleepTimeAndReset reads and zeroes it, so it lengthens only the
        /// next wait.
        /// </summary>
        private int errorSleepTime;

        private int parseProcessingTimeInMilliseconds;
        private Stopwatch parsingStopwatch = new Stopwatch();

        public delegate void FoundVehicle(Carbon.DataModel.CarContainer vehicle);

        #region Properties
        
        public FoundVehicle FoundVehicleEvent { get; set; }
        public ManualResetEvent ResetEvent { get; private set; }
        /// <summary>
        /// Receives the market and the header's APIDelay after every parsed response; APIDelay is
        /// -1 when the header did not set it.
        /// </summary>
        public Action<VehicleMarket, int> APIDelayAction { get; set; }
        #endregion

        #region Constructor
        protected SpiderExchangeBase(SpiderExchangeHost host, SpiderExchangeParserBase parser) : this(host, parser, EXCHANGE_SLEEP_TIME) { }

        protected SpiderExchangeBase(SpiderExchangeHost host, SpiderExchangeParserBase parser, int exchangeSleepTimeInMs)
        {
            this.Host = host;
            this.Parser = parser;
            this.exchangeSleepTimeInMilliseconds = exchangeSleepTimeInMs;
            // The request manager and request content created here live as long as the object, so
            // the id, token and counters carry over between cycles.
            this.RequestManager = new SpiderExchangeHttpRequest(host);
            this.RequestContent = new SpiderExchangeRequestContent(
                AppsConfig.SoftwareId,
                AppsConfig.SoftwareKey);
            ResetEvent = new ManualResetEvent(false);
            // Added to the base sleep in every regular cycle, not only after errors.
            additionalSleepTime = ERROR_SLEEP_TIME;
            // The shortest wait between two requests, also when a cycle took longer than planned.
            minSleepTime = 100;
        }


        #endregion

        #region Methods

        /// <summary>
        /// Fragt für ein HostObj Fahrzeuge von der Schnittstelle ab.
        /// </summary>
        public void SearchVehicles()
        {
            // XML-Parser zurücksetzen
            Parser.ResetForNextXML();
            //1. Aktuelle Anfrage vorbereiten

            /***********************************************************
            * Alle anderen Anfragen und Empfänge, sowie Verarbeitungen finden 
            * im Hintergrund statt!
            * */

            // Wenn das letzte Ergebnis mehr als den letzten DB-Eintrag
            // beinhaltet, dann ist das aktuelle Ergebnis gleich, siehe Resend.
            RequestContent.RefreshValues(IsResend, Host.Market);

            // Stopping here freezes the time since the previous send; on the first call the
            // stopwatch has never run, so it reads 0 and the full cycle length is waited.
            CycleWatchPostSend.Stop();
            WaitUntilNextCycle((int)CycleWatchPostSend.ElapsedMilliseconds);

            // Checked again after the wait, so a lock set through the shared flag during the sleep
            // still prevents sending.
            if (!this.IsApiLocked())
            {
                // Nur Anfragen und Empfängen wenn die API nicht gesperrt ist.
                bool isSend = false;
                SpiderResponseHeader currentResponseHeader = null;

                try
                {
                    // XML-Request senden
                    isSend = SendRequest();

                    // Vorbereitung für nächste Request-Cycle-Berechnung
                    CycleWatchPostSend.Reset();
                    // The stopwatch restarts right after sending, so the time spent receiving and
                    // parsing counts toward the next cycle's wait.
                    CycleWatchPostSend.Start();

                    if (isSend)
                    {
                        // XML-Response empfangen
                        currentResponseHeader = ReceiveSpiderResponse();
                    }
                }
                catch (SocketManagerException socketManagerEx)
                {
                    // Socket failures also ask the request manager to reconnect, while other
                    // exceptions are only logged. In both cases isSend keeps its last value, so a
                    // failure after a successful send still runs the checks below.
                    RequestManager.ShouldReconnectOnExternalError();
                    ErrorLogging.GetInstance().WriteLogException(
                        "SpiderExchangeBase, SearchVehicles",
                        String.Format("{0} tritt für [{1}] auf.", "SocketManagerException", Host.Market),
                        String.Format("{0}\n\n{1}", socketManagerEx.Message, socketManagerEx.InnerException));
                }
                catch (Exception ex)
                {
                    ErrorLogging.GetInstance().WriteLogException(
                        "SpiderExchangeBase, SearchVehicles",
                        String.Format("{0} tritt für [{1}] auf.", "Exception", Host.Market),
                        String.Format("{0}\n\n{1}", ex.Message, ex.InnerException));
                }

                if (isSend)
                {
                    // Fehlercode auslesen und ggf. eine Sperrung im restlichen Prozess durchführen (Bsp: 515)
                    // Fehlercode 515 führt zu einem AppShutdown.

                    if (RequestManager.DisconnectIfNecessary())
                    {
                        // The 5000 ms pause for the next cycle is set only when both calls return
                        // true.
                        if (RequestManager.CheckHttpError())
                        {
                            this.errorSleepTime = ERROR_SLEEP_TIME;
                        }
                    }

                    if (currentResponseHeader != null)
                    {
                        if (currentResponseHeader.ErrorCode != null)
                        {
                            CheckError((int)currentResponseHeader.ErrorCode);
                        }

                        // Example: a header with 12 vehicles and LastDbId 0 makes this a resend; a
                        // header with LastDbId 4711, or with no vehicles, does not.
                        IsResend = !currentResponseHeader.LastDbIdFound && currentResponseHeader.VehicleCount > 0;

                        // Falls der erneut ausgeführt wird oder
                        // dem die Anzahl des letzten Werts überschritten wird
                        //
                        // ODER
                        //
                        // Falls der letzte Request einen Token (Session-ID) bekommen hat.
                        if (!IsResend || RequestContent.LastId == 0)
                        {
                            // Letzte ID und Token setzen
                            RequestContent.LastId = currentResponseHeader.LastDbId;
                            // The token hashes, through Md5Generator, the software id, execution
                            // time, last path and request count concatenated in that order; the
                            // count is incremented only together with a new token.
                            RequestContent.Token = this.GenerateToken(RequestContent.SoftwareId, currentResponseHeader.ExecutionTime, RequestContent.LastPath, RequestContent.RequestCount);
                            RequestContent.RequestCount++;
                        }

                        // Sperrt das Programm für angegeben Dauer
                        if (APIDelayAction != null)
                            APIDelayAction(Host.Market, currentResponseHeader.APIDelay);
                    }

                    // Runs after every sent cycle, whether or not a header was parsed, but acts
                    // only after code 272 has set the flag.
                    this.UpdateServerCounts();
                }
            }
        }

        public override string ToString()
        {
            return Host.GetSource();
        }

        private bool SendRequest()
        {
            return RequestManager.Send(RequestContent);
        }

        private SpiderResponseHeader ReceiveSpiderResponse()
        {
            SpiderResponseHeader responseHeader =null;

            parseProcessingTimeInMilliseconds = 0;
            SpiderExchangeBufferedContent response = null;

            parsingStopwatch.Reset();
            parsingStopwatch.Start();

            do
            {
                
                // Receiving continues while the manager reports more data; empty or failed chunks
                // are skipped without ending the loop.
                response = RequestManager.ReceiveBuffered();

                if (!string.IsNullOrEmpty(response.Buffer) && !response.Error)
                {
                    // The callback forwards each parsed vehicle to FoundVehicleEvent and does
                    // nothing while it is null.
                    var result = Parser.Parse(response.Buffer, (v) => { FoundVehicleEvent?.Invoke(v);});

                    if (result.IsValid)
                    {
                        if (result.ExchangeHeader != null)
                        {
                            // When several chunks carry a header, the last valid one wins; null is
                            // returned if none did, and SearchVehicles then skips its header
                            // checks.
                            responseHeader = result.ExchangeHeader;
                            if (!string.IsNullOrEmpty(result.ExchangeHeader.ExecutionTime))
                            {
                                
                                // A debug record is stored only for headers that carry an
                                // execution time.
                                Carbon.Storage.Repositories.Debug.Add(
                                    Host.GetSource(),
                                    Host.Host,
                                    Carbon.Helpers.FormatHelper.GetEmptyNullableText(result.ExchangeHeader.ErrorCode),
                                    result.ExchangeHeader.ExecutionTime);
                                
                            }
                        }
                    }
                    else
                    {
                        /***************************************************************
                        * Einzelne Fahrzeug-Buffer verhalten sich natürlich auch
                        * invalide. Einmalige Reconnect bei invalid.
                        * */

                        RequestManager.ShouldReconnectOnExternalError();
                    }
                }

            } while (response.Receiving);

            parsingStopwatch.Stop();
            // Because the field is set to 0 above, it ends up holding only this receive's elapsed
            // time.
            parseProcessingTimeInMilliseconds += (int)parsingStopwatch.ElapsedMilliseconds;

            return responseHeader;
        }

        private string GenerateToken(string softwareId, string executionTime, string urlExtension, int requestCount)
        {
            string token = String.Format("{0}{1}{2}{3}",
                softwareId,
                executionTime,
                urlExtension,
                requestCount);

            return new Helpers.Md5Generator().GetMd5Hash(token);
        }


        /// <summary>
        /// Codes 100 to 199 change nothing. 2xx and 3xx set a 5000 ms pause for the next cycle; 272
        /// also flags a server count update, and 3xx resets the last id. 4xx and 5xx lock this
        /// instance, and 515 also locks all instances through the shared flag and posts a shutdown
        /// notification. Codes below 100 or from 600 up are only logged, and only in debug builds
        /// or with enhanced logging.
        /// </summary>
        private void CheckError(int errorCode)
        {
            /*
              Error Codes:
              1xx - kein Fehler
              2xx - Informatives
              3xx - XML-Request muss wiederholt werden
              4xx - API gesperrt => Kleiner Cache erforderlich
              5xx - API gesperrt => Großer Cache erforderlich
              */
            if (errorCode < 100 || errorCode >= 200)
            {
                if (errorCode >= 200 && errorCode < 300)
                {
                    if (errorCode == 272)
                    {
                        RequestContent.ShouldUpdateServerCounts = true;
                    }

                    // Speed Wert zurücksetzen
                    errorSleepTime = ERROR_SLEEP_TIME;
                }
                else if (errorCode >= 300 && errorCode < 400)
                {
                    // XML-Request muss wiederholt werden.
                    RequestContent.ResetLastId();

                    // Speed Wert zurücksetzen
                    errorSleepTime = ERROR_SLEEP_TIME;
                }
                else if (errorCode >= 400 && errorCode < 600)
                {
                    // API gesperrt.
                    APILocked = true;

                    if (errorCode == 515)
                    {
                        AppsConfig.isSpiderExchangeLocked = true;
                        Carbon.App.NotificationCenter.Notify(Carbon.App.NotificationCenter.Notification.AppShutdown);
                    }
                }
                else if (AppsConfig.IsDebugBuild || VO.Classes.PluginManager.HasEnhancedLogging)
                {
                    ErrorLogging.GetInstance().WriteLogMessage(string.Format("{0}->(SpiderExchangeBase):CheckError", GetType().Name), string.Format("Unbekannten ErrorCode erhalten!\r\nErrorCode: {0}", errorCode));
                }
            }
        }

        /// <summary>
        /// Setzt die CountSum und NegCountSum im RequestHeader des RequestContents,
        /// wenn der HTTP Response Header ein X-Server Ergebnis liefert und der Parser dies
        /// warsheinlich parst.
        /// </summary>
        private void UpdateServerCounts()
        {
            // The flag is cleared before the header is read, so a missing or invalid X-Server
            // value is not retried on later cycles.
            if (RequestContent.ShouldUpdateServerCounts)
            {
                // War das vorletzte Ergebnis ein invalides Ergebnis?
                // => auch HTTP Header vom letzten Request überprüfen und evtl. ServerCounts setzen.
                RequestContent.ShouldUpdateServerCounts = false;
                string serverContentString = RequestManager.GetHttpHeaderValue("X-Server");
                if (serverContentString != null)
                {
                    SpiderExchangeParserHeaderResult result = Parser.ParseXServerHeader(serverContentString);
                    if (result.IsValid)
                    {
                        // A valid X-Server header overwrites the locally counted request and
                        // connection counts.
                        RequestContent.RequestCount = result.RequestCount;
                        RequestContent.ConnectionCount = result.ConnectionCount;
                    }
                }
            }

        }

        private int GetErrorSleepTimeAndReset()
        {
            int re = this.errorSleepTime;
            errorSleepTime = 0;
            return re;
        }

        /// <summary>
        /// Combines this instance's lock with the application-wide flag that code 515 sets from any
        /// instance.
        /// </summary>
        private bool IsApiLocked()
        {
            bool isLocked = this.APILocked;
            if (!isLocked && AppsConfig.isSpiderExchangeLocked)
            {
                isLocked = AppsConfig.isSpiderExchangeLocked;
            }
            return isLocked;
        }

        #region Speed Up
        /// <summary>
        /// Priority order: API locked → 5000 ms; a pending error pause → that pause; otherwise the
        /// base plus extra sleep minus time already spent. Example: 5250 - 1200 ms spent → wait
        /// 4050 ms. If more time was spent, it still waits minSleepTime (100 ms).
        /// </summary>
        private void WaitUntilNextCycle(int cycletimeInMs)
        {
            int sleepTime;
            if(this.IsApiLocked())
            {
                sleepTime = ERROR_SLEEP_TIME;
            }
            else
            {
                int errorSleepTime = GetErrorSleepTimeAndReset();
                if(errorSleepTime > 0)
                {
                    sleepTime = errorSleepTime;
                }
                else
                {
                    int cycleSleepTime = exchangeSleepTimeInMilliseconds + additionalSleepTime;
                    if (cycletimeInMs > cycleSleepTime - minSleepTime)
                    {
                        sleepTime = minSleepTime;
                    }
                    else
                    {
                        sleepTime = cycleSleepTime - cycletimeInMs;
                    }
                }
            }
           
            if (sleepTime > 0)
            {
                // WaitOne returns early once ResetEvent is signalled, and since nothing in this
                // class resets it, every later wait then returns at once.
                ResetEvent.WaitOne(sleepTime);
            }
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Parsed response header. LastDbId only ever grows: setting 50 and then 30 leaves 50, and
    /// LastDbIdFound is true only once a value above 0 has been set. ErrorCode stays null and
    /// APIDelay stays -1 unless the parser sets them.
    /// </summary>
    public class SpiderResponseHeader
    {
        int _LastDbId;
        public int? ErrorCode { get; set; }

        public int LastDbId
        {
            get
            {
                return _LastDbId;
            }
            set
            {
                if (value > _LastDbId)
                {
                    this._LastDbId = value;
                }
            }
        }

        public bool LastDbIdFound
        {
            get
            {
                return LastDbId > 0;
            }
        }

        public string ExecutionTime { get; set; }

        public int VehicleCount { get; set; }

        public int APIDelay { get; set; }
        public SpiderResponseHeader()
        {
            APIDelay = -1;
            ErrorCode = null;
        }

        public bool FieldsParsed()
        {
            return !string.IsNullOrEmpty(ExecutionTime) && VehicleCount > 0;
        }
    }
}
