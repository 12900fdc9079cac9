/*
 * Holds the settings for one payment media key: its type, its name, and a set of switch values.
 * Each switch keeps its value in a public int property, with an enum-typed property that casts to
 * and from that int. Reading and writing either form changes the same stored number. The copy
 * constructor copies a key's settings into a new instance through the enum-typed properties.
 */
using System;

using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    public class PaymentMediaKeySettingDTO
    {
        public PaymentMediaKeySettingDTO()
        {
        }

        /// <summary>
        /// The argument must not be null, since every field is read from it. The enum-typed
        /// properties only cast, so each stored int reaches the copy unchanged, including numbers
        /// that no enum member defines. Type and Name are plain assignments, so a copied Name
        /// refers to the same string instance.
        /// </summary>
        public PaymentMediaKeySettingDTO(PaymentMediaKeySettingDTO pPaymentMediaKeySettingDTO): this()
        {
            Type = pPaymentMediaKeySettingDTO.Type;
            Name = pPaymentMediaKeySettingDTO.Name;

            Drawer = pPaymentMediaKeySettingDTO.Drawer;
            OverTender = pPaymentMediaKeySettingDTO.OverTender;
            ShortTender = pPaymentMediaKeySettingDTO.ShortTender;
            SubtotalRequire = pPaymentMediaKeySettingDTO.SubtotalRequire;
            AmtTendRequire = pPaymentMediaKeySettingDTO.AmtTendRequire;
            NonAddNumberRequire = pPaymentMediaKeySettingDTO.NonAddNumberRequire;
            PaymentTransfer = pPaymentMediaKeySettingDTO.PaymentTransfer;
            Halo = pPaymentMediaKeySettingDTO.Halo;
            Lalo = pPaymentMediaKeySettingDTO.Lalo;
        }


        public PaymentMediaKeyType Type { get; set; }
            
        public string Name { get; set; }

        //Drawer
        public int DrawerAsInt { get; set; }
        /// <summary>
        /// The int is cast without any range check. A stored 7 comes back as (OpenNotOpen)7 even if
        /// no member has that value, so callers that switch on this property may need a default
        /// case.
        /// </summary>
        public OpenNotOpen Drawer
        {
            get
            {
                return (OpenNotOpen)DrawerAsInt;
            }
            set
            {
                DrawerAsInt = (int)value;
            }
        }

        //Over Tender
        public int OverTenderAsInt { get; set; }
        public OkNo OverTender
        {
            get
            {
                return (OkNo)OverTenderAsInt;
            }
            set
            {
                OverTenderAsInt = (int)value;
            }
        }

        //Short Tender
        public int ShortTenderAsInt { get; set; }
        public OkNo ShortTender
        {
            get
            {
                return (OkNo)ShortTenderAsInt;
            }
            set
            {
                ShortTenderAsInt = (int)value;
            }
        }

        //Subtotal Require
        public int SubtotalRequireAsInt { get; set; }
        public YesNo SubtotalRequire
        {
            get
            {
                return (YesNo)SubtotalRequireAsInt;
            }
            set
            {
                SubtotalRequireAsInt = (int)value;
            }
        }

        //Amt Require
        public int AmtRequireAsInt { get; set; }
        /// <summary>
        /// The backing property is AmtRequireAsInt, not AmtTendRequireAsInt, so code that reads or
        /// writes the int form must use that name.
        /// </summary>
        public YesNo AmtTendRequire
        {
            get
            {
                return (YesNo)AmtRequireAsInt;
            }
            set
            {
                AmtRequireAsInt = (int)value;
            }
        }

        //NonAddNumberRequire
        public int NonAddNumberRequireAsInt { get; set; }
        public YesNo NonAddNumberRequire
        {
            get
            {
                return (YesNo)NonAddNumberRequireAsInt;
            }
            set
            {
                NonAddNumberRequireAsInt = (int)value;
            }
        }

        //Payment Transfer
        public int PaymentTransAsInt { get; set; }
        /// <summary>
        /// The backing property is PaymentTransAsInt. Writing PaymentTransfer = x stores (int)x
        /// there, and reading it casts the number back.
        /// </summary>
        public YesNo PaymentTransfer
        {
            get
            {
                return (YesNo)PaymentTransAsInt;
            }
            set
            {
                PaymentTransAsInt = (int)value;
            }
        }

        //Halo
        public int HaloAsInt { get; set; }
        public Halo Halo
        {
            get
            {
                return (Halo)HaloAsInt;
            }
            set
            {
                HaloAsInt = (int)value;
            }
        }
        //Lalo
        public int LaloAsInt { get; set; }
        /// <summary>
        /// Lalo uses the Halo enum type, not an enum of its own. Its value is kept in LaloAsInt,
        /// separate from HaloAsInt, so the two settings change independently.
        /// </summary>
        public Halo Lalo
        {
            get
            {
                return (Halo)LaloAsInt;
            }
            set
            {
                LaloAsInt = (int)value;
            }
        }
    }
}
