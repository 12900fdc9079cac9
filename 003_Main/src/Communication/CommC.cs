using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using Common;
using Common.EcrData;
using Common.Functionality;
using Common.protocolLow;

namespace Main.Communication
{
    /// <summary>
    /// Moves the register's tables: over its TCP link (found by MAC address), over RS232C, or to and
    /// from a .pgm file, which holds records "command, length, data" as the link would carry them.
    /// UP reads a table from the register (or file), DOWN writes it.
    /// </summary>
    public class CommC : IDisposable
    {
        /// <summary>How many transfers the caller still has to run on this link.</summary>
        public int commCount;

        private readonly ProtoLowSendRecv sendRecv;
        private readonly SerialPort serial;
        private readonly string pgmPath;

        /// <summary>The register connected over Ethernet with this MAC address.</summary>
        public CommC(string _macAddr)
        {
            EcrInfoWithMAC ecr = AcceptServer.getObject().GetEcrInfoWithMAC(_macAddr);
            if (ecr == null)
                throw new Exception(Resources.Language.DescList.MSG_YOU_HAVE_TO_CONNECT_ECR_TO_SERVER);
            sendRecv = new ProtoLowSendRecvTcpIp_Server(ecr.Client);
        }

        public CommC(TcpIpClient _client)
        {
            sendRecv = new ProtoLowSendRecvTcpIp_Server(_client);
        }

        /// <summary>The register on a serial port, e.g. ("COM1", "9600").</summary>
        public CommC(string _port, string _baudRate)
        {
            serial = new SerialPort(_port, Convert.ToInt32(_baudRate), Parity.None, 8, StopBits.One);
            serial.ReadTimeout = ProtoLowSendRecv.TimeoutMs;
            serial.Open();
            sendRecv = new ProtoLowSendRecv(serial.BaseStream, null);
        }

        /// <summary>A .pgm file standing for the register (the second argument only marks the file form).</summary>
        public CommC(string _path, int _file)
        {
            pgmPath = _path;
        }

        public void pgmUp<T>(EcrData<T> _data) where T : new()
        {
            string name = EcrDataCmd.Name(typeof(T));
            byte[] payload;
            if (pgmPath != null)
            {
                Dictionary<string, byte[]> records = ReadPgm(pgmPath);
                if (!records.TryGetValue(name, out payload))
                    throw new Exception("nack");
            }
            else
            {
                payload = sendRecv.sendRecvCmd(new ProtoLowPacket(EcrDataCmd.UP + name, null)).data;
            }
            _data.FromBytes(payload);
        }

        public void pgmDown<T>(EcrData<T> _data) where T : new()
        {
            string name = EcrDataCmd.Name(typeof(T));
            if (pgmPath != null)
            {
                Dictionary<string, byte[]> records = File.Exists(pgmPath) ? ReadPgm(pgmPath) : new Dictionary<string, byte[]>();
                records[name] = _data.ToBytes();
                WritePgm(pgmPath, records);
            }
            else
            {
                sendRecv.sendRecvCmd(new ProtoLowPacket(EcrDataCmd.DOWN + name, _data.ToBytes()));
            }
        }

        /// <summary>Sends the header logo file (USERPRE.Img) to the register.</summary>
        public void PreImageLogoDown(string _path)
        {
            sendRecv.sendRecvCmd(new ProtoLowPacket(EcrDataCmd.DOWN + EcrDataCmd.PRE_IMAGE_LOGO, File.ReadAllBytes(_path)));
        }

        /// <summary>Sends the footer logo file (USERPOST.Img) to the register.</summary>
        public void PostImageLogoDown(string _path)
        {
            sendRecv.sendRecvCmd(new ProtoLowPacket(EcrDataCmd.DOWN + EcrDataCmd.POST_IMAGE_LOGO, File.ReadAllBytes(_path)));
        }

        public static Dictionary<string, byte[]> ReadPgm(string _path)
        {
            Dictionary<string, byte[]> records = new Dictionary<string, byte[]>();
            using (BinaryReader r = new BinaryReader(File.OpenRead(_path)))
            {
                while (r.BaseStream.Position < r.BaseStream.Length)
                {
                    string name = r.ReadString();
                    records[name] = r.ReadBytes(r.ReadInt32());
                }
            }
            return records;
        }

        private static void WritePgm(string _path, Dictionary<string, byte[]> _records)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
            using (BinaryWriter w = new BinaryWriter(File.Create(_path)))
            {
                foreach (KeyValuePair<string, byte[]> rec in _records)
                {
                    w.Write(rec.Key);
                    w.Write(rec.Value.Length);
                    w.Write(rec.Value);
                }
            }
        }

        /// <summary>Closes a serial port; a register's TCP link stays open for the next transfer.</summary>
        public void Dispose()
        {
            if (serial != null)
                serial.Close();
        }
    }
}
