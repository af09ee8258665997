/*
 * Defines the numbered set of import formats, masters, tools, add-ons and licence features. Each
 * member carries display text through DescriptionAttribute from System.ComponentModel, and some
 * also carry an IgnoreInUI attribute with a reason string. Every member except Custom_2 to
 * Custom_9 has an explicit number, so reordering members keeps each stored or cast int meaning the
 * same member, but renumbering changes what an existing int maps to. Numbers fall in blocks: 1–70,
 * 102–112, 201, 250–254, 301–310, 401–404, 501–505, 601, 701–705, 801 and 901. Declaration order
 * does not follow these numbers, and Enum.GetValues returns the members sorted by value.
 */
using System.ComponentModel;
namespace ExcelToTally
{
    public enum AccountType
    {
        /// <summary>
        /// Zero is the default of any AccountType field or uninitialised variable, so an unset
        /// value reads as None. It is the only member whose IgnoreInUI reason is internal use.
        /// </summary>
        [IgnoreInUI("Internal use only")]
        None = 0,

        // Voucher handlers
        [Description("Payment Vouchers")]
        Payments = 1,

        /// <summary>
        /// Numbered 30 although declared second. Values in the 1–70 block are not declared in
        /// numeric order, and 9, 13 and 14 are unused.
        /// </summary>
        [Description("Receipt Vouchers")]
        Receipts = 30,

        [Description("Multiple Task 2")]
        Multiple_task_2 = 2,

        [Description("Multiple Task 1")]
        Multiple_task_1 = 8,

        [Description("Ledger Master")]
        Ledger = 3,

        [Description("Stock Journal")]
        Stock = 4,

        /// <summary>
        /// Bank_1 to Bank_6 are 5, 16, 11, 37, 59 and 60, so the suffix does not track the numeric
        /// value.
        /// </summary>
        [Description("Bank - Double Column Format")]
        Bank_1 = 5,

        [Description("Bank - Single Column Format")]
        Bank_2 = 16,

        [Description("Bank - Allocation Format")]
        Bank_3 = 11,

        [Description("Bank - Instrument Format")]
        Bank_4 = 37,

        [Description("Bank - Format 5")]
        Bank_5 = 59,

        [Description("Bank - Format 6")]
        Bank_6 = 60,

        [Description("Auto Payment/Receipt")]
        Auto = 6,

        [Description("Stock Item Master")]
        Stock_item = 10,

        [Description("Cost Centre Master")]
        Cost_centre = 12,

        [Description("Cost Centre - Master Data")]
        Cost_centre_master = 18,

        [Description("Cost Centre - Category")]
        Cost_centre_category = 19,

        [Description("Sales/Purchase - Auto Mode")]
        Sales_purchase_auto = 20,

        [Description("Multiple Simple Format")]
        Multiple_simple = 21,

        [Description("Cost Centre - Multiple Format")]
        Cost_centre_multiple = 22,

        [Description("Cost Centre - Columnar Format")]
        Cost_centre_columnar = 23,

        [Description("Sales with Inventory")]
        Sales_with_inventory = 24,
        [Description("Purchase with Inventory")]
        Purchase_with_inventory = 25,

        [Description("Sales Order")]
        Sales_order = 26,

        [Description("Purchase Order")]
        Purchase_order = 27,

        [Description("Sales as Invoice")]
        Sales_as_invoice = 17,

        [Description("Purchase as Invoice")]
        Purchase_as_invoice = 28,

        [Description("Sales without Inventory")]
        Sales_without_inventory = 29,

        [Description("Purchase without Inventory")]
        Purchase_without_inventory = 7,

        [Description("Stock Group Master")]
        Stock_group = 31,

        [Description("Multiple Sales Vouchers")]
        Multiple_sales = 32,
        [Description("Multiple Purchase Vouchers")]
        Multiple_purchase = 33,
        [Description("Item Unit Master")]
        Item_unit = 34,

        [Description("Multiple Purchase as Invoice")]
        Multiple_purchase_as_invoice = 35,

        [Description("Multiple Sales as Invoice")]
        Multiple_sales_as_invoice = 36,

        [Description("Credit Note - Multiple Format")]
        Credit_note_multiple = 38,

        [Description("Credit Note without Inventory")]
        Credit_note_without_inventory = 39,

        [Description("Debit Note - Multiple Format")]
        Debit_note_multiple = 40,

        [Description("Debit Note without Inventory")]
        Debit_note_without_inventory = 41,

        [Description("Credit Note - Multiple as Invoice")]
        Credit_note_multiple_as_invoice = 63,

        [Description("Debit Note - Multiple as Invoice")]
        Debit_note_multiple_as_invoice = 64,

        [Description("Credit Note as Invoice")]
        Credit_note_as_invoice = 65,

        [Description("Debit Note as Invoice")]
        Debit_note_as_invoice = 66,

        /// <summary>
        /// Its description is identical to that of Purchase_with_inventory (25), so only the name
        /// and the number 42 tell the two apart.
        /// </summary>
        [Description("Purchase with Inventory")]
        Purchase_inventory = 42,

        /// <summary>
        /// Its description is identical to that of Sales_with_inventory (24), so only the name and
        /// the number 43 distinguish them.
        /// </summary>
        [Description("Sales with Inventory")]
        Sales_inventory = 43,

        /// <summary>
        /// Cost_centre_1 to Cost_centre_4 are 15, 44, 50 and 51 rather than a consecutive run.
        /// </summary>
        [Description("Cost Centre - Format 1")]
        Cost_centre_1 = 15,

        [Description("Cost Centre - Format 2")]
        Cost_centre_2 = 44,

        [Description("Matching Ledger Names")]
        Matching_ledger_names = 45,

        [Description("Matching Item Names")]
        Matching_item_names = 46,

        [Description("Alter Ledger Names")]
        Alter_ledger_names = 47,

        [Description("Alter Item Names")]
        Alter_item_names = 48,

        [Description("Ledger - Purchase/Sales")]
        Ledger_purchase_sales = 49,

        [Description("Cost Centre - Format 3")]
        Cost_centre_3 = 50,

        [Description("Cost Centre - Format 4")]
        Cost_centre_4 = 51,

        [Description("Ledger - Duties & Taxes")]
        Ledger_duties_taxes = 52,

        [Description("Journal Vouchers")]
        Journal = 53,

        [Description("Stock Journal Entries")]
        Stock_journal = 54,

        [Description("Journal - Purchase with Inventory")]
        Journal_purchase_inventory = 55,

        [Description("Journal - Sales with Inventory")]
        Journal_sales_inventory = 56,

        [Description("Cost Centre - Purchase Allocation")]
        Cost_centre_purchase = 57,

        [Description("Cost Centre - Sales Allocation")]
        Cost_centre_sales = 58,

        [Description("Purchase with Inventory - Extended")]
        Purchase_with_inventory_ex = 61,

        [Description("Sales with Inventory - Extended")]
        Sales_with_inventory_ex = 62,

        [Description("Credit Note with Inventory")]
        Credit_note_with_inventory = 67,

        [Description("Debit Note with Inventory")]
        Debit_note_with_inventory = 68,

        [Description("Day Book")]
        Day_book = 69,

        /// <summary>
        /// At 70, this is the highest number in the block that starts at Payments = 1.
        /// </summary>
        [Description("Bank - Dravivia Format")]
        Dravivia_Bank = 70,

        /// <summary>
        /// Starts the 102–112 block of tools and actions; 103 is unused.
        /// </summary>
        [Description("Data Tools")]
        Tools = 102,

        [Description("Excel Templates")]
        Templates = 104,

        [Description("Round Off Adjustment")]
        RoundOff = 105,

        [Description("Combine Data")]
        Combine = 106,

        [Description("Column Separator")]
        Separator = 107,

        [Description("View Help")]
        [IgnoreInUI("UI action, not data import")]
        ViewHelp = 108,

        [Description("License Information")]
        [IgnoreInUI("UI action, not data import")]
        LicenseInfo = 109,

        /// <summary>
        /// The member name GspSplit differs from its description text, so a lookup by name must use
        /// the spelling GspSplit.
        /// </summary>
        [Description("GST Split")]
        GspSplit = 110,

        [Description("Space Remover")]
        SpaceRemover = 111,
        [Description("Pending Banking Work")]
        PendingBankingWork = 112,

        [Description("Cost Center - Extended")]
        CostCenterEx = 201,

        /// <summary>
        /// Custom_2 to Custom_9 have no initialiser, so each takes the previous value plus one,
        /// giving 302 through 309.
        /// </summary>
        [Description("Custom Format 1")]
        [IgnoreInUI("UI action, not data import")]
        Custom_1 = 301,
        [Description("Custom Format 2")]
        [IgnoreInUI("UI action, not data import")]
        Custom_2,
        [Description("Custom Format 3")]
        [IgnoreInUI("UI action, not data import")]
        Custom_3,
        [Description("Custom Format 4")]
        [IgnoreInUI("UI action, not data import")]
        Custom_4,
        [Description("Custom Format 5")]
        [IgnoreInUI("UI action, not data import")]
        Custom_5,
        [Description("Custom Format 6")]
        [IgnoreInUI("UI action, not data import")]
        Custom_6,
        [Description("Custom Format 7")]
        [IgnoreInUI("UI action, not data import")]
        Custom_7,
        [Description("Custom Format 8")]
        [IgnoreInUI("UI action, not data import")]
        Custom_8,
        [Description("Custom Format 9")]
        [IgnoreInUI("UI action, not data import")]
        Custom_9,
        /// <summary>
        /// The explicit 310 equals what the implicit sequence would give. If one member were
        /// inserted between Custom_1 and Custom_10 without an initialiser, Custom_9 would move to
        /// 310 and share Custom_10's value, and members with equal values cannot be told apart at
        /// run time.
        /// </summary>
        [Description("Custom Format 10")]
        [IgnoreInUI("UI action, not data import")]
        Custom_10 = 310,

        [Description("Ledger Creation Tool")]
        LedgerCreation = 501,

        [Description("Bank Suspense Clearing")]
        BankSuspenseClear = 502,

        [Description("Bank PDF to Excel")]
        BankPdfToExcel = 503,

        [Description("Smart Excel Import")]
        [IgnoreInUI("UI action, not data import")]
        SmartImport = 504,

        [Description("Smart Entries")]
        [IgnoreInUI("UI action, not data import")]
        SmartEntries = 505,

        [Description("XML Output Generation")]
        [IgnoreInUI("UI action, not data import")]
        XmlOutput = 601,
        /// <summary>
        /// eCommerce and the four store formats, 251–254, are numerically below the custom formats
        /// but are declared after XmlOutput (601).
        /// </summary>
        [Description("eCommerce")]
        eCommerce = 250,

        [Description("Amazon B2C")]
        AmazonB2C = 251,

        [Description("Amazon B2B")]
        AmazonB2B = 252,

        [Description("WooCommerce")]
        WooCommerce = 253,

        [Description("Shopify")]
        Shopify = 254,

        /// <summary>
        /// Features granted to every licence of the old format (ValidationManager).
        /// </summary>
        [Description("Sales Clear")]
        [IgnoreInUI("License feature, not user selectable")]
        Sales_Clear = 401,

        /// <summary>
        /// Continues the 401–404 run begun by Sales_Clear, and is marked IgnoreInUI as a licence
        /// feature.
        /// </summary>
        [Description("Purchase Clear")]
        [IgnoreInUI("License feature, not user selectable")]
        Purchase_Clear = 402,

        [Description("Inventory Clear")]
        [IgnoreInUI("License feature, not user selectable")]
        Inventory_Clear = 403,

        [Description("Query Import")]
        [IgnoreInUI("License feature, not user selectable")]
        Query_Import = 404,

        [Description("Excel Pro Features")]
        [IgnoreInUI("License feature, not user selectable")]
        ExcelPro = 701,

        /// <summary>
        /// DirectToTally and GstR2bImport share the 701 block with ExcelPro, but neither carries an
        /// IgnoreInUI attribute.
        /// </summary>
        [Description("Direct to Tally")]
        DirectToTally = 702,

        [Description("GSTR2B Import")]
        GstR2bImport = 703,

        [Description("Multi User Support")]
        [IgnoreInUI("License feature, not user selectable")]
        MultiUser = 801,

        /// <summary>
        /// 901 is the largest value in the enum, so this member comes last from Enum.GetValues.
        /// </summary>
        [Description("Software Updater")]
        [IgnoreInUI("Internal tool, not user selectable")]
        Updator = 901,
        /// <summary>
        /// Declared after Updator (901) yet numbered 704 and 705, continuing the 701–703 run above.
        /// </summary>
        [Description("Manage GST Logins")]
        ManageGSTLogins = 704,
        [Description("Login To GST Portal")]
        LoginToGSTPortal = 705
    }
}
