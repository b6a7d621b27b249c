// Stand-in for the Episode EA-RSP (Response) amplifier, a device that is not here: it listens on 127.0.0.1:8080,
// answers the amplifier's JSON protocol as the SIMPL+ module speaks it (one message a line) from real state,
// and prints each line it receives and each change of state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;

namespace EpisodeAmp
{
    /// <summary>
    /// Listens on loopback port 8080, serves each connection in its own task, and answers each
    /// received line with one JSON line. A login sets that connection's flag to whether both
    /// credentials match, answering 200 or 400. Other requests before a good login get 402; any
    /// exception or unknown type gets 401. Gets list all sixteen outputs with 0-based indexes. Sets
    /// check every item before writing any, so a bad index or value changes nothing. State changes
    /// happen under a lock on Source. Dispose stops the listener, ending Accept, and closes open
    /// connections.
    /// </summary>
    public class Amplifier : IDisposable
    {
        public const int Outputs = 16;

        readonly string username, password;
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 8080);
        readonly List<TcpClient> clients = new List<TcpClient>();

        // Power 0/1; for each output (0-based, as the protocol's "index"): source 1..16, volume 0..100, mute 0/1.
        public int Power;
        public readonly int[] Source = new int[Outputs], Volume = new int[Outputs], Mute = new int[Outputs];

        public Amplifier(string username, string password)
        {
            this.username = username;
            this.password = password;
            for (int output = 0; output < Outputs; output++)
            {
                Source[output] = output + 1;
                Volume[output] = 50;
            }
            listener.Start();
            _ = Accept();
        }

        // Stops listening and closes every connection.
        public void Dispose()
        {
            listener.Stop();
            lock (clients)
                clients.ForEach(client => client.Close());
        }

        async Task Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    lock (clients)
                        clients.Add(client);
                    _ = Serve(client);
                }
            }
            catch (Exception)
            {
                // stopped
            }
        }

        // Each connection logs in on its own.
        async Task Serve(TcpClient client)
        {
            StreamReader reader = new StreamReader(client.GetStream());
            StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
            bool loggedIn = false;
            try
            {
                for (string line; (line = await reader.ReadLineAsync()) != null; )
                {
                    Console.WriteLine("received: " + line);
                    await writer.WriteLineAsync(Answer(line, ref loggedIn));
                }
            }
            catch (Exception)
            {
                // connection closed
            }
            lock (clients)
                clients.Remove(client);
            client.Close();
        }

        string Answer(string line, ref bool loggedIn)
        {
            string type = "";
            try
            {
                JsonElement request = JsonDocument.Parse(line).RootElement;
                type = request.GetProperty("type").GetString();
                if (type == "login")
                {
                    loggedIn = request.GetProperty("username").GetString() == username && request.GetProperty("password").GetString() == password;
                    return Reply(type, loggedIn ? 200 : 400);
                }
                if (!loggedIn)
                    return Reply(type, 402);
                lock (Source)
                    return Apply(type, request);
            }
            catch (Exception)
            {
                return Reply(type, 401);
            }
        }

        string Apply(string type, JsonElement request)
        {
            switch (type)
            {
                case "get_powerstatus":
                    return $"{{\"type\":\"{type}\",\"value\":\"{Power}\",\"status\":200}}";
                case "get_outputsource1":
                    return List(type, Source);
                case "get_outputvol":
                    return List(type, Volume);
                case "get_muteoutput":
                    return List(type, Mute);
                case "set_powerstatus":
                    Power = Parse(request.GetProperty("value").GetString(), 0, 1);
                    Console.WriteLine($"power = {Power}");
                    return Reply(type, 200);
                case "set_outputsource1":
                    return Set(type, request, "source", Source, (old, value) => Parse(value, 1, Outputs));
                case "set_outputvol":
                    return Set(type, request, "volume", Volume, (old, value) => Parse(value, 0, 100));
                case "set_outputvolsign":
                    return Set(type, request, "volume", Volume, (old, value) => Math.Clamp(old + value switch
                    {
                        "vol_up" => 1,
                        "vol_down" => -1,
                        _ => throw new FormatException(value)
                    }, 0, 100));
                case "set_muteoutput":
                    return Set(type, request, "mute", Mute, (old, value) => Parse(value, 0, 1));
                default:
                    return Reply(type, 401);
            }
        }

        // Applies each {"index":i,"value":"v"} of the request's value to target, once all of them are legal.
        static string Set(string type, JsonElement request, string name, int[] target, Func<int, string, int> next)
        {
            var changes = request.GetProperty("value").EnumerateArray()
                .Select(item => (index: item.GetProperty("index").GetInt32(), value: item.GetProperty("value").GetString()))
                .Select(item => (item.index, value: next(target[item.index], item.value)))
                .ToList();
            foreach (var (index, value) in changes)
            {
                target[index] = value;
                Console.WriteLine($"output {index + 1} {name} = {value}");
            }
            return Reply(type, 200);
        }

        static int Parse(string value, int minimum, int maximum)
        {
            int number = int.Parse(value);
            return number >= minimum && number <= maximum ? number : throw new FormatException(value);
        }

        static string List(string type, int[] values)
        {
            IEnumerable<string> items = values.Select((value, index) => $"{{\"index\":{index},\"value\":\"{value}\"}}");
            return $"{{\"type\":\"{type}\",\"value\":[{string.Join(",", items)}],\"status\":200}}";
        }

        static string Reply(string type, int status) { return $"{{\"type\":\"{type}\",\"status\":{status}}}"; }
    }
}
