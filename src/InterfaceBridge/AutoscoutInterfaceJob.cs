using Carbon.DataModel;

namespace Carbon.InterfaceBridge
{
    /// <summary>
    /// One vehicle waiting for an AutoScout24 interface lookup.
    /// </summary>
    public class AutoscoutInterfaceJob
    {
        public CarContainer Vehicle { get; set; }
    }
}
