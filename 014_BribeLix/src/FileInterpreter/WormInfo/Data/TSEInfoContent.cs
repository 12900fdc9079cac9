/*
 * Holds the values read from the device's info file in plain settable properties and judges from
 * them whether the device can take transactions. CheckTSEReady combines the initialization state,
 * the password state and the security flags. ToString builds a multi-line summary from the serial,
 * the state, the nested objects and the used/max counters.
 */
using System;
using CytaNex.Helper.ByteList;

namespace BribeLix.FileInterpreter.WormInfo.Data
{
    /// <summary>
    /// The content of TSE_INFO.DAT as read by TSEInfoFileInterpreter.
    /// </summary>
    public class TSEInfoContent
    {
        public SwissbitVersion Version { get; set; }
        public string CustomID { get; set; }
        public string UniqueID { get; set; }
        public int Capacity { get; set; }
        public int CapacityUsed { get; set; }
        public TSESecurity TSESecurity { get; set; }
        public TSEInitializationState InitializationState { get; set; }
        public DataImportInitialized DataImportInitialized { get; set; }
        public SpecialFeatures SpecialFeatures { get; set; }
        public int LastHeaderBlockIndex { get; set; }
        /// <summary>
        /// Can stay null when no serial was read; ToString guards against that with ?. and prints
        /// nothing for it.
        /// </summary>
        public ByteList TSESerial { get; set; }
        public string TSEDescription { get; set; }
        public InitialPasswordState InitialPasswordState { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so a date never assigned reads as DateTime.MinValue.
        /// </summary>
        public DateTime CertificateExpirationDate { get; set; }
        public long TarExportSize { get; set; }
        /// <summary>
        /// Each counter pairs with the Max property after it, and ToString prints each pair as
        /// used/max, for example "Clients: 2/10".
        /// </summary>
        public int RegisteredClients { get; set; }
        public int MaxRegisteredClients { get; set; }
        public int StartedTransactions { get; set; }
        public int MaxStartedTransactions { get; set; }
        public int MaxUpdateDelay { get; set; }
        public int MaxTimeSynchronizationDelay { get; set; }
        public int CreatedSignatures { get; set; }
        public int MaxSignatures { get; set; }
        public ByteList PublicKey { get; set; }
        public FWType FWType { get; set; }

        /// <summary>
        /// Ready for transactions: initialised, credentials changed, self test passed, interface
        /// active and a valid time set.
        /// </summary>
        public bool CheckTSEReady()
        {
            // Each null check comes before the member it guards, and && stops at the first false.
            // An object whose InitialPasswordState or TSESecurity was never set therefore returns
            // false instead of throwing.
            return InitializationState == TSEInitializationState.Initialized
                   && InitialPasswordState != null && InitialPasswordState.AllCredentialsChanged()
                   && TSESecurity != null && TSESecurity.SelfTestPassed
                   && TSESecurity.InterfaceActive && TSESecurity.ValidTimeSet;
        }

        public override string ToString()
        {
            // Version, TSESecurity and InitialPasswordState get no line break of their own. The
            // layout depends on their ToString ending in a newline, as TSESecurity's does.
            return $"Serial: {TSESerial?.ToHexadecimalString()}\nState: {InitializationState}\n" +
                   $"Version: {Version}Security: {TSESecurity}Passwords: {InitialPasswordState}" +
                   $"Clients: {RegisteredClients}/{MaxRegisteredClients}\n" +
                   $"Transactions: {StartedTransactions}/{MaxStartedTransactions}\n" +
                   $"Signatures: {CreatedSignatures}/{MaxSignatures}\n";
        }
    }
}
