/*
 * Abstract base for exporters. It supplies one static log4net logger, named after AExporter and
 * shared by every subclass, and leaves Export, which turns export parameters into a file list,
 * abstract.
 */
using System.Reflection;
using Common_Journal.General;
using log4net;
using MiriRex.DTO.Export;

namespace DALNETEC_Core.Service.SpecificExporter
{
    /// <summary>
    /// Abstract Base class for Exporter service
    /// </summary>
    public abstract class AExporter : IExporter
    {
        #region Fields

        protected static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Implementation of IExporter

        public abstract FileInfoList Export(ExportParamterDTO pParameter);

        #endregion
    }
}
