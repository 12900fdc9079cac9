/*
 * Combines a plain List of ATSE instances with the ITSE interface. Items can be added, removed and
 * enumerated through the inherited List members. Each ITSE member declared here, from export and
 * transactions through time, client and transaction counters to connect and login, throws
 * NotImplementedException. The list does not forward any call to the ATSE instances it holds. Code
 * that holds a TSEList as ITSE therefore fails on the first interface call.
 */
using CytaNex.Commands.BaseCommands.DisableSecureElement;
using CytaNex.Commands.BaseCommands.Export;
using CytaNex.Commands.BaseCommands.GetCertForLogMessage;
using CytaNex.Commands.BaseCommands.Initiliaze;
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.BaseCommands.LoginLogOut.Logout;
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using CytaNex.Commands.BaseCommands.Service.ExportSerials;
using CytaNex.Commands.BaseCommands.Service.NumberClients;
using CytaNex.Commands.BaseCommands.Service.NumberTransactions;
using CytaNex.Commands.BaseCommands.Service.UpdateVariants;
using CytaNex.Commands.BaseCommands.SetTime;
using CytaNex.Commands.BaseCommands.Transaction.Finish;
using CytaNex.Commands.BaseCommands.Transaction.Start;
using CytaNex.Commands.BaseCommands.Transaction.Update;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.IF;
using CytaNex.LogMessages;

using System;
using System.Collections.Generic;

namespace CytaNex.TSE
{
  /// <summary>
  /// List&lt;ATSE&gt; supplies all of the collection behaviour, and nothing here limits how many
  /// instances are held or checks for duplicates.
  /// </summary>
  public class TSEList : List<ATSE>, ITSE
  {
    #region base command implementations

    public ExportResult Export(ExportParameter pParameter)
    {
      throw new NotImplementedException();
    }

    public ExportCertificatesResult ExportCertificates()
    {
      throw new NotImplementedException();
    }

    public void RestoreFromBackup()
    {
      throw new NotImplementedException();
    }

    public StartTransactionResult StartTransaction(TransactionStartParameter pParameter)
    {
      throw new NotImplementedException();
    }

    public UpdateTransactionResult UpdateTransaction(UpdateTransactionParameter pParameter)
    {
      throw new NotImplementedException();
    }

    public FinishTransactionResult FinishTransaction(FinishTransactionParameter pParameter)
    {
      throw new NotImplementedException();
    }

    public LogMessage ReadLastLogMessage()
    {
      throw new NotImplementedException();
    }

    public InitializeResult Initialize(InitializeParameter pDescription)
    {
      throw new NotImplementedException();
    }

    public Commands.BaseCommands.SetTime.SetTimeResult UpdateTime(UpdateTimeParameter pPara)
    {
      throw new NotImplementedException();
    }

    public DisableSecureElementResult DisableSecureElement()
    {
      throw new NotImplementedException();
    }

    public ExportSerialnumbersResult ExportSerialNumbers()
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// GetMaxNumberClients and GetMaxNumberOfClients both return MaxNumberClientsResult, and both
    /// throw here.
    /// </summary>
    public MaxNumberClientsResult GetMaxNumberClients()
    {
      throw new NotImplementedException();
    }

    public CurrentNumberClientsResult GetCurrentNumberClients()
    {
      throw new NotImplementedException();
    }

    public MaxNumberClientsResult GetMaxNumberOfClients()
    {
      throw new NotImplementedException();
    }

    public MaxNumberTransactionResult GetMaxNumberTransactions()
    {
      throw new NotImplementedException();
    }

    public CurrentNumberTransactionResult GetCurrentNumberTransactions()
    {
      throw new NotImplementedException();
    }

    public SupportedTransactionUpdateVariantsResult GetSupportedTransactionUpdateVariants()
    {
      throw new NotImplementedException();
    }

    public void DeleteStoredData()
    {
      throw new NotImplementedException();
    }

    public bool CanBeInitialized()
    {
      throw new NotImplementedException();
    }

    #endregion base command implementations
    #region Composed Commands

    /// <summary>
    /// The composed Connect fails the same way as the base commands, so a TSEList cannot be
    /// connected through ITSE.
    /// </summary>
    public ConnectCommandResult Connect(ConnectCommandParameter pPara)
    {
      throw new NotImplementedException();
    }

    #endregion Composed Commands
    #region Login
    public AuthenticateUserResult AuthenticateUser(AuthenticateUserParameter pPara)
    {
      throw new NotImplementedException();
    }

    public LogoutResult LogOut(LogoutParameter pParameter)
    {
      throw new NotImplementedException();
    }

    public UnblockUserResult UnblockUser(UnblockUserParameter pParameter)
    {
      throw new NotImplementedException();
    }
    #endregion login
  }
}
