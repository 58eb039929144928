using System;
using System.Security.Principal;
using System.Threading;

namespace SuperSync
{
    class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9000;
            // every call runs under the server's own account (stand-in for domain sign-in)
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            SuperSyncServerHelper.StartServer(port);
            Console.WriteLine("SuperSync server listening on tcp port " + port + " (object URI SuperSync)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
