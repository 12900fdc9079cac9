/*
 * Base for services that log through one shared log4net logger and pass every status change raised
 * by the DAO factory singleton on to their own status reporting.
 */
using System.Reflection;
using Common_Journal.General.StatusReporting;
using log4net;
using DALNETEC_DataAccessLayer;

namespace DALNETEC_Core.Service {
  public abstract class AService: AStatusReportingComponent {
    /// <summary>
    /// This resolves to AService itself, so every subclass logs under this one logger name.
    /// </summary>
    protected static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    protected AService(string pServiceName) {
      Log.Info("Initializing Service: " + pServiceName);
      DaoFactory.Instance.StatusChanged += this.RethrowStatusChangedHandler;
    }

    private void RethrowStatusChangedHandler(object pSender, StatusChangedEventArgs pArgs) {
      this.ReportMainStatusHandler(pSender, pArgs);
    }
  }
}
