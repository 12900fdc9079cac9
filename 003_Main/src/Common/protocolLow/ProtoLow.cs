/*
 * Frames commands and their data into byte packets, reads them back while checking frame marks and
 * checksum, and runs one request and answer exchange at a time over a stream.
 * ProtoLowPacket.ToBytes builds a frame and Read parses one. ProtoLowSendRecv writes a frame, then
 * blocks on Read for the answer under a lock shared by every sender on the same link. It turns
 * socket time outs into TimeoutException and a NACK answer into an exception.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Common.Functionality;

namespace Common.protocolLow
{
    public enum PacketType : byte { PACKET_TYPE_NORMAL = 0, PACKET_TYPE_SECURE = 1 }

    /// <summary>
    /// One packet of the link:
    /// STX(0x02) | type(1) | command length(1) | command (ASCII) | data length(4, big-endian) | data | XOR of all bytes from type to data(1) | ETX(0x03).
    /// </summary>
    public class ProtoLowPacket
    {
        public const byte STX = 0x02, ETX = 0x03;
        public PacketType Type = PacketType.PACKET_TYPE_NORMAL;
        public string Cmd = "";
        public byte[] data = new byte[0];

        public ProtoLowPacket() { }
        public ProtoLowPacket(string _cmd, byte[] _data) { Cmd = _cmd; data = _data ?? new byte[0]; }

        /// <summary>
        /// The checksum is the XOR of every byte between STX and the checksum itself. For Cmd "A"
        /// and no data the body is 00 01 41 00 00 00 00, its XOR is 0x40, and the frame is 02 00 01
        /// 41 00 00 00 00 40 03.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] cmd = Encoding.ASCII.GetBytes(Cmd);
            MemoryStream ms = new MemoryStream();
            ms.WriteByte((byte)Type);
            ms.WriteByte((byte)cmd.Length);
            ms.Write(cmd, 0, cmd.Length);
            int n = data.Length;
            ms.Write(new byte[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n }, 0, 4);
            ms.Write(data, 0, n);
            byte sum = 0;
            foreach (byte b in ms.ToArray()) sum ^= b;
            byte[] body = ms.ToArray();
            byte[] frame = new byte[body.Length + 3];
            frame[0] = STX;
            Buffer.BlockCopy(body, 0, frame, 1, body.Length);
            frame[frame.Length - 2] = sum;
            frame[frame.Length - 1] = ETX;
            return frame;
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked for, so this loops until n bytes have
        /// arrived; a return of 0 means the other side closed before the packet was complete.
        /// </summary>
        private static byte[] ReadExactly(Stream s, int n)
        {
            byte[] b = new byte[n];
            for (int got = 0; got < n;)
            {
                int k = s.Read(b, got, n - got);
                if (k <= 0) throw new IOException("link closed");
                got += k;
            }
            return b;
        }

        /// <summary>Reads one packet; a broken frame or checksum throws.</summary>
        public static ProtoLowPacket Read(Stream s)
        {
            if (ReadExactly(s, 1)[0] != STX) throw new IOException("bad frame");
            byte[] head = ReadExactly(s, 2);
            byte[] cmd = ReadExactly(s, head[1]);
            byte[] len = ReadExactly(s, 4);
            // The four length bytes are big-endian: 00 00 01 02 gives 258 data bytes.
            int n = (len[0] << 24) | (len[1] << 16) | (len[2] << 8) | len[3];
            byte[] data = ReadExactly(s, n);
            byte[] tail = ReadExactly(s, 2);
            // Recomputes the XOR over the same bytes ToBytes covered, starting with type and
            // command length, so it can be compared with the received checksum byte.
            byte sum = (byte)(head[0] ^ head[1]);
            foreach (byte b in cmd) sum ^= b;
            foreach (byte b in len) sum ^= b;
            foreach (byte b in data) sum ^= b;
            if (tail[0] != sum || tail[1] != ETX) throw new IOException("bad checksum");
            ProtoLowPacket p = new ProtoLowPacket(Encoding.ASCII.GetString(cmd), data);
            p.Type = (PacketType)head[0];
            return p;
        }
    }

    /// <summary>A packet whose data is the register's password (the connect handshake).</summary>
    public class ProtoLowPacketSecure : ProtoLowPacket
    {
        public ProtoLowPacketSecure(PacketType _type) { Type = _type; }
    }

    /// <summary>
    /// Sends a packet and waits for the answer on a stream. No answer within the time out throws
    /// TimeoutException; an answer "NACK" throws Exception("nack").
    /// </summary>
    public class ProtoLowSendRecv
    {
        public static int TimeoutMs = 5000;
        protected Stream stream;
        protected object lockObj;

        public ProtoLowSendRecv(Stream _stream, object _lock) { stream = _stream; lockObj = _lock ?? new object(); }

        public ProtoLowPacket sendRecvCmd(ProtoLowPacket _send)
        {
            // The lock keeps each write-then-read exchange whole, so one caller cannot read the
            // answer meant for another caller sending on the same stream.
            lock (lockObj)
            {
                byte[] frame = _send.ToBytes();
                stream.ReadTimeout = TimeoutMs;
                stream.Write(frame, 0, frame.Length);
                ProtoLowPacket recv;
                try
                {
                    recv = ProtoLowPacket.Read(stream);
                }
                catch (IOException e)
                {
                    // A socket read that hits ReadTimeout arrives as an IOException wrapping a
                    // SocketException; those two codes become TimeoutException, and any other
                    // IOException propagates unchanged.
                    SocketException se = e.InnerException as SocketException;
                    if (se != null && (se.SocketErrorCode == SocketError.TimedOut || se.SocketErrorCode == SocketError.WouldBlock))
                        throw new TimeoutException();
                    throw;
                }
                if (recv.Cmd == Common.EcrData.EcrDataCmd.NACK)
                    throw new Exception("nack");
                return recv;
            }
        }
    }

    /// <summary>The packet link over a register's TCP connection.</summary>
    public class ProtoLowSendRecvTcpIp_Server : ProtoLowSendRecv
    {
        /// <summary>
        /// The client object itself serves as the lock, so every ProtoLowSendRecv built on the same
        /// client serialises its exchanges with the others.
        /// </summary>
        public ProtoLowSendRecvTcpIp_Server(TcpIpClient _client) : base(_client.Stream, _client) { }
    }
}
