/*
 * Declares file exports: running an export, listing journal export formats or finding one by enum,
 * listing the exports for a register, and copying an export into a directory.
 */
using System.Collections.Generic;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Export;
using MiriRex.Enum.SoftwareSwitches;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface IFileExportService
    {
        ExportResult Export(ExportParamterDTO pParameter);

        List<ExportFormatDTO> GetJournalExportFormats();

        ExportFormatDTO GetExportFormatByEnum(ExportFileFormat pEnum);

        ExportResultList GetAllExportsByCashregister(CashRegister pRegister);

        void CopyExportToDirectory(string pDir, ExportResult pModel);
    }
}
