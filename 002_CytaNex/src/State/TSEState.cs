/*
 * Collects the state values reported for a TSE in settable members: serial number, initialization
 * information, version, key parameters, four capacity figures, certificate expiry, time and
 * free-form text. A copy constructor duplicates the nested objects.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using CytaNex.Commands.BaseCommands.Initiliaze;
using CytaNex.Helper.ByteList;

namespace CytaNex.State
{
    public class TSEState
    {
        public ByteList SerialNumber
        {
            get;
            set;
        }

        public InitializationInformation InitInfo
        {
            get;
            set;
        }

        public string Version
        {
            get;
            set;
        }

        public RSAParameters CryptoParameter
        {
            get;
            set;
        }

        public Capacity Signatures
        {
            get;
            set;
        }

        public Capacity ActiveClients
        {
            get;
            set;
        }

        public Capacity TransactionsOpen
        {
            get;
            set;
        }

        public Capacity FreeSpace
        {
            get;
            set;
        }

        public DateTime CertificateExpirationDate
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the other members, Time is a public field rather than a property.
        /// </summary>
        public DateTime Time;

        public List<string> CustomInfo
        {
            get;
            set;
        }

        #region Constructors

        /// <summary>
        /// Only InitInfo is created; the Capacity members and CustomInfo start as null.
        /// </summary>
        public TSEState()
        {
            InitInfo = new InitializationInformation();
        }

        /// <summary>
        /// pOther must not be null, because its members are read directly. Each Capacity is rebuilt
        /// through the Capacity copy constructor, so a null capacity in the source becomes 0 / 0 in
        /// the copy. CustomInfo gets a new list holding the same strings, and CryptoParameter is a
        /// struct whose byte arrays stay shared with the source.
        /// </summary>
        public TSEState(TSEState pOther)
        {
            if (pOther.InitInfo != null)
            {
                InitInfo = new InitializationInformation(pOther.InitInfo);
            }
            Time = pOther.Time;
            Version = pOther.Version;
            CryptoParameter = pOther.CryptoParameter;
            Signatures = new Capacity(pOther.Signatures);
            ActiveClients = new Capacity(pOther.ActiveClients);
            TransactionsOpen = new Capacity(pOther.TransactionsOpen);
            FreeSpace = new Capacity(pOther.FreeSpace);
            CertificateExpirationDate = pOther.CertificateExpirationDate;
            if (pOther.CustomInfo != null)
            {
                CustomInfo = new List<string>();
                foreach (var item in pOther.CustomInfo)
                {
                    CustomInfo.Add(item);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns Object's default text, the full type name, not the state values.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
