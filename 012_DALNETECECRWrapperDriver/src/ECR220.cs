/*
 * The ECR220 driver declares which cash register model and firmware releases it handles and which
 * binary file definitions it uses, and reads department and PLU configuration from the device. The
 * constructor does the registration: it sets one model, a list of firmware versions, and the
 * standard binary files built for ECR220. ReadDepartmentConfig and ReadPluConfig then build
 * configuration objects from ReadDepartmentGroups, ReadDepartments and ReadPlus. For PLUs, the
 * file comes from GetBinaryFile. A per-instance table gives every caption that this driver sizes
 * one of two length limits, 12 or 32 characters, each counting the carriage return.
 */
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.TaxConfig;
using MiriRex.Enum;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver;
using DALNETEC_ECRWrapper.Driver.Abstract;
using DALNETEC_ECRWrapper.Driver.Helper;
using System.Collections.Generic;
using Common_Journal.General;

namespace DALNETEC_ECRWrapper.Driver
{
    public partial class ECR220 : AECRWrapper
    {
        /// <summary>
        /// Caption is limited to 12 characters including CR
        /// </summary>
        private const int ShortCaptionSize = 12;

        /// <summary>
        /// Message captions are limited to 32 characters including CR
        /// </summary>
        private const int LongMessageCaptionSize = 32;

        /// <summary>
        /// Maps each caption to its length limit, counting the closing carriage return.
        /// ShortCaptionSize entries leave 11 characters of text, and LongMessageCaptionSize entries
        /// leave 31. For example, a 12-character label fits the 32 limit but not the 12 limit,
        /// which has room for only 11 characters plus the CR. Most entries use the short limit;
        /// only the block at the end uses the long one. The collection initializer adds entries
        /// with Dictionary.Add, so listing a caption twice throws ArgumentException while the field
        /// initializer runs, and no ECR220 can then be created. A caption missing from the table
        /// has no limit here: the indexer throws KeyNotFoundException for it, and TryGetValue
        /// returns false. The field is an instance field, so each driver object builds its own
        /// copy. readonly only fixes the reference; entries can still be added or removed at run
        /// time.
        /// </summary>
        private readonly Dictionary<Caption, int> mCaptionMapping = new Dictionary<Caption, int>()
        {
            { Caption.TransactionalCallbackOperator, ShortCaptionSize },
            { Caption.TransactionalCallbackCashierNumber, ShortCaptionSize },
            { Caption.TransactionalCallbackKeyboardClerk1, ShortCaptionSize },
            { Caption.TransactionalCallbackKeyboardClerk2, ShortCaptionSize },
            { Caption.TransactionalCallbackRoomNumberCchI, ShortCaptionSize },
            { Caption.TransactionalCallbackRoomNumberCChII, ShortCaptionSize },
            { Caption.TransactionalCallbackGuestNumberCchI, ShortCaptionSize },
            { Caption.TransactionalCallbackGuestNumberCChII, ShortCaptionSize },
            { Caption.TransactionalCallbackTableNumberCchI, ShortCaptionSize },
            { Caption.TransactionalCallbackTableNumberCChII, ShortCaptionSize },
            { Caption.TransactionalCallbackLicensePlateNumber, ShortCaptionSize },
            { Caption.TransactionalCallbackLicensePlateNumberCChI, ShortCaptionSize },
            { Caption.ReceiptBodyMessage, ShortCaptionSize },
            { Caption.ReceiptBodyRoomMessage, ShortCaptionSize },
            { Caption.ReceiptBodyGuestNumberMessage, ShortCaptionSize },
            { Caption.ReceiptBodyTableNumberMessage, ShortCaptionSize },
            { Caption.ReceiptBodyPersonalCalloutNo, ShortCaptionSize },
            { Caption.ReceiptBodyLicensePlate, ShortCaptionSize },
            { Caption.ReceiptBodyLicensePlateCch2, ShortCaptionSize },
            { Caption.ReceiptBodyMessageCch2, ShortCaptionSize },
            { Caption.ReceiptBodyLicensePlateMessageCch2, ShortCaptionSize },
            { Caption.ReceiptBodyPersonalCalloutNumberCch2, ShortCaptionSize },
            { Caption.ReceiptBodyTableNumberMessageCch2, ShortCaptionSize },
            { Caption.ReceiptBodyRoomNumberMessageCch2, ShortCaptionSize },
            { Caption.ReceiptBodyGuestNumberMessageCch2, ShortCaptionSize },
            { Caption.AdditionalCaptionNameOperator, ShortCaptionSize },
            { Caption.AdditionalCaptionBookingNo, ShortCaptionSize },
            { Caption.AdditionalCaptionCashierNumber, ShortCaptionSize },
            { Caption.AdditionalCaptionKeyboardClerk1, ShortCaptionSize },
            { Caption.AdditionalCaptionKeyboardClerk2, ShortCaptionSize },
            { Caption.ReceiptFooter1Cch2, ShortCaptionSize },
            { Caption.ReceiptFooter1, ShortCaptionSize },
            { Caption.RefundUseMessage1, ShortCaptionSize },
            { Caption.RefundUseMessage2, ShortCaptionSize },
            { Caption.RefundUseMessage3, ShortCaptionSize },
            { Caption.AdditionalReceiptAddingaCaptions, ShortCaptionSize },
            { Caption.CustomerName, ShortCaptionSize },
            { Caption.CustomerStreet, ShortCaptionSize },
            { Caption.CustomerCity, ShortCaptionSize },
            { Caption.RefundAccountDevice, ShortCaptionSize },
            { Caption.RefundCalldata, ShortCaptionSize },
            { Caption.VatVerification, ShortCaptionSize },
            { Caption.AdditionalReceiptContractNumberV2, ShortCaptionSize },
            { Caption.Ean13, ShortCaptionSize },
            { Caption.ReceiptBodyNonMagneticCardReaderHorizontalOffsetCoupon, ShortCaptionSize },
            { Caption.SuperTicketName, ShortCaptionSize },
            { Caption.SuperTicketHeadline, ShortCaptionSize },
            { Caption.SuperTicketPrintOut, ShortCaptionSize },
            { Caption.SuperTicketTextL3, ShortCaptionSize },
            { Caption.SuperTicketTextL4, ShortCaptionSize },
            { Caption.SuperTicketTextL5, ShortCaptionSize },
            { Caption.SuperTicketInfo, ShortCaptionSize },
            { Caption.SuperTicketDownLoad, ShortCaptionSize },
            { Caption.Translation, ShortCaptionSize },
            { Caption.ReceiptHeadducroomSelection, ShortCaptionSize },
            { Caption.SuperTicketConversionInfo, ShortCaptionSize },
            { Caption.DiscountCch1, ShortCaptionSize },
            { Caption.DiscountCch2, ShortCaptionSize },
            { Caption.ReceiptEnterLicensePlateNumberSelfservice, ShortCaptionSize },
            { Caption.ReceiptEnterMessageSelfservice, ShortCaptionSize },
            { Caption.ReceiptEnterRoomNumberSelfservice, ShortCaptionSize },
            { Caption.ReceiptEnterTableNumberSelfservice, ShortCaptionSize },
            { Caption.ReceiptEnterGuestNumberSelfservice, ShortCaptionSize },
            { Caption.ReceiptEnterPersonalCalloutNumberSelfservice, ShortCaptionSize },
            { Caption.SoftkeyDescriptionPayInByCheck, ShortCaptionSize },
            { Caption.ReceiptPrintText, ShortCaptionSize },
            { Caption.ReceiptEnterContractNo, ShortCaptionSize },
            { Caption.DiscountCch1Master, ShortCaptionSize },
            { Caption.DiscountCch2Master, ShortCaptionSize },
            { Caption.UserSpecificField, ShortCaptionSize },
            { Caption.UserSpecificFieldValue, ShortCaptionSize },
            { Caption.CardNumberPrompt, ShortCaptionSize },
            { Caption.CardNumberData, ShortCaptionSize },
            { Caption.CardNumberCch1, ShortCaptionSize },
            { Caption.PresetPaymentIdentifierText, ShortCaptionSize },
            { Caption.PresetPaymentIdentifierTextCch1, ShortCaptionSize },
            { Caption.AssignedplaceText, ShortCaptionSize },
            { Caption.AssignedplaceTextCch1, ShortCaptionSize },
            { Caption.InvoiceNumberHeaderText, ShortCaptionSize },
            { Caption.InvoiceNumberHeaderTextCch1, ShortCaptionSize },
            { Caption.TransactionalCallbackGratuityGratuityObject, ShortCaptionSize },
            { Caption.TransactionalCallbackGratuityRecipientNumber, ShortCaptionSize },
            { Caption.TransactionalCallbackGratuityBookingNumber, ShortCaptionSize },
            { Caption.TransactionalCallbackGratuityClervNumber, ShortCaptionSize },
            { Caption.TransactionalCallbackGratuityMealRecordCard, ShortCaptionSize },
            { Caption.TransactionalCallbackLotteryID, ShortCaptionSize },
            { Caption.ReceiptExternalArticleNumber, ShortCaptionSize },
            { Caption.ReceiptReferenceNumber, ShortCaptionSize },
            { Caption.ReceiptReferenceNumberCch2, ShortCaptionSize },
            { Caption.SoftkeyDescriptionPayInByMealRecordCard, ShortCaptionSize },
            { Caption.SoftkeyDescriptionMassagePayIn, ShortCaptionSize },
            { Caption.PrestoTNPregTextKundennummer, ShortCaptionSize },
            { Caption.PrestoTNPregTextKundenwährung, ShortCaptionSize },
            { Caption.PrestoTNPregTextKundenname, ShortCaptionSize },
            { Caption.PrestoTNPregTextBP, ShortCaptionSize },
            { Caption.PrestoTNPregTextBP2, ShortCaptionSize },
            { Caption.PrestoTNPregTextBP3, ShortCaptionSize },
            { Caption.PrestoTNPregTextKundengruppe, ShortCaptionSize },
            { Caption.PrestoTNPregTextPaypath, ShortCaptionSize },
            { Caption.PrestoTNPregTextBestellnummer, ShortCaptionSize },
            { Caption.PrestoTNPregTextSiegelnummer, ShortCaptionSize },
            { Caption.PrestoTNPregTextProjekt, ShortCaptionSize },
            { Caption.PrestoTNPregTextMaterialnummer, ShortCaptionSize },
            { Caption.PrestoTNPregTextMenge, ShortCaptionSize },
            { Caption.PrestoTNPregTextReceiptTyp, ShortCaptionSize },
            { Caption.PrestoTNPregTextEinheit, ShortCaptionSize },
            { Caption.PrestoTNPregTextReceipttype, ShortCaptionSize },
            { Caption.PrestoTNPregTextExtInfo1, ShortCaptionSize },
            { Caption.PrestoTNPregTextExtInfo2, ShortCaptionSize },
            { Caption.PrestoTNPregTextExtInfo3, ShortCaptionSize },
            { Caption.PrestoTNPregTextExtInfo4, ShortCaptionSize },
            { Caption.PrestoTNPregTextExtInfo5, ShortCaptionSize },
            { Caption.PrestoTNPregTextExtInfo6, ShortCaptionSize },
            { Caption.PrestoTNPregTextExtInfo7, ShortCaptionSize },
            { Caption.PrestoTNPregTextExtInfo8, ShortCaptionSize },
            { Caption.PrestoTNPregTextExtInfo9, ShortCaptionSize },
            { Caption.PrestoTNPregTextExtInfo10, ShortCaptionSize },
            { Caption.PrestoTNPregTextBp5, ShortCaptionSize },
            { Caption.PrestoTNPregTextBp6, ShortCaptionSize },
            { Caption.PrestoTNPregTextAuthorizationNumber, ShortCaptionSize },
            { Caption.PrestoProjectTextBP, ShortCaptionSize },
            { Caption.PrestoProjectTextMedia1, ShortCaptionSize },
            { Caption.PrestoProjectTextBP2, ShortCaptionSize },
            { Caption.PrestoProjectTextBP3, ShortCaptionSize },
            { Caption.PrestoProjectTextMedia2, ShortCaptionSize },
            { Caption.PrestoProjectTextMedia3, ShortCaptionSize },
            { Caption.PrestoProjectTextMedia4, ShortCaptionSize },
            { Caption.PrestoProjectTextMedia5, ShortCaptionSize },
            { Caption.PrestoProjectTextMedia6, ShortCaptionSize },
            { Caption.PrestoProjectTextTestbon1, ShortCaptionSize },
            { Caption.PrestoProjectTextTestbon2, ShortCaptionSize },
            { Caption.PrestoProjectTextTestbon3, ShortCaptionSize },
            { Caption.PrestoProjectTextTestbon4, ShortCaptionSize },
            { Caption.PrestoProjectTextTestbon5, ShortCaptionSize },
            { Caption.PrestoProjectTextTestbon6, ShortCaptionSize },
            { Caption.PrestoProjectTextTestbon7, ShortCaptionSize },
            { Caption.PrestoProjectTextTestbon8, ShortCaptionSize },
            { Caption.PrestoProjectTextTestbon9, ShortCaptionSize },
            { Caption.PrestoProjectTextTestbon10, ShortCaptionSize },
            { Caption.DiscountCch3, ShortCaptionSize },
            { Caption.TransactionalCallbackPaymentReferenceNumber, ShortCaptionSize },
            { Caption.TransactionalCallbackReceptNumberCch2, ShortCaptionSize },
            { Caption.UcPrompt, ShortCaptionSize },
            { Caption.UcMessage, ShortCaptionSize },
            { Caption.ReceiptPrintingOverviewOfTargetVat, ShortCaptionSize },
            { Caption.ReceiptPrintingOverviewOfTargetVat2, ShortCaptionSize },
            { Caption.RefundToOriginalAccountLoyaltyCard, ShortCaptionSize },
            { Caption.RefundToOriginalAccountPromotionCode, ShortCaptionSize },
            { Caption.TaxFreeInvoiceReceiptNo, ShortCaptionSize },
            { Caption.CalloutNumberMessage, ShortCaptionSize },
            { Caption.ReceiptSelfservicePrintText, ShortCaptionSize },
            { Caption.AdditionalReceiptContractNumber, ShortCaptionSize },
            { Caption.AdditionalReceiptInternetReference, ShortCaptionSize },
            { Caption.ReceiptCsh, ShortCaptionSize },
            { Caption.PromptUploadFileName, ShortCaptionSize },
            { Caption.SoftkeyDescriptionPrintingBcUpload, ShortCaptionSize },
            { Caption.PresetPaymentIdentifierPromptL1, ShortCaptionSize },
            { Caption.PresetPaymentIdentifierPromptL2, ShortCaptionSize },
            { Caption.PresetPaymentIdentifierPromptL3, ShortCaptionSize },
            { Caption.PresetPaymentIdentifierPromptL4, ShortCaptionSize },
            { Caption.AdditionalReceiptAdditionalReceiptHotel, ShortCaptionSize },
            { Caption.DiscountCch7, ShortCaptionSize },
            { Caption.DiscountCch8, ShortCaptionSize },
            { Caption.DiscountCch9, ShortCaptionSize },
            { Caption.DiscountCch10, ShortCaptionSize },
            { Caption.SoftkeyDescriptionCountCommandsCommands, ShortCaptionSize },
            { Caption.AdditionalReceiptRefundReason, ShortCaptionSize },
            { Caption.AdditionalReceiptRevisedByDblAndDrv, ShortCaptionSize },
            { Caption.PromptTransferCommands, ShortCaptionSize },
            { Caption.PromptRevise, ShortCaptionSize },
            { Caption.DiscountTransactionTypeCash, ShortCaptionSize },
            { Caption.DiscountTransactionTypeCashless, ShortCaptionSize },
            { Caption.DiscountTransactionTypeRefund, ShortCaptionSize },
            { Caption.InfoSysCreditFooter, ShortCaptionSize },
            { Caption.AdditionalReceiptHourlyCode, ShortCaptionSize },
            { Caption.SuspendedBillReMessageReceiptResultCommand, ShortCaptionSize },
            { Caption.AdditionalReceiptCheckInTaxFree, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText1, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText2, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText3, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText4, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText5, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText6, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText7, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText8, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText9, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText10, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText11, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText12, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText13, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText14, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText15, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText16, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText17, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText18, ShortCaptionSize },
            { Caption.AdditionalReceiptFreeText19, ShortCaptionSize },
            { Caption.AdditionalReceiptReceiptNumberTwo, ShortCaptionSize },
            { Caption.AdditionalReceiptShippingthePersonT, ShortCaptionSize },
            { Caption.AdditionalReceiptShippingLocation, ShortCaptionSize },
            { Caption.PrestoProjectTextHTMLRechnung, ShortCaptionSize },
            { Caption.PrestoProjectTextRechnugsbetrag, ShortCaptionSize },
            { Caption.PrestoProjectTextOk, ShortCaptionSize },
            { Caption.DiscountCch11, ShortCaptionSize },
            { Caption.DiscountCch12, ShortCaptionSize },
            { Caption.DiscountCch13, ShortCaptionSize },
            { Caption.DiscountCch14, ShortCaptionSize },
            { Caption.DiscountCch15, ShortCaptionSize },
            { Caption.DiscountCch16, ShortCaptionSize },
            { Caption.DiscountCch17, ShortCaptionSize },
            { Caption.DiscountCch18, ShortCaptionSize },
            { Caption.DiscountCch19, ShortCaptionSize },
            { Caption.DiscountCch20, ShortCaptionSize },
            { Caption.SoftkeyDescriptionFiscal, ShortCaptionSize },
            { Caption.DiscountCch21, ShortCaptionSize },
            { Caption.DiscountCch22, ShortCaptionSize },
            { Caption.DiscountCch23, ShortCaptionSize },
            { Caption.DiscountCch24, ShortCaptionSize },
            { Caption.DiscountCch25, ShortCaptionSize },
            { Caption.Auth, LongMessageCaptionSize },
            { Caption.PluInput, LongMessageCaptionSize },
            { Caption.PluInputMessageWindow, LongMessageCaptionSize },
            { Caption.AdditionalReceiptStripNumbers, LongMessageCaptionSize },
            { Caption.AdditionalReceiptCommandNumbers, LongMessageCaptionSize },
            { Caption.CommandNumberTransferPrompt, LongMessageCaptionSize },
            { Caption.AdditionalReceiptStandardNumber, LongMessageCaptionSize },
            { Caption.AdditionalReceiptAddIndividualText, LongMessageCaptionSize },
            { Caption.ReceiptPrintingOnReceiptByItem, LongMessageCaptionSize },
            { Caption.AdditionalReceiptInvoiceHeader, LongMessageCaptionSize },
            { Caption.ChangePresetPaymentIdentifierPrompt, LongMessageCaptionSize },
            { Caption.AdditionalReceiptBookprompt, LongMessageCaptionSize },
            { Caption.AdditionalReceiptCredituse, LongMessageCaptionSize },
            { Caption.AdditionalReceiptAllocation, LongMessageCaptionSize },
            { Caption.DiscountSelectSaleUnit, LongMessageCaptionSize },
            { Caption.DiscountCch4, LongMessageCaptionSize },
            { Caption.DiscountCch5, LongMessageCaptionSize },
            { Caption.DiscountCch6, LongMessageCaptionSize },
            { Caption.RestaurantCheckPrint, LongMessageCaptionSize },
            { Caption.ReceiptBodyHotelTextL1, LongMessageCaptionSize },
            { Caption.ReceiptBodyHotelTextL2, LongMessageCaptionSize },
            { Caption.ReceiptBodyHotelBookingNo, LongMessageCaptionSize },
            { Caption.PointPromotionReceipt1, LongMessageCaptionSize },
            { Caption.PointPromotionReceipt2, LongMessageCaptionSize },
            { Caption.PointPromotionReceipt3, LongMessageCaptionSize },
            { Caption.PointPromotionReceipt4, LongMessageCaptionSize },
            { Caption.ReceiptBodyOtherRevenue, LongMessageCaptionSize },
            { Caption.ReceiptBodyOtherRevenueCch2, LongMessageCaptionSize },
            { Caption.ReceiptBodyPaymentPrintVolumeDescriptionPart1, LongMessageCaptionSize },
            { Caption.ReceiptBodyPaymentPrintVolumeDescriptionPart2, LongMessageCaptionSize },
            { Caption.ReceiptBodyPaymentPrintVolumeDescriptionPart3, LongMessageCaptionSize },
            { Caption.ReceiptBodyPaymentPrintVolumeDescriptionPart4, LongMessageCaptionSize },
            { Caption.ReceiptBodyPaymentPrintVolumeDescriptionPart5, LongMessageCaptionSize },
            { Caption.ReceiptBodyPaymentPrintVolumeDescriptionPart6, LongMessageCaptionSize },
            { Caption.ReceiptBodyPaymentPrintVolumeDescriptionPart7, LongMessageCaptionSize },
            { Caption.ReceiptBodyPaymentPrintVolumeDescriptionPart8, LongMessageCaptionSize },
            { Caption.ReceiptStatosDailyPassHeadline, LongMessageCaptionSize },
            { Caption.SuspTranNodeleteNodriverecordDriverecords, LongMessageCaptionSize },
        };

        /// <summary>
        /// By C# rules, the caption table above is filled before this body runs. Derived field
        /// initializers run first, then the AECRWrapper constructor, then these statements. The
        /// body registers, in order, the model, the firmware list and the binary file definitions,
        /// all for ECR220. Later calls such as ReadPluConfig request files through GetBinaryFile,
        /// so they depend on an instance built by this constructor rather than on any separate
        /// setup call.
        /// </summary>
        public ECR220()
        {
            // Registers ECR220 as the model this driver serves. The same enum value is passed to
            // CreateStandardFiles further down. If the model is ever changed, both places must
            // change together, or the registered model and the file definitions would describe
            // different devices.
            AddSupportedModel(ECRModel.ECR220);

            // Each firmware entry is three numbers. In every call here, the first is 30 and the
            // third is 0, and only the middle number changes. The list starts at 30, 27, 0.
            // Versions are registered one by one rather than as a range, so any release not named
            // in these calls is not added by this constructor.
            AddSupportedFw(30, 27, 0);
            // Consecutive entries 28, 29 and 30 follow 27 without a gap. The sequence is not
            // continuous further on.
            AddSupportedFw(30, 28, 0);
            AddSupportedFw(30, 29, 0);
            AddSupportedFw(30, 30, 0);
            // After 30, the middle number jumps to 32, so 31 is not registered. Supporting it
            // would need its own AddSupportedFw call like the others.
            AddSupportedFw(30, 32, 0);
            // 34 follows 32, skipping 33. Gaps in this list are deliberate omissions of those
            // middle values, not a range the helper fills in.
            AddSupportedFw(30, 34, 0);
            // The list then jumps from 34 to 38, so 35, 36 and 37 are not among the registered
            // versions.
            AddSupportedFw(30, 38, 0);
            AddSupportedFw(30, 39, 0);
            // 38, 39 and 40 are consecutive again. From here the list continues to 42 and skips
            // 41.
            AddSupportedFw(30, 40, 0);
            // This is the highest registered entry, 30, 42, 0. A newer release needs another
            // AddSupportedFw call with its numbers; otherwise it stays outside the registered
            // list.
            AddSupportedFw(30, 42, 0);

            // Builds the standard binary file definitions for ECR220 and hands them to
            // SetBinaryFiles. ReadPluConfig later asks for the PLU file by type through
            // GetBinaryFile, so a PLU definition must be among the files set here for that request
            // to have anything to match.
            SetBinaryFiles(ECRBinaryFileDefinitionCreator.CreateStandardFiles(ECRModel.ECR220));
        }

        /// <summary>
        /// Neither pRegister nor pTaxes is read in this override; the signature exists because the
        /// base type requires it. The result is built only from the two parameterless readers, so
        /// tax data passed in has no effect on the departments returned here.
        /// </summary>
        public override CashregisterDepartmerntConfiguration ReadDepartmentConfig(CashRegister pRegister, TaxrateList pTaxes)
        {
            // Object initializer assignments run in the order written. ReadDepartmentGroups is
            // therefore called before ReadDepartments, and each result lands in its property on
            // the new object. If either reader throws, the exception propagates, and no partly
            // filled configuration object is returned to the caller.
            return new CashregisterDepartmerntConfiguration
            {
                DepartmentGroups = ReadDepartmentGroups(),
                Departments = ReadDepartments()
            };
        }

        /// <summary>
        /// pRegister is not used here either. The PLU list comes entirely from the binary file
        /// returned by GetBinaryFile, parsed by ReadPlus. The driver's own file definitions, not
        /// the register argument, decide which file is read.
        /// </summary>
        public override CashregisterPluConfiguration ReadPluConfig(CashRegister pRegister)
        {
            // Requests the file registered for ECRConfigurationFileType.PLU, passing true as the
            // second argument. The file is fetched once, before the result object is created, and
            // that one instance is passed to ReadPlus below.
            var pluFile = GetBinaryFile(ECRConfigurationFileType.PLU, true);
            // The returned configuration carries only the Plus property, set from ReadPlus applied
            // to the file fetched above. If GetBinaryFile or ReadPlus throws, the exception leaves
            // this method and no CashregisterPluConfiguration is returned.
            return new CashregisterPluConfiguration()
            {
                Plus = ReadPlus(pluFile)
            };
        }
    }
}
