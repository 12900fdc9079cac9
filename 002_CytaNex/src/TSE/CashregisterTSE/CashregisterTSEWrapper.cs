/*
 * Runs cash-register processes as TSE transactions on a wrapped ATSE. A Start method opens a
 * transaction, writes the log time, transaction number and TSE serial onto the caller's process
 * object, and caches that object. The matching Finish method finds the cached entry by its process
 * IDs, sends the finish with data built through ProcessDataFactory, and flags the entry finished.
 * Short processes use AoProcessDataType.Kassenbeleg with taxes and payments, while long processes
 * use AoProcessDataType.Bestellung with positions and also push the process DateTime to the TSE
 * clock. Finish only works on the wrapper that ran Start, because the cache is the only link
 * between them.
 */
using CytaNex.Commands.BaseCommands.SetTime;
using CytaNex.Commands.BaseCommands.Transaction.Finish;
using CytaNex.Commands.BaseCommands.Transaction.Start;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Helper.ByteList;
using CytaNex.IF;
using CytaNex.IF.LogMessageLink;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Meta;

using System;

namespace CytaNex.TSE.CashregisterTSE
{
  public class CashregisterTSEWrapper : ISimpleCashregisterTSEUseage
  {
    #region Fields

    /// <summary>
    /// Backing field for TSEProcessCache. Read it through the property, which creates the list when
    /// it is null.
    /// </summary>
    private TSEProcessList mTSEProcessCache;
    public ATSE TSE { get; set; }

    /// <summary>
    /// The getter never returns null. Assigning null is allowed, and the next read then replaces it
    /// with a new empty list, which drops every cached process.
    /// </summary>
    public TSEProcessList TSEProcessCache
    {
      get
      {
        if (this.mTSEProcessCache == null)
        {
          this.mTSEProcessCache = new TSEProcessList();
        }

        return mTSEProcessCache;
      }
      set
      {
        mTSEProcessCache = value;
      }
    }


    #endregion Fields
    #region Constructor

    /// <summary>
    /// pTSE is stored without a check. StartShortRunningProcess, GetTSEInfo and the public-key
    /// helper return null when TSE is null, but the other members call it directly.
    /// </summary>
    public CashregisterTSEWrapper(ATSE pTSE)
    {
      this.TSE = pTSE;
      this.TSEProcessCache = new TSEProcessList();
    }

    #endregion Constructor
    #region Short running Process

    /// <summary>
    /// Opens a Kassenbeleg transaction for the caller's ClientID and copies the start result onto
    /// pProcess. If StartTransaction returns null, the method returns null and nothing is cached,
    /// so a later FinishShortRunningProcess throws "TSE-Process not found".
    /// </summary>
    public LogMessageLink StartShortRunningProcess(ShortRunningProcess pProcess)
    {
      if (pProcess == null) { throw new ArgumentNullException(nameof(pProcess)); }

      if (this.TSE == null) { return null; }

      var lProcessData = ProcessDataFactory.GetByProcessDataType(AoProcessDataType.Kassenbeleg) as InvoiceProcessData;

      // A factory result that is not InvoiceProcessData stops the method with a plain Exception
      // before any transaction is opened.
      if (lProcessData == null) { throw new Exception(); }

      lProcessData.DSFinVKProcessType = pProcess.ProcessType;

      var lResult = this.TSE.StartTransaction(
          new TransactionStartParameter()
          {
            ClientID = pProcess.ClientID,
            ProcessType = new ProcessDataDataType(AoProcessDataType.Kassenbeleg),
            ProcessData = null
          });

      if (lResult != null)
      {
        pProcess.DateTime = lResult.LogTime;
        pProcess.TransactionID = lResult.TransactionNumber;
        pProcess.SerialTSE = lResult.SerialTSE;
        // The caller's object itself is cached, not a copy, so later changes the caller makes to
        // pProcess also change the cached entry.
        this.AddTSEProcessToCache(pProcess);
        var lLinkTSE = new LogMessageLink()
        {
          SignatureCounter = lResult.SignatureCounter,
          TSESerial = lResult.SerialNumber
        };

        return lLinkTSE;
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Add does not look for an existing entry. Starting twice with ShortProcessID 7 leaves two
    /// entries, and every lookup then returns the earlier one.
    /// </summary>
    private void AddTSEProcessToCache(AProcess pAProcess)
    {
      if (this.TSEProcessCache == null) { this.TSEProcessCache = new TSEProcessList(); }

      this.TSEProcessCache.Add(pAProcess);
    }

    /// <summary>
    /// Sends the given host time to the TSE. Nothing happens when TSE is null, and the
    /// SetTimeResult is discarded.
    /// </summary>
    private void SetTime(DateTime pCurrentHostTime)
    {
      var lTime = new UpdateTimeParameter()
      {
        NewTime = pCurrentHostTime
      };

      if (this.TSE != null)
      {
        this.TSE.UpdateTime(lTime);
      }
    }

    /// <summary>
    /// ClientID and ShortProcessID are required, and LongProcessID decides the lookup. For example,
    /// with LongProcessID 0 and ShortProcessID 7, the first cached entry with ShortProcessID 7 is
    /// used, whatever its LongProcessID.
    /// </summary>
    public DirectlyVerifyableSecurityData FinishShortRunningProcess(ShortRunningProcess pProcess)
    {
      if (pProcess == null) { throw new ArgumentNullException(nameof(pProcess)); }
      if (string.IsNullOrEmpty(pProcess.ClientID)) { throw new ArgumentException("ClientID cannot be empty"); }
      if (pProcess.ShortProcessID == 0) { throw new ArgumentException("ShortProcessID cannot be 0"); }

      AProcess lProcessFromCache;

      // A non-zero LongProcessID takes priority: the cache is searched by LongProcessID together
      // with the ShortProcessID.
      if (pProcess.LongProcessID != 0)
      {
        lProcessFromCache = this.TSEProcessCache.GetByLongProcessAndShortProcessID(pProcess.LongProcessID, pProcess.ShortProcessID);
      }
      else
      {
        lProcessFromCache = this.TSEProcessCache.GetByShortProcessID(pProcess.ShortProcessID);
      }


      if (lProcessFromCache == null) { throw new ArgumentException("TSE-Process not found"); }

      // The transaction number comes from the cached entry, so the caller's TransactionID field is
      // ignored here.
      var lParameter = new FinishTransactionParameter()
      {
        ProcessType = new ProcessDataDataType(AoProcessDataType.Kassenbeleg),
        ClientID = pProcess.ClientID,
        TransactionID = lProcessFromCache.TransactionID
      };

      var lProcessData = ProcessDataFactory.GetByProcessDataType(lParameter.ProcessType.AsEnum) as InvoiceProcessData;

      if (lProcessData == null) { throw new Exception(); }

      // Payments and taxes come from the caller's object. The process type comes from the cached
      // entry, which is the value set on the object passed to the start call.
      lProcessData.PaymentAmounts = pProcess.Payments;
      lProcessData.Taxes = pProcess.TaxesList;
      lProcessData.DSFinVKProcessType = lProcessFromCache.ProcessType;

      lParameter.ProcessData = lProcessData;

      var lResult = this.TSE.FinishTransaction(lParameter);

      // The entry is flagged before the result is inspected, so a result that carries an Exception
      // still leaves it marked finished.
      this.TSEProcessCache.SetFinished(lProcessFromCache.TransactionID);

      // Mixes the finish result with the cached start time. The public key and the signature
      // algorithm each query GetTSEInfo again, and the log time is always declared as unixTime.
      var lSecurityData = new DirectlyVerifyableSecurityData()
      {
        EndTime = lResult.LogTime,
        LogTimeFormat = TimeFormat.unixTime,
        ProcessType = lParameter.ProcessType,
        PublicKey = this.GetPublicKeyFromTarContainer(),
        Signature = lResult.SignatureValue,
        SignatureCounter = lResult.SignatureCounter,
        TaxesList = pProcess.TaxesList,
        PaymentAmounts = pProcess.Payments,
        TransactionID = lResult.TransactionNumber,
        TSESerial = lResult.SerialTSE,
        SignatureAlgorithm = this.GetSignatureAlgorithm(),
        StartTime = lProcessFromCache.DateTime,
        ClientID = pProcess.ClientID,
        DSFinVKProcessType = lProcessFromCache.ProcessType
      };


      if (lResult != null)
      {
        // A TSE exception is reported as text in Error rather than thrown, so callers have to
        // check Error to tell a failed signature apart from a valid one.
        if (lResult.Exception != null)
        {
          lSecurityData.Error = lResult.Exception.ToString();
        }
      }

      return lSecurityData;
    }


    #endregion Short running Process
    #region Long running process

    /// <summary>
    /// Before starting, the TSE clock is set to pProcess.DateTime, and afterwards DateTime is
    /// replaced by the TSE log time. Unlike the short path, there are no null checks on the
    /// process, the TSE or the start result.
    /// </summary>
    public LogMessageLink StartLongRunningProcess(LongRunningProcess pProcess)
    {
      this.SetTime(pProcess.DateTime);
      var lResultOpenTransaction = this.TSE.StartTransaction(
          new TransactionStartParameter()
          {
            ClientID = pProcess.ClientID,
            ProcessType = new ProcessDataDataType(AoProcessDataType.Bestellung),
            ProcessData = null
          });
      pProcess.DateTime = lResultOpenTransaction.LogTime;
      pProcess.TransactionID = lResultOpenTransaction.TransactionNumber;
      pProcess.SerialTSE = lResultOpenTransaction.SerialTSE;
      this.TSEProcessCache.Add(pProcess);

      var lLinkTSE = new LogMessageLink()
      {
        SignatureCounter = lResultOpenTransaction.SignatureCounter,
        TSESerial = lResultOpenTransaction.SerialNumber
      };

      return lLinkTSE;
    }

    /// <summary>
    /// The lookup always matches both IDs. A LongProcessID of 0 is compared like any other value,
    /// so LongProcessID 0 with ShortProcessID 5 can find a short process cached with ShortProcessID
    /// 5.
    /// </summary>
    public LogMessageLink FinishLongRunningProcess(LongRunningProcess pProcess)
    {
      if (pProcess == null) { throw new ArgumentNullException(nameof(pProcess)); }
      // An empty ClientID also raises ArgumentNullException, with the parameter name "pClientID".
      if (string.IsNullOrEmpty(pProcess.ClientID)) { throw new ArgumentNullException("pClientID"); }
      if (pProcess.ShortProcessID == 0)
      {
        throw new ArgumentException("ShortProcessID cannot be 0");
      }

      // A long process must match both IDs, as the short path does when LongProcessID is set.
      var lProcessFromCache = this.TSEProcessCache.GetByLongProcessAndShortProcessID(pProcess.LongProcessID, pProcess.ShortProcessID);

      if (lProcessFromCache == null) { throw new ArgumentException("TSE-Process not found"); }

      var lParameter = new FinishTransactionParameter()
      {
        ProcessType = new ProcessDataDataType(AoProcessDataType.Bestellung),
        ClientID = pProcess.ClientID,
        TransactionID = lProcessFromCache.TransactionID
      };

      var lProcessData = ProcessDataFactory.GetByProcessDataType(lParameter.ProcessType.AsEnum) as ProcessDataOrderReceipt;

      lProcessData.Positions = pProcess.Positions;

      lParameter.ProcessData = lProcessData;

      // The TSE clock is set from the caller's DateTime again just before the finish.
      this.SetTime(pProcess.DateTime);

      var lResult = this.TSE.FinishTransaction(lParameter);

      // The entry is flagged by the transaction number the TSE returns, not the cached one, so it
      // is marked only when both numbers agree.
      this.TSEProcessCache.SetFinished(lResult.TransactionNumber);

      return new LogMessageLink()
      {
        SignatureCounter = lResult.SignatureCounter,
        TSESerial = lResult.SerialNumber
      };
    }

    #endregion Long running process
    #region customProcess

    /// <summary>
    /// Custom processes are not handled: both StartProcessCustom and FinishCustomProcess throw
    /// NotImplementedException.
    /// </summary>
    public LogMessageLink StartProcessCustom(CustomProcess pProcess)
    {
      throw new NotImplementedException();
    }

    public LogMessageLink FinishCustomProcess(CustomProcess pProcess)
    {
      throw new NotImplementedException();
    }

    #endregion custom process
    #region Helper

    private System.Security.Cryptography.X509Certificates.X509Certificate2 CertificateCache { get; set; }

    /// <summary>
    /// Returns the PublicKey from the current TSE info when there is one. Otherwise, with a TSE
    /// present and no cached certificate, it throws NotImplementedException, and with no TSE it
    /// returns null.
    /// </summary>
    private ByteList GetPublicKeyFromTarContainer()
    {
      if (this.TSE == null) { return null; }

      var lInfo = this.TSE.GetTSEInfo();

      //Bevorzuge den aktuellen PublicKey aus den Info
      if (lInfo != null)
      {
        if (lInfo.PublicKey != null)
        {
          return lInfo.PublicKey;
        }
      }

      if (CertificateCache == null)
      {
        if (this.TSE != null)
        {
          throw new NotImplementedException();
        }
      }

      if (CertificateCache == null) { return null; }

      return new ByteList(CertificateCache.PublicKey.EncodedKeyValue.RawData);
    }

    /// <summary>
    /// Each call asks the TSE for fresh info. Neither the TSE nor the info result is checked for
    /// null.
    /// </summary>
    private SignatureAlgorithm GetSignatureAlgorithm()
    {
      return this.TSE.GetTSEInfo().SignatureAlgorithm;
    }

    #endregion Helper
    #region base commands wrapper

    /// <summary>
    /// The optional parameter is forwarded as it is, including null.
    /// </summary>
    public ConnectCommandResult Connect(ConnectCommandParameter pConnectParameter = null)
    {
      return this.TSE.Connect(pConnectParameter);
    }

    #endregion base commands wrapper
    #region TSE Infos

    /// <summary>
    /// Returns only the first exported serial number, or null when the result or its list is null
    /// or empty. Any further serials are ignored.
    /// </summary>
    public ByteList GetTSESerial()
    {
      var lResult = this.TSE.ExportSerialNumbers();

      if (lResult != null)
      {
          //Only One allowed !!!

          if (lResult.Serialnumbers != null)
          {
              if (lResult.Serialnumbers.Count > 0)
              {
                  return lResult.Serialnumbers[0];
              }
          }
      }

      return null;
    }

    public Commands.AdditionalCommands.GetTSEInfo.TSEInfoResult GetTSEInfo()
    {
      if (this.TSE == null) { return null; }

      return this.TSE.GetTSEInfo();
    }

    #endregion TSE Infos
    #region Helper

    /// <summary>
    /// A non-zero TransactionID decides on its own. Otherwise a non-zero ShortProcessID is looked
    /// up with or without LongProcessID, and all-zero IDs give false. Finished entries still count,
    /// because SetFinished only sets a flag.
    /// </summary>
    public bool ProcessExists(AProcess pPara)
    {
        //Nur Elemente welche noch im Cache sind

        if (pPara.TransactionID != 0)
        {
            return this.TSEProcessCache.GetByTransactionID(pPara.TransactionID) != null;
        }

        if (pPara.ShortProcessID != 0)
        {
            if (pPara.LongProcessID != 0)
            {
                return this.TSEProcessCache.GetByLongProcessAndShortProcessID(pPara.LongProcessID, pPara.ShortProcessID) != null;
            }
            else
            {
                return this.TSEProcessCache.GetByShortProcessID(pPara.ShortProcessID) != null;
            }
        }
        return false;
    }

    #endregion Helper
  }
}
