/*
 * Defines the composed connect command with its parameter, its result and two ready-made parameter
 * sets. The command starts with an empty ConnectCommandParameter. Copying goes through ACommand
 * and the factories, which call the copy constructors here. The parameter carries credentials,
 * host time and switches for what the connect may do. The result reports the connection state
 * reached, closed transaction IDs, deregistered clients, known credentials and free-text custom
 * fields.
 */
using System;
using CytaNex.Commands.General;
using CytaNex.Commands.General.Para;
using CytaNex.Commands.General.Result;
using CytaNex.Helper.ByteList;
using CytaNex.UserAuth;

namespace CytaNex.Commands.ComposedCommands.Connect {
    public class ConnectCommand : AComposedCommand {
        public ConnectCommand() : base(CommandNames.Connect, "Quick connects a TSE to the Host. In general: This function subsums all functionalities to make the TSE work") {
            Parameter = new ConnectCommandParameter();
        }

        public ConnectCommand(ConnectCommand pOther) : base(pOther) {
        }
    }

    [Serializable]
    public class ConnectCommandParameter : AParameter {
        public string TimeAdminPin { get; set; }

        public string AdminPin { get; set; }

        public DateTime HostTime { get; set; }

        public string ClientID { get; set; }

        public string TaxID { get; set; }

        public string PUK { get; set; }

        public ByteList SerialOfKnownTSE { get; set; }

        public bool AllowNewTSE { get; set; }

        public bool AllowDeregisterClients { get; set; }

        public bool AllowCloseTransactions { get; set; }

        public bool ForceValidTime { get; set; }

        /// <summary>
        /// Copies field by field. SerialOfKnownTSE ends up as the same ByteList object in both
        /// instances. A null source leaves every field at its default.
        /// </summary>
        public ConnectCommandParameter(ConnectCommandParameter pOther) {
            if (pOther == null) {
                return;
            }
            TimeAdminPin = pOther.TimeAdminPin;
            HostTime = pOther.HostTime;
            ClientID = pOther.ClientID;
            TaxID = pOther.TaxID;
            AdminPin = pOther.AdminPin;
            PUK = pOther.PUK;
            SerialOfKnownTSE = pOther.SerialOfKnownTSE;
            AllowNewTSE = pOther.AllowNewTSE;
            AllowDeregisterClients = pOther.AllowDeregisterClients;
            AllowCloseTransactions = pOther.AllowCloseTransactions;
            ForceValidTime = pOther.ForceValidTime;
        }

        public ConnectCommandParameter() { }

        /// <summary>
        /// SerialOfKnownTSE and TaxID are not printed; the PINs and the PUK are masked.
        /// </summary>
        public override string ToString()
            => $"TAPIN: {(string.IsNullOrEmpty(TimeAdminPin) ? "" : "***")}\n" +
               $"APIN: {(string.IsNullOrEmpty(AdminPin) ? "" : "***")}\n" +
               $"Time: {HostTime}\n" +
               $"ForceValidTime: {ForceValidTime}\n" +
               $"Client: {ClientID}\n" +
               $"PUK: {(string.IsNullOrEmpty(PUK) ? "" : "***")}\n" +
               $"AllowNewTSE: {AllowNewTSE}\n" +
               $"AllowDeregisterClients: {AllowDeregisterClients}\n" +
               $"AllowCloseTransactions: {AllowCloseTransactions}\n"; //does not seem to be of astronomic relevance to print SerialOfKnownTSE in Stati and Error_Queue
    }

    public class ConnectCommandResult : AResult {
        /// <summary>
        /// The lists are rebuilt; CurrentCredentials is shared with the source.
        /// </summary>
        public ConnectCommandResult(ConnectCommandResult pOther) : base(pOther) {
            // A null source leaves every field null or default, and the base has skipped its
            // fields as well.
            if (pOther == null) {
                return;
            }
            ConnectionState = pOther.ConnectionState;
            ClosedOpenTransactions = pOther.ClosedOpenTransactions == null ? null : new System.Collections.Generic.List<long>(pOther.ClosedOpenTransactions);
            DeRegisteredClients = pOther.DeRegisteredClients == null ? null : new System.Collections.Generic.List<string>(pOther.DeRegisteredClients);
            CurrentCredentials = pOther.CurrentCredentials;
            CustomFields = pOther.CustomFields == null ? null : new System.Collections.Generic.List<string>(pOther.CustomFields);
        }

        public ConnectCommandResult() { }

        public ConnectionState ConnectionState { get; set; }

        public System.Collections.Generic.List<long> ClosedOpenTransactions { get; set; }

        public System.Collections.Generic.List<string> DeRegisteredClients { get; set; }

        public TSEUserList CurrentCredentials { get; set; }

        /// <summary>
        /// Only the Connected state counts as positive; any other state returns false.
        /// </summary>
        public bool HasPositiveConnectionState()
            => ConnectionState ==
               CytaNex.Commands.ComposedCommands.Connect.ConnectionState.Connected;

        /// <summary>
        /// Lines for the three optional members appear only when those members are non-null, and
        /// each is indented by one space. The custom-fields header is always written, and SerialTSE
        /// and Exception from the base are not printed. For example, two closed transactions and
        /// custom fields ["ok"] give, after the State line, " Closed open transactions:
        /// 2\ncustom-fields: \n[0]ok\n".
        /// </summary>
        public override string ToString() {
            string returnValue = "";
            returnValue += $"State: {ConnectionState.ToString()}\n";
            if (ClosedOpenTransactions != null)
                returnValue += $" Closed open transactions: {ClosedOpenTransactions.Count.ToString()}\n";
            if (DeRegisteredClients != null)
                returnValue += $" Derigistered clients: {DeRegisteredClients.Count.ToString()}\n";
            if (CurrentCredentials != null)
                returnValue += $" Known credentials: {CurrentCredentials?.ToString()}\n";
            returnValue += "custom-fields: \n";
            returnValue += CustomFieldsToString();
            return returnValue;
        }

        public System.Collections.Generic.List<string> CustomFields { get; set; }

        /// <summary>
        /// Numbers entries from zero in list order, one per line: ["a", "b"] becomes
        /// "[0]a\n[1]b\n". A null list gives an empty string.
        /// </summary>
        public string CustomFieldsToString() {
            string returnValue = "";
            if (CustomFields != null) {
                int i = 0;
                foreach (var entry in CustomFields) {
                    returnValue += $"[{i++}]{entry}\n";
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Creates the list on first use, so CustomFields stays null until a field is added. The
        /// message is appended as given, null included.
        /// </summary>
        public void AddCustomField(string pMessage) {
            if (CustomFields == null) {
                CustomFields = new System.Collections.Generic.List<string>();
            }

            CustomFields.Add(pMessage);
        }
    }

    /// <summary>
    /// Ready-made parameter sets with fixed credential values. Each property access builds a new
    /// instance, so HostTime is the clock at that access, and a caller may change the returned
    /// object without affecting later ones. This set allows closing transactions and deregistering
    /// clients but no new TSE. It leaves ForceValidTime false and SerialOfKnownTSE null.
    /// </summary>
    public static class ConnectionStandardParameter {
        public static ConnectCommandParameter StandardParameter =>
            new ConnectCommandParameter {
                AdminPin = "12345",
                TaxID = "123456789",
                ClientID = "12345678901234",
                HostTime = DateTime.Now,
                PUK = "123456",
                TimeAdminPin = "12345",
                AllowCloseTransactions = true,
                AllowNewTSE = false,
                AllowDeregisterClients = true
            };
        /// <summary>
        /// Differs from the standard set in client ID and switches: it allows a new TSE, forbids
        /// closing transactions and deregistering clients, and forces a valid time.
        /// </summary>
        public static ConnectCommandParameter StandardParameterManagementSoftware =>
            new ConnectCommandParameter {
                AdminPin = "12345",
                TaxID = "123456789",
                ClientID = "MDManagement",
                HostTime = DateTime.Now,
                PUK = "123456",
                TimeAdminPin = "12345",

                AllowCloseTransactions = false,
                AllowNewTSE = true,
                AllowDeregisterClients = false,
                ForceValidTime = true
            };


    }
}
