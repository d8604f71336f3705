using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using Carbon.Configs;
using Carbon.MIB6AdService;
using Carbon.Storage.Repositories;

namespace Carbon.InterfaceBridge
{
    /// <summary>
    /// Works off the mobile.de interface bridge jobs: for each job the bridge's ad service
    /// (AppsConfig.Host_InterfaceBridge) is asked for the reduced ad of the vehicle, whose pictures
    /// (and phone number, when the vehicle has none) are put on the vehicle before the job's
    /// ReturnFromPictureSearchEvent is raised. An error is told through the job's WriteLogEvent.
    /// </summary>
    public class MobileInterfaceBridgeManagingWorker : Carbon.Classes.ManageableWorker.ManageableWorker
    {
        public MobileInterfaceBridgeManagingWorker() : base("MobileInterfaceBridgeManagingWorker", 250)
        {
        }

        protected override void DoWork()
        {
            MobileInterfaceBridgeJob job;
            while (!StopRequested && (job = MobileInterfaceBridgeVehicles.GetNextAndRemove()) != null)
            {
                if (job.Type == MobileInterfaceBridgeJob.Jobs.GetAdReduced)
                    GetAdReduced(job);
            }
        }

        private void GetAdReduced(MobileInterfaceBridgeJob job)
        {
            try
            {
                AdServiceSoapClient client = new AdServiceSoapClient(new BasicHttpBinding(), new EndpointAddress(AppsConfig.Host_InterfaceBridge));
                Header header = new Header { ClientID = AppsConfig.SoftwareId, ClientKey = AppsConfig.SoftwareKey, ClientToken = string.Empty, ClientV = Versionnumber.FileVersion };
                AdParameters parameters = new AdParameters { AdDestination = AdDestinationTypes.Mobile, AdDestinationSpecified = true, Keys = new[] { job.Vehicle.carid } };
                AdResults result = client.GetAdReduced(header, parameters).FirstOrDefault(x => x.Key == job.Vehicle.carid);
                client.Close();

                if (result == null || result.ExceptionType != BridgeExceptionType.None)
                {
                    job.RaiseWriteLog("MobileInterfaceBridgeManagingWorker:GetAdReduced", job.Vehicle.carid, result == null ? "Keine Antwort" : result.ExceptionType + " " + result.ExceptionMessage);
                    return;
                }

                XElement ad = XElement.Parse(result.ReturnedBuffer);
                job.Vehicle.picturelist.Clear();
                job.Vehicle.picturelist.AddRange(ad.Descendants("image").Select(x => (string)x.Attribute("url")));
                if (string.IsNullOrEmpty(job.Vehicle.telefon))
                    job.Vehicle.telefon = (string)ad.Element("phone") ?? string.Empty;
                job.RaiseReturnFromPictureSearch();
            }
            catch (Exception ex)
            {
                job.RaiseWriteLog("MobileInterfaceBridgeManagingWorker:GetAdReduced", job.Vehicle.carid, ex.Message);
            }
        }
    }
}
