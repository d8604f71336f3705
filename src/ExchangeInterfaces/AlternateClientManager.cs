/*
 * Keeps one ARClient connection per market open against the push server, hands each received car
 * to the market subclass's ConvertCar and passes the result on through
 * InvokeCarContainerFoundAction. StartClient connects and starts the throughput observer;
 * DisposeClient stops both. Connection errors schedule a one-shot reconnect timer, and clientLock
 * with isDisposing makes sure a reconnect that fires after disposal creates no new client.
 */
using System;
using System.Threading;
using Carbon.DataModel;
using Carbon.Logger;

namespace Carbon.ExchangeInterfaces
{
    /// <summary>
    /// The part the alternate push clients of all markets share: the ARClient connection to the
    /// push server, the reconnects after errors, the throughput observer and the hand-over of
    /// received vehicles.
    /// </summary>
    public abstract class AlternateClientManager : AlternateClientManagerBase
    {
        /// <summary>
        /// Limit for reconnects after the server refuses the client id (ARClient.IDException);
        /// other errors always reconnect.
        /// </summary>
        protected const int MAX_NUMBER_OF_RETRIES = 5;
        /// <summary>
        /// Guards client, reconnectTimer and isDisposing between the caller's thread and the
        /// reconnect timer's thread.
        /// </summary>
        private readonly object clientLock = new object();
        protected ARClient.Client client;
        private Timer reconnectTimer;

        protected AlternateClientManager(string softwareId, Version appVersion, string host, Action<CarContainer> carContainerFoundAction, string clientName)
        {
            clientId = softwareId;
            this.appVersion = appVersion;
            this.host = host;
            this.carContainerFoundAction = carContainerFoundAction;
            ClientName = clientName;
            Logger = new SimpleLog(clientName);
        }

        /// <summary> Wait before a new connection after an error. </summary>
        internal int RetryDelayInMs { get; set; } = 10000;

        /// <summary> The push server's channel of the market. </summary>
        protected abstract string Channel { get; }

        protected abstract CarContainer ConvertCar(ARClient.Car car);

        public override void StartClient()
        {
            isDisposing = false;
            isInErrorState = false;
            Connect();
            // The observer calls CheckVehicleThroughput on each tick, using the counters raised in
            // InvokeCarContainerFoundAction.
            vehicleObserverTimer = new System.Timers.Timer(VEHICLE_PER_MINUTE_TIMER_TICK_INTERVAL);
            vehicleObserverTimer.Elapsed += (sender, e) => CheckVehicleThroughput();
            vehicleObserverTimer.Start();
            Logger.WriteLog(string.Format("{0} : gestartet ({1})", ClientName, host));
        }

        private void Connect()
        {
            lock (clientLock)
            {
                // A reconnect timer that fires after DisposeClient finds isDisposing set and
                // returns without building a new client.
                if (isDisposing)
                    return;
                // Each connect builds a new client, so events are attached before Connect and the
                // Connected event cannot be missed.
                client = new ARClient.Client(host, clientId, appVersion, Channel);
                AttachClientEvents();
                client.Connect();
            }
        }

        public override void DisposeClient()
        {
            lock (clientLock)
            {
                // Set inside the lock so a running OnClientException or Connect sees it and
                // schedules or opens nothing more.
                isDisposing = true;
                reconnectTimer?.Dispose();
                if (client != null)
                {
                    // Events are detached before Dispose so the closing client raises no callbacks
                    // into this manager.
                    ReleaseClientEvents();
                    client.Dispose();
                    client = null;
                }
            }

            if (vehicleObserverTimer != null)
            {
                vehicleObserverTimer.Dispose();
                vehicleObserverTimer = null;
            }

            Logger.WriteLog(string.Format("{0} : beendet", ClientName));
        }

        public override void AttachClientEvents()
        {
            client.Connected += OnClientConnected;
            client.CarReceived += OnCarReceived;
            client.ClientException += OnClientException;
        }

        public override void ReleaseClientEvents()
        {
            client.Connected -= OnClientConnected;
            client.CarReceived -= OnCarReceived;
            client.ClientException -= OnClientException;
        }

        private void OnClientConnected()
        {
            isInErrorState = false;
            Logger.WriteLog(string.Format("{0} : verbunden", ClientName));
        }

        private void OnCarReceived(ARClient.Car car)
        {
            try
            {
                CarContainer carContainer = ConvertCar(car);
                if (carContainer != null)
                    InvokeCarContainerFoundAction(carContainer);
            }
            catch (Exception ex)
            {
                // A car that fails to convert is logged with its id and dropped; the feed keeps
                // running.
                ErrorLogging.GetInstance().WriteLogException(ClientName + ":ConvertCar", car.ID.ToString(), ex.Message);
            }
        }

        public override void InvokeCarContainerFoundAction(CarContainer carContainer)
        {
            recievedVehiclesFoundTotalCount++;
            recievedVehiclesFoundLastMinuteCount++;
            lastVehicleRecievedTimestamp = DateTime.Now;

            if (carContainerFoundAction != null)
                carContainerFoundAction(carContainer);
        }

        /// <summary>
        /// Connects anew after RetryDelayInMs, unless the server has refused the id more often than
        /// MAX_NUMBER_OF_RETRIES allows.
        /// </summary>
        public override void OnClientException(Exception exception)
        {
            // Decided from retryInitCount as it stands before ManageClientException; e.g. with an
            // IDException a count of 4 still retries, 5 does not.
            bool retry = !(exception is ARClient.IDException) || retryInitCount < MAX_NUMBER_OF_RETRIES;
            ManageClientException(exception, MAX_NUMBER_OF_RETRIES);

            lock (clientLock)
            {
                if (retry && !isDisposing)
                {
                    reconnectTimer?.Dispose();
                    // Period Infinite makes the timer fire once; the previous timer is disposed
                    // first so only one reconnect is pending.
                    reconnectTimer = new Timer(state => Connect(), null, RetryDelayInMs, Timeout.Infinite);
                }
            }
        }
    }
}
