namespace DALNETEC_Core.Service
{
    /// <summary>
    /// The service ServiceFactory holds as FileExportService; nothing in the program calls it yet.
    /// </summary>
    public class CashregisterExportService : AService
    {
        public CashregisterExportService() : base("CashregisterExportService")
        {
        }
    }
}
