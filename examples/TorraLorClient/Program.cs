/*
 * Command-line example whose arguments are host, port, user and password. It connects a TorraLor
 * to that server and logs in, then prints the result code, the error and the returned data,
 * joining arrays with commas. It asks for the server date only when login returned 0.
 */
using System;
using MelnoTix;
namespace TorraLorClient
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var torraLor = new TorraLor())
            {
                torraLor.Set_Appserver(args[0], args[1]);
                var resultado = torraLor.ProgramLogin(new object[] { args[2], args[3] }, out object pDataOUT, out string pStError);
                Console.WriteLine("ProgramLogin: " + resultado + " " + pStError);
                Console.WriteLine("pDataOUT: " + (pDataOUT is object[] datos ? string.Join(", ", datos) : pDataOUT));
                if (resultado == 0)
                {
                    Console.WriteLine("BuscarFechaServidor: " + torraLor.BuscarFechaServidor());
                }
            }
        }
    }
}
