/*
 * Holds the list of programmed PLU items. The constructor fills it with seven fixed entries.
 */
using MD_TSE_GUI.VM.Host.CRFunctions.Programming.Currencies;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Programming.PLU
{
    public class PluProgrammingVM : ABaseVM
    {
        private PluListVM mPluList;

        public PluProgrammingVM()
        {
            // The arguments are ID, name, PLU type, tax ID and alternative tax ID. For example,
            // "Deposit T1 T2" uses tax ID 1 with alternative 2, and the coupon uses 5 for both.
            // These IDs are plain ints and are not checked against any tax list.
            var PLU1 = new PluVM(1, "Cola", PluType.PLU, 1, 1);
            var PLU2 = new PluVM(2, "Coffe", PluType.PLU, 1, 2);
            var PLU3 = new PluVM(3, "beer", PluType.PLU, 1, 1);
            var PLU4 = new PluVM(4, "Coupon", PluType.Coupon, 5, 5);
            var PLU5 = new PluVM(5, "Deposit T1 T1", PluType.Deposit, 1, 1);
            var PLU6 = new PluVM(6, "Deposit T1 T2", PluType.Deposit, 1, 2);
            var PLU7 = new PluVM(7, "Cigarettes", PluType.AgencyPLU, 1, 1);

            // Items are added in ID order, 1 to 7. The getter creates the list on first use.
            PluList.Add(PLU1);
            PluList.Add(PLU2);
            PluList.Add(PLU3);
            PluList.Add(PLU4);
            PluList.Add(PLU5);
            PluList.Add(PLU6);
            PluList.Add(PLU7);
        }

        public PluListVM PluList
        {
            get
            {
                if (this.mPluList == null)
                {
                    this.mPluList = new PluListVM();
                }
                return this.mPluList;
            }
            set
            {
                this.mPluList = value;
                ThrowPropertyChangedEvent("PluList");
            }
        }

    }
}
