/*
 * Describes one payment media key: its type, its name and nine switches. The type is stored
 * directly as an enum. Each switch is kept as an integer with an enum property that casts to and
 * from it. The copy constructor clones all eleven values from another instance, writing each
 * switch through its enum setter.
 */
using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    /// <summary>
    /// PaymentMediaKeySettingDTO
    /// </summary>
    public class PaymentMediaKeySettingDTO
    {
        /// <summary>
        /// Contructor
        /// </summary>
        public PaymentMediaKeySettingDTO()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pPaymentMediaKeySettingDTO"></param>
        public PaymentMediaKeySettingDTO(PaymentMediaKeySettingDTO pPaymentMediaKeySettingDTO)
            : this()
        {
            // The source must not be null, since this first member read would throw
            // NullReferenceException. Name is shared by reference, which a string allows because
            // strings are immutable.
            this.Type = pPaymentMediaKeySettingDTO.Type;
            this.Name = pPaymentMediaKeySettingDTO.Name;
            this.Drawer = pPaymentMediaKeySettingDTO.Drawer;
            this.OverTender = pPaymentMediaKeySettingDTO.OverTender;
            this.ShortTender = pPaymentMediaKeySettingDTO.ShortTender;
            this.SubtotalRequire = pPaymentMediaKeySettingDTO.SubtotalRequire;
            this.AmtTendRequire = pPaymentMediaKeySettingDTO.AmtTendRequire;
            this.NonAddNumberRequire = pPaymentMediaKeySettingDTO.NonAddNumberRequire;
            this.PaymentTransfer = pPaymentMediaKeySettingDTO.PaymentTransfer;
            this.Halo = pPaymentMediaKeySettingDTO.Halo;
            this.Lalo = pPaymentMediaKeySettingDTO.Lalo;
        }

        /// <summary>
        /// Type has no integer counterpart, unlike every switch below, and is stored as the enum
        /// itself.
        /// </summary>
        public ECRConfigurationSwitches.PaymentMediaKeyType Type { get; set; }

        public string Name { get; set; }

        public int DrawerAsInt { get; set; }

        public ECRConfigurationSwitches.OpenNotOpen Drawer
        {
            get { return (ECRConfigurationSwitches.OpenNotOpen)this.DrawerAsInt; }
            set { this.DrawerAsInt = (int)value; }
        }

        /// <summary>
        /// Over-tender and short-tender share the OkNo type but use separate integers, so each is
        /// set independently.
        /// </summary>
        public int OverTenderAsInt { get; set; }

        public ECRConfigurationSwitches.OkNo OverTender
        {
            get { return (ECRConfigurationSwitches.OkNo)this.OverTenderAsInt; }
            set { this.OverTenderAsInt = (int)value; }
        }

        public int ShortTenderAsInt { get; set; }

        public ECRConfigurationSwitches.OkNo ShortTender
        {
            get { return (ECRConfigurationSwitches.OkNo)this.ShortTenderAsInt; }
            set { this.ShortTenderAsInt = (int)value; }
        }

        public int SubtotalRequireAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo SubtotalRequire
        {
            get { return (ECRConfigurationSwitches.YesNo)this.SubtotalRequireAsInt; }
            set { this.SubtotalRequireAsInt = (int)value; }
        }

        /// <summary>
        /// The backing name is AmtRequireAsInt, not AmtTendRequireAsInt; anything that maps fields
        /// by name must use this name.
        /// </summary>
        public int AmtRequireAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo AmtTendRequire
        {
            get { return (ECRConfigurationSwitches.YesNo)this.AmtRequireAsInt; }
            set { this.AmtRequireAsInt = (int)value; }
        }

        public int NonAddNumberRequireAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo NonAddNumberRequire
        {
            get { return (ECRConfigurationSwitches.YesNo)this.NonAddNumberRequireAsInt; }
            set { this.NonAddNumberRequireAsInt = (int)value; }
        }

        /// <summary>
        /// In the same way, PaymentTransfer is stored in PaymentTransAsInt rather than a field
        /// named after it.
        /// </summary>
        public int PaymentTransAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo PaymentTransfer
        {
            get { return (ECRConfigurationSwitches.YesNo)this.PaymentTransAsInt; }
            set { this.PaymentTransAsInt = (int)value; }
        }

        /// <summary>
        /// Halo and Lalo both use the Halo enum but separate integers. The copy constructor assigns
        /// Halo before Lalo, which is harmless since they share no state.
        /// </summary>
        public int HaloAsInt { get; set; }

        public ECRConfigurationSwitches.Halo Halo
        {
            get { return (ECRConfigurationSwitches.Halo)this.HaloAsInt; }
            set { this.HaloAsInt = (int)value; }
        }

        public int LaloAsInt { get; set; }

        public ECRConfigurationSwitches.Halo Lalo
        {
            get { return (ECRConfigurationSwitches.Halo)this.LaloAsInt; }
            set { this.LaloAsInt = (int)value; }
        }
    }
}
