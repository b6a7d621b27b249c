// Stand-in for the Crestron SIMPL+ runtime's TCP client (Crestron.Logos.SplusObjects), which no registry serves:
// a real TCP client with the events and socket status codes the two SIMPL+ module files use.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
    public class SocketHandlerWrapper
    {
        internal readonly Func<object, object> Handler;

        public SocketHandlerWrapper(Func<object, object> handler, bool option) { Handler = handler; }
    }

    public class SocketEventInfo : EventArgs
    {
        // 2 connected, 3 connection failed, 4 broken remotely, 5 broken locally.
        public readonly int SocketStatus;

        internal SocketEventInfo(int socketStatus) { SocketStatus = socketStatus; }
    }

    public class SocketInfo
    {
        public SocketInfo(int count, SplusObject owner) { }

        public IPAddress[] ResolveHostName(string hostName) { return Dns.GetHostAddresses(hostName); }
    }

    public class SplusTcpClient
    {
        readonly SplusObject owner;
        TcpClient connection;
        public readonly CrestronString SocketRxBuf;
        public readonly List<SocketHandlerWrapper> OnSocketConnect = new List<SocketHandlerWrapper>();
        public readonly List<SocketHandlerWrapper> OnSocketDisconnect = new List<SocketHandlerWrapper>();
        public readonly List<SocketHandlerWrapper> OnSocketReceive = new List<SocketHandlerWrapper>();
        public readonly List<SocketHandlerWrapper> OnSocketStatus = new List<SocketHandlerWrapper>();

        public SplusTcpClient(int bufferSize, SplusObject owner)
        {
            this.owner = owner;
            SocketRxBuf = new CrestronString(CrestronStringEncoding.eEncodingASCII, bufferSize, owner);
        }

        internal void Connect(string address, int port, bool reconnect) { Task.Run(() => Run(address, port, reconnect)); }

        // Connects in the background; with reconnect, tries again a second after a failed or broken connection.
        async Task Run(string address, int port, bool reconnect)
        {
            CancellationToken stop = owner.Stopping;
            do
            {
                using TcpClient client = new TcpClient();
                try
                {
                    await client.ConnectAsync(InitialParametersClass.ResolveHostName(address), port, stop);
                }
                catch (Exception)
                {
                    if (!stop.IsCancellationRequested)
                        Raise(OnSocketStatus, 3);
                    continue;
                }
                connection = client;
                Raise(OnSocketStatus, 2);
                Raise(OnSocketConnect, 2);
                int status = await Receive(client.GetStream(), stop);
                connection = null;
                Raise(OnSocketStatus, status);
                Raise(OnSocketDisconnect, status);
            }
            while (reconnect && await Task.Delay(1000, stop).ContinueWith(delay => !delay.IsCanceled));
        }

        // Adds each line received (through its "\n") to SocketRxBuf and runs OnSocketReceive for it;
        // returns the status that ended the connection.
        async Task<int> Receive(NetworkStream stream, CancellationToken stop)
        {
            byte[] bytes = new byte[1024];
            string pending = "";
            try
            {
                int count;
                while ((count = await stream.ReadAsync(bytes, stop)) > 0)
                {
                    pending += Encoding.Latin1.GetString(bytes, 0, count);
                    // This stub holds back a partial line and runs OnSocketReceive once for each
                    // complete line. The Crestron runtime instead raises its receive event as data
                    // arrives, whether or not that data ends in a newline.
                    for (int end; (end = pending.IndexOf('\n')) >= 0; pending = pending[(end + 1)..])
                    {
                        SocketRxBuf.UpdateValue(SocketRxBuf.ToString() + pending[..(end + 1)]);
                        Raise(OnSocketReceive, 2);
                    }
                }
            }
            catch (Exception)
            {
            }
            return stop.IsCancellationRequested ? 5 : 4;
        }

        // Returns 0 when sent, -1 when not connected.
        internal int Send(string text)
        {
            if (connection is not TcpClient client)
                return -1;
            try
            {
                client.GetStream().Write(Encoding.Latin1.GetBytes(text));
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        static void Raise(List<SocketHandlerWrapper> handlers, int status)
        {
            foreach (SocketHandlerWrapper wrapper in handlers)
                wrapper.Handler(new SocketEventInfo(status));
        }
    }
}
