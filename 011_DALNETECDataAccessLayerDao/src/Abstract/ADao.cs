/*
 * Base of the DAOs here, giving every subclass one shared log4net logger on top of
 * AStatusReportingComponent.
 */
using Common_Journal.General.StatusReporting;
using log4net;
using System.Reflection;

namespace DALNETEC_DataAccessLayer.Dao.Abstract
{
  public abstract partial class ADao : AStatusReportingComponent
  {
    /// <summary>
    /// The static initializer runs in ADao, so the logger is named after ADao and messages from
    /// derived DAOs appear under that name.
    /// </summary>
    protected static readonly ILog Log = LogManager.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);
  }
}
