namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Gives value of method. value indicates whether the process has to be divided or multiplied
    /// </summary>
    public enum CalculationMode
    {
        /// <summary>
        /// calculation mode is divide
        /// </summary>
        Divide,

        /// <summary>
        /// calculation mode is multiply
        /// </summary>
        Multiply,

        // The names the drivers use.
        Arithmetically = Divide, Mathematically = Multiply
    }

    /// <summary>
    /// This enumeration contains all the Captions that are used in ECR config as well as reports
    /// </summary>
    public enum Caption
    {
        /// <summary>
        /// caption clerk number
        /// </summary>
        ClerkNumber,

        /// <summary>
        /// caption no sale
        /// </summary>
        NoSale,

        /// <summary>
        /// caption x time
        /// </summary>
        XTime,

        /// <summary>
        /// caption currency
        /// </summary>
        Currency,

        /// <summary>
        /// caption Offert
        /// </summary>
        Offert,

        /// <summary>
        /// caption tip
        /// </summary>
        Tip,

        /// <summary>
        /// caption payin
        /// </summary>
        PayIn,

        /// <summary>
        /// caption PayOut
        /// </summary>
        PayOut,

        /// <summary>
        /// caption Loan
        /// </summary>
        Loan,

        /// <summary>
        /// caption pickup
        /// </summary>
        PickUp,

        /// <summary>
        /// caption payin2
        /// </summary>
        PayIn2,

        /// <summary>
        /// caption payout2
        /// </summary>
        PayOut2,

        /// <summary>
        /// caption Percent1
        /// </summary>
        Percent1,

        /// <summary>
        /// caption Percent2
        /// </summary>
        Percent2,

        /// <summary>
        /// caption plusminus1
        /// </summary>
        PlusMinus1,

        /// <summary>
        /// caption plusminus2
        /// </summary>
        PlusMinus2,

        /// <summary>
        /// caption cancel
        /// </summary>
        Cancel,

        /// <summary>
        /// caption ReceiptCancel
        /// </summary>
        ReceiptCancel,

        /// <summary>
        /// caption return
        /// </summary>
        Return,

        /// <summary>
        /// caption DepartmentShift
        /// </summary>
        DepartmentShift,

        /// <summary>
        /// caption DepartmentPreset
        /// </summary>
        DepartmentPreset,

        /// <summary>
        /// caption PluPreset
        /// </summary>
        PluPreset,

        /// <summary>
        /// caption Plu
        /// </summary>
        Plu,

        /// <summary>
        /// caption Price
        /// </summary>
        Price,

        /// <summary>
        /// caption Page1
        /// </summary>
        Page1,

        /// <summary>
        /// caption Page2
        /// </summary>
        Page2,

        /// <summary>
        /// caption PageChange
        /// </summary>
        PageChange,

        /// <summary>
        /// caption Price1
        /// </summary>
        Price1,

        /// <summary>
        /// caption Price2
        /// </summary>
        Price2,

        /// <summary>
        /// caption PriceChange
        /// </summary>
        PriceChange,

        /// <summary>
        /// caption EAN
        /// </summary>
        EAN,

        /// <summary>
        /// caption AddPlu
        /// </summary>
        AddPlu,

        /// <summary>
        /// caption Total
        /// </summary>
        Total,

        /// <summary>
        /// caption ThreeZero
        /// </summary>
        ThreeZero,

        /// <summary>
        /// caption TableChange
        /// </summary>
        TableChange,

        /// <summary>
        /// caption SecondTable
        /// </summary>
        SecondTable,

        /// <summary>
        /// caption NewBalance
        /// </summary>
        NewBalance,

        /// <summary>
        /// caption Proforma
        /// </summary>
        Proforma,

        /// <summary>
        /// caption TableSplit
        /// </summary>
        TableSplit,

        /// <summary>
        /// caption TableGather
        /// </summary>
        TableGather,

        /// <summary>
        /// caption TableRecal
        /// </summary>
        TableRecal,

        /// <summary>
        /// caption TableBalance
        /// </summary>
        TableBalance,

        /// <summary>
        /// caption pub
        /// </summary>
        Pub,

        /// <summary>
        /// caption outside
        /// </summary>
        Outside,

        /// <summary>
        /// caption cooking message
        /// </summary>
        CookingMessage,

        /// <summary>
        /// caption receipt on/off
        /// </summary>
        ReceiptOnOff,

        /// <summary>
        /// caption memo
        /// </summary>
        Memo,

        /// <summary>
        /// caption EJ view
        /// </summary>
        EjView,

        /// <summary>
        /// caption Function List1
        /// </summary>
        FunctionList1,

        /// <summary>
        /// caption Function List2
        /// </summary>
        FunctionList2,

        /// <summary>
        /// caption Function List3
        /// </summary>
        FunctionList3,

        /// <summary>
        /// caption Function List4
        /// </summary>
        FunctionList4,

        /// <summary>
        /// caption Function List5
        /// </summary>
        FunctionList5,

        /// <summary>
        /// caption Cash
        /// </summary>
        Cash,

        /// <summary>
        /// caption Check
        /// </summary>
        Check,

        /// <summary>
        /// caption Card
        /// </summary>
        Card,

        /// <summary>
        /// caption Coupon
        /// </summary>
        Coupon,

        /// <summary>
        /// caption Credit1
        /// </summary>
        Credit1,

        /// <summary>
        /// caption Credit2
        /// </summary>
        Credit2,

        /// <summary>
        /// caption Credit3
        /// </summary>
        Credit3,

        /// <summary>
        /// caption Credit4
        /// </summary>
        Credit4,

        /// <summary>
        /// caption Credit5
        /// </summary>
        Credit5,

        /// <summary>
        /// caption ForeignCurrency1
        /// </summary>
        ForeignCurrency1,

        /// <summary>
        /// caption ForeignCurrency2
        /// </summary>
        ForeignCurrency2,

        /// <summary>
        /// caption ForeignCurrency3
        /// </summary>
        ForeignCurrency3,

        /// <summary>
        /// caption ForeignCurrency4
        /// </summary>
        ForeignCurrency4,

        /// <summary>
        /// caption DepartmentGroupNumber
        /// </summary>
        DepartmentGroupNumber,

        /// <summary>
        /// caption PluNumber
        /// </summary>
        PluNumber,

        /// <summary>
        /// caption Subtotal
        /// </summary>
        Subtotal,

        /// <summary>
        /// caption InstantCancel
        /// </summary>
        InstantCancel,

        /// <summary>
        /// caption RowCancel
        /// </summary>
        RowCancel,

        /// <summary>
        /// caption Table
        /// </summary>
        Table,

        /// <summary>
        /// caption OldBlance
        /// </summary>
        OldBlance,

        /// <summary>
        /// caption PartialReceipt
        /// </summary>
        PartialReceipt,

        /// <summary>
        /// caption Grand Total
        /// </summary>
        GrandTotal,

        /// <summary>
        /// Unknown caption
        /// </summary>
        Unknown,

        /// <summary>
        /// caption ChangePlus
        /// </summary>
        ChangePlus,

        /// <summary>
        /// caption ChangeMinus
        /// </summary>
        ChangeMinus,

        /// <summary>
        /// caption ErrorClear
        /// </summary>
        ErrorClear,

        /// <summary>
        /// caption PriceQuery
        /// </summary>
        PriceQuery,

        /// <summary>
        /// caption TableNumber
        /// </summary>
        TableNumber,

        /// <summary>
        /// caption GuestNumber
        /// </summary>
        GuestNumber,

        /// <summary>
        /// caption review
        /// </summary>
        Review,

        /// <summary>
        /// caption clerk change
        /// </summary>
        ClerkChange,

        /// <summary>
        /// caption payment change
        /// </summary>
        PaymentChange,

        /// <summary>
        /// caption equal payment
        /// </summary>
        EqualPayment,

        /// <summary>
        /// caption abr
        /// </summary>
        ABR,

        /// <summary>
        /// caption payment change over
        /// </summary>
        PaymentChangeOver,

        /// <summary>
        /// caption clerk number 2
        /// </summary>
        ClerkNumber2,

        /// <summary>
        /// caption department
        /// </summary>
        Department,

        /// <summary>
        /// caption removal
        /// </summary>
        Removal,

        /// <summary>
        /// caption loan2
        /// </summary>
        Loan2,

        /// <summary>
        /// caption total2
        /// </summary>
        Total2,

        /// <summary>
        /// caption tip2
        /// </summary>
        Tip2,

        /// <summary>
        /// caption item
        /// </summary>
        Item,

        /// <summary>
        /// caption offert2
        /// </summary>
        Offert2,

        /// <summary>
        /// caption return2
        /// </summary>
        Return2,

        /// <summary>
        /// caption payment change2
        /// </summary>
        PaymentChange2,

        /// <summary>
        /// caption guest number 2
        /// </summary>
        GuestNumber2,

        /// <summary>
        /// caption second table2
        /// </summary>
        SecondTable2,

        /// <summary>
        /// caption transfer
        /// </summary>
        Transfer,

        /// <summary>
        /// caption net total
        /// </summary>
        NetTotal,

        /// <summary>
        /// caption table change2
        /// </summary>
        TableChange2,

        /// <summary>
        /// caption clerk change2
        /// </summary>
        ClerkChange2,

        /// <summary>
        /// caption net gross
        /// </summary>
        NetGross,

        /// <summary>
        /// caption negative grand total
        /// </summary>
        NegativeGrandTotal,

        /// <summary>
        /// caption gross
        /// </summary>
        Gross,

        /// <summary>
        /// caption net amount without tax
        /// </summary>
        NetAmountWithoutTax,

        /// <summary>
        /// caption net amount with tax
        /// </summary>
        NetAmountWithTax,

        /// <summary>
        /// caption gross 1
        /// </summary>
        Gross_1,

        /// <summary>
        /// caption gross 2
        /// </summary>
        Gross_2,

        /// <summary>
        /// caption gross 3
        /// </summary>
        Gross_3,

        /// <summary>
        /// caption gross 4
        /// </summary>
        Gross_4,

        /// <summary>
        /// caption tax 1
        /// </summary>
        Tax_1,

        /// <summary>
        /// caption tax 2
        /// </summary>
        Tax_2,

        /// <summary>
        /// caption tax 3
        /// </summary>
        Tax_3,

        /// <summary>
        /// caption tax 4
        /// </summary>
        Tax_4,

        /// <summary>
        /// caption tax
        /// </summary>
        Tax,

        /// <summary>
        /// caption exclusive tax 1
        /// </summary>
        ExclusiveTax_1,

        /// <summary>
        /// caption exclusive tax 2
        /// </summary>
        ExclusiveTax_2,

        /// <summary>
        /// caption exclusive tax 3
        /// </summary>
        ExclusiveTax_3,

        /// <summary>
        /// caption exclusive tax 4
        /// </summary>
        ExclusiveTax_4,

        /// <summary>
        /// caption net amount 2
        /// </summary>
        NetAmount2,

        /// <summary>
        /// caption positive sales neutral department
        /// </summary>
        PositiveSalesNeutralDepartment,

        /// <summary>
        /// caption negative sales neutral department
        /// </summary>
        NegativeSalesNeutralDepartment,

        /// <summary>
        /// caption negative total
        /// </summary>
        NegativeTTL,

        /// <summary>
        /// caption negative department
        /// </summary>
        NegativeDepartment,

        /// <summary>
        /// caption plusminus1
        /// </summary>
        ItemsPlusMinus1,

        /// <summary>
        /// caption subtotal plusminus1
        /// </summary>
        SubTotalPlusMinus1,

        /// <summary>
        /// caption plusminus2
        /// </summary>
        ItemsPlusMinus2,

        /// <summary>
        /// caption subtotal plusminus2
        /// </summary>
        SubTotalPlusMinus2,

        /// <summary>
        /// caption items percent1
        /// </summary>
        ItemsPercent1,

        /// <summary>
        /// caption subtotal percent1
        /// </summary>
        SubtotalPercent1,

        /// <summary>
        /// caption items percent2
        /// </summary>
        ItemsPercent2,

        /// <summary>
        /// caption subtotal percent2
        /// </summary>
        SubTotalPercent2,

        /// <summary>
        /// caption cancel correction
        /// </summary>
        CancelCorrection,

        /// <summary>
        /// caption cancel total
        /// </summary>
        CancelTTL,

        /// <summary>
        /// caption receipt cancel total
        /// </summary>
        ReceiptCancelTT,

        /// <summary>
        /// caption return 3
        /// </summary>
        Return3,

        /// <summary>
        /// caption european rounding
        /// </summary>
        EuropeanRounding,

        /// <summary>
        /// caption tip3
        /// </summary>
        Tip3,

        /// <summary>
        /// caption open tables
        /// </summary>
        OpenTables,

        /// <summary>
        /// caption media total
        /// </summary>
        MediaTotal,

        /// <summary>
        /// caption cash in drawer
        /// </summary>
        CashInDrawer,

        /// <summary>
        /// caption check in drawer
        /// </summary>
        CheckInDrawer,

        /// <summary>
        /// caption card in drawer
        /// </summary>
        CardInDrawer,

        /// <summary>
        /// caption coupon in drawer
        /// </summary>
        CouponInDrawer,

        /// <summary>
        /// caption credit1 in drawer
        /// </summary>
        Credit1InDrawer,

        /// <summary>
        /// caption credit2 in drawer
        /// </summary>
        Credit2InDrawer,

        /// <summary>
        /// caption credit3 in drawer
        /// </summary>
        Credit3InDrawer,

        /// <summary>
        /// caption credit4 in drawer
        /// </summary>
        Credit4InDrawer,

        /// <summary>
        /// caption credit5 in drawer
        /// </summary>
        Credit5InDrawer,

        /// <summary>
        /// caption cash over limit
        /// </summary>
        CashOverLimit,

        /// <summary>
        /// caption check over limit
        /// </summary>
        CheckOverLimit,

        /// <summary>
        /// caption card over limit
        /// </summary>
        CardOverLimit,

        /// <summary>
        /// caption coupon over limit
        /// </summary>
        CouponOverLimit,

        /// <summary>
        /// caption credit1 over limit
        /// </summary>
        Credit1OverLimit,

        /// <summary>
        /// caption credit2 over limit
        /// </summary>
        Credit2OverLimit,

        /// <summary>
        /// caption credit3 over limit
        /// </summary>
        Credit3OverLimit,

        /// <summary>
        /// caption credit4 over limit
        /// </summary>
        Credit4OverLimit,

        /// <summary>
        /// caption credit5 over limit
        /// </summary>
        Credit5OverLimit,

        /// <summary>
        /// caption guests
        /// </summary>
        Guests,

        /// <summary>
        /// caption delete
        /// </summary>
        Delete,

        /// <summary>
        /// caption power on off
        /// </summary>
        PowerOnOff,

        /// <summary>
        /// caption group total
        /// </summary>
        GroupTotal,

        /// <summary>
        /// caption cancel2
        /// </summary>
        Cancel2,

        /// <summary>
        /// caption time
        /// </summary>
        Time,

        /// <summary>
        /// caption number
        /// </summary>
        Number,

        /// <summary>
        /// caption z1
        /// </summary>
        Z1,

        /// <summary>
        /// caption z2
        /// </summary>
        Z2,

        /// <summary>
        /// caption s1
        /// </summary>
        S1,

        /// <summary>
        /// caption s2
        /// </summary>
        S2,

        /// <summary>
        /// caption s3
        /// </summary>
        S3,

        /// <summary>
        /// caption s4
        /// </summary>
        S4,

        /// <summary>
        /// caption january
        /// </summary>
        January,

        /// <summary>
        /// caption february
        /// </summary>
        February,

        /// <summary>
        /// caption march
        /// </summary>
        March,

        /// <summary>
        /// caption april
        /// </summary>
        April,

        /// <summary>
        /// caption may
        /// </summary>
        May,

        /// <summary>
        /// caption june
        /// </summary>
        June,

        /// <summary>
        /// caption july
        /// </summary>
        July,

        /// <summary>
        /// caption august
        /// </summary>
        August,

        /// <summary>
        /// caption september
        /// </summary>
        September,

        /// <summary>
        /// caption october
        /// </summary>
        October,

        /// <summary>
        /// caption november
        /// </summary>
        November,

        /// <summary>
        /// caption december
        /// </summary>
        December,

        /// <summary>
        /// caption financial report
        /// </summary>
        FinancialReport,

        /// <summary>
        /// caption allclerk report
        /// </summary>
        AllClerkReport,

        /// <summary>
        /// caption fromuntil clerk report
        /// </summary>
        FromUntilClerkReport,

        /// <summary>
        /// caption all department report
        /// </summary>
        AllDepartmentReport,

        /// <summary>
        /// caption from until department report
        /// </summary>
        FromUntilDepartmentReport,

        /// <summary>
        /// caption all plu report
        /// </summary>
        AllPluReport,

        /// <summary>
        /// caption from until plu report
        /// </summary>
        FromUntilPluReport,

        /// <summary>
        /// caption maintanence plu report
        /// </summary>
        MaintanencePluReport,

        /// <summary>
        /// caption drawer total report
        /// </summary>
        DrawerTotalReport,

        /// <summary>
        /// caption hourly report
        /// </summary>
        HourlyReport,

        /// <summary>
        /// caption open tables report
        /// </summary>
        OpenTablesReport,

        /// <summary>
        /// caption electronic journal report
        /// </summary>
        ElectronicJournalReport,

        /// <summary>
        /// caption all training clerk report
        /// </summary>
        AllTrainingClerkReport,

        /// <summary>
        /// caption clerk report
        /// </summary>
        ClerkReport,

        /// <summary>
        /// caption self invoice report
        /// </summary>
        SelfInvoiceReport,

        /// <summary>
        /// caption sales reset
        /// </summary>
        SalesReset,
        /// <summary>
        /// caption condition clear
        /// </summary>
        ConditionClear,
        /// <summary>
        /// caption receipt cancel 2
        /// </summary>
        ReceiptCancel2,
        /// <summary>
        /// caption return 4
        /// </summary>
        Return4,
        /// <summary>
        /// caption copy
        /// </summary>
        Copy,
        /// <summary>
        /// caption outside2
        /// </summary>
        Outside2,
        /// <summary>
        /// caption invoice
        /// </summary>
        Invoice,
        /// <summary>
        /// caption proforma 2
        /// </summary>
        Proforma2,
        /// <summary>
        /// caption review 2
        /// </summary>
        Review2,
        /// <summary>
        /// caption electronic journal save
        /// </summary>
        ElectronicJournalSave,
        /// <summary>
        /// caption ABR 2
        /// </summary>
        ABR2,
        /// <summary>
        /// caption Invoice 2
        /// </summary>
        Invoice2,
        /// <summary>
        /// caption Entertaining persons
        /// </summary>
        EntertainingPersons,
        /// <summary>
        /// caption reason of entertain
        /// </summary>
        ReasonOfEntertain,
        /// <summary>
        /// caption location of entertain
        /// </summary>
        LocationOfEntertain,
        /// <summary>
        /// caption date
        /// </summary>
        Date,
        /// <summary>
        /// caption sign
        /// </summary>
        Sign,
        /// <summary>
        /// caption no sale 2
        /// </summary>
        NoSale2,
        /// <summary>
        /// caption return 5
        /// </summary>
        Return5,
        /// <summary>
        /// caption new balance 2
        /// </summary>
        NewBalance2,
        /// <summary>
        /// caption table gather 2
        /// </summary>
        TableGather2,
        /// <summary>
        /// caption gross 2
        /// </summary>
        Gross2,
        /// <summary>
        /// caption page 3
        /// </summary>
        Page3,
        /// <summary>
        /// caption price 3
        /// </summary>
        Price3,
        /// <summary>
        /// caption total amount 1
        /// </summary>
        TotalAmount1,
        /// <summary>
        /// caption total amount 2
        /// </summary>
        TotalAmount2,
        /// <summary>
        /// caption total amount 3
        /// </summary>
        TotalAmount3,
        /// <summary>
        /// caption total amount 4
        /// </summary>
        TotalAmount4,
        /// <summary>
        /// caption total amount 5
        /// </summary>
        TotalAmount5,
        /// <summary>
        /// caption scale
        /// </summary>
        Scale,
        /// <summary>
        /// caption tara 1
        /// </summary>
        Tara1,
        /// <summary>
        /// caption tara 2
        /// </summary>
        Tara2,
        /// <summary>
        /// caption function list 6
        /// </summary>
        FunctionList6,
        /// <summary>
        /// caption function list 7
        /// </summary>
        FunctionList7,
        /// <summary>
        /// caption function list 8
        /// </summary>
        FunctionList8,
        /// <summary>
        /// caption function list 9
        /// </summary>
        FunctionList9,
        /// <summary>
        /// caption function list 10
        /// </summary>
        FunctionList10,
        /// <summary>
        /// caption TRM print
        /// </summary>
        TRMPrint,
        /// <summary>
        /// caption BottleReturn
        /// </summary>
        BottleReturn,
        /// <summary>
        /// caption PluGroupNumber
        /// </summary>
        PluGroupNumber,
        /// <summary>
        /// caption WithoutTaxes
        /// </summary>
        WithoutTaxes,
        /// <summary>
        /// caption Comission
        /// </summary>
        Comission,
        /// <summary>
        /// caption Gram
        /// </summary>
        Gram,
        /// <summary>
        /// caption Oz Ounce
        /// </summary>
        Oz,
        /// <summary>
        /// caption DepartmentClerkReport
        /// </summary>
        DepartmentClerkReport,
        /// <summary>
        /// caption PluClerkReport
        /// </summary>
        PluClerkReport,
        /// <summary>
        /// caption PluGroupReport
        /// </summary>
        PluGroupReport,
        /// <summary>
        /// caption PluCountReport
        /// </summary>
        PluCountReport,
	    /// <summary>
        /// caption Memory Initialize
        /// </summary>
        MemoryInitialize,
        /// <summary>
        /// caption Copy2
        /// </summary>
        Copy2,
        /// <summary>
        /// caption date and location of entertainment
        /// </summary>
        DayAndLocationOfEntertainment,
        /// <summary>
        /// caption Tax 1
        /// </summary>
        TaxClass1,
        /// <summary>
        /// caption Tax 2
        /// </summary>
        TaxClass2,
        /// <summary>
        /// caption Tax 3
        /// </summary>
        TaxClass3,
        /// <summary>
        /// caption Tax 4
        /// </summary>
        TaxClass4,
        /// <summary>
        /// caption Gross 3
        /// </summary>
        Gross3,
        /// <summary>
        /// caption Tax Class Zero Tax
        /// </summary>
        TaxClassZeroTax,
        /// <summary>
        /// caption TransactionID
        /// </summary>
        TransactionID,
        /// <summary>
        /// caption ECRSerial
        /// </summary>
        ECRSerial,
        /// <summary>
        /// caption ECRSerial2
        /// </summary>
        ECRSerial2,
        /// <summary>
        /// caption Clients
        /// </summary>
        Clients,
        /// <summary>
        /// caption Signature
        /// </summary>
        Signature,
        /// <summary>
        /// caption TSE Error
        /// </summary>
        TSEError,
        /// <summary>
        /// caption APIN
        /// </summary>
        APIN,
        /// <summary>
        /// caption PUK
        /// </summary>
        PUK,
        /// <summary>
        /// caption Certificate Expiration Date
        /// </summary>
        CertExpirationDate,
        /// <summary>
        /// caption TSE Version
        /// </summary>
        TSEVersion,
        /// <summary>
        /// caption Time Admin Pin
        /// </summary>
        TimeAdminPin,
        /// <summary>
        /// caption OpenTransactions
        /// </summary>
        OpenTransactions,
        /// <summary>
        /// caption FreeSpace
        /// </summary>
        FreeSpace,
        /// <summary>
        /// caption TSEInfo
        /// </summary>
        TSEInfo,
        /// <summary>
        /// caption TSE Serial
        /// </summary>
        TSESerial,
        /// <summary>
        /// caption ECRNumber
        /// </summary>
        ECRNumber,
        /// <summary>
        /// caption Date2
        /// </summary>
        Date2,
        /// <summary>
        /// caption Time2
        /// </summary>
        Time2,
        /// <summary>
        /// caption ECR Model
        /// </summary>
        ECRModel,
        /// <summary>
        /// caption FW Version
        /// </summary>
        FWVersion,
        /// <summary>
        /// caption ECR Key type
        /// </summary>
        ECRKeytype,
        /// <summary>
        /// Caption TSE Mode
        /// </summary>
        TSEMode,
        /// <summary>
        /// Caption TSE Modue2
        /// </summary>
        TSEMode2,
        /// <summary>
        /// Caption No TSE
        /// </summary>
        NoTSE,
        /// <summary>
        /// Caption No TSE2
        /// </summary>
        NoTSE2,
        /// <summary>
        /// Caption USTID
        /// </summary>
        USTID,
        /// <summary>
        /// Caption OpenTransactionsClosed
        /// </summary>
        OpenTransactionsClosed,
        /// <summary>
        /// Caption TSEInfoReceiptCaption
        /// </summary>
        TSEInfoReceiptCaption,

        // The names the drivers use.
        AdditionalCaptionBookingNo, AdditionalCaptionCashierNumber, AdditionalCaptionKeyboardClerk1, AdditionalCaptionKeyboardClerk2,
        AdditionalCaptionNameOperator, AdditionalReceiptAddIndividualText, AdditionalReceiptAddingaCaptions, AdditionalReceiptAdditionalReceiptHotel,
        AdditionalReceiptAllocation, AdditionalReceiptBookprompt, AdditionalReceiptCheckInTaxFree, AdditionalReceiptCommandNumbers,
        AdditionalReceiptContractNumber, AdditionalReceiptContractNumberV2, AdditionalReceiptCredituse, AdditionalReceiptFreeText1,
        AdditionalReceiptFreeText10, AdditionalReceiptFreeText11, AdditionalReceiptFreeText12, AdditionalReceiptFreeText13,
        AdditionalReceiptFreeText14, AdditionalReceiptFreeText15, AdditionalReceiptFreeText16, AdditionalReceiptFreeText17,
        AdditionalReceiptFreeText18, AdditionalReceiptFreeText19, AdditionalReceiptFreeText2, AdditionalReceiptFreeText3,
        AdditionalReceiptFreeText4, AdditionalReceiptFreeText5, AdditionalReceiptFreeText6, AdditionalReceiptFreeText7,
        AdditionalReceiptFreeText8, AdditionalReceiptFreeText9, AdditionalReceiptHourlyCode, AdditionalReceiptInternetReference,
        AdditionalReceiptInvoiceHeader, AdditionalReceiptReceiptNumberTwo, AdditionalReceiptRefundReason, AdditionalReceiptRevisedByDblAndDrv,
        AdditionalReceiptShippingLocation, AdditionalReceiptShippingthePersonT, AdditionalReceiptStandardNumber, AdditionalReceiptStripNumbers,
        AssignedplaceText, AssignedplaceTextCch1, Auth, CalloutNumberMessage,
        CardNumberCch1, CardNumberData, CardNumberPrompt, CardReceiptGift,
        ChangePresetPaymentIdentifierPrompt, CommandNumberTransferPrompt, CustomerCity, CustomerName,
        CustomerStreet, DiscountCch1, DiscountCch10, DiscountCch11,
        DiscountCch12, DiscountCch13, DiscountCch14, DiscountCch15,
        DiscountCch16, DiscountCch17, DiscountCch18, DiscountCch19,
        DiscountCch1Master, DiscountCch2, DiscountCch20, DiscountCch21,
        DiscountCch22, DiscountCch23, DiscountCch24, DiscountCch25,
        DiscountCch2Master, DiscountCch3, DiscountCch4, DiscountCch5,
        DiscountCch6, DiscountCch7, DiscountCch8, DiscountCch9,
        DiscountSelectSaleUnit, DiscountTransactionTypeCash, DiscountTransactionTypeCashless, DiscountTransactionTypeRefund,
        Ean13, InfoSysCreditFooter, InvoiceNumberHeaderText, InvoiceNumberHeaderTextCch1,
        PluInput, PluInputMessageWindow, PointPromotionReceipt1, PointPromotionReceipt2,
        PointPromotionReceipt3, PointPromotionReceipt4, PresetPaymentIdentifierPromptL1, PresetPaymentIdentifierPromptL2,
        PresetPaymentIdentifierPromptL3, PresetPaymentIdentifierPromptL4, PresetPaymentIdentifierText, PresetPaymentIdentifierTextCch1,
        PrestoProjectTextBP, PrestoProjectTextBP2, PrestoProjectTextBP3, PrestoProjectTextHTMLRechnung,
        PrestoProjectTextMedia1, PrestoProjectTextMedia2, PrestoProjectTextMedia3, PrestoProjectTextMedia4,
        PrestoProjectTextMedia5, PrestoProjectTextMedia6, PrestoProjectTextOk, PrestoProjectTextRechnugsbetrag,
        PrestoProjectTextTestbon1, PrestoProjectTextTestbon10, PrestoProjectTextTestbon2, PrestoProjectTextTestbon3,
        PrestoProjectTextTestbon4, PrestoProjectTextTestbon5, PrestoProjectTextTestbon6, PrestoProjectTextTestbon7,
        PrestoProjectTextTestbon8, PrestoProjectTextTestbon9, PrestoTNPregTextAuthorizationNumber, PrestoTNPregTextBP,
        PrestoTNPregTextBP2, PrestoTNPregTextBP3, PrestoTNPregTextBestellnummer, PrestoTNPregTextBp5,
        PrestoTNPregTextBp6, PrestoTNPregTextEinheit, PrestoTNPregTextExtInfo1, PrestoTNPregTextExtInfo10,
        PrestoTNPregTextExtInfo2, PrestoTNPregTextExtInfo3, PrestoTNPregTextExtInfo4, PrestoTNPregTextExtInfo5,
        PrestoTNPregTextExtInfo6, PrestoTNPregTextExtInfo7, PrestoTNPregTextExtInfo8, PrestoTNPregTextExtInfo9,
        PrestoTNPregTextKundengruppe, PrestoTNPregTextKundenname, PrestoTNPregTextKundennummer, PrestoTNPregTextKundenw,
        PrestoTNPregTextMaterialnummer, PrestoTNPregTextMenge, PrestoTNPregTextPaypath, PrestoTNPregTextProjekt,
        PrestoTNPregTextReceiptTyp, PrestoTNPregTextReceipttype, PrestoTNPregTextSiegelnummer, PromptRevise,
        PromptTransferCommands, PromptUploadFileName, ReceiptBodyGuestNumberMessage, ReceiptBodyGuestNumberMessageCch2,
        ReceiptBodyHotelBookingNo, ReceiptBodyHotelTextL1, ReceiptBodyHotelTextL2, ReceiptBodyLicensePlate,
        ReceiptBodyLicensePlateCch2, ReceiptBodyLicensePlateMessageCch2, ReceiptBodyMessage, ReceiptBodyMessageCch2,
        ReceiptBodyNonMagneticCardReaderHorizontalOffsetCoupon, ReceiptBodyOtherRevenue, ReceiptBodyOtherRevenueCch2, ReceiptBodyPaymentPrintVolumeDescriptionPart1,
        ReceiptBodyPaymentPrintVolumeDescriptionPart2, ReceiptBodyPaymentPrintVolumeDescriptionPart3, ReceiptBodyPaymentPrintVolumeDescriptionPart4, ReceiptBodyPaymentPrintVolumeDescriptionPart5,
        ReceiptBodyPaymentPrintVolumeDescriptionPart6, ReceiptBodyPaymentPrintVolumeDescriptionPart7, ReceiptBodyPaymentPrintVolumeDescriptionPart8, ReceiptBodyPersonalCalloutNo,
        ReceiptBodyPersonalCalloutNumberCch2, ReceiptBodyRoomMessage, ReceiptBodyRoomNumberMessageCch2, ReceiptBodyTableNumberMessage,
        ReceiptBodyTableNumberMessageCch2, ReceiptCsh, ReceiptEnterContractNo, ReceiptEnterGuestNumberSelfservice,
        ReceiptEnterLicensePlateNumberSelfservice, ReceiptEnterMessageSelfservice, ReceiptEnterPersonalCalloutNumberSelfservice, ReceiptEnterRoomNumberSelfservice,
        ReceiptEnterTableNumberSelfservice, ReceiptExternalArticleNumber, ReceiptFooter1, ReceiptFooter1Cch2,
        ReceiptHeadducroomSelection, ReceiptPrintText, ReceiptPrintingOnReceiptByItem, ReceiptPrintingOverviewOfTargetVat,
        ReceiptPrintingOverviewOfTargetVat2, ReceiptReferenceNumber, ReceiptReferenceNumberCch2, ReceiptSelfservicePrintText,
        ReceiptStatosDailyPassHeadline, RefundAccountDevice, RefundCalldata, RefundToOriginalAccountLoyaltyCard,
        RefundToOriginalAccountPromotionCode, RefundUseMessage1, RefundUseMessage2, RefundUseMessage3,
        RestaurantCheckPrint, SoftkeyDescriptionCountCommandsCommands, SoftkeyDescriptionFiscal, SoftkeyDescriptionMassagePayIn,
        SoftkeyDescriptionPayInByCheck, SoftkeyDescriptionPayInByMealRecordCard, SoftkeyDescriptionPrintingBcUpload, SuperTicketConversionInfo,
        SuperTicketDownLoad, SuperTicketHeadline, SuperTicketInfo, SuperTicketName,
        SuperTicketPrintOut, SuperTicketTextL3, SuperTicketTextL4, SuperTicketTextL5,
        SuspTranNodeleteNodriverecordDriverecords, SuspendedBillReMessageReceiptResultCommand, TaxFreeInvoiceReceiptNo, Text186Caption001Text040,
        TransactionalCallbackCashierNumber, TransactionalCallbackGratuityBookingNumber, TransactionalCallbackGratuityClervNumber, TransactionalCallbackGratuityGratuityObject,
        TransactionalCallbackGratuityMealRecordCard, TransactionalCallbackGratuityRecipientNumber, TransactionalCallbackGuestNumberCChII, TransactionalCallbackGuestNumberCchI,
        TransactionalCallbackKeyboardClerk1, TransactionalCallbackKeyboardClerk2, TransactionalCallbackLicensePlateNumber, TransactionalCallbackLicensePlateNumberCChI,
        TransactionalCallbackLotteryID, TransactionalCallbackOperator, TransactionalCallbackPaymentReferenceNumber, TransactionalCallbackReceptNumberCch2,
        TransactionalCallbackRoomNumberCChII, TransactionalCallbackRoomNumberCchI, TransactionalCallbackTableNumberCChII, TransactionalCallbackTableNumberCchI,
        Translation, UcMessage, UcPrompt, UserSpecificField,
        UserSpecificFieldValue, VatVerification, PrestoTNPregTextKundenwährung
    }

    /// <summary>
    /// Gives the value whether or not the outside captoin is compulsory
    /// </summary>
    public enum Compulsory
    {
        /// <summary>
        /// outside caption is not compulsory
        /// </summary>
        NotCompulsory,

        /// <summary>
        /// outside caption is compulsory
        /// </summary>
        Compulsory
    }
}
}
