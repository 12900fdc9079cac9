/*
 * Keeps the journal of receipts for a host and drives the TSE side of each securable receipt. The
 * creation methods build a receipt with a head and most hand it to AddReceipt. AddReceipt stamps
 * the ID, tax ID, cash register serial and host time, opens a TSE transaction for direct
 * registration and order receipts, appends the receipt to ReceiptList and subscribes
 * ReceiptFinishedHandler. When such a receipt later raises ReceiptFinished, the handler converts
 * its taxes, payments or positions into TSE types and finishes the transaction through
 * CashregisterTSEWrapper. New receipt IDs are derived from the list itself, one above the highest
 * ID it holds.
 */
using System;
using System.Collections.Generic;
using TSE_GUICommon.General;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes;
using MD_TSE_GUI.VM.Host.TSECommunication;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Normal;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Table;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Report;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Head;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Taxes;
using TSE_GUICommon.General.ByteList;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.General;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service.ERInit;
using CytaNex.UserAuth;
using CytaNex.Commands.ComposedCommands.Connect;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service.TSEInfo;
using TSE_GUICommon.State;
using TSE_GUICommon.SpecificTSE;
using TSE_GUICommon.UserAuth;
using System.Windows;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service.TaxIDChanged;
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;
using CytaNex.TSE;
using CytaNex.State;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service.OpenTransactions;
using System.Collections.ObjectModel;

namespace MD_TSE_GUI.VM.Host.PersistentJournal
{
    public class PersistentJournalVM : ABaseVM
    {
        /// <summary>
        /// The getter creates the list on first read and again if null was assigned, so the getter
        /// never returns null.
        /// </summary>
        private ReceiptListVM mReceiptList;
        /// <summary>
        /// Built in the constructor from the owner; every TSE call in this class goes through this
        /// wrapper.
        /// </summary>
        private CashregisterTSEWrapperVM mCashregisterTSEWrapper;

        public CashregisterTSEWrapperVM CashregisterTSEWrapper
        {
            get { return mCashregisterTSEWrapper; }
            set
            {
                mCashregisterTSEWrapper = value;
                ThrowPropertyChangedEvent("CashregisterTSEWrapper");
            }
        }

        public ReceiptListVM ReceiptList
        {
            get
            {
                if (mReceiptList == null)
                {
                    mReceiptList = new ReceiptListVM();
                }

                return mReceiptList;
            }
            set
            {
                mReceiptList = value;
                ThrowPropertyChangedEvent("ReceiptList");
            }
        }

        public HostVM Owner { get; set; }

        public PersistentJournalVM(HostVM pOwner)
		{
            // Owner is assigned first because the wrapper is built from the Owner property.
            Owner = pOwner;
            CashregisterTSEWrapper = new CashregisterTSEWrapperVM(Owner);
		}

        /// <summary>
        /// A financial report is not securable, so AddReceipt gets null connection parameters and
        /// no TSE transaction is opened. The ID assigned here is non-zero, so AddReceipt keeps it,
        /// but AddReceipt stamps StartTime again from the host clock.
        /// </summary>
        public FinancialReportVM CreateFinancialReport()
        {
            DateTime hostTime = Owner.HostState.HostClock.DateTime;
            string cashregisterSerial = Owner.CashregisterInitFunction.Serial;

            FinancialReportVM financialReport = new FinancialReportVM()
            {
                Head = new ReceiptHeadVM()
                {
                    TypeCaption = "FinancialReport",
                    StartTime = hostTime,
                    SerialCashregister = cashregisterSerial
                },
                Foot = new ReceiptTypes.ReceiptComponents.Foot.ReceiptFootVM()
            };
            
            long newReceiptID = GetNewReceiptID();
            financialReport.Head.ReceiptID = newReceiptID;
            financialReport.Head.StartTime = GetHostTime();

            AddReceipt(financialReport, null);

            return financialReport;
        }

        /// <summary>
        /// The receipt is securable, so pConPara must not be null. AddReceipt opens the taxable TSE
        /// transaction and stores its log message link in the head. Unlike order receipts, the
        /// caption is left unchanged in training mode.
        /// </summary>
        public DirectRegistrationReceiptVM CreateNewDirectRegistrationReceipt(ConnectCommandParameterVM pConPara, string pReceiptTypeCaption = "Invoice", bool pTrainingMode = false)
        {
            DirectRegistrationReceiptVM newReceipt = new DirectRegistrationReceiptVM()
            {
                Head = new ReceiptHeadVM()
                {
                    TypeCaption = pReceiptTypeCaption,
                    IsTraining = pTrainingMode
                }
            };

            AddReceipt(newReceipt, pConPara);

            return newReceipt;
        }

        public OrderReceiptVM CreateOrderReceipt(long pTableNumber, ConnectCommandParameterVM pConPara, bool pIsTraining = false)
        {
            OrderReceiptVM newReceipt = new OrderReceiptVM()
            {
                Head = new ReceiptHeadVM()
                {
                    TypeCaption = "OrderReceipt",
                    IsTraining = pIsTraining,
                },
                TableNumber = pTableNumber,
            };

            // Training receipts get a caption suffix, e.g. "OrderReceipt (training)"; the TSE
            // learns of training mode separately, through the IsTraining flag that AddReceipt
            // passes to StartOrder.
            if (pIsTraining)
            {
                newReceipt.Head.TypeCaption += " (training)";
            }

            AddReceipt(newReceipt, pConPara);

            return newReceipt;
        }

        /// <summary>
        /// Runs when a receipt added through AddReceipt raises ReceiptFinished. Missing event args,
        /// receipt or head make it return without effect. Any receipt that is neither a direct
        /// registration nor an order receipt reaches NotImplementedException, so raising the event
        /// on a service or report receipt throws.
        /// </summary>
        public void ReceiptFinishedHandler(object pSender, AReceiptVM.ReceiptFinishedEventArgs pArgs)
        {
            if (pArgs == null || pArgs.Receipt == null)
            {
                return;
            }

            AReceiptVM receipt = pArgs.Receipt;
            if (receipt == null)
            {
                return;
            }

            if (receipt.Head == null)
            {
                return;
            }

            long receiptID = receipt.Head.ReceiptID;

            bool isTraining = false;
            if (receipt.Head != null)
            {
                isTraining = receipt.Head.IsTraining;
            }

            if (receipt is DirectRegistrationReceiptVM)
            {
                DirectRegistrationReceiptVM directRegistrationReceipt = receipt as DirectRegistrationReceiptVM;

                TaxrateListVM taxrates = directRegistrationReceipt.TaxrateList;
                PaymentElementListVM payments = directRegistrationReceipt.PaymentElementList;

                TaxesList tseTaxes = TaxContainer2TaxesList(taxrates);
                PaymentAmounts tsePayments = Payment2PaymentAmounts(payments);

                // The foot is created if missing so the verifiable data returned by the TSE has
                // somewhere to be stored.
                if (receipt.Foot == null)
                {
                    receipt.Foot = new ReceiptTypes.ReceiptComponents.Foot.ReceiptFootVM();
                }

                // Finishes the TSE transaction that AddReceipt opened under the same receipt ID. A
                // null result leaves the foot without verifiable data and skips setting the view
                // type.
                receipt.Foot.VerifyableData = CashregisterTSEWrapper.FinishTaxableReceipt(receiptID, tseTaxes, tsePayments);
                if (receipt.Foot.VerifyableData != null)
                {
                    receipt.Foot.VerifyableData.SetViewType(TSE_GUICommon.ReceiptData.ViewType.Both);
                }
            }
            else if (receipt is OrderReceiptVM)
            {
                OrderReceiptVM orderReceipt = receipt as OrderReceiptVM;

                long tableNumber = orderReceipt.TableNumber;

                // The positions are converted with their texts cleaned, and the training flag read
                // from the head is passed along. The returned log message link is kept in the
                // foot.
                PositionList positions = PositionsList2Positions(orderReceipt.Positions);
                receipt.Foot.LogMessageLink = CashregisterTSEWrapper.FinishOrder(receiptID, tableNumber, positions, isTraining);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns an empty list when the source or its items are null. Each position keeps its
        /// quantity and unit price; only its text is altered.
        /// </summary>
        private static PositionList PositionsList2Positions(PositionListVM pPositions)
        {
            PositionList tsePositions = new PositionList();

            if (pPositions != null && pPositions.Items != null)
            {
                foreach (var com in pPositions.Items)
                {
                    tsePositions.Add(new Position()
                    {
                        Quantity = com.Quantity,
                        Caption = ReplaceForbiddenChars(com.PositionText),
                        PricePerUnit = com.PricePerUnit
                    });
                }
            }

            return tsePositions;
        }

        /// <summary>
        /// Null or empty text becomes an empty string. Otherwise every underscore becomes a
        /// question mark, e.g. "Cola_Zero" becomes "Cola?Zero".
        /// </summary>
        private static string ReplaceForbiddenChars(string pText)
        {
            if (string.IsNullOrEmpty(pText))
            {
                return "";
            }

            return pText.Replace("_", "?"); ;
        }

        /// <summary>
        /// Maps each payment element one to one onto a TSE payment amount. Null input or null items
        /// yield an empty collection.
        /// </summary>
        private static PaymentAmounts Payment2PaymentAmounts(PaymentElementListVM pPaymentElementList)
        {
            PaymentAmounts paymentAmounts = new PaymentAmounts();

            if (pPaymentElementList != null && pPaymentElementList.Items != null)
            {
                foreach (var com in pPaymentElementList.Items)
                {
                    PaymentAmount pAmount = new PaymentAmount()
                    {
                        Amount = com.Value,
                        PaymentType = com.DSFinVKPaymentType,
                        CurrencyCode = com.CurrencyCode
                    };

                    paymentAmounts.Add(pAmount);
                }

            }

            return paymentAmounts;
        }

        /// <summary>
        /// Each tax rate entry's value is sent as the gross amount, together with its rate, tax ID
        /// and classification. Null input yields an empty list.
        /// </summary>
        private static TaxesList TaxContainer2TaxesList(TaxrateListVM pTaxes)
        {
            TaxesList tseTaxes = new TaxesList();

            if (pTaxes != null && pTaxes.Items != null)
            {
                foreach (var com in pTaxes.Items)
                {
                    TaxAmount taxAmount = new TaxAmount()
                    {
                        GrossAmount = com.Value,
                        Rate = com.Rate,
                        TaxID = com.TaxID,
                        TaxClassification = com.TaxClassification
                    };

                    tseTaxes.Add(taxAmount);
                }

            }

            return tseTaxes;
        }

        /// <summary>
        /// Entry point the creation methods use to journal a receipt and, when it is securable,
        /// open it on the TSE. A null receipt is ignored. A securable receipt without connection
        /// parameters throws ArgumentNullException before anything is changed; other receipt types
        /// may pass null.
        /// </summary>
        public void AddReceipt(AReceiptVM pReceipt, ConnectCommandParameterVM pConPara)
        {
            if (pReceipt == null)
            {
                return;;
            }

            if (pConPara == null && IsSecurableReceipt(pReceipt))
            {
                throw new ArgumentNullException();
            }

            if (ReceiptList == null)
            {
                ReceiptList = new ReceiptListVM();
            }

            if (pReceipt.Head == null)
            {
                pReceipt.Head = new ReceiptHeadVM();
            }

            // A zero ID means none has been assigned yet; IDs assigned beforehand, as by
            // CreateFinancialReport, are kept.
            if (pReceipt.Head.ReceiptID == 0)
            {
                pReceipt.Head.ReceiptID = GetNewReceiptID();
            }

            // These three stamps overwrite whatever the caller put in the head, such as the values
            // CreateECRInitializedReceipt sets. GetHostTime and GetCashregisterSerial throw if the
            // owner chain is incomplete.
            pReceipt.Head.TaxID = GetCurrentTaxID();
            pReceipt.Head.SerialCashregister = GetCashregisterSerial();
            pReceipt.Head.StartTime = GetHostTime();

            bool isTraining = false;
            if (pReceipt.Head != null)
            {
                isTraining = pReceipt.Head.IsTraining;
            }

            if (IsSecurableReceipt(pReceipt))
            {
                CashregisterTSEWrapperVM cashregisterWrapper = CashregisterTSEWrapper;
                if (cashregisterWrapper == null)
                {
                    throw new Exception();
                }

                // The last known TSE serial is written into the caller's parameter object before
                // connecting, so that object is changed. The serial is null when the service menu
                // cannot be reached.
                pConPara.SerialLastKnownTSE = GetLastKnownTSESerial();
                cashregisterWrapper.Connect(pConPara);

                if (pReceipt is DirectRegistrationReceiptVM) //Normale Transaktion
                {
                    pReceipt.Head.LogMessageLink = cashregisterWrapper.StartTaxableReceipt(pReceipt.Head.ReceiptID, isTraining);
                }
                else if (pReceipt is OrderReceiptVM)
                {
                    OrderReceiptVM orderReceipt = pReceipt as OrderReceiptVM;
                    pReceipt.Head.LogMessageLink = cashregisterWrapper.StartOrder(pReceipt.Head.ReceiptID, orderReceipt.TableNumber, isTraining);
                }

                // When the TSE reports the process start time, it replaces the host time; any
                // failure is swallowed and the host time remains.
                try
                {
                    pReceipt.Head.StartTime = cashregisterWrapper.GetProcessStartDateByProcessID(pReceipt.Head.ReceiptID);
                }
                catch (Exception)
                {
                }
            }

            if (ReceiptList == null)
            {
                ReceiptList = new ReceiptListVM();
            }

            // The handler is attached only after the receipt is listed and, for securable
            // receipts, its TSE transaction has been started under the same ID that
            // ReceiptFinishedHandler later finishes.
            ReceiptList.Add(pReceipt);
            pReceipt.ReceiptFinished += ReceiptFinishedHandler;
        }

        /// <summary>
        /// Wraps the serial from the service mode's TSE utility menu in a new ByteListVM. Returns
        /// null if the owner, the service mode or the menu is missing.
        /// </summary>
        private ByteListVM GetLastKnownTSESerial()
        {
            if (Owner != null && Owner.ServiceMode != null && Owner.ServiceMode.TSEUtilityMenu != null)
            {
                return new ByteListVM(Owner.ServiceMode.TSEUtilityMenu.SerialLastKnownTSE);
            }

            return null;
        }



        /// <summary>
        /// Head is filled through a nested initializer, which sets properties on the head the
        /// receipt already holds, so the receipt type must create its own head or this throws.
        /// AddReceipt then restamps time, tax ID and serial from the host. The time text uses the
        /// invariant culture, so it does not vary with the machine's locale.
        /// </summary>
        public ERInitializedReceiptVM CreateECRInitializedReceipt(string pSerial, string pTaxID, DateTime pHostTime, ConnectCommandParameterVM pConPara)
        {
            ERInitializedReceiptVM receiptVM = new ERInitializedReceiptVM()
            {
                Serial = pSerial,
                TaxID = pTaxID,
                Time = pHostTime.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Head =
                {
                    StartTime = pHostTime,
                    TaxID = pTaxID,
                    SerialCashregister = pSerial,
                },
            };

            AddReceipt(receiptVM, pConPara);

            return receiptVM;
        }

        /// <summary>
        /// Reads TSE info from the wrapper's model and adds the receipt through AddReceipt; the
        /// receipt is not securable, so pConPara may be null. Only custom info values whose key and
        /// value are both non-null are kept, and their keys are dropped. TSEState stays unset when
        /// no info is returned.
        /// </summary>
        public void AddTSEInfoReceipt(TSEUserList pUsers, ConnectCommandParameterVM pConPara, ConnectionState pState, bool pShowUsers = false)
        {
            TSEInfoReceiptVM tseInfoReceipt = new TSEInfoReceiptVM()
            {
                Head = { TypeCaption = "TSE-Info" }
            };


            TSEInfoResult tseInfo = CashregisterTSEWrapper.Model.GetTSEInfo();

            tseInfoReceipt.ConnectionState = pState.ToString();

            tseInfoReceipt.CustomInfo = new List<string>();
            if (tseInfo != null)
            {
                if (tseInfo.CustomInfos != null)
                {
                    foreach (var customInfo in tseInfo.CustomInfos)
                    {
                        if (customInfo.Key != null && customInfo.Value != null)
                        {
                            tseInfoReceipt.CustomInfo.Add(customInfo.Value);
                        }
                    }
                }

                tseInfoReceipt.TSEState = new TSEStateVM(tseInfo.TSEState, null);
            }

            tseInfoReceipt.TSEUsers = new TSEUserListVM(pUsers);
            tseInfoReceipt.TSEUsers.SetRefreshButtonVisibility(Visibility.Collapsed);

            // Without pShowUsers, the passwords in the user list are hidden and the list itself is
            // made invisible.
            if (!pShowUsers)
            {
                tseInfoReceipt.TSEUsers.HidePasswords();
                tseInfoReceipt.TSEUsers.SetInvisible();
            }

            AddReceipt(tseInfoReceipt, pConPara);
        }

        /// <summary>
        /// OldValue is read from the current tax ID at creation, so this must run before the new
        /// tax ID is applied. Otherwise both values would be the same.
        /// </summary>
        public TaxIDChangedReceiptVM CreateTaxIDChangedReceipt(string newTaxID)
        {
            TaxIDChangedReceiptVM newReceipt = new TaxIDChangedReceiptVM()
            {
                OldValue = GetCurrentTaxID(),
                NewValue = newTaxID,
                Head = { TypeCaption = "TaxID changed" }
            };

            AddReceipt(newReceipt, null);

            return newReceipt;
        }

        /// <summary>
        /// Unlike AddTSEInfoReceipt, this bypasses AddReceipt, so no receipt ID, tax ID or finish
        /// handler is set. Its start time is the local DateTime.Now, not the host clock. Returns
        /// null and adds nothing when no TSE is selected; pConResult must not be null.
        /// </summary>
        public TSEInfoReceiptVM CreateTSEInfoReceipt(ConnectCommandResult pConResult)
        {
            ATSE currentTse = GetTSE();
            if (currentTse == null)
            {
                return null;
            }

            TSEState state = currentTse.GetCurrentState();

            TSEInfoReceiptVM tseInfoReceiptVM = new TSEInfoReceiptVM()
            {
                Head = new ReceiptHeadVM()
                {
                    SerialCashregister = Owner.CashregisterInitFunction.Serial,
                    StartTime = DateTime.Now,
                },
                CustomInfo = pConResult.CustomFields,
                ConnectionState = pConResult.ConnectionState.ToString(),
                TSEState = new TSEStateVM(state, null)
            };


            if (ReceiptList == null)
            {
                ReceiptList = new ReceiptListVM();
            }

            ReceiptList.Add(tseInfoReceiptVM);

            return tseInfoReceiptVM;
        }

        private ATSE GetTSE()
        {
            // Null when there is no wrapper or no selected TSE.
            if (CashregisterTSEWrapper != null)
            {
                return CashregisterTSEWrapper.GetSelectedTSE()?.Model;
            }

            return null;
        }

        /// <summary>
        /// Has no null checks, so the owner, its service mode and the tax ID function must all
        /// exist.
        /// </summary>
        private string GetCurrentTaxID()
        {
            return Owner.ServiceMode.ChangeTaxIDFunction.CurrentTaxID;
        }

        /// <summary>
        /// Only direct registration and order receipts are securable. They need connection
        /// parameters, get a TSE transaction started in AddReceipt and finished in
        /// ReceiptFinishedHandler.
        /// </summary>
        private bool IsSecurableReceipt(AReceiptVM pReceipt)
        {
            return pReceipt is DirectRegistrationReceiptVM || pReceipt is OrderReceiptVM;
        }

        /// <summary>
        /// Throws with a message when the owner or host state is missing, rather than falling back
        /// to a default time.
        /// </summary>
        private DateTime GetHostTime()
        {
            if (Owner == null)
            {
                throw new Exception("Owner is null");
            }

            if (Owner.HostState == null)
            {
                throw new Exception("HostState null");
            }

            return Owner.HostState.HostClock.DateTime;
        }

        private string GetCashregisterSerial()
        {
            if (Owner == null)
            {
                throw new Exception("Owner null");
            }

            if (Owner.CashregisterInitFunction == null)
            {
                throw new Exception("CashregisterInitFunction null");
            }

            return Owner.CashregisterInitFunction.Serial;
        }


        /// <summary>
        /// One above the highest ID in the list: IDs 3 and 7 give 8, and an empty list gives 1.
        /// </summary>
        private long GetNewReceiptID()
        {
			if (ReceiptList == null)
            {
                ReceiptList = new ReceiptListVM();
            }

            return ReceiptList.GetHighestReceiptID() + 1;
        }

        /// <summary>
        /// Null input throws ArgumentNullException; an empty list adds no receipt. ID, tax ID and
        /// serial are set here, and AddReceipt keeps the non-zero ID but restamps the tax ID and
        /// serial.
        /// </summary>
        public void CreateCloseOpenTransactionReceipt(List<long> pTransactionsClosed, ConnectCommandParameterVM pConPara)
        {
            if (pTransactionsClosed == null)
            {
                throw new ArgumentNullException();
            }

            OpenTransactionsClosedReceiptVM newReceipt = new OpenTransactionsClosedReceiptVM()
            {
                Head = new ReceiptHeadVM()
                {
                    TypeCaption = "OpenTransactionsClosed"
                }
            };

            newReceipt.Head.ReceiptID = GetNewReceiptID();
            newReceipt.Head.TaxID = GetCurrentTaxID();
            newReceipt.Head.SerialCashregister = GetCashregisterSerial();

            newReceipt.TransactionsClosed = new ObservableCollection<long>();

            foreach (var transactionID in pTransactionsClosed)
            {
                newReceipt.TransactionsClosed.Add(transactionID);
            }

            if (newReceipt.TransactionsClosed != null && newReceipt.TransactionsClosed.Count > 0)
            {
                // The text is built from the copied IDs before the receipt is journaled.
                newReceipt.SetText();

                AddReceipt(newReceipt, pConPara);
            }
        }

    }
}
