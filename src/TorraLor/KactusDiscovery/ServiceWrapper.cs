/*
 * Opens a WCF net.tcp channel to host:port and uses the contract type's name as the path, such as
 * /ITorraLorWCF.
 */
using System.ServiceModel;
namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        public T Channel { get; }

        public ServiceWrapper(string pStHost, string pStPort)
        {
            var address = new EndpointAddress("net.tcp://" + pStHost + ":" + pStPort + "/" + typeof(T).Name);
            Channel = new ChannelFactory<T>(new NetTcpBinding(), address).CreateChannel();
        }
    }
}
