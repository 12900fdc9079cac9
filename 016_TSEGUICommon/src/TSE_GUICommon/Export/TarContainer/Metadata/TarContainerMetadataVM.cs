/*
 * Holds summary figures for a TAR container; these are auto-properties, so setting them raises no
 * property-change notification.
 */
using System;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Export.TarContainer.Metadata
{
    public class TarContainerMetadataVM : ABaseVM
    {
        #region members / getter and setter

        public int FileCount { get; set; }
        public long MaxSigCounter { get; set; }
        public long MaxTransactionID { get; set; }
        public DateTime MaxDate { get; set; }

        #endregion // members / getter and setter
    }
}
