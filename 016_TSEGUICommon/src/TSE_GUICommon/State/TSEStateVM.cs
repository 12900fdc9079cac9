/*
 * Presents a TSEState snapshot as display strings. The owner constructor fetches the current state
 * from the owner's device model through Refresh, and the other constructor applies a given state
 * directly. SetValues turns each state field into text, using "Unknown" for null values and for
 * DateTime.MinValue, invariant-culture formatting for times, and hexadecimal for the serial
 * number. Refresh does nothing without an owner; otherwise it fetches a fresh state and reapplies
 * it.
 */
using System;
using System.Globalization;
using System.Windows;
using CytaNex.Helper.ByteList;
using CytaNex.State;
using CytaNex.TSE;
using BribeLix;
using TSE_GUICommon.General;
using TSE_GUICommon.SpecificTSE;
using TSE_GUICommon.State.General;
using TSE_GUICommon.State.InitInfo;

namespace TSE_GUICommon.State
{
	public class TSEStateVM : ATSEStateVM, IConvertableViewModel<TSEState>
	{
        public ATSEVM Owner { get; set; }
		#region Constructors

		/// <summary>
		/// Refresh runs immediately, so a failure to read the device state surfaces as an exception
		/// from this constructor; ATSEVM.State relies on that to fall back.
		/// </summary>
		public TSEStateVM(ATSEVM pModel)
		{
			Owner = pModel;
			Refresh();
		}

		/// <summary>
		/// Without an owner, later Refresh calls are no-ops and only the given state is shown.
		/// </summary>
		public TSEStateVM(TSEState pModel, ATSEVM pOwner = null)
		{
			Owner = pOwner;
			SetValues(pModel);
		}

		#endregion

		#region Properties

	    private string mCryptoParameters;
		public string CryptoParameters
		{
			get
			{
				return mCryptoParameters;
			}
			set
			{
				mCryptoParameters = value;
				ThrowPropertyChangedEvent("CryptoParameters");
			}
		}

		private TSEStateEnum mState;
		public TSEStateEnum State
		{
			get
			{
				return mState;
			}
			set
			{
				mState = value;
				ThrowPropertyChangedEvent("State");
			}
		}

		private string mTransactionIDsAsString;
		public string TransactionIDsAsString
		{
			get
			{
				return mTransactionIDsAsString;
			}
			set
			{
				mTransactionIDsAsString = value;
				ThrowPropertyChangedEvent("TransactionIDsAsString");
			}
		}

		private string mCreatedSignaturesAsString;
		public string CreatedSignaturesAsString
		{
			get
			{
				return mCreatedSignaturesAsString;
			}
			set
			{
				mCreatedSignaturesAsString = value;
				ThrowPropertyChangedEvent("CreatedSignaturesAsString");
			}
		}

		private InitInfoVM mInitInfo;
		public InitInfoVM InitInfo
		{
			get
			{
				return mInitInfo;
			}
			set
			{
				mInitInfo = value;
				ThrowPropertyChangedEvent("InitInfo");
			}
		}

	    private string mTime;
		public string Time
		{
			get
			{
				return mTime;
			}
			set
			{
				mTime = value;
				ThrowPropertyChangedEvent("Time");
			}
		}

		private string mSerialNumberAsString;
		public string SerialNumberAsString
		{
			get
			{
				return mSerialNumberAsString;
			}
			set
			{
				mSerialNumberAsString = value;
				ThrowPropertyChangedEvent("SerialNumberAsString");
			}
		}

		public TSEState Model { get; set; }

		public void SetValues(TSEState pModel)
		{
			// Null is replaced by a fresh TSEState, so Model is never null after this call.
			if (pModel == null) pModel = new TSEState();
			Model = pModel;

			// DateTime.MinValue is treated as "time not set" and shown as "Unknown".
			if (pModel.Time == DateTime.MinValue)
			{
				Time = "Unknown";
			}
			else
			{
				// The invariant culture keeps the text identical regardless of the machine's
				// regional settings.
				Time = pModel.Time.ToString(CultureInfo.InvariantCulture);
			}

			if (Model.Signatures != null)
			{
				CreatedSignaturesAsString = Model.Signatures.ToString();
			}
			else
			{
				CreatedSignaturesAsString = "Unknown";
			}

			if (Model.ActiveClients != null)
			{
				ClientsAsString = Model.ActiveClients.ToString();
			}
			else 
			{
				ClientsAsString = "Unknown";
			}

			if (Model.TransactionsOpen != null)
			{
				TransactionIDsAsString = Model.TransactionsOpen.ToString();
			}
			else
			{
				TransactionIDsAsString = "Unknown";
			}

			if (Model.FreeSpace != null)
			{
				FreeSpaceAsString = Model.FreeSpace.ToString();
			}
			else
			{
				FreeSpaceAsString = "Unknown";
			}

			// CryptoParameter and CertificateExpirationDate get no null or unset check, unlike the
			// fields above.
			CryptoParameters = Model.CryptoParameter.ToString();

			CertificateExpired = Model.CertificateExpirationDate.ToString(CultureInfo.InvariantCulture);

			// When SerialNumber is null, SerialNumberAsString keeps whatever value it had before,
			// rather than becoming "Unknown".
			if (Model.SerialNumber != null)
			{
				SerialNumberAsString = Model.SerialNumber.ToHexadecimalString();
			}
		}

		private string mFreeSpaceAsString;
		public string FreeSpaceAsString
		{
			get
			{
				return mFreeSpaceAsString;
			}

			set
			{
				mFreeSpaceAsString = value;
				ThrowPropertyChangedEvent("FreeSpaceAsString");
			}
		}

		private string mCertificateExpired;
		public string CertificateExpired
		{
		    get
		    {
		        return mCertificateExpired;
		    }
		    set
		    {
		        mCertificateExpired = value;
		        ThrowPropertyChangedEvent("CertificateExpired");
		    }
		}

	    private string GetPercentString(long pValue1, long pValue2) 
		{
			string result = "";

			result = result + pValue1.ToString() + " / " + pValue2.ToString() + " ";

			result = result + "(";
			if (pValue2 != 0)
			{
				result = result + (((double) pValue1)/((double) pValue2)*100).ToString() + "%";
			}
			result = result + ")";

			return result;
		}

		private string mClientsAsString;
		public string ClientsAsString
		{
			get
			{
				return mClientsAsString;
			}
			set
			{
				mClientsAsString = value;
				ThrowPropertyChangedEvent("ClientsAsString");
			}
		}


		public TSEState ToDataTransferObject()
		{
			return Model;
		}

		#endregion

        /// <summary>
        /// The owner is required, and the owner's Model must not be null, because it is
        /// dereferenced without a check; a null state returned by the device is turned into an
        /// empty TSEState by SetValues.
        /// </summary>
        public override void Refresh()
        {
            #region Sanity

            if (this.Owner == null)
            {
                return;
            }

            #endregion

            TSEState state = this.Owner.Model.GetCurrentState();
            this.SetValues(state);
        }
    }
}
