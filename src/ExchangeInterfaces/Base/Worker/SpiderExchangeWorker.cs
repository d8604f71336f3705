using Carbon.Classes.ManageableWorker;

namespace Carbon.ExchangeInterfaces.Base.Worker
{
    /// <summary>
    /// Runs the polling loop of one market's spider exchange; the exchange waits between its
    /// cycles itself, and Stop cuts that wait short.
    /// </summary>
    public class SpiderExchangeWorker : ManageableWorker
    {
        private readonly SpiderExchangeBase spiderExchange;

        public SpiderExchangeWorker(SpiderExchangeBase spiderExchange) : base(spiderExchange.ToString(), 0)
        {
            this.spiderExchange = spiderExchange;
        }

        public override void Stop()
        {
            base.Stop();
            spiderExchange.ResetEvent.Set();
        }

        protected override void DoWork()
        {
            spiderExchange.SearchVehicles();
        }
    }
}
