/*
 * Describes one communication medium and whether a device was found for it; ToString gives only
 * the enum name, so two media with the same AsEnum print the same.
 */
using MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.SoftwareConfiguration
{
    /// <summary>
    /// Hält alle Informationen zu einem Medium
    /// </summary>
    public class CommunicationMedium:ADTO
    {
        public ECRCommunicationMedium AsEnum { get; set; }
        public string Name { get; set; }
        public string IconPath { get; set; }
        public string Descripion { get; set; }
        public FileTransferDirection PossibleDirection { get; set; }
        public string DescripionLong { get; set; }
        public bool FoundDevice { get; set; }



        /// <summary>
        /// Returns the AsEnum member name, not Name or Descripion.
        /// </summary>
        public override string ToString() {
            return AsEnum.ToString();
        }
    }
}
