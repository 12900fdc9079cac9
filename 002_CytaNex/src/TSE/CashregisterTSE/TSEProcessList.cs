/*
 * Defines the process records handled by CashregisterTSEWrapper and the list that caches them.
 * AProcess carries the shared IDs, the TSE start results and the flags, while each subclass adds
 * its own payload: taxes and payments, order positions, or a string. TSEProcessList extends List
 * with linear searches that each return the first match or null.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;

using System;
using System.Collections.Generic;

namespace CytaNex.TSE.CashregisterTSE
{
  public abstract class AProcess
  {
    public Helper.ByteList.ByteList SerialTSE { get; set; }

    public DateTime DateTime { get; set; }

    public long TransactionID { get; set; }

    public long ShortProcessID { get; set; }

    public long LongProcessID { get; set; }

    public DSFinVKProcessType ProcessType { get; set; }

    /// <summary>
    /// Set only through TSEProcessList.SetFinished. A flagged entry stays in the list.
    /// </summary>
    public bool IsFinished { get; set; }

    public String ClientID { get; set; }

    public bool IsTraining { get; set; }
  }

  public class ShortRunningProcess : AProcess
  {
    public LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxesList TaxesList { get; set; }

    public LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment.PaymentAmounts Payments { get; set; }
  }

  public class LongRunningProcess : AProcess
  {
    public LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt.PositionList Positions { get; set; }
  }

  public class CustomProcess : AProcess
  {
    public string CustomData { get; set; }
  }

  public class TSEProcessList : List<AProcess>
  {
    public AProcess GetByTransactionID(long pTransactionID)
    {
      foreach (var lElement in this)
      {
        if (lElement.TransactionID == pTransactionID)
        {
          return lElement;
        }
      }

      return null;
    }

    public AProcess GetByShortProcessID(long pShortProcessID)
    {
      foreach (var lElement in this)
      {
        if (lElement.ShortProcessID == pShortProcessID)
        {
          return lElement;
        }
      }

      return null;
    }

    public AProcess GetByLongProcessID(long pLongProcessID)
    {
      foreach (var lElement in this)
      {
        if (lElement.LongProcessID == pLongProcessID)
        {
          return lElement;
        }
      }

      return null;
    }

    /// <summary>
    /// Returning right after Remove matters, because changing the list and then continuing the
    /// foreach would throw InvalidOperationException.
    /// </summary>
    public void RemoveByTransactionID(long pTransactionID)
    {
      foreach (var lElement in this)
      {
        if (lElement.TransactionID == pTransactionID)
        {
          this.Remove(lElement);
          return;
        }
      }
    }

    /// <summary>
    /// Both values must match exactly, and zero counts as an ordinary ID. So (0, 5) matches an
    /// entry that has no long process ID and ShortProcessID 5.
    /// </summary>
    public AProcess GetByLongProcessAndShortProcessID(long pLongProcessID, long pShortProcessID)
    {
      foreach (var lElement in this)
      {
        if (lElement.LongProcessID == pLongProcessID)
        {
          if (lElement.ShortProcessID == pShortProcessID)
          {
            return lElement;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// An unknown transaction number is ignored without error.
    /// </summary>
    public void SetFinished(long pTransactionNumber)
    {
      var lElement = this.GetByTransactionID(pTransactionNumber);

      if (lElement != null)
      {
        lElement.IsFinished = true;
      }
    }
  }
}
