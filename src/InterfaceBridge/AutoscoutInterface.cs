using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Carbon.Configs;
using Carbon.DataModel;
using Carbon.Storage.Repositories;

namespace Carbon.InterfaceBridge
{
    /// <summary>
    /// Reads an AutoScout24 listing page (AppsConfig.MarketPageBase_AS24 plus the path of the
    /// vehicle's carurl): its pictures, and the phone number on one of four page variants (print
    /// layout of the de, eu and pl sites, normal de page). Each read_autoscout_telnumber_* method
    /// runs as a thread of its own with the vehicle as argument; the first of them to find the
    /// number marks the vehicle as called, raises CallOffererMakeCallEvent with it and then tells
    /// RemoveThread, which ends the other lookups. A lookup that finds nothing just ends.
    /// </summary>
    public class AutoscoutInterface
    {
        private static readonly Regex PrintPhone = new Regex("<span class=\"phone\">([^<]+)</span>");
        private static readonly Regex TelLink = new Regex("href=\"tel:([^\"]+)\"");
        private static readonly Regex Picture = new Regex("<img class=\"gallery-picture\" src=\"([^\"]+)\"");

        public delegate void MakeCallDelegate(CarContainer vehicle, string phoneNumber);
        public delegate void WriteLogDelegate(string method, string info, string message);
        public delegate void RemoveThreadDelegate(Thread thread);
        public delegate void ReturnFromPictureSearchDelegate(CarContainer vehicle);

        public event MakeCallDelegate CallOffererMakeCallEvent;
        public event WriteLogDelegate WriteLogEvent;
        public event RemoveThreadDelegate RemoveThread;
        public event ReturnFromPictureSearchDelegate MyReturnFromPictureSearch;

        public void read_autoscout_telnumber_de_print(object vehicle)
        {
            ReadTelNumber(vehicle as CarContainer, string.Empty, PrintPhone);
        }

        public void read_autoscout_telnumber_eu_print(object vehicle)
        {
            ReadTelNumber(vehicle as CarContainer, "/eu", PrintPhone);
        }

        public void read_autoscout_telnumber_pl_print(object vehicle)
        {
            ReadTelNumber(vehicle as CarContainer, "/pl", PrintPhone);
        }

        public void read_autoscout_telnumber_de_norm(object vehicle)
        {
            ReadTelNumber(vehicle as CarContainer, string.Empty, TelLink);
        }

        /// <summary>
        /// Hands the vehicle to the AutoScout24 interface worker, which reads its pictures and then
        /// raises MyReturnFromPictureSearch.
        /// </summary>
        public void ReadAutoscoutPicturesEx(CarContainer vehicle)
        {
            AutoscoutInterfaceVehicles.Add(new AutoscoutInterfaceJob { Vehicle = vehicle, Interface = this });
        }

        /// <summary> Replaces the vehicle's pictures by those of its page. </summary>
        internal void ReadAutoscoutPictures(CarContainer vehicle)
        {
            try
            {
                string page = LoadPage(vehicle, string.Empty, false);
                vehicle.picturelist.Clear();
                vehicle.picturelist.AddRange(Picture.Matches(page).Cast<Match>().Select(x => WebUtility.HtmlDecode(x.Groups[1].Value)));
                MyReturnFromPictureSearch?.Invoke(vehicle);
            }
            catch (Exception ex)
            {
                WriteLogEvent?.Invoke("AutoscoutInterface:ReadAutoscoutPictures", vehicle.carurl, ex.Message);
            }
        }

        private void ReadTelNumber(CarContainer vehicle, string site, Regex phonePattern)
        {
            try
            {
                Match match = phonePattern.Match(LoadPage(vehicle, site, phonePattern == PrintPhone));
                if (!match.Success)
                    return;
                // The lookups of one vehicle run side by side: the first to find the number dials it.
                lock (vehicle)
                {
                    if (vehicle.Called)
                        return;
                    vehicle.Called = true;
                }
                if (CallOffererMakeCallEvent != null)
                    CallOffererMakeCallEvent(vehicle, WebUtility.HtmlDecode(match.Groups[1].Value).Trim());
                if (RemoveThread != null)
                    RemoveThread(Thread.CurrentThread);
            }
            catch (Exception ex)
            {
                if (WriteLogEvent != null)
                    WriteLogEvent("AutoscoutInterface:ReadTelNumber" + site, vehicle == null ? string.Empty : vehicle.carurl, ex.Message);
            }
        }

        private static string LoadPage(CarContainer vehicle, string site, bool print)
        {
            string url = AppsConfig.MarketPageBase_AS24.TrimEnd('/') + site + new Uri(vehicle.carurl).AbsolutePath + (print ? "?print=true" : string.Empty);
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.UserAgent] = AppsConfig.AppUserAgent;
                return client.DownloadString(url);
            }
        }
    }
}
