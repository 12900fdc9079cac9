/*
 * Wraps an ExportCertificatesResult for display by turning its Certificates into a
 * CertificateListVM once, in the constructor. That list is then exposed through a property that
 * reports each replacement.
 */
using CytaNex.Commands.BaseCommands.GetCertForLogMessage;
using TSE_GUICommon.Certificate;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.ExportCertificates
{
    public class ExportCertificatesCommandResultVM : AResultVM
    {
        public ExportCertificatesCommandResultVM(ExportCertificatesResult pModel) : base(pModel)
        {
            // The list view model is built from the model only here, before any caller can bind to
            // the property.
            Certificates = new CertificateListVM(pModel.Certificates);
        }

        private CertificateListVM mCertificates;
        public CertificateListVM Certificates
        {
            get => mCertificates;
            set
            {
                // The whole list is swapped at once, and the change is reported under the
                // property's name.
                mCertificates = value;
                ThrowPropertyChangedEvent(nameof(Certificates));
            }
        }
    }
}
