/*
 * Result of a certificate export, holding a CertificateList of X509 certificates, with a helper
 * that returns the first one.
 */
using CytaNex.Certificate;
using CytaNex.Commands.General.Result;
using System.Security.Cryptography.X509Certificates;

namespace CytaNex.Commands.BaseCommands.GetCertForLogMessage
{
    public class ExportCertificatesResult : AResult
    {
        public ExportCertificatesResult(ExportCertificatesResult exportCertificatesResult) : base(exportCertificatesResult)
        {
            // The copy gets its own list holding the same certificate objects. A source without a
            // list leaves Certificates null, and the argument itself must not be null.
            if (exportCertificatesResult.Certificates != null)
            {
                this.Certificates = new CertificateList();
                foreach (X509Certificate2 cert in exportCertificatesResult.Certificates)
                {
                    Certificates.Add(cert);
                }
            }
        }

        public ExportCertificatesResult() : base()
        {

        }

        public CertificateList Certificates
        {
            get;
            set;
        }

        /// <summary>
        /// Certificates must be set before this is called; an empty list gives null.
        /// </summary>
        public X509Certificate2 GetFirstCertificate()
        {
            if (Certificates.Count > 0)
            {
                return Certificates[0];
            }
            return null;
        }
    }
}
