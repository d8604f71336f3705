using System.Threading;
using Carbon.DataModel;

namespace Carbon.InterfaceBridge
{
    /// <summary>
    /// Looks up the phone number of an AutoScout24 listing on one of its page variants; each
    /// read_autoscout_telnumber_* method runs as a thread of its own with the vehicle as argument
    /// and tells RemoveThread when it ends.
    /// </summary>
    public class AutoscoutInterface
    {
        public delegate void MakeCallDelegate(CarContainer vehicle, string phoneNumber);
        public delegate void WriteLogDelegate(string method, string info, string message);
        public delegate void RemoveThreadDelegate(Thread thread);

        public event MakeCallDelegate CallOffererMakeCallEvent;
        public event WriteLogDelegate WriteLogEvent;
        public event RemoveThreadDelegate RemoveThread;

        public void read_autoscout_telnumber_de_print(object vehicle)
        {
            ReadTelNumber(vehicle as CarContainer);
        }

        public void read_autoscout_telnumber_eu_print(object vehicle)
        {
            ReadTelNumber(vehicle as CarContainer);
        }

        public void read_autoscout_telnumber_pl_print(object vehicle)
        {
            ReadTelNumber(vehicle as CarContainer);
        }

        public void read_autoscout_telnumber_de_norm(object vehicle)
        {
            ReadTelNumber(vehicle as CarContainer);
        }

        /// <summary>
        /// Dials a number the vehicle already carries; ends by removing the thread.
        /// </summary>
        private void ReadTelNumber(CarContainer vehicle)
        {
            try
            {
                if (vehicle != null && !string.IsNullOrEmpty(vehicle.telefon) && CallOffererMakeCallEvent != null)
                    CallOffererMakeCallEvent(vehicle, vehicle.telefon);
            }
            catch (System.Exception ex)
            {
                if (WriteLogEvent != null)
                    WriteLogEvent("AutoscoutInterface:ReadTelNumber", vehicle == null ? string.Empty : vehicle.carurl, ex.Message);
            }
            finally
            {
                if (RemoveThread != null)
                    RemoveThread(Thread.CurrentThread);
            }
        }
    }
}
