using System;
using Carbon.DataModel;
using Carbon.Logger;

namespace Carbon.ExchangeInterfaces
{
    /// <summary>
    /// The part the alternate push clients of all markets share: settings, the log, the
    /// throughput observer and the hand-over of received vehicles.
    /// </summary>
    public abstract class AlternateClientManager : AlternateClientManagerBase
    {
        protected const int MAX_NUMBER_OF_RETRIES = 5;

        protected AlternateClientManager(string softwareId, Version appVersion, string host, Action<CarContainer> carContainerFoundAction, string clientName)
        {
            clientId = softwareId;
            this.appVersion = appVersion;
            this.host = host;
            this.carContainerFoundAction = carContainerFoundAction;
            ClientName = clientName;
            Logger = new SimpleLog(clientName);
        }

        public override void StartClient()
        {
            isDisposing = false;
            isInErrorState = false;
            AttachClientEvents();
            vehicleObserverTimer = new System.Timers.Timer(VEHICLE_PER_MINUTE_TIMER_TICK_INTERVAL);
            vehicleObserverTimer.Elapsed += (sender, e) => CheckVehicleThroughput();
            vehicleObserverTimer.Start();
            Logger.WriteLog(string.Format("{0} : gestartet ({1})", ClientName, host));
        }

        public override void DisposeClient()
        {
            isDisposing = true;
            ReleaseClientEvents();

            if (vehicleObserverTimer != null)
            {
                vehicleObserverTimer.Dispose();
                vehicleObserverTimer = null;
            }

            Logger.WriteLog(string.Format("{0} : beendet", ClientName));
        }

        /// <summary> No client object is held here, so there are no client events. </summary>
        public override void AttachClientEvents()
        {
        }

        public override void ReleaseClientEvents()
        {
        }

        public override void InvokeCarContainerFoundAction(CarContainer carContainer)
        {
            recievedVehiclesFoundTotalCount++;
            recievedVehiclesFoundLastMinuteCount++;
            lastVehicleRecievedTimestamp = DateTime.Now;

            if (carContainerFoundAction != null)
                carContainerFoundAction(carContainer);
        }

        public override void OnClientException(Exception exception)
        {
            ManageClientException(exception, MAX_NUMBER_OF_RETRIES);
        }
    }
}
