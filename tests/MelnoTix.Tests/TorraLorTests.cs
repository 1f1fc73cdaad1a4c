/*
 * Runs the ServidorTorraLor stub in the same process on a free loopback port and drives it through
 * a TorraLor client. The tests check both the client's conversions and the server's call log,
 * which is captured by redirecting Console. xUnit builds a new instance for each test, so the
 * constructor starts a new host and connects to it, and Dispose closes the client and then the
 * host. Most tests log in first because the stub faults any call made before ProgramLogin.
 * ReiniciarServidor drops the server session while the client keeps its connection settings.
 */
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
        /// <summary>
        /// Receives everything written to Console, including the stub's log lines, because the host
        /// runs in this process; tests search it for those lines.
        /// </summary>
        private readonly StringWriter g_salida = new StringWriter();
        private readonly TorraLor g_torraLor = new TorraLor();
        private readonly int g_puerto;
        private ServiceHost g_host;

        public TorraLorTests()
        {
            Console.SetOut(g_salida);
            // Binding port 0 lets the OS pick a free port. The listener is stopped at once so that
            // the service host can bind the same number, which ReiniciarServidor reuses.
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

        private void Login()
        {
            // Shorthand for tests that need a session: it asserts that logging in as ana returns
            // 0.
            Assert.Equal(0, Login("ana", out _, out _));
        }

        private void ReiniciarServidor()
        {
            // Closing the host ends its per-session server instances, so the user that was set at
            // login is lost, while the static provider dictionary survives the restart.
            g_host.Close();
            g_host = ServidorTorraLor.Iniciar(g_puerto);
        }

        [Fact]
        public void LoginDevuelveElUsuarioYLaFechaDelServidor()
        {
            Assert.Equal(0, Login("ana", out var pDataOUT, out _));
            // The stub answers a successful login with the user name alone. The date check allows
            // a minute either way because client and server share one clock.
            Assert.Equal(new object[] { "ana" }, (object[])pDataOUT);
            Assert.InRange(g_torraLor.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void LoginSinUsuarioDevuelveElErrorDelServidor()
        {
            // The stub treats an empty first element as a missing user and returns 1 with its own
            // message.
            Assert.Equal(1, Login("", out _, out var pStError));
            Assert.Equal("Falta el usuario", pStError);
        }

        [Fact]
        public void ProveedoresDelAppServer()
        {
            Login();
            object ownerData = null;
            object parametros = DBNull.Value;
            var paquete = new byte[] { 1, 2, 3 };
            // The stub returns null here, and the test expects the client to hand it back as
            // DBNull.Value.
            Assert.Equal(DBNull.Value, g_torraLor.AS_ApplyUpdates("Clientes", paquete, -1, out var errores, ref ownerData));
            Assert.Equal(0, errores);
            // AS_ApplyUpdates stored the packet under Clientes, so it comes back with RecsOut 1.
            // The DBNull parameters are expected back as an empty string.
            Assert.Equal(paquete, g_torraLor.AS_GetRecords("Clientes", -1, out var registros, 0, null, ref parametros, ref ownerData));
            Assert.Equal(1, registros);
            Assert.Equal("", parametros);
            Assert.Contains("Clientes", ((string)g_torraLor.AS_GetProviderNames()).Split(','));
            // Passing DBNull.Value is expected to reach the stub as an array whose first element
            // is an empty string, which AS_DataRequest returns.
            Assert.Equal("", g_torraLor.AS_DataRequest("Clientes", DBNull.Value));
            Assert.Equal("Clientes", g_torraLor.AS_GetParams("Clientes", ref ownerData));
            Assert.Equal("fila", g_torraLor.AS_RowRequest("Clientes", "fila", 2, ref ownerData));
            g_torraLor.AS_Execute("Clientes", "DELETE", ref parametros, ref ownerData);
            // Only a prefix is matched because the Params and OwnerData values follow in the same
            // log line.
            Assert.Contains("AS_Execute ana [Clientes, DELETE", g_salida.ToString());
        }

        [Fact]
        public void GenericEnviaLosDatosYUnVacioPorDBNull()
        {
            Login();
            Assert.Equal(2, g_torraLor.Generic(new object[] { "a", "b" }, out var pDataOUT));
            Assert.Equal(new object[] { "a", "b" }, (object[])pDataOUT);
            // Generic echoes its input. A DBNull argument that returns 1 and {""} therefore shows
            // that the client sends it as a one-element array holding an empty string.
            Assert.Equal(1, g_torraLor.Generic(DBNull.Value, out pDataOUT));
            Assert.Equal(new object[] { "" }, (object[])pDataOUT);
        }

        [Fact]
        public void EjecutarSQLYLocalQuery()
        {
            Login();
            Assert.Equal(0, g_torraLor.EjecutarSQL(new object[] { "SELECT 1" }, out var pDataOUT, out _));
            Assert.Equal(new object[] { "SELECT 1" }, (object[])pDataOUT);
            Assert.Equal(1, g_torraLor.EjecutarSQL(new object[] { "" }, out _, out var pStError));
            Assert.Equal("Falta la sentencia", pStError);
            Assert.Equal(0, g_torraLor.LocalQuery(new object[] { "SELECT 2" }, out pDataOUT, out _));
            Assert.Equal(new object[] { "SELECT 2" }, (object[])pDataOUT);
            Assert.Equal(1, g_torraLor.LocalQuery(new object[] { "" }, out _, out pStError));
            Assert.Equal("Falta la sentencia", pStError);
        }

        [Fact]
        public void EnviarCorreoDejaElMensajeEnLaCarpeta()
        {
            Login();
            var asunto = Guid.NewGuid().ToString();
            Assert.Equal(0, g_torraLor.EnviarCorreo(new object[] { "luis@localhost", asunto, "hola" }, out _, out _));
            // The stub drops messages into a mail folder under the working directory that is never
            // cleared, so the random subject picks out this run's file.
            Assert.Contains(Directory.GetFiles("mail"), archivo => File.ReadAllText(archivo).Contains(asunto));
            Assert.Equal(1, g_torraLor.EnviarCorreo(new object[] { "", asunto, "hola" }, out _, out var pStError));
            Assert.Equal("Falta el destinatario", pStError);
        }

        [Fact]
        public void LlamadasConDatosDelCliente()
        {
            Login();
            g_torraLor.AsignaEmpresa(new object[] { "E01" });
            g_torraLor.ActualizarSalidas("P01");
            // The log line is traced as follows: the user ana, the argument array formatted as
            // [P01], then the company that AsignaEmpresa set.
            Assert.Contains("ActualizarSalidas ana [P01] empresa E01", g_salida.ToString());
            Assert.Equal(3, g_torraLor.GenerarRMT(new object[] { 1, 2, 3 }));
            g_torraLor.BuscarPathProgramaArreglo(new object[] { "P01", "P02" }, " /x", "A", "ana", out var pDataOUT);
            // The stub appends the parameter string to each program, so P01 + " /x" gives "P01
            // /x".
            Assert.Equal(new object[] { "P01 /x", "P02 /x" }, (object[])pDataOUT);
        }

        [Fact]
        public void FallaDelServidorLlegaComoCOMException()
        {
            // Without a login the stub throws a FaultException, and the client is expected to
            // surface it as a COMException with the same message.
            var error = Assert.Throws<COMException>(() => g_torraLor.Generic(new object[] { "a" }, out _));
            Assert.Equal("Generic: la sesión no ha hecho ProgramLogin", error.Message);
        }

        [Fact]
        public void SesionPerdidaSeReconectaConElLoginGuardado()
        {
            Login();
            object ownerData = null;
            object parametros = DBNull.Value;
            // After the restart the server session is new, so the call succeeds only if the client
            // replays the stored credentials. The log then holds two logins, each printed with
            // user "-" because the instance logs before it sets the user.
            ReiniciarServidor();
            Assert.Null(g_torraLor.AS_GetRecords("SinDatos", -1, out var registros, 0, "", ref parametros, ref ownerData));
            Assert.Equal(2, g_salida.ToString().Split('\n').Count(linea => linea.StartsWith("ProgramLogin - [ana, clave]")));
            ReiniciarServidor();
            // The test expects a second restart to be recovered as well, this time through
            // EjecutarSQL.
            Assert.Equal(0, g_torraLor.EjecutarSQL(new object[] { "SELECT 1" }, out _, out _));
            // The failed empty login is expected to replace the stored credentials, so the replay
            // after the next restart sends an empty user and fails with the stub's login message.
            Assert.Equal(1, Login("", out _, out _));
            ReiniciarServidor();
            var error = Assert.Throws<COMException>(() => g_torraLor.AS_GetRecords("SinDatos", -1, out registros, 0, "", ref parametros, ref ownerData));
            Assert.Equal("Falta el usuario", error.Message);
        }

        [Fact]
        public void SesionPerdidaSinReintentoDaElMensajeDeInactividad()
        {
            Login();
            ReiniciarServidor();
            // Generic is expected not to be replayed after a restart, so it gives the inactivity
            // message instead.
            var error = Assert.Throws<COMException>(() => g_torraLor.Generic(new object[] { "a" }, out _));
            Assert.Contains("El tiempo de inactividad ha sido superado", error.Message);
        }

        [Fact]
        public void DisposeLiberaLaConexion()
        {
            Login();
            // After Dispose, any call is expected to fail with a COMException instead of
            // reconnecting.
            g_torraLor.Dispose();
            Assert.Throws<COMException>(() => g_torraLor.Generic(new object[] { "a" }, out _));
        }
    }
}
