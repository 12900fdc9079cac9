/*
 * Shows a TSE info receipt. SetValues chooses between a "no TSE connected" view and a content view
 * by setting two Visibility properties, and converts the serial and public key to text for
 * binding. The base constructor sets a "Service" caption, which this constructor then replaces.
 * Each property setter raises a change notification.
 */
using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.TSE;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.
Service.TSE.Info {
	public class TSEInfoReceiptVM : ServiceReceiptVM,
		TSE_GUICommon.General.IConvertableViewModel<TSEInfoReceipt> {

		#region members

		private string mTSESerial;
		private string mPublicKey;
		private Visibility mNoTSEVisibility;
		private Visibility mContentVisibility;

		#endregion

		#region constructors

		public TSEInfoReceiptVM(TSEInfoReceipt pModel, StandardJournalVM pOwner)
			: base(pModel, pOwner) {
			SetValues(pModel);
			if (ReceiptHeader != null) {
				ReceiptHeader.ReceiptCaption = "TSE-Info";
			}
		}

		public Visibility ContentVisibility {
			get { return mContentVisibility; }
			set {
				mContentVisibility = value;
				ThrowPropertyChangedEvent("ContentVisibility");
			}
		}

		public Visibility NoTSEVisibility {
			get { return mNoTSEVisibility; }
			set {
				mNoTSEVisibility = value;
				ThrowPropertyChangedEvent("NoTSEVisibility");
			}
		}

		public string TSESerial {
			get { return mTSESerial; }
			set {
				mTSESerial = value;
				ThrowPropertyChangedEvent("TSESerial");
			}
		}

		public string PublicKey {
			get { return mPublicKey; }
			set {
				mPublicKey = value;
				ThrowPropertyChangedEvent("PublicKey");
			}
		}

		#endregion


		#region interface

		public TSEInfoReceipt Model { get; set; }

		/// <summary>
		/// Both visibilities are collapsed first because Visibility defaults to Visible; afterwards
		/// exactly one is visible, and NoTSEConnected true shows only the no-TSE view. A null model
		/// becomes an empty TSEInfoReceipt. A null serial or key leaves the matching string
		/// unchanged rather than clearing it.
		/// </summary>
		public void SetValues(TSEInfoReceipt pModel) {
			if (pModel == null) {
				pModel = new TSEInfoReceipt();
			}
			Model = pModel;
			NoTSEVisibility = Visibility.Collapsed;
			ContentVisibility = Visibility.Collapsed;
			if (pModel.NoTSEConnected) {
				NoTSEVisibility = Visibility.Visible;
			} else {
				ContentVisibility = Visibility.Visible;
				if (Model.Serial != null) {
					TSESerial = Model.Serial.ToHexadecimalString();
				}
				if (Model.PublicKey != null) {
					PublicKey = Model.PublicKey.ToHexadecimalString();
				}
			}
		}

		public TSEInfoReceipt ToDataTransferObject() {
			return Model;
		}

		#endregion

	}
}
