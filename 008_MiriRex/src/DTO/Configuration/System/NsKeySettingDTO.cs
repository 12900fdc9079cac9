using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    /// <summary>
    /// NS Key Setting DTO Class
    /// </summary>
    public class NsKeySettingDTO
    {
        /// <summary>
        /// Constructor Method for NsKeySettingDTO
        /// </summary>
        public NsKeySettingDTO() { }

        /// <summary>
        /// Constructor Method for NsKeySettingDTO
        /// </summary>
        /// <param name="pNsKeySettingDTO"></param>
        public NsKeySettingDTO(NsKeySettingDTO pNsKeySettingDTO)
        {
            // A null source leaves all no-sale key options at their default integer 0.
            if (pNsKeySettingDTO == null)
            {
                return;
            }
            NsKey = pNsKeySettingDTO.NsKey;
            Drawer = pNsKeySettingDTO.Drawer;
            Receipt = pNsKeySettingDTO.Receipt;
            // EjStore here is a StoreNotStore, not the SalesOnlyAllTransaction used by
            // GeneralSystemOptionsDTO, so the two EjStore values cannot be copied across without
            // conversion.
            EjStore = pNsKeySettingDTO.EjStore;
            ConsNumberUpdate = pNsKeySettingDTO.ConsNumberUpdate;
            // All six options of this class are copied; a new option needs a line here too.
            NonAdressNumberAllow = pNsKeySettingDTO.NonAdressNumberAllow;
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int NsKeyAsInt { get; set; }

        /// <summary>
        /// Holds the Active / Inactive option for NsKey
        /// </summary>
        public ActiveInactive NsKey
        {
            // Setting NsKey or NsKeyAsInt changes the same stored value.
            get { return (ActiveInactive)NsKeyAsInt; }
            set { NsKeyAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int DrawerAsInt { get; set; }

        /// <summary>
        /// Holds the Open / Not Open option for Drawer
        /// </summary>
        public OpenNotOpen Drawer
        {
            get { return (OpenNotOpen)DrawerAsInt; }
            set { DrawerAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ReceiptAsInt { get; set; }

        /// <summary>
        /// Holds the Print / Not Print option for receipt
        /// </summary>
        public PrintNotPrint Receipt
        {
            get { return (PrintNotPrint)ReceiptAsInt; }
            set { ReceiptAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int EjStoreAsInt { get; set; }

        /// <summary>
        /// Holds the Store / Not Store option for EJ Store
        /// </summary>
        public StoreNotStore EjStore
        {
            // The backing integer has the same name as in GeneralSystemOptionsDTO but it stands
            // for a different enum.
            get { return (StoreNotStore)EjStoreAsInt; }
            set { EjStoreAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ConsNumberUpdateAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option for cons_number update
        /// </summary>
        public YesNo ConsNumberUpdate
        {
            get { return (YesNo)ConsNumberUpdateAsInt; }
            set { ConsNumberUpdateAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int NonAdressNumberAllowAsInt { get; set; }


        /// <summary>
        /// Holds the Yes / No option for Non-Address Number Allow
        /// </summary>
        public YesNo NonAdressNumberAllow
        {
            get { return (YesNo)NonAdressNumberAllowAsInt; }
            set { NonAdressNumberAllowAsInt = (int)value; }
        }
    }
}
