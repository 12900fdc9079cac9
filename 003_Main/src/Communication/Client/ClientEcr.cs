/*
 * Opens a TCP connection to a cash register at the given IPv4 address and port 23057, then sends a
 * secure packet carrying the password as its data. It then uploads the register's Ethernet
 * communication record over the same connection and registers that record, together with the open
 * client, with the shared AcceptServer. Any failure is logged to the console, the connection is
 * closed if it was created, and the exception is passed on to the caller.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Common;
using Common.protocolLow;
using Common.Functionality;
using Common.EcrData;
using Common.EcrData.Program;

namespace Main.Communication.Client{
    public class ClientEcr
    {
        /// <summary>
        /// The fixed port on the register; every instance connects to it.
        /// </summary>
        const int port = 23057;
        TcpIpClient client;
        private NetworkStream Stream; 

        public ClientEcr(string ip, Byte[] password)
        {
            try
            {
                AcceptServer acceptserver = AcceptServer.getObject();
                IPAddress local = IPAddress.Parse(ip);
                Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint ipep = new IPEndPoint(local, port);
                // The socket is connected by hand and then handed to a TcpClient, so the
                // TcpIpClient wraps an already open connection.
                sock.Connect(ipep);
                TcpClient tcpClient = new TcpClient();
                tcpClient.Client = sock;
                client = new TcpIpClient(tcpClient);
                ProtoLowSendRecvTcpIp_Server sendRecv = new ProtoLowSendRecvTcpIp_Server(client);
                // The password packet is sent and its reply read before any upload runs on this
                // connection.
                ProtoLowPacket send = new ProtoLowPacketSecure(PacketType.PACKET_TYPE_SECURE);
                send.Cmd = EcrDataCmd.EthConnect_VER_PROTOCOL_VER;

                send.data = password;
                send = sendRecv.sendRecvCmd(send);

                EcrData<EthernetCommInfo> TmpData = new EcrData<EthernetCommInfo>();
                EthernetCommInfo EthernetComm;

                CommC clientCommS = new CommC(client);

                // Fills TmpData with the uploaded records; only the first unit is used below.
                clientCommS.pgmUp<EthernetCommInfo>(TmpData);

                EthernetComm = TmpData.DataUnit[0];
                // The live client is stored with the record, so the AcceptServer keeps this
                // connection after the constructor returns.
                EcrInfoWithMAC ecr = new EcrInfoWithMAC(EthernetComm, client);
                acceptserver.PutEcrInfoWithMAC(ecr);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString())
                ;
                // client stays null when the address cannot be parsed or the connect fails, so
                // nothing is closed in those cases.
                if (client != null)
                    client.Close();
                throw err;
            }
        }
    }
}
