using Carbon.DataModel;

namespace Carbon.InterfaceBridge
{
    /// <summary>
    /// One vehicle waiting for an AutoScout24 interface lookup, with the interface that asked for
    /// it (whose events report the result).
    /// </summary>
    public class AutoscoutInterfaceJob
    {
        public CarContainer Vehicle { get; set; }
        public AutoscoutInterface Interface { get; set; }
    }
}
