/*
 * Declares checking for updates with an optional forced refresh, downloading the latest setup
 * file, and reading the change log.
 */
using System.IO;
using MiriRex.DTO.ChangeLog;
using DALNETEC_Core.Service.SoftwareUpdate;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface ISoftwareUpdateService
    {
        SoftwareUpdateCheckResult Check(bool pForceRefresh = false);

        FileInfo DownloadLatestSetupRoutine();

        ChangeLogDTO GetChangeLog();
    }
}
