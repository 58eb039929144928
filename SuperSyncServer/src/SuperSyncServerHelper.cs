/*
 * Hosts SuperSyncCore over .NET Remoting on a TCP port and reports the calling Windows identity.
 */
using System;
using System.Net.Sockets;
using SuperSyncServerInterface;
using System.Runtime.Remoting.Lifetime;
using System.Timers;
using System.Security.Principal;
using SuperSync.Server;

namespace SuperSync
{
    public class SuperSyncServerHelper
    {
        /// <summary>
        /// Each incoming call creates a new SuperSyncCore because SingleCall mode is used, so
        /// instance fields do not carry over between calls. False disables channel security.
        /// </summary>
        public static void StartServer(int port)
        {
            System.Runtime.Remoting.Channels.Tcp.TcpChannel channel = new System.Runtime.Remoting.Channels.Tcp.TcpChannel(port);

            System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(channel, false);

            // Clients reach the service at the URI "SuperSync" on this port.
            System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownServiceType(typeof(SuperSyncCore),  "SuperSync", System.Runtime.Remoting.WellKnownObjectMode.SingleCall);
        }

        /// <summary>
        /// Returns the caller's Windows account name, or null when the caller is not an
        /// authenticated Windows identity.
        /// </summary>
        public string GetIdentity()
        {
            System.Security.Principal.WindowsIdentity identity = System.Threading.Thread.CurrentPrincipal.Identity as System.Security.Principal.WindowsIdentity;

            if (identity != null)
                if (identity.IsAuthenticated)
                    return identity.Name;
            return null;
        }

        private static void StopServer()
        {
            System.Runtime.Remoting.WellKnownServiceTypeEntry[] wellKnownServiceTypeEntries = System.Runtime.Remoting.RemotingConfiguration.GetRegisteredWellKnownServiceTypes();

            foreach (System.Runtime.Remoting.WellKnownServiceTypeEntry wellKnownServiceTypeEntry in wellKnownServiceTypeEntries)
                if (wellKnownServiceTypeEntry.ObjectUri.Equals("SuperSync"))
                    continue;
        }
    }
}
