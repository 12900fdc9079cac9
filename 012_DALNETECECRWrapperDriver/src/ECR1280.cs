/*
 * Adapts the generic cash register wrapper to the ECR1280 model: it holds a fixed table that gives
 * each Caption value a numeric id, declares which firmware versions and models it supports, and
 * reads department and PLU configuration from the register. The caption table has 222 entries
 * whose ids run in declaration order from 0 to 221. Entries 216 to 221 sit in a separate region
 * after the common ones. The constructor must run first, because it registers the binary file
 * definitions. ReadPluConfig later fetches one of those files with GetBinaryFile and passes it to
 * ReadPlus. ReadDepartmentConfig builds its result from ReadDepartmentGroups and ReadDepartments.
 */
using Common_Journal.General.Enumerals;
using log4net;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System.TaxConfig;
using MiriRex.Enum;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using DALNETEC_ECRWrapper.Driver.Helper;
using Helper_Versioning.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALNETEC_ECRWrapper.Driver
{
    partial class ECR1280 : AECRWrapper
    {
        #region fields

        /// <summary>
        /// Dictionary that contains all different language id to caption id mapping.
        /// </summary>
        private readonly Dictionary<Caption, int> mCaptionMapping = new Dictionary<Caption, int>
        {
            #region common captions
            { Caption.ItemNumber, 0 },
            { Caption.Barcode, 1 },
            { Caption.PriceCalculationWeightBased, 2 },
            { Caption.PriceCalculationAmountBased, 3 },
            { Caption.PriceOrDescriptionDisplacement, 4 },
            { Caption.ManualEntryByChange, 5 },
            { Caption.PriceChangeAllowed, 6 },
            { Caption.DepartmentAssignment, 7 },
            { Caption.DepartmentAssignmentByChange, 8 },
            { Caption.DepartmentAssignmentByBarcode, 9 },
            { Caption.BarcodeNumberAssignment, 10 },
            { Caption.ItemPointsOrderNumberAssignment, 11 },
            { Caption.ControlNumberCalculation, 12 },
            { Caption.ControlNumberPositionInTheBarcode, 13 },
            { Caption.ControlDigitValidationInBarcode, 14 },
            { Caption.OptionalSizeInArticleBarcode, 15 },
            { Caption.UserSettings, 16 },
            { Caption.PointsValue, 17 },
            { Caption.PointsandDiscountValue, 18 },
            { Caption.DescriptionFunction, 19 },
            { Caption.ValueRounding, 20 },
            { Caption.PointsUser, 21 },
            { Caption.InactiveItems, 22 },
            { Caption.ManualInputValueLimitation, 23 },
            { Caption.DeletionRelatedToTransaction, 24 },
            { Caption.SaleRelatedToTransaction, 25 },
            { Caption.Scale, 26 },
            { Caption.BarcodeFBARCO, 27 },
            { Caption.TraffiqScaleInterface, 28 },
            { Caption.Speed, 29 },
            { Caption.Screen, 30 },
            { Caption.ItemBarcodeIndependence, 31 },
            { Caption.ErrorMessages, 32 },
            { Caption.DefineTheFrontKeyName, 33 },
            { Caption.SimplifiedQuantityInput, 34 },
            { Caption.DefineTheFrontKeyBarcodeFunction, 35 },
            { Caption.MoneyTransaction, 36 },
            { Caption.System, 37 },
            { Caption.ShowFunction, 38 },
            { Caption.PaperSaving, 39 },
            { Caption.Totals, 40 },
            { Caption.ChangeAndEcrSettings, 41 },
            { Caption.SubtotalAmounts, 42 },
            { Caption.TotalsDeposit, 43 },
            { Caption.MarginBonus, 44 },
            { Caption.PartialTotal, 45 },
            { Caption.MarginBonusCeiling, 46 },
            { Caption.MarginBonusCeilingAmount, 47 },
            { Caption.PartialTotalCeiling, 48 },
            { Caption.PartialTotalCeilingAmount, 49 },
            { Caption.BonusCeiling, 50 },
            { Caption.BonusCeilingAmount, 51 },
            { Caption.BonusType, 52 },
            { Caption.VoucherType, 53 },
            { Caption.MaximumNumberOfBonuses, 54 },
            { Caption.TaxValue, 55 },
            { Caption.BonusDiscount, 56 },
            { Caption.RoundingBonus, 57 },
            { Caption.ScanningCoupons, 58 },
            { Caption.BonusLog, 59 },
            { Caption.BonusPoints, 60 },
            { Caption.BonusReferenceValueType, 61 },
            { Caption.NthPositionFreeOfCharge, 62 },
            { Caption.ClerkInvolved, 63 },
            { Caption.BonusCalculation, 64 },
            { Caption.BonusPointsValidityPeriod, 65 },
            { Caption.ItemListing, 66 },
            { Caption.BonusListing, 67 },
            { Caption.CustomerPresentViewing, 68 },
            { Caption.PrintingLoyaltyProgramValues, 69 },
            { Caption.ElectronicPayment, 70 },
            { Caption.Bank, 71 },
            { Caption.TypeOfConnection, 72 },
            { Caption.CardPayment, 73 },
            { Caption.CancellationOrRemovalAllowed, 74 },
            { Caption.GoodsPayment, 75 },
            { Caption.CashPayment, 76 },
            { Caption.Currency, 77 },
            { Caption.CardProvider, 78 },
            { Caption.PrintCardContent, 79 },
            { Caption.Automaticcardcheck, 80 },
            { Caption.CheckLuhnChecksum, 81 },
            { Caption.CardPaymentFeeManagement, 82 },
            { Caption.VATReceipts, 83 },
            { Caption.ScanningVATCouponBeforePayment, 84 },
            { Caption.IDNumber, 85 },
            { Caption.BecomeOwnerOrApplicantSign, 86 },
            { Caption.Time, 87 },
            { Caption.Date, 88 },
            { Caption.Create, 89 },
            { Caption.DisplayLiveTradeInformation, 90 },
            { Caption.ActualNumberOfReceiptsLossof, 91 },
            { Caption.NumberOfHistoryReceipts, 92 },
            { Caption.DisplayHistoryReceipts, 93 },
            { Caption.ByindividualReceiptWithoutSignatureandFiscalDataStorage, 94 },
            { Caption.atDayEndAggregated, 95 },
            { Caption.PrintHistoryReceipt, 96 },
            { Caption.ChangingPaperSaving, 97 },
            { Caption.SelectionOptionalCashRegisterdata, 98 },
            { Caption.CalculatorPrinterBarcodeHandheld, 99 },
            { Caption.CustomerDisplay, 100 },
            { Caption.ScanningConstellation, 101 },
            { Caption.BackupPower, 102 },
            { Caption.OpeningDevices, 103 },
            { Caption.Language, 104 },
            { Caption.OperatingMode, 105 },
            { Caption.SoundSettings, 106 },
            { Caption.SwitchesAndRepeats, 107 },
            { Caption.PluSearchKeyAllocation, 108 },
            { Caption.PreviousItemResetWithLastState, 109 },
            { Caption.Idle, 110 },
            { Caption.KeyLock, 111 },
            { Caption.DelayTime, 112 },
            { Caption.Display, 113 },
            { Caption.Hold, 114 },
            { Caption.Between, 115 },
            { Caption.Cancel, 116 },
            { Caption.GermaryRevenueAuthorityKeyboardLayout, 117 },
            { Caption.DirectMenu, 118 },
            { Caption.Variation, 119 },
            { Caption.Tax, 120 },
            { Caption.Article, 121 },
            { Caption.Plu, 122 },
            { Caption.LikedMenu, 123 },
            { Caption.Audible, 124 },
            { Caption.AssignmentOfDevices, 125 },
            { Caption.RFIDModule, 126 },
            { Caption.CashDrawer, 127 },
            { Caption.PrerequisiteToKeyLock, 128 },
            { Caption.AutomatedDailyClosure, 129 },
            { Caption.Mode, 130 },
            { Caption.SetMultiplier, 131 },
            { Caption.ActuationTime, 132 },
            { Caption.DurationOfPlayback, 133 },
            { Caption.Deviceaddress, 134 },
            { Caption.Printing, 135 },
            { Caption.ReceiptPrinterOn, 136 },
            { Caption.ReceiptPrinterDelay, 137 },
            { Caption.JournalAddress, 138 },
            { Caption.ReceiptAddress, 139 },
            { Caption.Invoice, 140 },
            { Caption.ReceiptPrinterProgrammingMode, 141 },
            { Caption.Advertising, 142 },
            { Caption.Height, 143 },
            { Caption.Logo, 144 },
            { Caption.AbsoluteSize, 145 },
            { Caption.AutomaticClosing, 146 },
            { Caption.Cut, 147 },
            { Caption.PrintingSpeed, 148 },
            { Caption.RepetitionsbeforePaperRequest, 149 },
            { Caption.PrintingofTraining, 150 },
            { Caption.PrintingofProgramming, 151 },
            { Caption.Header, 152 },
            { Caption.Footer, 153 },
            { Caption.BonusProgram, 154 },
            { Caption.Thermal, 155 },
            { Caption.PrinterActivationEvent, 156 },
            { Caption.OnlyAggregated, 157 },
            { Caption.FiscalReceiptPrintOut, 158 },
            { Caption.ImbossingMode, 159 },
            { Caption.RequestForDEPLocking, 160 },
            { Caption.DailybackupofDepLogfile, 161 },
            { Caption.FiscalDataPrint, 162 },
            { Caption.Save, 163 },
            { Caption.TSESerialNumber, 164 },
            { Caption.SoftwarePackageNumber, 165 },
            { Caption.TSEKeyStore, 166 },
            { Caption.CertificateValidity, 167 },
            { Caption.Object, 168 },
            { Caption.Begin, 169 },
            { Caption.End, 170 },
            { Caption.LoyaltyProgram, 171 },
            { Caption.NegativeLoyaltyProgram, 172 },
            { Caption.ReceiptPrinting, 173 },
            { Caption.BalanceFromHandlingWithCash, 174 },
            { Caption.UseOfVATReceipts, 175 },
            { Caption.BankLogout, 176 },
            { Caption.FiscalDepFileBackup, 177 },
            { Caption.InventoryFile, 178 },
            { Caption.InventoryDump, 179 },
            { Caption.InventoryDataDisplay, 180 },
            { Caption.InventoryResetting, 181 },
            { Caption.Version, 182 },
            { Caption.Period, 183 },
            { Caption.From, 184 },
            { Caption.To, 185 },
            { Caption.ProductCatalog, 186 },
            { Caption.Programming, 187 },
            { Caption.LookUp, 188 },
            { Caption.Over, 189 },
            { Caption.Period28, 190 },
            { Caption.Intervention, 191 },
            { Caption.ReceiptPrinterWarning, 192 },
            { Caption.Mail, 193 },
            { Caption.SendingSchedule, 194 },
            { Caption.Status, 195 },
            { Caption.GPRS, 196 },
            { Caption.GSM, 197 },
            { Caption.ActivateGSM, 198 },
            { Caption.UploadGplot, 199 },
            { Caption.SendingBackoffTime, 200 },
            { Caption.SendingBackoffTimeAfterMaximum, 201 },
            { Caption.SIMCardPIN, 202 },
            { Caption.Time15Min0h, 203 },
            { Caption.Time60Min, 204 },
            { Caption.Time120Min, 205 },
            { Caption.Time3x30Min, 206 },
            { Caption.Time4x15Min, 207 },
            { Caption.LoyaltyPointPrintout, 208 },
            { Caption.BonusVerification, 209 },
            { Caption.BankReceiptPrinter, 210 },
            { Caption.RefundWithoutCode, 211 },
            { Caption.TransmissionofSoftwarePackageData, 212 },
            { Caption.UploadofSoftwarePackageCert, 213 },
            { Caption.MindestpreisprufungbeiPLUundArtikel, 214 },
            { Caption.DeletionofBufferFile, 215 },
            #endregion

            #region BS Specific
            { Caption.DailyReceiptReset, 216 },
            { Caption.Preselecteddevice, 217 },
            { Caption.Memory, 218 },
            { Caption.ItemPriceCheckTaxIncluded, 219 },
            { Caption.Cassette, 220 },
            { Caption.AutomaticCashCollection, 221 }
            #endregion
        };
        #endregion

        #region constructor

        /// <summary>
        /// constructor, to initializes all internal dependencies
        /// </summary>
        public ECR1280()
        {
            // A fresh SoftwareVersionNumberList replaces whatever list WrapperInfo held before.
            // The calls below then fill it, so the supported versions are exactly the ones added
            // in this constructor. Adding before this assignment would put the versions into the
            // previous list, which this line would then discard.
            WrapperInfo.SupportedFirmwareVersions = new SoftwareVersionNumberList();
            // Each supported firmware version is registered as three numbers. Only the last number
            // changes across the four calls, so the accepted versions are 1.0.0, 1.0.1, 1.0.2 and
            // 1.0.3. Supporting another firmware release means adding one more call of the same
            // form, for example AddFirmwareVersion(1, 0, 4).
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion(1, 0, 0);
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion(1, 0, 1);
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion(1, 0, 2);
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion(1, 0, 3);
            // The supported model list is replaced by a list that holds ECR1280 as its only entry.
            // Any model list set earlier on WrapperInfo is therefore dropped for this wrapper
            // instance.
            WrapperInfo.SupportedModels = new List<ECRModel> { ECRModel.ECR1280 };
            // The standard binary file definitions for the ECR1280 model come from
            // ECRBinaryFileDefinitionCreator and are handed to SetBinaryFiles. ReadPluConfig later
            // asks GetBinaryFile for the file of type ECRConfigurationFileType.Plu. Doing this
            // setup in the constructor means the definitions exist before any read method can be
            // called on the instance.
            SetBinaryFiles(ECRBinaryFileDefinitionCreator.CreateStandardFiles(ECRModel.ECR1280));
        }
        #endregion

        #region public methods - read ECR configurations

        #region read department config
        /// <summary>
        /// method to read the department configuration from ECR
        /// </summary>
        /// <param name="pRegister">register to read configuration from</param>
        /// <param name="pTaxes">list of known taxes</param>
        /// <returns>the read department configuration</returns>
        public override CashregisterDepartmerntConfiguration ReadDepartmentConfig(CashRegister pRegister, TaxrateList pTaxes)
        {
            // The result is built with an object initializer, and C# evaluates initializer members
            // in the order written. ReadDepartmentGroups therefore runs before ReadDepartments.
            // Reordering these two lines changes the order in which the two reads happen. The
            // returned object has both DepartmentGroups and Departments set from those calls.
            return new CashregisterDepartmerntConfiguration()
            {
                DepartmentGroups = ReadDepartmentGroups(),
                Departments = ReadDepartments()
            };
        }
        #endregion

        #region read plu config
        /// <summary>
        /// method to read the PLU configuration from ECR
        /// </summary>
        /// <param name="pRegister">register to read configuration from</param>
        /// <returns>the read plu configuration</returns>
        public override CashregisterPluConfiguration ReadPluConfig(CashRegister pRegister)
        {
            // The PLU binary file is looked up by its configuration file type, with false as the
            // second argument. The file object found here is then the only input given to ReadPlus
            // below.
            ECRBinaryFile tPlus = GetBinaryFile(ECRConfigurationFileType.Plu, false);

            // Only the Plus property is set on the returned configuration, from ReadPlus applied
            // to the file fetched above. Any other member of CashregisterPluConfiguration keeps
            // whatever value its own constructor gives it.
            return new CashregisterPluConfiguration()
            {
                Plus = ReadPlus(tPlus)
            };
        }
        #endregion

        #endregion
    }
}
