/*
 * Describes one PLU entry of a cash register: its name, its prices, its tax rates, up to three
 * linked PLU numbers, its group references and many switches. Most switches are stored as int
 * properties with enum-typed views, and two are kept in private fields. The copy constructor
 * copies every value from another entry and can optionally keep its identifiers. The owner
 * overload then rebinds the copy to a given CashregisterPluConfiguration. A copy made without the
 * owner overload shares the source's owning configuration object.
 */
using log4net;
using MiriRex.Helper;
using System;

namespace MiriRex.DTO.Configuration.Plu
{
    public class PluDTO
    {
        public PluDTO()
        {

        }

        /// <summary>
        /// With pCopyID false, PluID and ID keep their default 0 while every other value is copied.
        /// A null pOther leaves the whole object at its defaults.
        /// </summary>
        public PluDTO(PluDTO pOther, bool pCopyID = true)
        {
            if (pOther == null)
            {
                return;
            }


            this.DepartmentID = pOther.DepartmentID;
            this.Name = pOther.Name;

            this.Price = pOther.Price;

            this.Scale = pOther.Scale;
            this.OrderRec = pOther.OrderRec;
            this.PositiveNegative = pOther.PositiveNegative;
            this.CondimentGroupID = pOther.CondimentGroupID;

            this.PreparationOneGroupID = pOther.PreparationOneGroupID;
            this.PreparationTwoGroupID = pOther.PreparationTwoGroupID;
            this.LinkPluNumber1 = pOther.LinkPluNumber1;
            this.LinkPluNumber2 = pOther.LinkPluNumber2;

            this.LinkPluNumber3 = pOther.LinkPluNumber3;

            IsClerkReportPlu = pOther.IsClerkReportPlu;
            PluChainingSupport = pOther.PluChainingSupport;
            TicketCount = pOther.TicketCount;
            PLUType2 = pOther.PLUType2;
            UnitWeight = pOther.UnitWeight;
            TareTableNumber = pOther.TareTableNumber;
            Tare2Compulsory = pOther.Tare2Compulsory;
            Scale = pOther.Scale;
            Lalo = pOther.Lalo;

            Halo = pOther.Halo;
            BonOutputLocation = pOther.BonOutputLocation;
            // PluType, BelongsToConfigurationID and both tax rates are copied too; the tax rates
            // by reference.
            PluType = pOther.PluType;
            this.BelongsToConfigurationID = pOther.BelongsToConfigurationID;
            this.TakeOutTaxrate = pOther.TakeOutTaxrate;
            this.StandardTaxrate = pOther.StandardTaxrate;
            BonOutputLocation1280 = pOther.BonOutputLocation1280;
            OrderCount = pOther.OrderCount;
            OrderRec = pOther.OrderRec;

            PluGroupID = pOther.PluGroupID;
            Price = pOther.Price;
            Price2 = pOther.Price2;
            Price3 = pOther.Price3;
            OpenPreset = pOther.OpenPreset;

            this.DepartmentID = pOther.DepartmentID;

            // This copies the reference, so the copy points at the same configuration object as
            // the source until the owner overload replaces it.
            this.BelongsToConfiguration = pOther.BelongsToConfiguration;

            if (pCopyID)
            {
                this.PluID = pOther.PluID;
                this.ID = pOther.ID;
            }
        }

        /// <summary>
        /// The full copy runs first, identifiers included, and only then are the owner and its ID
        /// overwritten. pOwner is dereferenced without a check, so passing null throws a
        /// NullReferenceException. Even when pOther is null, the owner fields are still set.
        /// </summary>
        public PluDTO(PluDTO pOther, CashregisterPluConfiguration pOwner) : this(pOther, true)
        {
            this.BelongsToConfiguration = pOwner;
            this.BelongsToConfigurationID = pOwner.ID;
        }

        /// <summary>
        /// The int property is the stored value, and the enum view only casts it, so values outside
        /// the enum pass through unchanged.
        /// </summary>
        public int PositiveNegativeAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.PositiveNegative PositiveNegative { get { return (MiriRex.Enum.ECRConfigurationSwitches.PositiveNegative)PositiveNegativeAsInt; } set { PositiveNegativeAsInt = (int)value; } }

        public int CondimentGroupID { get; set; }

        public int PreparationTwoGroupID { get; set; }

        public int PreparationOneGroupID { get; set; }

        public long LinkPluNumber1 { get; set; }
        public long LinkPluNumber2 { get; set; }
        public long LinkPluNumber3 { get; set; }
        public bool IsClerkReportPlu { get; set; }
        public bool PluChainingSupport { get; set; }
        public int TicketCount { get; set; }

        /// <summary>
        /// PluTypeAsInt backs PLUType2, not PluType. PluType reads the private field mPluTypeAsInt,
        /// so the two switches are independent: setting PLUType2 to some value changes PluTypeAsInt
        /// but leaves PluType as it was.
        /// </summary>
        public int PluTypeAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.PLUType2 PLUType2 { get { return (MiriRex.Enum.ECRConfigurationSwitches.PLUType2)PluTypeAsInt; } set { PluTypeAsInt = (int)value; } }

        private int mPluTypeAsInt;
        public MiriRex.Enum.ECRConfigurationSwitches.PluType PluType { get { return (MiriRex.Enum.ECRConfigurationSwitches.PluType)(mPluTypeAsInt); } set { mPluTypeAsInt = (int)value; } }


        public int UnitWeight { get; set; }
        public int TareTableNumber { get; set; }

        public int Tare2CompulsoryAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.Compulsory Tare2Compulsory { get { return (MiriRex.Enum.ECRConfigurationSwitches.Compulsory)Tare2CompulsoryAsInt; } set { Tare2CompulsoryAsInt = (int)value; } }


        public int ScaleAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive Scale { get { return (MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive)ScaleAsInt; } set { ScaleAsInt = (int)value; } }


        /// <summary>
        /// Lalo is typed with the Halo enum, but it has its own backing int, separate from
        /// HaloAsInt.
        /// </summary>
        public int LaloAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.Halo Lalo { get { return (MiriRex.Enum.ECRConfigurationSwitches.Halo)LaloAsInt; } set { LaloAsInt = (int)value; } }


        public int HaloAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.Halo Halo { get { return (MiriRex.Enum.ECRConfigurationSwitches.Halo)HaloAsInt; } set { HaloAsInt = (int)value; } }


        /// <summary>
        /// The 1280 variant and the plain bon output location each have their own backing int, so
        /// setting one never changes the other.
        /// </summary>
        public int OutputLocation1280AsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.BonOutputLocation1280 BonOutputLocation1280 { get { return (MiriRex.Enum.ECRConfigurationSwitches.BonOutputLocation1280)OutputLocation1280AsInt; } set { OutputLocation1280AsInt = (int)value; } }


        public int OutputLocationAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.BonOutputLocation BonOutputLocation { get { return (MiriRex.Enum.ECRConfigurationSwitches.BonOutputLocation)OutputLocationAsInt; } set { OutputLocationAsInt = (int)value; } }

        public int OrderCount { get; set; }

        public int OrderRecAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.OrderRec OrderRec { get { return (MiriRex.Enum.ECRConfigurationSwitches.OrderRec)OrderRecAsInt; } set { OrderRecAsInt = (int)value; } }

        public int PluGroupID { get; set; }
        public int Price { get; set; }
        public int Price2 { get; set; }
        public int Price3 { get; set; }

        public int OpenPresetAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.OpenPreset OpenPreset { get { return (MiriRex.Enum.ECRConfigurationSwitches.OpenPreset)OpenPresetAsInt; } set { OpenPresetAsInt = (int)value; } }


        /// <summary>
        /// this is the unique id within the database
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// this is the number of the Plu (Plu numbers are unique within a cash register)
        /// </summary>
        public long PluID { get; set; }
        public string Name { get; set; }

        public long DepartmentID { get; set; }

        /// <summary>
        /// if the Plu changes, we need to know to which 
        /// cash register configuration the Plu belongs that has changed
        /// </summary>
        public long BelongsToConfigurationID { get; set; }

        /// <summary>
        /// the whole configuration object the Plu was fetched from
        /// </summary>
        public CashregisterPluConfiguration BelongsToConfiguration { get; set; }

        public MiriRex.DTO.Configuration.System.TaxConfig.TaxRate TakeOutTaxrate { get; set; }

        public MiriRex.DTO.Configuration.System.TaxConfig.TaxRate StandardTaxrate { get; set; }

        /// <summary>
        /// For example, PluID 42 named "Coffee" gives "ID42 (Coffee)", and a null Name gives "ID42
        /// ()".
        /// </summary>
        public override string ToString()
        {
            return "ID" + PluID.ToString() + " (" + (Name) + ")";
        }
    }
}
