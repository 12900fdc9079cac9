/*
 * Describes one communication medium with its enum value, display texts, icon path, supported
 * transfer direction and whether a device was found. ToString gives the enum member's name.
 */
namespace MiriRex.DTO.SoftwareConfiguration
{
    public class CommunicationMediumDTO : ADTO
    {
        public Enum.SoftwareSwitches.ECRCommunicationMedium AsEnum { get; set; }
        public string Name { get; set; }
        public string IconPath { get; set; }
        public string Descripion { get; set; }
        public Enum.SoftwareSwitches.FileTransferDirection PossibleDirection { get; set; }
        public string DescripionLong { get; set; }
        public bool FoundDevice { get; set; }

        public override string ToString()
        {
            return AsEnum.ToString();
        }
    }
}
