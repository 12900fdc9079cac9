namespace Common.EcrData.Program
{
    /// <summary>What a register tells about itself when it connects over Ethernet.</summary>
    public class EthernetCommInfo
    {
        public string MacAddr = "";
        public string Model = "";
        public string KeyBoard = "";
        public string Printer = "";
        public string Version = "";
        public string CheckSum = "";
        public string ProtocolVersion = "";
    }
}
