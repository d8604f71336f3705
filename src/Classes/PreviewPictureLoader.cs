/*
 * Starts a background fetch of pictures or missing ad data for a vehicle, choosing the route by
 * its market. Mobile vehicles go as a job through MobileInterfaceBridgeVehicles; Autoscout24 and
 * EbayKleinanzeigen vehicles run on ThreadRepo's pool. Every route reports back through
 * PictureSearchEventEventFinishedEvent, which forwards the vehicle to PicturesReloadedAction, and
 * routes its log events to ErrorLogging.
 */
using Carbon.DataModel;
using Carbon.ExchangeInterfaces.eBayKleinanzeigen;
using Carbon.InterfaceBridge;
using Carbon.Storage.Repositories;
using Carbon.ThreadManaging;
using Carbon.Logger;
using MobileLookupData.Enums;
using System;


namespace Carbon.Classes
{
    public class PreviewPictureLoader
    {
        public Action<CarContainer> PicturesReloadedAction { get; set; }

        /// <summary>
        /// Returns right after queuing the work; vehicles of any other market are ignored without
        /// logging.
        /// </summary>
        public void SearchMissingInformationsAsync(CarContainer carContainer)
        {
            if (carContainer.Market == VehicleMarket.Mobile)
            {
                MobileMissingDataSearch(carContainer);
            }
             else if (carContainer.Market == VehicleMarket.Autoscout24)
            {
                 AutoscoutPictureSearch(carContainer);
            }
            else if (carContainer.Market == VehicleMarket.EbayKleinanzeigen)
            {
                KlebayPictureSearch(carContainer);
            }
        }

        private void AutoscoutPictureSearch(CarContainer carContainer)
        {
            AutoscoutInterface autoscoutInterface = new AutoscoutInterface();

            autoscoutInterface.WriteLogEvent += WriteLogEvent;
            autoscoutInterface.MyReturnFromPictureSearch += PictureSearchEventEventFinishedEvent;
            // A fresh interface object is created per call, and its subscriptions keep this loader
            // reachable until the pooled work finishes.
            ThreadRepo.Instance.AddToThreadPool(() => autoscoutInterface.ReadAutoscoutPicturesEx(carContainer), "ReadAutoscoutPicturesEx", false, true);
        }

        private void MobileMissingDataSearch(CarContainer carContainer)
        {
            MobileInterfaceBridgeJob job = new MobileInterfaceBridgeJob();
            job.Type = MobileInterfaceBridgeJob.Jobs.GetAdReduced;
            job.Vehicle = carContainer;
            job.ReturnFromPictureSearchEvent += PictureSearchEventEventFinishedEvent;
            job.WriteLogEvent += WriteLogEvent;
            MobileInterfaceBridgeVehicles.Add(job);
    
        }

        private void KlebayPictureSearch(CarContainer carContainer)
        {
            EbayKleinanzeigenPictureSearch klebayPictureSearch = new EbayKleinanzeigenPictureSearch();
            klebayPictureSearch.Container = carContainer;
            klebayPictureSearch.ReturnFromPictureSearchEvent += PictureSearchEventEventFinishedEvent;
            klebayPictureSearch.WriteLogEvent += WriteLogEvent;

            ThreadRepo.Instance.AddToThreadPool(() => klebayPictureSearch.ReadKlebayPictures(), "ReadKlebayPictures", false, true);
        }

        /// <summary>
        /// The action runs synchronously on whatever thread raises the completion event; with no
        /// action set, the result is dropped.
        /// </summary>
        private void PictureSearchEventEventFinishedEvent(CarContainer carContainerParam)
        {
            if (PicturesReloadedAction != null)
            {
                PicturesReloadedAction(carContainerParam);
            }
        }

        /// <summary>
        /// Every log event is recorded as an exception entry, whatever its content.
        /// </summary>
        private void WriteLogEvent(string method, string log, string exception)
        {
            ErrorLogging.GetInstance().WriteLogException(method, log, exception);
        }
    }
}
