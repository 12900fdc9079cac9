/*
 * Runs the export of a TSE's data and shows the result as a list of TAR container files.
 * LoadDataCommand or LoadAsSync starts a quick connect to the owner's model. A successful
 * connection starts DataLoaderWorker with the converted Parameter. The worker deletes any old
 * output file and calls the model's Export. On completion the returned TAR file is interpreted
 * into TarContainerFiles, the loading message is hidden, IsEnabled is set and DataLoaded is
 * raised.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using CytaNex.Commands.BaseCommands.Export;
using CytaNex.Helper.TarContainer;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.QuickConnect;
using TSE_GUICommon.Commands.BaseCommands.Export;
using TSE_GUICommon.Export.TarContainer;
using TSE_GUICommon.General;
using TSE_GUICommon.LogMessages;
using TSE_GUICommon.SpecificTSE;
using Helper_Versioning.DataTypes.Helper;

namespace TSE_GUICommon.Export
{
  public class ExportVM : ABaseVM
  {
    public ATSEVM Owner{get;set;}
    /// <summary>
    /// Hides the loading message at the start; it is shown only while LoadDataCommand runs.
    /// </summary>
    public ExportVM(ATSEVM pOwner)
    {
      Owner = pOwner;
      LoadingMessageVisibility = Visibility.Collapsed;
    }

    TarContainerFileListVM mTarContainerFiles;
    public TarContainerFileListVM TarContainerFiles
    {
      get
      {
        return this.mTarContainerFiles;
      }
      set
      {
        this.mTarContainerFiles = value;
        ThrowPropertyChangedEvent("TarContainerFiles");
      }
    }
    Visibility mLoadingMessageVisibility;
    public Visibility LoadingMessageVisibility
    {
      get
      {
        return this.mLoadingMessageVisibility;
      }
      set
      {
        this.mLoadingMessageVisibility = value;
        ThrowPropertyChangedEvent("LoadingMessageVisibility");
      }
    }
    RelayCommand mRefreshCommand;
    ExportParameterVM mParameter;
    public ExportParameterVM Parameter
    {
      get
      {
        // Created lazily on first read, with its output directory set to the configured temporary
        // directory, so an export has a target folder before the user picks one.
        if (mParameter == null)
        {
          mParameter = new ExportParameterVM(null);

          string tmpDir = AppConfigHelper.GetTemporaryDirectoryName();
          mParameter.OutputDirectory = tmpDir;
        }
        return mParameter;
      }
      set
      {
        mParameter = value;
        ThrowPropertyChangedEvent("Parameter");
      }
    }

    public RelayCommand LoadDataCommand
    {

      get
      {
        if (mRefreshCommand == null)
        {
          mRefreshCommand = new RelayCommand(x => LoadDataCommandExecute(x), x => LoadDataCommandCanExecute(x));
        }
        return mRefreshCommand;
      }

    }

    /// <summary>
    /// Shows the loading message while the connect is started and hides it again in finally;
    /// exceptions are logged only when a Log is present.
    /// </summary>
    private void LoadDataCommandExecute(object pObj)
    {
      try
      {
        LoadingMessageVisibility = Visibility.Visible;
        TryConnect();
      }
      catch (Exception ex)
      {
        if (Log != null)
        {
          Log.Error(ex);
        }
      }
      finally
      {
        LoadingMessageVisibility = Visibility.Collapsed;
      }

    }

    /// <summary>
    /// Starts the same connect-then-export sequence as LoadDataCommand, without showing the loading
    /// message or catching exceptions.
    /// </summary>
    public void LoadAsSync()
    {
      
      this.TryConnect();
    }

    private bool LoadDataCommandCanExecute(object pObj)
    {
      return true;
    }

    BackgroundWorker mDataLoaderWorker;
    public BackgroundWorker DataLoaderWorker
    {
      get
      {
        // The worker is created once and its handlers attached once, so repeated reads reuse the
        // same worker and IsBusy reflects any export in progress.
        if (this.mDataLoaderWorker == null)
        {
          this.mDataLoaderWorker = new BackgroundWorker();
          this.mDataLoaderWorker.DoWork += new DoWorkEventHandler(this.DataLoaderDoWork);
          this.mDataLoaderWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.DataLoaderWorkerCompleted);
        }

        return this.mDataLoaderWorker;
      }

    }

    /// <summary>
    /// Runs on the worker thread. Exceptions thrown here reach DataLoaderWorkerCompleted through
    /// pE.Error. A missing owner or model ends without a result.
    /// </summary>
    private void DataLoaderDoWork(object pSender, DoWorkEventArgs pE)
    {
      if (pE == null)
      {
        throw new ArgumentNullException();
      }
      if (pE.Argument == null)
      {
        throw new ArgumentNullException();
      }


      ExportParameter tmpParameter = pE.Argument as ExportParameter;
      if (tmpParameter == null)
      {
        throw new ArgumentException();
      }
      if (this.Owner == null || this.Owner.Model == null)
      {
        return;
      }

      if (string.IsNullOrEmpty(tmpParameter.OutputFilename))
      {
        throw new Exception("OutputFile not defined");
      }

      // Removes any file already at the output path before the model writes the export.
      if (File.Exists(tmpParameter.OutputFilename))
      {
        File.Delete(tmpParameter.OutputFilename);
      }


      pE.Result = this.Owner.Model.Export(tmpParameter);
    }



    /// <summary>
    /// Handles the end of an export: logs an error or turns the TAR result into TarContainerFiles,
    /// then re-enables the view and notifies DataLoaded subscribers.
    /// </summary>
    void DataLoaderWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pE)
    {
      if (pE == null)
      {
        return;
      }


      // Error must be checked first, because reading pE.Result on a failed run throws.
      if (pE.Error != null)
      {
        if (Log != null)
        {
          Log.Error(pE.Error);
        }
        this.LoadingMessageVisibility = Visibility.Collapsed;
        this.IsEnabled = true;
        return;
      }

      ExportResult tmpResult = pE.Result as ExportResult;
      // A null result, as when DoWork returned early for a missing owner or model, leaves the
      // loading message and IsEnabled as they are and raises no DataLoaded.
      if (tmpResult == null)
      {
        return;
      }

      if (this.Parameter != null && this.Parameter.Filters != null)
      {
        this.Parameter.Filters.ToDataTransferObject();
      }

      TarContainerFileList tmpContainerFiles = TarContainerInterpreter.Interpret(tmpResult.TarFile, 0L, 0L);

      // TarContainerFiles keeps its previous list when interpretation yields null.
      if (tmpContainerFiles != null)
      {
        this.TarContainerFiles = new TarContainerFileListVM(tmpContainerFiles);
      }

      this.LoadingMessageVisibility = Visibility.Collapsed;
      this.IsEnabled = true;
      this.OnDataLoaded(this, new DataLoadedEventArgs());
    }


    /// <summary>
    /// Looks the log message up in the loaded container; returns null until an export has produced
    /// TarContainerFiles.
    /// </summary>
    public LogMessageVM GetLogMessageBySignatureCounter(long pSignatureCounter)
    {
      if (TarContainerFiles != null && TarContainerFiles.Model != null)
      {

        return TarContainerFiles.GetLogMessageBySignatureCounter(pSignatureCounter);
      }
      return null;

    }

    public class DataLoadedEventArgs
    {
      public DataLoadedEventArgs()
      {
      }
    }

    public delegate void DataLoadedEvent(object pSender, DataLoadedEventArgs pArgs);

    public event DataLoadedEvent DataLoaded;

    protected virtual void OnDataLoaded(object pPsender, DataLoadedEventArgs pPargs) // protected virtual method
    {
      if (this.DataLoaded != null) // if event has subscribers
      {
        this.DataLoaded(pPsender, pPargs);


      }
    }

    /// <summary>
    /// Each call builds a new QuickConnectTSEVM for the owner's model and attaches
    /// ConnectionFinishedHandler to it.
    /// </summary>
    private void TryConnect()
    {
      
      if(this.Owner == null || this.Owner.Model == null)
      {
        return;
      }

      QuickConnectTSEVM tmpQuickConnect = new QuickConnectTSEVM(this.Owner.Model, null, true);
      
      tmpQuickConnect.Connect();
      tmpQuickConnect.ConnectionAttemptFinished += ConnectionFinishedHandler;
    }

    private void ConnectionFinishedHandler(object pSender, QuickConnectTSEVM.ConnectionAttemptFinishedEventArgs pArgs)
    {
      if(pArgs == null)
      {
        throw new ArgumentNullException();
      }
      if(this.Parameter == null)
      {
        throw new InvalidOperationException();
      }

      // Exports only after a positive connection result. A result that arrives while an export is
      // running is ignored, since RunWorkerAsync would throw on a busy worker.
      if (pArgs.PositiveState == true && this.DataLoaderWorker != null && !this.DataLoaderWorker.IsBusy)
      {

        ExportParameter tmpParameter = Parameter.ToDataTransferObject();
        this.DataLoaderWorker.RunWorkerAsync(tmpParameter);
      }
    }
    
  }
}
