/*
 * Connects the alternate push client base to the Kleinanzeigen channel: it passes the channel name
 * "kleinanzeigen" and turns each ARClient.Car given to ConvertCar into a CarContainer. The
 * constructor only forwards its arguments.
 */
using System;
using Carbon.DataModel;

namespace Carbon.ExchangeInterfaces.eBayKleinanzeigen
{
    /// <summary>
    /// Receives the eBay Kleinanzeigen vehicles that the alternate push feed sends.
    /// </summary>
    public class AlternateEbayClientManager : AlternateClientManager
    {
        /// <summary>
        /// One converter per manager, reused for every car that ConvertCar receives.
        /// </summary>
        private readonly AlternateEbayCarConverter converter = new AlternateEbayCarConverter();

        public AlternateEbayClientManager(string softwareId, Version appVersion, string host, Action<CarContainer> carContainerFoundAction, string clientName)
            : base(softwareId, appVersion, host, carContainerFoundAction, clientName)
        {
        }

        protected override string Channel { get { return "kleinanzeigen"; } }

        protected override CarContainer ConvertCar(ARClient.Car car)
        {
            return converter.ConvertToCarContainer(car);
        }
    }
}
