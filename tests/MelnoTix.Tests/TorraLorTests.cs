using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using MelnoTix;
using TorraLorServer;
using Xunit;
namespace MelnoTix.Tests
{
    public class TorraLorTests : IDisposable
    {
        private readonly StringWriter g_salida = new StringWriter();
        private readonly TorraLor g_torraLor = new TorraLor();
        private readonly int g_puerto;
        private ServiceHost g_host;

        public TorraLorTests()
        {
            Console.SetOut(g_salida);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            g_puerto = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            g_host = ServidorTorraLor.Iniciar(g_puerto);
            g_torraLor.Set_Appserver("localhost", g_puerto.ToString());
        }

        public void Dispose()
        {
            g_torraLor.Dispose();
            g_host.Close();
        }

        private int Login(string pStUsuario, out object pDataOUT, out string pStError)
        {
            return g_torraLor.ProgramLogin(new object[] { pStUsuario, "clave" }, out pDataOUT, out pStError);
        }

        [Fact]
        public void LoginDevuelveElUsuarioYLaFechaDelServidor()
        {
            Assert.Equal(0, Login("ana", out var pDataOUT, out _));
            Assert.Equal(new object[] { "ana" }, (object[])pDataOUT);
            Assert.InRange(g_torraLor.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void LoginSinUsuarioDevuelveElErrorDelServidor()
        {
            Assert.Equal(1, Login("", out _, out var pStError));
            Assert.Equal("Falta el usuario", pStError);
        }
    }
}
