/*
 * Stores one PLU entry: a numeric ID, a name, a primary tax ID, an alternative tax ID, and an enum
 * selection for its PLU type. Every setter raises a property-change notification. The
 * parameterless constructor leaves ID and tax IDs at 0 and Name null. In that case the type
 * selection exists only once PluTypeSelection is first read.
 */
using TSE_GUICommon.General;
using TSE_GUICommon.General.EnumSelection;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Programming.PLU
{
    public class PluVM : ABaseVM
    {
        private EnumSelectionVM<PluType> mPluTypeSelection;

        private long mID;
        private string mName;
        private int mAlternativeTaxID;
        private int mTaxID;

        public PluVM()
        {

        }

        /// <summary>
        /// pID is an int but is stored in the long ID property.
        /// </summary>
        public PluVM(int pID, string pName, PluType pPluType, int pTaxID, int pAlternativeTaxID)
        {
            ID = pID;
            Name = pName;
            // Reading PluTypeSelection here creates the selection object before the type is
            // selected in it.
            PluTypeSelection.SelectItem(pPluType, false);
            TaxID = pTaxID;
            AlternativeTaxID = pAlternativeTaxID;
        }

        public int TaxID
        {
            get
            {
                return mTaxID;
            }
            set
            {
                mTaxID = value;
                ThrowPropertyChangedEvent("TaxID");
            }
        }

        public int AlternativeTaxID
        {
            get
            {
                return mAlternativeTaxID;
            }
            set
            {
                mAlternativeTaxID = value;
                ThrowPropertyChangedEvent("AlternativeTaxID");
            }
        }

        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
                ThrowPropertyChangedEvent("Name");
            }
        }

        public long ID
        {
            get
            {
                return mID;
            }
            set
            {
                mID = value;
                ThrowPropertyChangedEvent("ID");
            }
        }

        /// <summary>
        /// Created on first read, so callers never get null unless null is assigned through the
        /// setter.
        /// </summary>
        public EnumSelectionVM<PluType> PluTypeSelection
        {
            get
            {
                if (this.mPluTypeSelection == null)
                {
                    this.mPluTypeSelection = new EnumSelectionVM<PluType>();
                }
                return this.mPluTypeSelection;
            }
            set
            {
                this.mPluTypeSelection = value;
                ThrowPropertyChangedEvent("PluTypeSelection");
            }
        }


    }
}
