/*
 * Bindable list of TSE view models built from a TSEList, with each entry converted by
 * TSEVMFactory. A drive-scan command takes a typed drive name, checks that it is a valid and ready
 * drive, and asks the Swissbit detector whether it holds a TSE. On a match it adds a new view
 * model and selects it, and every other outcome shows a message box. SelectTSEBySerial selects the
 * first item whose first exported serial number equals the one given.
 */
using System.IO;
using System.Windows;
using CytaNex.Helper.ByteList;
using CytaNex.TSE;
using BribeLix;
using SwissbitTSE = BribeLix.BribelixTSE;
using BribeLix.Helper;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;
using TSE_GUICommon.SpecificTSE.Swissbit;

namespace TSE_GUICommon.SpecificTSE
{
	public class TSEListVM : ListVM<ATSEVM>, IConvertableViewModel<CytaNex.TSE.TSEList>
	{
		#region Constructors

		public TSEListVM(CytaNex.TSE.TSEList pModel)
		{
			SetValues(pModel);
		}

		public TSEListVM()
		{
		}

		#endregion

		public CytaNex.TSE.TSEList Model { get; set; }

		/// <summary>
		/// Items are appended without clearing, so a second call adds the model's entries again; a
		/// null model becomes an empty TSEList.
		/// </summary>
		public void SetValues(CytaNex.TSE.TSEList pModel)
		{
			if (pModel == null) pModel = new CytaNex.TSE.TSEList();
			Model = pModel;

			foreach (ATSE vTSE in Model)
			{
				// ToVM throws NotSupportedException for unsupported TSE types, which stops the
				// loop with the earlier entries already added.
				Add(TSEVMFactory.ToVM(vTSE));
			}
		}

	    public CytaNex.TSE.TSEList ToDataTransferObject()
	    {
	        return Model;
	    }

	    #region ScanDefinedDriveLetterCommand

		private string mDriveLetterToScan;
		public string DriveLetterToScan
		{
			get
			{
				return mDriveLetterToScan;
			}
			set
			{
				mDriveLetterToScan = value;
				ThrowPropertyChangedEvent("DriveLetterToScan");
			}
		}

		private RelayCommand mScanDefinedDriveLetterCommand;
		public RelayCommand ScanDefinedDriveLetterCommand
		{
			get
			{
				if (mScanDefinedDriveLetterCommand == null)
				{
					mScanDefinedDriveLetterCommand = new RelayCommand(ScanDefinedDriveLetterCommandExecute, ScanDefinedDriveLetterCommandCanExecute);
				}
				return mScanDefinedDriveLetterCommand;
			}
		}

		private void ScanDefinedDriveLetterCommandExecute(object pObj)
		{
			#region Sanity

			if (string.IsNullOrEmpty(DriveLetterToScan))
			{
				return;
			}

			#endregion

			// DriveInfo throws for a name that is not a valid drive; that case only shows a message.
			DriveInfo d;
			try
			{
				d = new DriveInfo(DriveLetterToScan);
			}
			catch (System.ArgumentException)
			{
				MessageBox.Show("Drive " + DriveLetterToScan + " is not a valid drive");
				return;
			}
			// An existing drive can still be not ready, for example a removable drive with no
			// medium.
			if (d.IsReady == false)
			{
				MessageBox.Show("Drive " + d + " not ready");
				return;
			}

			if (SwissbitTSEDetector.IsSwissbitTSE(d))
			{
				// The model is created from the typed name rather than from the DriveInfo; nothing
				// checks for an existing entry, so scanning the same drive twice adds two items.
				SwissbitTSEVM tseVm = new SwissbitTSEVM(new SwissbitTSE(DriveLetterToScan));
				Add(tseVm);
				SelectedItem = tseVm;
				return;
			}

			MessageBox.Show("No SwissbitTSE found on drive: " + d);
		}

		private bool ScanDefinedDriveLetterCommandCanExecute(object pObj)
		{
			// Mirrors the execute guard, so the command is disabled while no drive name is
			// entered.
			return !string.IsNullOrEmpty(DriveLetterToScan);
		}

	    #endregion

		public void SelectTSEBySerial(ByteList pSerial)
		{
			#region Sanity

			if (Items == null)
			{
				return;
			}

			#endregion

			foreach (ATSEVM tseVm in Items)
			{
				#region Sanity

				if (tseVm == null
					|| tseVm.Model == null)
				{
					continue;
				}

				#endregion

				// Queries each device in turn, and only the first exported serial number of each
				// TSE is compared.
				var exportSerials = tseVm.Model.ExportSerialNumbers();

				#region Sanity

				if (exportSerials == null
					|| exportSerials.Serialnumbers == null
					|| exportSerials.Serialnumbers.Count <= 0)
				{
					continue;
				}

				#endregion

				ByteList serial = exportSerials.Serialnumbers[0];

				#region Sanity

				if (serial == null)
				{
					continue;
				}

				#endregion

				if (serial.Equals(pSerial))
				{
					// The first match wins; if nothing matches, the current selection is left
					// unchanged.
					SelectedItem = tseVm;
					return;
				}
			}
		}
	}
}
