/*
 * Holds a combination report number and five report number slots, Report1 to Report5, under an ID.
 */
namespace MiriRex.DTO.Configuration.System
{
    public class ZReportCombinationSettingDTO
    {
        public long ID { get; set; }
        public int CombinationReportNumber{ get; set; }
        public int Report1 { get; set; }
        public int Report2 { get; set; }
        public int Report3 { get; set; }
        public int Report4 { get; set; }
        public int Report5 { get; set; }
    }
}
