using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.Head
{
    using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head;

    /// <summary>
    /// Transaction header; timestamps and type are stored as typed values and exposed as text only
    /// through getters.
    /// </summary>
    [Serializable]
    public class TransactionHead
    {
        public TransactionHead() { }

        public String type {
            get {
                return TransactionHead.TransactionTypeToString(TransactionTypeAsEnum);
            }
        }

        /// <summary>
        /// Only AndereVorgänge gets a spaced label; every other value serializes as its enum name
        /// unchanged.
        /// </summary>
        private static String TransactionTypeToString(TransactionType pTransactionTypeAsEnum) {
            switch (pTransactionTypeAsEnum) {
                case TransactionType.AndereVorgänge: return "Andere Vorgänge";
                default: return pTransactionTypeAsEnum.ToString();
            }

        }

        /// <summary>
        ///   Type der Transaktion
        ///   Der Wert dieses Elements (Juristische Bedeutung) identifiziert die Rechtsart des Vorgangs und bestimmt damit
        ///   den weiteren Aufbau dieses Vorgangs-Elemts (Pflicht und optionale Daten nach Vorgang).
        ///   Das Element Bestellung ist insbesondere deshalb sehr hilfreich, da diese Geschäftsfälle mit TIM geschützt
        ///   werden können, obwohl noch nicht eingenommen werden kann. Der Umsatz sowie der damit verbundenen Pflicht zur Abgabe
        ///   der USt-Meldung bestehen erst mit der Auslieferung des ersten Teilprodukts.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public TransactionType TransactionTypeAsEnum { get; set; }

        /// <summary>
        ///   Bezeichnung der erworbene
        ///   Produkte/NullableTransaktion (Text maximal 32 Zeichen)
        ///
        /// </summary>
        public String description { get; set; }

        /// <summary>
        ///   Schulungsvorgang
        ///   Über dieses Element wird signalisiert, dass es sich um einen Schulungsvorgang handelt.
        /// </summary>
        [DefaultValue(false)]
        public Boolean training { get; set; }

        /// <summary>
        ///   Storno-Vorgang
        ///   Über dieses Element wird angezeigt, dass es sich um einen Storno-Fall handelt.
        /// </summary>
        [DefaultValue(false)]
        public Boolean storno { get; set; }

        /// <summary>
        ///   Sequenznumer des Dokuments
        ///   Identifikation der Abschlüsse und des Dokuments von Anfang an beginnend bei Null bei jedes Kassensystems gehandhabt.
        ///   1. Alphanumerische Sequenz (z.B LIN-02-001)
        /// </summary>
        public Int64 sequence_number { get; set; }

        /// <summary>
        ///   4. fortlaufende Sequenznummer
        /// </summary>
        public Int64 number { get; set; }
        
        /// <summary>
        /// Formatted on each read from TimeStampStartAsDateTime; an unset start formats
        /// DateTime.MinValue.
        /// </summary>
        public String timestamp_start { get { return TaxonomieDateFormatter.DateToString(this.TimeStampStartAsDateTime); }
        }

        public ClosingCashregister closing_cash_register { get; set; }

        /// <summary>
        /// Same rule as the start stamp, taken from TimeStampEndAsDateTime.
        /// </summary>
        public String timestamp_end { get { return TaxonomieDateFormatter.DateToString(this.TimeStampEndAsDateTime); }
        }

        /// <summary>
        /// Null lists are dropped from the JSON by the writer settings rather than written as empty
        /// arrays.
        /// </summary>
        public List<string> external_delivery_numbers { get; set; }

        #region AssistenceHelper

        [System.Runtime.Serialization.IgnoreDataMember]
        public DateTime TimeStampStartAsDateTime { get; set; }

        [System.Runtime.Serialization.IgnoreDataMember]
        public DateTime TimeStampEndAsDateTime { get; set; }

        #endregion AssistenceHelper

        /// <summary>
        ///   Das Nutzer/Kassier/Sachbearbeiterobjekt, welches am Geschäftsvorfall beteiligt war
        /// </summary>
        public User user { get; set; }

        /// <summary>
        ///   Käufer/Empfänger der Ware
        ///   Käufer/The recipient of the goods
        /// </summary>
        public Buyer buyer { get; set; }

        /// <summary>
        ///   Second-Display, Order Display or Sub-Checkout Display
        ///   Numbers for arranging the (alphanumeric code for the recording of cash registers / dispatchers)
        /// </summary>
        public List<string> allocation_groups { get; set; }
    }
}
