/*
 * Holds the settings of one key as six switches, each stored as an integer with an enum property
 * that casts to and from it. A copy constructor clones all six from another instance.
 */
using MiriRex.Enum;
using MiriRex.DTO;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class NsKeySettingDTO
    {
        public NsKeySettingDTO()
        {

        }

        /// <summary>
        /// A null source returns early, so every integer stays 0; otherwise each value is copied
        /// through its enum setter, which writes the matching AsInt field.
        /// </summary>
        public NsKeySettingDTO(NsKeySettingDTO pNsKeySettingDTO)
        {
            if (pNsKeySettingDTO == null)
            {
                return;
            }

            this.NsKey = pNsKeySettingDTO.NsKey;
            this.Drawer = pNsKeySettingDTO.Drawer;
            this.Receipt = pNsKeySettingDTO.Receipt;
            this.EjStore = pNsKeySettingDTO.EjStore;
            this.ConsNumberUpdate = pNsKeySettingDTO.ConsNumberUpdate;
            this.NonAdressNumberAllow = pNsKeySettingDTO.NonAdressNumberAllow;
        }

        /// <summary>
        /// NsKeyAsInt is the stored value; reading NsKey never fails, since any integer casts to
        /// the enum even without a named member.
        /// </summary>
        public int NsKeyAsInt { get; set; }

        public ECRConfigurationSwitches.ActiveInactive NsKey
        {
            get { return (ECRConfigurationSwitches.ActiveInactive)NsKeyAsInt; }
            set { NsKeyAsInt = (int)value; }
        }

        public int DrawerAsInt { get; set; }

        public ECRConfigurationSwitches.OpenNotOpen Drawer
        {
            get { return (ECRConfigurationSwitches.OpenNotOpen)DrawerAsInt; }
            set { DrawerAsInt = (int)value; }
        }

        public int ReceiptAsInt { get; set; }

        public ECRConfigurationSwitches.PrintNotPrint Receipt
        {
            get { return (ECRConfigurationSwitches.PrintNotPrint)ReceiptAsInt; }
            set { ReceiptAsInt = (int)value; }
        }

        public int EjStoreAsInt { get; set; }

        public ECRConfigurationSwitches.StoreNotStore EjStore
        {
            get { return (ECRConfigurationSwitches.StoreNotStore)EjStoreAsInt; }
            set { EjStoreAsInt = (int)value; }
        }

        public int ConsNumberUpdateAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo ConsNumberUpdate
        {
            get { return (ECRConfigurationSwitches.YesNo)ConsNumberUpdateAsInt; }
            set { ConsNumberUpdateAsInt = (int)value; }
        }

        /// <summary>
        /// The last two switches share the YesNo type but keep separate integers, so each is set on
        /// its own.
        /// </summary>
        public int NonAdressNumberAllowAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo NonAdressNumberAllow
        {
            get { return (ECRConfigurationSwitches.YesNo)NonAdressNumberAllowAsInt; }
            set { NonAdressNumberAllowAsInt = (int)value; }
        }
    }
}
