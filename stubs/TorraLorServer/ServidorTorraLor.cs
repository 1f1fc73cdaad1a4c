// Stand-in for the Kactus application server: one instance per session, answering from what each call sends.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.ServiceModel;
using MelnoTix.ServiceReference;
namespace TorraLorServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class ServidorTorraLor : ITorraLorWCF
    {
        private static readonly ConcurrentDictionary<string, object> g_providers = new ConcurrentDictionary<string, object>();
        private string g_usuario;
        private object g_empresa;

        public static ServiceHost Iniciar(int pPuerto)
        {
            var host = new ServiceHost(typeof(ServidorTorraLor));
            host.AddServiceEndpoint(typeof(ITorraLorWCF), new NetTcpBinding(), "net.tcp://localhost:" + pPuerto + "/ITorraLorWCF");
            host.Open();
            return host;
        }

        private static string Formato(object pValor)
        {
            if (pValor is Array arreglo)
            {
                return "[" + string.Join(", ", arreglo.Cast<object>().Select(Formato)) + "]";
            }
            return pValor == null ? "null" : pValor.ToString();
        }

        private void Imprimir(string pStLlamada, object[] pArgs)
        {
            Console.WriteLine(pStLlamada + " " + (g_usuario ?? "-") + " " + Formato(pArgs) + (g_empresa == null ? "" : " empresa " + Formato(g_empresa)));
        }

        private void Registrar(string pStLlamada, params object[] pArgs)
        {
            Imprimir(pStLlamada, pArgs);
            if (g_usuario == null)
            {
                throw new FaultException(pStLlamada + ": la sesión no ha hecho ProgramLogin");
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Imprimir("ProgramLogin", pDataIN);
            var valor = Responder(pDataIN, "Falta el usuario", out pDataOUT, out pStError);
            if (valor == 0)
            {
                g_usuario = Convert.ToString(pDataIN[0]);
                pDataOUT = new object[] { g_usuario };
            }
            return valor;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Registrar("AS_ApplyUpdates", ProviderName, Delta, MaxErrors, OwnerData);
            // A MIDAS provider applies the delta to its dataset and returns the records that
            // failed, but this stub only keeps the delta in a static dictionary, shared by all
            // sessions, under the provider name. It returns null with ErrorCount 0, and
            // AS_GetRecords hands the same packet back with RecsOut 1 whatever Count asks for.
            g_providers[ProviderName] = Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Registrar("AS_GetRecords", ProviderName, Count, Options, CommandText, Params, OwnerData);
            g_providers.TryGetValue(ProviderName, out var datos);
            RecsOut = datos == null ? 0 : 1;
            return datos;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Registrar("AS_DataRequest", ProviderName, Data);
            return Data[0];
        }

        public object AS_GetProviderNames()
        {
            Registrar("AS_GetProviderNames");
            return string.Join(",", g_providers.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Registrar("AS_GetParams", ProviderName, OwnerData);
            return ProviderName;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Registrar("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Registrar("AS_Execute", ProviderName, CommandText, Params, OwnerData);
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Registrar("Generic", pDataIN);
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Registrar("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Registrar("ActualizarSalidas", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Registrar("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = pArrPrograma.Select(programa => (object)(programa + pStParams)).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Registrar("GenerarRMT", pDataIN);
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Registrar("AsignaEmpresa", pDataIN);
            g_empresa = pDataIN[0];
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Registrar("EjecutarSQL", pDataIN);
            return Responder(pDataIN, "Falta la sentencia", out pDataOUT, out pStError);
        }

        public int LocalQuery(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            Registrar("LocalQuery", pDataIn);
            return Responder(pDataIn, "Falta la sentencia", out pDataOut, out pStError);
        }

        private static int Responder(object[] pDataIN, string pStFalta, out object[] pDataOUT, out string pStError)
        {
            var falta = Convert.ToString(pDataIN[0]) == "";
            pDataOUT = falta ? null : pDataIN;
            pStError = falta ? pStFalta : null;
            return falta ? 1 : 0;
        }

        public int EnviarCorreo(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            Registrar("EnviarCorreo", pDataIn);
            var valor = Responder(pDataIn, "Falta el destinatario", out pDataOut, out pStError);
            if (valor == 0)
            {
                using (var smtp = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = Directory.CreateDirectory("mail").FullName })
                {
                    smtp.Send("kactus@localhost", (string)pDataIn[0], (string)pDataIn[1], (string)pDataIn[2]);
                }
            }
            return valor;
        }
    }
}
