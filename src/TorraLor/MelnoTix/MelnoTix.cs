using KactusDiscovery;
using Midas;
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Remoting;
using System.ServiceModel;
using System.ServiceModel.Channels;
namespace MelnoTix
{
    /// <summary>
    /// COM-facing contract. The Guid and the member order are part of the binary interface that
    /// registered clients use, so changing either breaks existing callers.
    /// </summary>
    [ComVisible(true)]
    [Guid("D0B8115F-0F6F-481F-9E81-8C074460451C")]
    public interface ITorraLor
    {
        void Set_Appserver(String valueA, String valueB);
        /// <summary>
        /// Arrays are passed as Object because COM hands them over as variants. Each implementation
        /// casts them to object[] before calling the service.
        /// </summary>
        Int32 ProgramLogin(Object p_data_in, out Object p_data_out, out String p_txtError);
        Int32 Generic(Object pDataIN, out Object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(String pStCodProg);
        void BuscarPathProgramaArreglo(Object pArrPrograma, String pStParams, String pStTipUsua, String pStCodUsua, out Object pDataOUT);
        int GenerarRMT(Object pDataIN);
        void AsignaEmpresa(Object pDataIN);
        int EjecutarSQL(Object pDataIN, out Object pDataOUT, out string pStError);
        int LocalQuery(Object pDataIn, out Object pDataOut, out String pStError);
        int EnviarCorreo(Object pDataIn, out Object pDataOut, out String pStError);
    }
    /// <summary>
    /// With AutoDual, the layout of the class interface follows member declaration order, so
    /// reordering or inserting public members changes it for early-bound COM clients.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("5DC8164D-E490-4F13-823E-A093658ABE92")]
    [ProgId("MelnoTix.TorraLor")]
    public class TorraLor : ITorraLor, IAppServer, IDisposable
    {
        private ServiceReference.ITorraLorWCF com;
        private Object g_data_in;
        private Object g_data_out;
        private String g_Txterror;
        private String g_valueA;
        private String g_valueB;
        /// <summary>
        /// Text appended to COM errors for timeouts and, in several methods, for lost connections,
        /// so that the user is prompted to log in again.
        /// </summary>
        private String Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        public Object AS_ApplyUpdates(String ProviderName, Object Delta, Int32 MaxErrors, out Int32 ErrorCount, ref Object OwnerData)
        {
            try
            {
                var returnObject = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null result is returned as DBNull.Value, which COM interop marshals as VT_NULL
                // rather than an empty variant.
                return returnObject == null ? DBNull.Value : returnObject;
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                var returnObject = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return returnObject == null ? DBNull.Value : returnObject;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                var returnObject = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return returnObject == null ? DBNull.Value : returnObject;
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public Object AS_GetRecords(String ProviderName, Int32 Count, out Int32 RecsOut, Int32 Options, String CommandText, ref Object Params, ref Object OwnerData)
        {
            // A null command text is sent as an empty string.
            if (CommandText == null)
            {
                CommandText = "";
            }
            // A DBNull parameter becomes "" and is then wrapped below, so the service receives a
            // one-element array holding "".
            if (Params is DBNull)
            {
                Params = "";
            }
            object[] ParamList;
            // A non-array value such as a single string or number is wrapped as a one-element
            // array; an object[] is passed through unchanged.
            if (Params is object[] && !(Params is DBNull))
            {
                ParamList = (object[])Params;
            }
            else
            {
                ParamList = new object[] { Params };
            }

            try
            {
                var returnObject = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref ParamList, ref OwnerData);
                // The ParamList returned by the service is not copied back, so after a successful
                // call the caller's Params is always "".
                Params = "";
                return returnObject;
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                var returnObject = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref ParamList, ref OwnerData);
                Params = "";
                return returnObject;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                var returnObject = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref ParamList, ref OwnerData);
                Params = "";
                return returnObject;
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Any non-DBNull Data must be an object[]. The cast runs outside the try, so an
        /// InvalidCastException reaches the caller unwrapped.
        /// </summary>
        public Object AS_DataRequest(String ProviderName, object Data)
        {
            object[] DataList;
            if (!(Data is DBNull))
            {
                DataList = (object[])Data;
            }
            else
            {
                DataList = new object[] { "" };
            }

            try
            {
                return com.AS_DataRequest(ProviderName, DataList);
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, DataList);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public Object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public Object AS_GetParams(String ProviderName, ref Object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public Object AS_RowRequest(String ProviderName, Object Row, Int32 RequestType, ref Object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other AS_ methods, neither connection failures nor timeouts are retried; both
        /// become COMException.
        /// </summary>
        public void AS_Execute(String ProviderName, String CommandText, ref Object Params, ref Object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.Message);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// The input is kept before the call so InicializaServer can repeat the same login after a
        /// reconnect.
        /// </summary>
        public Int32 ProgramLogin(Object p_data_in, out Object p_data_out, out String p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                object[] pDataIN = (object[])p_data_in;
                var valor = com.ProgramLogin(pDataIN, out object[] pDataOut, out p_txtError);
                p_data_out = pDataOut;
                return valor;
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException exc)
            {
                p_data_out = 0;
                p_txtError = exc.Message;
                return 0;
            }
            catch (TimeoutException exce)
            {
                p_data_out = 0;
                p_txtError = exce.Message;
                return 0;
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.Message);
            }
        }

        /// <summary>
        /// Same contract as AS_DataRequest: DBNull becomes { "" }, and anything else must be an
        /// object[]. The cast runs before the try, so a bad type is not wrapped.
        /// </summary>
        public Int32 Generic(Object pDataIN, out Object pDataOUT)
        {
            object[] IParams;
            if (pDataIN is DBNull)
            {
                IParams = new object[] { "" };
            }
            else
            {
                IParams = (object[])pDataIN;
            }

            try
            {
                var valor = com.Generic(IParams, out object[] oParams);
                pDataOUT = oParams;
                return valor;
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + Message);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Errors from here on join the exception type name and the message with two spaces.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + "  " + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void ActualizarSalidas(String pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + "  " + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void BuscarPathProgramaArreglo(Object pArrPrograma, String pStParams, String pStTipUsua, String pStCodUsua, out Object pDataOUT)
        {
            try
            {
                object[] IParams = (object[])pArrPrograma;
                com.BuscarPathProgramaArreglo(IParams, pStParams, pStTipUsua, pStCodUsua, out object[] oParams);
                pDataOUT = oParams;
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + "  " + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int GenerarRMT(Object pDataIN)
        {
            try
            {
                object[] IParams = (object[])pDataIN;
                return com.GenerarRMT(IParams);
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + "  " + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void AsignaEmpresa(Object pDataIN)
        {
            try
            {
                object[] IParams = (object[])pDataIN;
                com.AsignaEmpresa(IParams);
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + "  " + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// One of the methods that retries on both connection failure and timeout. The input is
        /// cast again inside each catch because the IParams from the try block is out of scope
        /// there.
        /// </summary>
        public int EjecutarSQL(Object pDataIN, out Object pDataOUT, out string pStError)
        {
            try
            {
                // A non-array input throws InvalidCastException, which the general catch turns
                // into a COMException.
                object[] IParams = (object[])pDataIN;
                var valor = com.EjecutarSQL(IParams, out object[] oParams, out pStError);
                pDataOUT = oParams;
                return valor;
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                object[] IParams = (object[])pDataIN;
                var valor = com.EjecutarSQL(IParams, out object[] oParams, out pStError);
                pDataOUT = oParams;
                return valor;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object[] IParams = (object[])pDataIN;
                var valor = com.EjecutarSQL(IParams, out object[] oParams, out pStError);
                pDataOUT = oParams;
                return valor;
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int LocalQuery(Object pDataIn, out Object pDataOut, out String pStError)
        {
            try
            {
                object[] IParams = (object[])pDataIn;
                var valor = com.LocalQuery(IParams, out object[] oParams, out pStError);
                pDataOut = oParams;
                return valor;
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + "  " + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public Int32 EnviarCorreo(Object pDataIn, out Object pDataOut, out String pStError)
        {
            try
            {
                object[] IParams = (object[])pDataIn;
                var valor = com.EnviarCorreo(IParams, out object[] oParams, out pStError);
                pDataOut = oParams;
                return valor;
            }
            // Checked for at least the FaultException
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException exc)
            {
                throw new COMException(exc.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException exce)
            {
                throw new COMException(exce.GetType().FullName + "  " + Message);
            }
            // The fault should not be public so as to not give to much information but to keep it simple we pass it on to the client.
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the channel from the last Set_Appserver arguments and replays the last
        /// ProgramLogin input, because a new channel starts a new session. It relies on both having
        /// been called first. A return of 1 from the login is treated as failure and surfaces the
        /// server's error text. A communication or timeout failure during this login returns 0 and
        /// does not throw here; the retried call that follows reports it.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_valueA, g_valueB);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new COMException(g_Txterror);
            }
        }
        /// <summary>
        /// The arguments are stored so that InicializaServer can rebuild the same channel later.
        /// </summary>
        public void Set_Appserver(string valueA, string valueB)
        {
            g_valueA = valueA;
            g_valueB = valueB;
            // Each call creates a new channel. Every proxy call goes through com, so this must run
            // before any other member is used.
            com = new ServiceWrapper<ServiceReference.ITorraLorWCF>(valueA, valueB).Channel;
        }
        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// A faulted channel must be aborted, because Close on a faulted WCF channel throws. The
        /// casts assume com is a WCF client channel proxy.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                {
                    ((IClientChannel)com).Abort();
                }
                else
                {
                    ((IClientChannel)com).Close();
                }
            }
        }
    }
}
