/*
 * Picks the view model class for a certified-data model by testing its runtime type, checking
 * transaction data first and then the listed system kinds. A null input and the secure-element
 * disable kind both yield null, so callers must handle a null result. Any other type, including
 * system kinds not listed here, ends at the NotSupportedException.
 */
namespace TSE_GUICommon.CertifiedData
{
    using System;

    using CytaNex.LogMessages.ApplicationData.General;
    using CytaNex.LogMessages.ApplicationData.System;
    using CytaNex.LogMessages.ApplicationData.Transaction;

    using TSE_GUICommon.CertifiedData.Sys.Authenticate;
    using TSE_GUICommon.CertifiedData.Sys.Initialize;
    using TSE_GUICommon.CertifiedData.Sys.Logout;
    using TSE_GUICommon.CertifiedData.Sys.Time;
    using TSE_GUICommon.CertifiedData.Transaction;

    public static class CertifiedDataVMFactory
    {
        #region Build(ACertifiedData pData)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pData"></param>
        /// <returns></returns>
        public static ACertifiedDataVM Build(ACertifiedData pData)
        {
            if (pData == null)
            {
                return null;
            }
            else if (pData is CertifiedDataTransaction)
            {
                return new CertifiedDataTransactionVM((pData as CertifiedDataTransaction));
            }
            else if (pData is ACertifiedDataSystem)
            {
                // Only system data reaches this block; a system subtype that matches none of the
                // checks below falls out of it to the exception.
                if (pData is UpdateTimeData)
                {
                    return new UpdateTimeVM(pData as UpdateTimeData);
                }
                else if (pData is InititializeData)
                {
                    return new InitializeVM(pData as InititializeData);
                }
                else if (pData is AuthenticateUserData)
                {
                    return new AuthenticateUserDataVM(pData as AuthenticateUserData);
                }
                else if (pData is LogoutData)
                {
                    return new LogoutDataVM(pData as LogoutData);
                }
                else if (pData is DisableSecureElementData)
                {
                    // This kind gets no view model here, and null is returned just as for null
                    // input.
                    return null;
                }
            }

            throw new NotSupportedException();
        }
        #endregion Build(ACertifiedData pData)
    }
}
