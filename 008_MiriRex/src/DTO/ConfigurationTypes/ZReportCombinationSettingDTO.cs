/*
 * Holds a combination report number and five int slots, Report1 to Report5, under one ID, with no
 * behaviour.
 */
namespace MiriRex.DTO.ConfigurationTypes
{
    public class ZReportCombinationSettingDTO
    {
        public long ID { get; set; }
        public int CombinationReportNumber { get; set; }
        public int Report1 { get; set; }
        public int Report2 { get; set; }
        public int Report3 { get; set; }
        public int Report4 { get; set; }
        public int Report5 { get; set; }
    }
}
