/*
 * Tracks the registers linked over Ethernet in a dictionary keyed by MAC address, and raises
 * ConnectedEcr and DisConnectedEcr as their links open and close. PutEcrInfoWithMAC stores an
 * entry, hooks the link's Closed event to RemoveEcr, starts a background watcher on first use and
 * then announces the register. Each second the watcher polls every link's socket and closes the
 * ones the register has shut. TcpIpClient.Close raises Closed once, which removes the entry and
 * raises DisConnectedEcr. The dictionary is shared across threads and is only read or changed
 * under a lock on itself.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using Common.EcrData.Program;
using Common.Functionality;

namespace Common
{
    /// <summary>A register known on the network: its Ethernet information and the open link to it.</summary>
    public class EcrInfoWithMAC
    {
        public EthernetCommInfo Info;
        public TcpIpClient Client;

        public EcrInfoWithMAC(EthernetCommInfo _info, TcpIpClient _client)
        {
            Info = _info;
            Client = _client;
        }
    }

    public delegate void EcrEventHandler(EcrInfoWithMAC _ecr);

    /// <summary>
    /// Keeps the registers that are connected over Ethernet, keyed by MAC address, and tells the
    /// program when one connects or its link closes.
    /// </summary>
    public class AcceptServer
    {
        private static AcceptServer instance;
        private readonly Dictionary<string, EcrInfoWithMAC> ecrs = new Dictionary<string, EcrInfoWithMAC>();

        public event EcrEventHandler ConnectedEcr;
        public event EcrEventHandler DisConnectedEcr;

        public static AcceptServer getObject()
        {
            if (instance == null)
            {
                instance = new AcceptServer();
            }
            return instance;
        }

        /// <summary>
        /// A second register with the same MAC replaces the first in the dictionary. ConnectedEcr
        /// is raised outside the lock, so its handlers may call back into this class.
        /// </summary>
        public void PutEcrInfoWithMAC(EcrInfoWithMAC _ecr)
        {
            lock (ecrs)
            {
                ecrs[_ecr.Info.MacAddr] = _ecr;
            }
            _ecr.Client.Closed += () => RemoveEcr(_ecr);
            // Only the first register starts the watcher. As a background thread it does not keep
            // the process alive.
            if (watcher == null)
            {
                watcher = new Thread(Watch) { IsBackground = true };
                watcher.Start();
            }
            ConnectedEcr?.Invoke(_ecr);
        }

        public int Count { get { lock (ecrs) return ecrs.Count; } }

        private Thread watcher;

        /// <summary>Closes the links that the register has closed, so DisConnectedEcr is raised.</summary>
        private void Watch()
        {
            while (true)
            {
                Thread.Sleep(1000);
                List<EcrInfoWithMAC> list;
                // The values are copied under the lock, so polling, and RemoveEcr reached through
                // Close, run without holding it.
                lock (ecrs) list = new List<EcrInfoWithMAC>(ecrs.Values);
                foreach (EcrInfoWithMAC ecr in list)
                {
                    // A link whose monitor another thread holds is skipped this round rather than
                    // waited for.
                    if (!Monitor.TryEnter(ecr.Client)) continue;
                    try
                    {
                        Socket sock = ecr.Client.Client.Client;
                        // Poll returns true both when data is waiting and when the peer has
                        // closed. Zero bytes available tells the second case apart.
                        if (sock.Poll(0, SelectMode.SelectRead) && sock.Available == 0) ecr.Client.Close();
                    }
                    catch (Exception) { ecr.Client.Close(); }
                    finally { Monitor.Exit(ecr.Client); }
                }
            }
        }

        /// <summary>
        /// Returns null for a null or unknown MAC, and for a register whose link is already closed.
        /// </summary>
        public EcrInfoWithMAC GetEcrInfoWithMAC(string _macAddr)
        {
            lock (ecrs)
            {
                EcrInfoWithMAC ecr;
                return (_macAddr != null && ecrs.TryGetValue(_macAddr, out ecr) && ecr.Client.Connected) ? ecr : null;
            }
        }

        private void RemoveEcr(EcrInfoWithMAC _ecr)
        {
            lock (ecrs)
            {
                // A MAC that is already absent means the entry was removed before, so
                // DisConnectedEcr is not raised a second time.
                if (!ecrs.Remove(_ecr.Info.MacAddr))
                    return;
            }
            DisConnectedEcr?.Invoke(_ecr);
        }
    }
}

namespace Common.Functionality
{
    /// <summary>An open TCP link to a register; Closed is raised once when it is closed.</summary>
    public class TcpIpClient
    {
        public TcpClient Client { get; private set; }
        public NetworkStream Stream { get; private set; }
        public event Action Closed;
        private int closed;

        public TcpIpClient(TcpClient _client)
        {
            Client = _client;
            Stream = _client.GetStream();
        }

        public bool Connected { get { return closed == 0 && Client.Connected; } }

        public void Close()
        {
            // Only the first call, from any thread, closes the socket and raises Closed.
            if (Interlocked.Exchange(ref closed, 1) == 1)
                return;
            Client.Close();
            Closed?.Invoke();
        }
    }
}
