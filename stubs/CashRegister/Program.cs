// A stand-in for the cash register that the register programming tool (003_Main) talks to over
// Ethernet. It is no register: it listens on loopback, speaks the tool's packet framing
// (Common.protocolLow of 003_Main, which it uses), answers the connect handshake, keeps the
// program tables it is sent and returns them on upload, answers report requests from its own
// counters, takes logo files and answers NACK to anything else.
//
//   mono CashRegister.exe [--port 23057] [--password 0000] [--mac 00:00:00:00:00:01] [--model ER-1]
//                         [--group DESC:COUNT:TOTAL]... [--report NAME:DESC[:CODE]:COUNT:TOTAL]... [--table CHECK:CLERK:AMOUNT]...
//                         [--no-answer] [--dir DIR] [--parent PID]
// --group adds a group's sales to today's counters, --report a line to today's counters of report NAME
// (Financial, Time, Plu with the item code, Clerk: a clerk with an empty code, then the items it sold with
// theirs, ...), --table an open table (check); --no-answer makes it
// stop answering after the handshake, as a hung register does; --parent makes it end when that process ends.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Common.protocolLow;

namespace CashRegister
{
    // Owner: the clerk whose block a line of the clerk report is in (the clerk's own line included).
    class Group { public string Desc, Code, Owner; public int Count; public long Total; }

    static class Program
    {
        static int port = 23057;
        static string password = "0000", mac = "00:00:00:00:00:01", model = "NR-400", dir = ".";
        static bool noAnswer;
        static readonly Dictionary<string, byte[]> tables = new Dictionary<string, byte[]>();
        // Today's (X1/Z1) and the period's (X2/Z2) counters of each report, by report name (Group, Financial, Plu, ...).
        static Dictionary<string, List<Group>> daily = new Dictionary<string, List<Group>>(), period = new Dictionary<string, List<Group>>();
        static List<string[]> openTables = new List<string[]>();

        static void Main(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--password": password = args[++i]; break;
                    case "--mac": mac = args[++i]; break;
                    case "--model": model = args[++i]; break;
                    case "--dir": dir = args[++i]; break;
                    case "--no-answer": noAnswer = true; break;
                    case "--group": AddLine("Group:" + args[++i]); break;
                    case "--report": AddLine(args[++i]); break;
                    case "--table": openTables.Add(args[++i].Split(':')); break;
                    case "--parent":
                        Process parent = Process.GetProcessById(int.Parse(args[++i]));
                        new Thread(() => { while (!parent.HasExited) Thread.Sleep(500); Environment.Exit(0); }) { IsBackground = true }.Start();
                        break;
                }
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("stand-in register " + mac + " listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream s = client.GetStream();
                bool loggedIn = false, infoSent = false;
                try
                {
                    while (true)
                    {
                        ProtoLowPacket packet = ProtoLowPacket.Read(s);
                        string cmd = packet.Cmd;
                        byte[] data = packet.data;
                        Console.WriteLine("<- " + cmd + " (" + data.Length + " bytes)");
                        if (!loggedIn)
                        {
                            loggedIn = packet.Type == PacketType.PACKET_TYPE_SECURE && cmd == "EthConnect_VER_PROTOCOL_VER" && Encoding.ASCII.GetString(data) == password;
                            Write(s, loggedIn ? "ACK" : "NACK", null);
                            if (!loggedIn) return;
                            continue;
                        }
                        if (noAnswer && infoSent) continue;
                        byte[] answer;
                        lock (tables) answer = Answer(cmd, data);
                        if (cmd == "UP:EthernetCommInfo") infoSent = true;
                        Write(s, answer == null ? "NACK" : "ACK", answer);
                    }
                }
                catch (IOException) { }
            }
        }

        /// <summary>The data of the answer, or null for NACK.</summary>
        static byte[] Answer(string cmd, byte[] data)
        {
            if (cmd.StartsWith("DOWN:"))
            {
                string name = cmd.Substring(5);
                if (name == "USERPRE.Img" || name == "USERPOST.Img")
                {
                    if (data.Length != 9600) return null;
                    File.WriteAllBytes(Path.Combine(dir, name), data);
                }
                else
                    tables[name] = data;
                return new byte[0];
            }
            if (!cmd.StartsWith("UP:")) return null;
            string table = cmd.Substring(3);
            byte[] kept;
            if (tables.TryGetValue(table, out kept)) return kept;
            switch (table)
            {
                case "EthernetCommInfo":
                    return Units(1, w => { foreach (string f in new[] { mac, model, "KB-1", "RECEIPT,1ST", "1.0", "0000", "1" }) Str(w, f); });
                case "OpenTableReportX1":
                case "OpenTableReportZ1":
                    List<string[]> list = openTables;
                    if (table.EndsWith("Z1")) openTables = new List<string[]>();
                    return Units(list.Count, (w, i) => { Str(w, "TABLE " + list[i][0]); w.Write(int.Parse(list[i][0])); w.Write(int.Parse(list[i][1])); w.Write(long.Parse(list[i][2])); });
            }
            Match m = Regex.Match(table, "^(\\w+)Report([XZ])([12])$");
            if (m.Success) return Report(m.Groups[1].Value, m.Groups[3].Value == "2", m.Groups[2].Value == "Z");
            return null;
        }

        static void AddLine(string arg)
        {
            string[] g = arg.Split(':');
            if (!daily.ContainsKey(g[0])) daily[g[0]] = new List<Group>();
            List<Group> lines = daily[g[0]];
            string code = g.Length > 4 ? g[2] : null;
            lines.Add(new Group { Desc = g[1], Code = code, Owner = code == "" ? g[1] : lines.Count > 0 ? lines[lines.Count - 1].Owner : null, Count = int.Parse(g[g.Length - 2]), Total = long.Parse(g[g.Length - 1]) });
        }

        /// <summary>Reads the counters; a Z report then clears them (a daily Z adds them to the period first).</summary>
        static byte[] Report(string name, bool ofPeriod, bool reset)
        {
            List<Group> list;
            if (!(ofPeriod ? period : daily).TryGetValue(name, out list)) list = new List<Group>();
            byte[] b = Units(list.Count, (w, i) => { Str(w, list[i].Desc); if (list[i].Code != null) Str(w, list[i].Code); w.Write(list[i].Count); w.Write(list[i].Total); });
            if (reset)
            {
                if (!ofPeriod)
                {
                    if (!period.ContainsKey(name)) period[name] = new List<Group>();
                    foreach (Group g in list)
                    {
                        Group p = period[name].Find(x => x.Desc == g.Desc && x.Owner == g.Owner);
                        if (p == null)
                        {
                            int at = period[name].FindLastIndex(x => x.Owner == g.Owner);
                            period[name].Insert(at < 0 ? period[name].Count : at + 1, p = new Group { Desc = g.Desc, Code = g.Code, Owner = g.Owner });
                        }
                        p.Count += g.Count;
                        p.Total += g.Total;
                    }
                }
                (ofPeriod ? period : daily).Remove(name);
            }
            return b;
        }

        static byte[] Units(int count, Action<BinaryWriter> one) { return Units(count, (w, i) => one(w)); }

        static byte[] Units(int count, Action<BinaryWriter, int> unit)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(count);
            for (int i = 0; i < count; i++) unit(w, i);
            return ms.ToArray();
        }

        static void Str(BinaryWriter w, string v) { byte[] b = Encoding.UTF8.GetBytes(v); w.Write(b.Length); w.Write(b); }

        static void Write(Stream s, string cmd, byte[] data)
        {
            byte[] frame = new ProtoLowPacket(cmd, data).ToBytes();
            s.Write(frame, 0, frame.Length);
        }
    }
}
