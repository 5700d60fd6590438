// Stand-in for Xam.Plugin.Connectivity, which NuGet does not serve here: the device's network
// state, connected unless switched off.
namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    public class DeviceNetwork : IConnectivity
    {
        public bool IsConnected { get; set; } = true;
    }

    public static class CrossConnectivity
    {
        public static DeviceNetwork Current { get; } = new DeviceNetwork();
    }
}
