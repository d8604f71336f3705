/*
 * Connects the alternate push client base to the mobile.de channel: it passes the channel name
 * "mobile" and turns each ARClient.Car given to ConvertCar into a CarContainer. The constructor
 * only forwards its arguments.
 */
using System;
using Carbon.DataModel;

namespace Carbon.ExchangeInterfaces.Mobile
{
    /// <summary>
    /// Receives the mobile.de vehicles that the alternate push feed sends.
    /// </summary>
    public class AlternateMobileClientManager : AlternateClientManager
    {
        /// <summary>
        /// One converter per manager, reused for every car that ConvertCar receives.
        /// </summary>
        private readonly AlternateMobileCarConverter converter = new AlternateMobileCarConverter();

        public AlternateMobileClientManager(string softwareId, Version appVersion, string host, Action<CarContainer> carContainerFoundAction, string clientName)
            : base(softwareId, appVersion, host, carContainerFoundAction, clientName)
        {
        }

        protected override string Channel { get { return "mobile"; } }

        protected override CarContainer ConvertCar(ARClient.Car car)
        {
            return converter.ConvertToCarContainer(car);
        }
    }
}
