/*
 * Maps each AccountType to the Excel template it works with. GetFileName picks the workbook file
 * name from the constants, GetReaderInfo adds the sheet name and cell ranges for reading it, and
 * GetManager creates the IAccount handler that processes that type. The one-argument GetReaderInfo
 * chains GetFileName, then FilePathManager.GetExcelFilePath, then the two-argument overload.
 * GetBankReaderInfo lets a user-chosen file be read either with its detected first sheet or with
 * the template layout. The switches are independent, so a new account type needs a case in each; a
 * missing case falls back to Ledger.xlsm, to an ExcelReadInfo with only FilePath set, or to
 * Auto_manager.
 */
using Microsoft.Win32;

namespace ExcelToTally
{
    /// <summary>
    /// The class keeps no state between calls, since every member is a constant or a static method,
    /// so the methods can be called in any order. Besides the arguments, the only inputs are
    /// FilePathManager, ExcelManager.ExcelReader, AppInfo.AppSettings and the registry.
    /// </summary>
    public class ExcelFileHelper
    {
        /// <summary>
        /// Each constant is a bare file name with no folder; GetReaderInfo(AccountType) turns it
        /// into a full path through FilePathManager.GetExcelFilePath. Ledger is also the fallback
        /// that GetFileName returns for any account type it has no case for.
        /// </summary>
        public const string Ledger = "Ledger.xlsm";
        public const string Payments = "Payments.xlsm";
        public const string Receipts = "Receipts.xlsm";
        public const string Multiple_task_2 = "Multiple_task_2.xlsm";
        public const string Multiple_task_1 = "Multiple_task_1.xlsm";
        public const string Auto = "Auto.xlsm";
        /// <summary>
        /// The numbered bank constants are tied to their workbooks only through these values:
        /// Bank_1 is Bank_double_column.xlsm, Bank_2 is Bank_single_column.xlsm, and so on.
        /// GetFileName, GetReaderInfo and GetManager all key on the same AccountType.Bank_n
        /// members, so renumbering in one place means changing all three.
        /// </summary>
        public const string Bank_1 = "Bank_double_column.xlsm";
        public const string Bank_2 = "Bank_single_column.xlsm";
        public const string Bank_3 = "Bank_allocation.xlsm";
        public const string Bank_4 = "Bank_instrument.xlsm";
        public const string Bank_5 = "Bank_EL_double_column.xlsm";
        public const string Bank_6 = "Bank_EL_single_column.xlsm";
        public const string Stock = "Stock.xlsm";
        public const string Stock_journal = "Stock_journal.xlsm";
        public const string Purchase_with_inventory = "Purchase_with_inventory.xlsm";
        public const string Sales_with_inventory = "Sales_with_inventory.xlsm";
        public const string Sales_with_inventory_ex = "Sales_with_inventory_ex.xlsm";
        public const string Sales_as_invoice = "Sales_as_invoice.xlsm";
        public const string Purchase_as_invoice = "Purchase_as_invoice.xlsm";
        public const string Purchase_without_inventory = "Purchase_without_inventory.xlsm";
        public const string Sales_without_inventory = "Sales_without_inventory.xlsm";
        public const string Stock_item = "Stock_item.xlsm";
        public const string Roundoff = "Roundoff.xlsm";
        public const string Combine = "Combine.xlsm";
        public const string Date_separator = "Date_separator.xlsm";
        public const string Space_remover = "Space_remover.xlsm";
        /// <summary>
        /// Help is the only entry that is not an .xlsm workbook, and GetFileName returns it for
        /// AccountType.ViewHelp. Neither GetReaderInfo nor GetManager has a ViewHelp case, so it
        /// gets no sheet layout and would fall to Auto_manager.
        /// </summary>
        public const string Help = "Help.pdf";
        public const string Cost_centre_master = "Cost_centre_master.xlsm";
        public const string Cost_category = "Cost_category.xlsm";
        public const string Multiple_simple = "Multiple_simple.xlsm";
        public const string Cost_centre_multiple = "Cost_centre_multiple.xlsm";
        public const string Cost_centre_columnar = "Cost_centre_columnar.xlsm";
        public const string Sales_order = "Sales_order.xlsm";
        public const string Purchase_order = "Purchase_order.xlsm";
        public const string Stock_group = "Stock_group.xlsm";
        public const string Item_unit = "Item_unit.xlsm";
        public const string Multiple_purchase_as_invoice = "Multiple_purchase_as_invoice.xlsm";
        public const string Multiple_sales_as_invoice = "Multiple_sales_as_invoice.xlsm";
        public const string Multiple_purchase = "Multiple_purchase.xlsm";
        public const string Journal = "Journal.xlsm";
        public const string Multiple_sales = "Multiple_sales.xlsm";
        public const string Day_book = "Day_book.xlsm";
        public const string Credit_note_multiple = "Credit_note_multiple.xlsm";
        public const string Credit_note_without_inventory = "Credit_note_without_inventory.xlsm";
        public const string Credit_note_with_inventory = "Credit_note_with_inventory.xlsm";
        public const string Debit_note_multiple = "Debit_note_multiple.xlsm";
        /// <summary>
        /// For these two entries the field name and the file name are spelled differently.
        /// GetFileName refers to the field, and only the string value reaches the file system.
        /// </summary>
        public const string Debit_note_without_invetory = "Debit_note_without_inventory.xlsm";
        public const string Debit_note_with_invetory = "Debit_note_with_inventory.xlsm";
        public const string Credit_note_multiple_as_invoice = "Credit_note_multiple_as_invoice.xlsm";
        public const string Debit_note_multiple_as_invoice = "Debit_note_multiple_as_invoice.xlsm";
        public const string Credit_note_as_invoice = "Credit_note_as_invoice.xlsm";
        public const string Debit_note_as_invoice = "Debit_note_as_invoice.xlsm";
        public const string Purchase_inventory = "Purchase_inventory.xlsm";
        public const string Purchase_with_inventory_ex = "Purchase_with_inventory_ex.xlsm";
        public const string Sales_inventory = "Sales_inventory.xlsm";
        /// <summary>
        /// The four numbered cost centre templates all read the COSTCENTREWORK sheet in
        /// GetReaderInfo, but their widths range from CO to FM. Each has its own manager in
        /// GetManager, so they are not interchangeable.
        /// </summary>
        public const string Cost_centre_1 = "Cost_centre_1.xlsm";
        public const string Cost_centre_2 = "Cost_centre_2.xlsm";
        public const string Cost_centre_3 = "Cost_centre_3.xlsm";
        public const string Cost_centre_4 = "Cost_centre_4.xlsm";
        public const string Matching_ledger_names = "Matching_ledger_names.xlsm";
        public const string Matching_item_names = "Matching_item_names.xlsm";
        public const string Alter_ledger_names = "Alter_ledger_names.xlsm";
        public const string Alter_item_names = "Alter_item_names.xlsm";
        public const string Ledger_purchase_sales = "Ledger_purchase_sales.xlsm";
        public const string Ledger_duties_taxes = "Ledger_duties_taxes.xlsm";
        public const string Journal_purchase_inventory = "Journal_purchase_inventory.xlsm";
        public const string Journal_sales_inventory = "Journal_sales_inventory.xlsm";
        public const string Cost_centre_purchase = "Cost_centre_purchase.xlsm";
        public const string Cost_centre_sales = "Cost_centre_sales.xlsm";
        /// <summary>
        /// Custom_1 to Custom_10 have file names in GetFileName but no case in GetReaderInfo or
        /// GetManager. Their ExcelReadInfo therefore carries only FilePath, and GetManager hands
        /// them an Auto_manager.
        /// </summary>
        public const string Custom_1 = "Custom_1.xlsm";
        public const string Custom_2 = "Custom_2.xlsm";
        public const string Custom_3 = "Custom_3.xlsm";
        public const string Custom_4 = "Custom_4.xlsm";
        public const string Custom_5 = "Custom_5.xlsm";
        public const string Custom_6 = "Custom_6.xlsm";
        public const string Custom_7 = "Custom_7.xlsm";
        public const string Custom_8 = "Custom_8.xlsm";
        public const string Custom_9 = "Custom_9.xlsm";
        public const string Custom_10 = "Custom_10.xlsm";
        /// <summary>
        /// Builds the reading layout for one account type against a file chosen by the caller.
        /// FilePath is always the fileName argument as given, and the switch fills SheetName,
        /// HeaderRow and, for the wider templates, ExtraHeaderRow. Each range is a start cell plus
        /// an end column with no end row; for example, A3:BZ means row 3 across columns A to BZ.
        /// The path is not checked here, so an empty or wrong fileName only surfaces when the
        /// reader opens it.
        /// </summary>
        public static ExcelReadInfo GetReaderInfo(AccountType account, string fileName)
        {
            // A fresh ExcelReadInfo is made on every call, so a caller may change the returned
            // object without affecting later calls.
            var manageInfo = new ExcelReadInfo();
            // FilePath is set before the switch so that it is filled even for account types that
            // have no case below.
            manageInfo.FilePath = fileName;
            // Several account types share one group of case labels because their templates use the
            // same sheet and column span. When a template gains columns, the range must be changed
            // for every type in its group, or the reader keeps getting the old range.
            switch (account)
            {
                // Both inventory journal types read the MULTIPLE SIMPLE WORK sheet across A to BZ,
                // which is 2×26+26 = 78 columns, on both row 3 and row 1.
                case AccountType.Journal_purchase_inventory:
                case AccountType.Journal_sales_inventory:
                    manageInfo.SheetName = "MULTIPLE SIMPLE WORK";
                    manageInfo.HeaderRow = "A3:BZ";
                    manageInfo.ExtraHeaderRow = "A1:BZ";
                    break;
                // Here the two ranges end at different columns. HeaderRow ends at BQ (2×26+17 =
                // 69) and ExtraHeaderRow at BO (2×26+15 = 67), so the row-1 range is two columns
                // narrower than the row-3 range.
                case AccountType.Multiple_task_1:
                    manageInfo.SheetName = "MULTIPLE SIMPLE WORK";
                    manageInfo.HeaderRow = "A3:BQ";
                    manageInfo.ExtraHeaderRow = "A1:BO";
                    break;
                // Multiple_task_2 reads a different sheet from Multiple_task_1. Its row-1 range
                // covers only A to H, eight columns, against A to BV (2×26+22 = 74 columns) for
                // HeaderRow.
                case AccountType.Multiple_task_2:
                    manageInfo.SheetName = "MULTIPLE VOUCHER ENTRY";
                    manageInfo.HeaderRow = "A3:BV";
                    manageInfo.ExtraHeaderRow = "A1:H";
                    break;
                // The ledger layout starts its range on row 2 rather than row 3 and sets no
                // ExtraHeaderRow, so that property keeps whatever value a new ExcelReadInfo starts
                // with.
                case AccountType.Ledger:
                    manageInfo.SheetName = "EXPORT LEDGER";
                    manageInfo.HeaderRow = "A2:W";
                    break;
                case AccountType.Stock:
                    manageInfo.SheetName = "STOCK";
                    manageInfo.HeaderRow = "A3:AG";
                    manageInfo.ExtraHeaderRow = "A1:AE";
                    break;
                // Stock_journal uses the same MULTIPLE VOUCHER ENTRY sheet name as other
                // templates, but its range A3:W covers only 23 columns and it has no row-1 range.
                case AccountType.Stock_journal:
                    manageInfo.SheetName = "MULTIPLE VOUCHER ENTRY";
                    manageInfo.HeaderRow = "A3:W";
                    break;
                // The double-column and single-column bank templates are separate workbooks with
                // one shared layout; GetManager still gives each its own handler.
                case AccountType.Bank_1:
                case AccountType.Bank_2:
                    manageInfo.SheetName = "BANK";
                    manageInfo.HeaderRow = "A3:V";
                    break;
                case AccountType.Bank_3:
                    manageInfo.SheetName = "BANKADV";
                    manageInfo.HeaderRow = "A3:Z";
                    break;
                // Unlike the other numbered bank types, Bank_4 is read from MULTIPLE SIMPLE WORK.
                // It is also the only layout here ending at CF, which is 3×26+6 = 84 columns.
                case AccountType.Bank_4:
                    manageInfo.SheetName = "MULTIPLE SIMPLE WORK";
                    manageInfo.HeaderRow = "A3:CF";
                    manageInfo.ExtraHeaderRow = "A1:CF";
                    break;
                // Bank_5 and Bank_6 use the BANK sheet like Bank_1 and Bank_2, but they span to Z
                // (26 columns) instead of V (22). That matches the width of the BANKADV layout
                // used by Bank_3.
                case AccountType.Bank_5:
                case AccountType.Bank_6:
                    manageInfo.SheetName = "BANK";
                    manageInfo.HeaderRow = "A3:Z";
                    break;
                // Auto reads from row 2 across columns A to K and has no row-1 range.
                case AccountType.Auto:
                    manageInfo.SheetName = "AUTO ENTRIES";
                    manageInfo.HeaderRow = "A2:K";
                    break;
                // The four single as-invoice types share A3:BE and A1:BE (2×26+5 = 57 columns)
                // with the four without-inventory types below. The two groups are kept as separate
                // cases, so a change made to one group does not reach the other.
                case AccountType.Sales_as_invoice:
                case AccountType.Purchase_as_invoice:
                case AccountType.Credit_note_as_invoice:
                case AccountType.Debit_note_as_invoice:
                    manageInfo.SheetName = "MULTIPLE VOUCHER ENTRY";
                    manageInfo.HeaderRow = "A3:BE";
                    manageInfo.ExtraHeaderRow = "A1:BE";
                    break;
                // Sales_purchase_auto has a layout here but no case in GetFileName or GetManager.
                // As a result, GetReaderInfo(AccountType) opens Ledger.xlsm for it, and GetManager
                // returns an Auto_manager.
                case AccountType.Sales_purchase_auto:
                    manageInfo.SheetName = "MULTIPLE VOUCHER ENTRY";
                    manageInfo.HeaderRow = "A3:AW";
                    manageInfo.ExtraHeaderRow = "A1:AU";
                    break;
                case AccountType.Purchase_without_inventory:
                case AccountType.Sales_without_inventory:
                case AccountType.Credit_note_without_inventory:
                case AccountType.Debit_note_without_inventory:
                    manageInfo.SheetName = "MULTIPLE VOUCHER ENTRY";
                    manageInfo.HeaderRow = "A3:BE";
                    manageInfo.ExtraHeaderRow = "A1:BE";
                    break;
                // Stock items are read from a single row-3 range. GetManager chooses between two
                // handlers based on the Tally version, but both share this one layout.
                case AccountType.Stock_item:
                    manageInfo.SheetName = "STOCK ITEM";
                    manageInfo.HeaderRow = "A3:AN";
                    break;
                // Cost_centre has a layout and a manager but no case in GetFileName. The
                // one-argument GetReaderInfo therefore pairs this COSTCENTRE layout with the
                // Ledger.xlsm path, while the two-argument overload uses whatever file the caller
                // passes.
                case AccountType.Cost_centre:
                    manageInfo.SheetName = "COSTCENTRE";
                    manageInfo.HeaderRow = "A3:BR";
                    manageInfo.ExtraHeaderRow = "A1:BP";
                    break;
                // The purchase and credit-note inventory types share HOME with A3:CY and A1:CY,
                // which is 3×26+25 = 103 columns. The sales and debit-note pair below uses the
                // same values in a separate case.
                case AccountType.Purchase_with_inventory:
                case AccountType.Credit_note_with_inventory:
                    manageInfo.SheetName = "HOME";
                    manageInfo.HeaderRow = "A3:CY";
                    manageInfo.ExtraHeaderRow = "A1:CY";
                    break;
                // The extended variant reads the same HOME sheet but runs to DT, which is 4×26+20
                // = 124 columns, 21 more than the CY layout.
                case AccountType.Purchase_with_inventory_ex:
                    manageInfo.SheetName = "HOME";
                    manageInfo.HeaderRow = "A3:DT";
                    manageInfo.ExtraHeaderRow = "A1:DT";
                    break;
                
                // The order templates read their own named sheets. As in several other cases, the
                // row-1 range stops two columns short: BQ (69) against BS (71).
                case AccountType.Purchase_order:
                    manageInfo.SheetName = "PURCHASEWIN";
                    manageInfo.HeaderRow = "A3:BS";
                    manageInfo.ExtraHeaderRow = "A1:BQ";
                    break;
                // For sales orders, BV is 74 columns and BT is 72, so both ranges are three
                // columns wider than the purchase order layout.
                case AccountType.Sales_order:
                    manageInfo.SheetName = "SALESWIN";
                    manageInfo.HeaderRow = "A3:BV";
                    manageInfo.ExtraHeaderRow = "A1:BT";
                    break;
                case AccountType.Sales_with_inventory:
                case AccountType.Debit_note_with_inventory:
                    manageInfo.SheetName = "HOME";
                    manageInfo.HeaderRow = "A3:CY";
                    manageInfo.ExtraHeaderRow = "A1:CY";
                    break;
                case AccountType.Sales_with_inventory_ex:
                    manageInfo.SheetName = "HOME";
                    manageInfo.HeaderRow = "A3:DT";
                    manageInfo.ExtraHeaderRow = "A1:DT";
                    break;
                // Cost centre master and cost category both read costcentresheet from row 2. They
                // differ only in width: A to D (4 columns) for the master and A to F (6) for the
                // category.
                case AccountType.Cost_centre_master:
                    manageInfo.SheetName = "costcentresheet";
                    manageInfo.HeaderRow = "A2:D";
                    break;
                case AccountType.Cost_centre_category:
                    manageInfo.SheetName = "costcentresheet";
                    manageInfo.HeaderRow = "A2:F";
                    break;
                // This sheet name is written in mixed case, unlike the upper-case MULTIPLE SIMPLE
                // WORK used by other types, and it is passed to the reader exactly as written.
                case AccountType.Multiple_simple:
                    manageInfo.SheetName = "Multiple Simple work";
                    manageInfo.HeaderRow = "A3:BG";
                    manageInfo.ExtraHeaderRow = "A1:BE";
                    break;
                case AccountType.Cost_centre_multiple:
                    manageInfo.SheetName = "COSTCENTREWORK";
                    manageInfo.HeaderRow = "A3:CR";
                    manageInfo.ExtraHeaderRow = "A1:CR";
                    break;
                // Cost_centre_columnar reads its own COSTCENTREROW sheet, ending at BZ (78
                // columns) on row 3 and BX (76) on row 1.
                case AccountType.Cost_centre_columnar:
                    manageInfo.SheetName = "COSTCENTREROW";
                    manageInfo.HeaderRow = "A3:BZ";
                    manageInfo.ExtraHeaderRow = "A1:BX";
                    break;
                case AccountType.Stock_group:
                    manageInfo.SheetName = "STOCK GROUP";
                    manageInfo.HeaderRow = "A2:F";
                    break;
                // Payments and Receipts read MULTIPLE SIMPLE WORK only from A to J, ten columns,
                // and set no row-1 range, unlike the wider multiple-entry layouts that use the
                // same sheet name.
                case AccountType.Payments:
                case AccountType.Receipts:
                    manageInfo.SheetName = "MULTIPLE SIMPLE WORK";
                    manageInfo.HeaderRow = "A3:J";
                    break;
                // Eight types share A3:CA and A1:CA (3×26+1 = 79 columns) on MULTIPLE SIMPLE WORK.
                // The four multiple as-invoice types in the next group use identical values.
                case AccountType.Multiple_sales:
                case AccountType.Multiple_purchase:
                case AccountType.Credit_note_multiple:
                case AccountType.Debit_note_multiple:
                case AccountType.Journal:
                case AccountType.Cost_centre_purchase:
                case AccountType.Cost_centre_sales:
                case AccountType.Day_book:
                    manageInfo.SheetName = "MULTIPLE SIMPLE WORK";
                    manageInfo.HeaderRow = "A3:CA";
                    manageInfo.ExtraHeaderRow = "A1:CA";
                    break;
                // Item units read seven columns, A to G, starting on row 2.
                case AccountType.Item_unit:
                    manageInfo.SheetName = "ITEM UNIT";
                    manageInfo.HeaderRow = "A2:G";
                    break;
                case AccountType.Multiple_purchase_as_invoice:
                case AccountType.Multiple_sales_as_invoice:
                case AccountType.Credit_note_multiple_as_invoice:
                case AccountType.Debit_note_multiple_as_invoice:
                    manageInfo.SheetName = "MULTIPLE SIMPLE WORK";
                    manageInfo.HeaderRow = "A3:CA";
                    manageInfo.ExtraHeaderRow = "A1:CA";
                    break;
                // Purchase_inventory and Sales_inventory share the same widths: FC = 6×26+3 = 159
                // columns on row 3 and FA = 157 on row 1. They differ only in sheet name,
                // PURCHASEWIN against SALESWIN.
                case AccountType.Purchase_inventory:
                    manageInfo.SheetName = "PURCHASEWIN";
                    manageInfo.HeaderRow = "A3:FC";
                    manageInfo.ExtraHeaderRow = "A1:FA";
                    break;
                case AccountType.Sales_inventory:
                    manageInfo.SheetName = "SALESWIN";
                    manageInfo.HeaderRow = "A3:FC";
                    manageInfo.ExtraHeaderRow = "A1:FA";
                    break;
                // Cost_centre_1 is the widest layout in this switch, with FM = 6×26+13 = 169
                // columns; its row-1 range ends two columns earlier, at FK.
                case AccountType.Cost_centre_1:
                    manageInfo.SheetName = "COSTCENTREWORK";
                    manageInfo.HeaderRow = "A3:FM";
                    manageInfo.ExtraHeaderRow = "A1:FK";
                    break;
                case AccountType.Cost_centre_2:
                    manageInfo.SheetName = "COSTCENTREWORK";
                    manageInfo.HeaderRow = "A3:CO";
                    manageInfo.ExtraHeaderRow = "A1:CN";
                    break;
                // The four name matching and name altering types read identical six-column COMBINE
                // ranges from row 3, each in its own case. Only the two alter types have handlers
                // in GetManager, so the matching types fall to Auto_manager.
                case AccountType.Matching_ledger_names:
                    manageInfo.SheetName = "COMBINE";
                    manageInfo.HeaderRow = "A3:F";
                    break;
                case AccountType.Matching_item_names:
                    manageInfo.SheetName = "COMBINE";
                    manageInfo.HeaderRow = "A3:F";
                    break;
                case AccountType.Alter_ledger_names:
                    manageInfo.SheetName = "COMBINE";
                    manageInfo.HeaderRow = "A3:F";
                    break;
                case AccountType.Alter_item_names:
                    manageInfo.SheetName = "COMBINE";
                    manageInfo.HeaderRow = "A3:F";
                    break;
                // Ledger_purchase_sales and Ledger_duties_taxes read the same EXPORT LEDGER sheet
                // as Ledger, but more narrowly: A to O (15 columns) and A to H (8), against A to W
                // (23).
                case AccountType.Ledger_purchase_sales:
                    manageInfo.SheetName = "EXPORT LEDGER";
                    manageInfo.HeaderRow = "A2:O";
                    break;
                case AccountType.Cost_centre_3:
                    manageInfo.SheetName = "COSTCENTREWORK";
                    manageInfo.HeaderRow = "A3:DI";
                    manageInfo.ExtraHeaderRow = "A1:DI";
                    break;
                case AccountType.Cost_centre_4:
                    manageInfo.SheetName = "COSTCENTREWORK";
                    manageInfo.HeaderRow = "A3:CQ";
                    manageInfo.ExtraHeaderRow = "A1:CQ";
                    break;
                case AccountType.Ledger_duties_taxes:
                    manageInfo.SheetName = "EXPORT LEDGER";
                    manageInfo.HeaderRow = "A2:H";
                    break;
            }
            // Account types with no case, such as Custom_1 to Custom_10, Combine, RoundOff or
            // Dravivia_Bank, come back with only FilePath set. Callers cannot rely on SheetName or
            // HeaderRow having been filled for them.
            return manageInfo;
        }
        /// <summary>
        /// Resolves the template workbook for the account type and reads it with that type's fixed
        /// layout. GetFileName gives the bare file name, FilePathManager.GetExcelFilePath turns it
        /// into a path, and the two-argument overload fills in the rest. Types missing from
        /// GetFileName resolve to Ledger.xlsm but still get their own sheet layout.
        /// </summary>
        public static ExcelReadInfo GetReaderInfo(AccountType account)
        {
            string fileName = FilePathManager.GetExcelFilePath(GetFileName(account));
            return GetReaderInfo(account,fileName);
        }
        /// <summary>
        /// Bank statements in the Dravivia layout can come from any workbook. Their first sheet
        /// is read with headers in A1:I. Every other account type goes through the fixed template
        /// layout.
        /// </summary>
        public static ExcelReadInfo GetBankReaderInfo(AccountType account, string filePath)
        {
            // Only the enum value is compared, and both branches use the caller's filePath as
            // given rather than a template path.
            if (account == AccountType.Dravivia_Bank)
            {
                // ExtraHeaderRow is left unset here. HeaderRow starts on row 1 instead of row 2 or
                // 3 as in the template layouts, and its range spans nine columns.
                return new ExcelReadInfo()
                {
                    FilePath = filePath,
                    SheetName = ExcelManager.ExcelReader.GetFirstSheetName(filePath),
                    HeaderRow = "A1:I",
                };
            }
            else
            {
                // Other bank types send the caller's file through the fixed layout switch, so that
                // file must follow the matching template's sheet name and columns. A type with no
                // layout case gets back only FilePath.
                return GetReaderInfo(account,filePath);
            }
        }

        /// <summary>
        /// Maps an account type to its bare template file name by returning one of the constants
        /// above. Every unlisted type, AccountType.Ledger included, falls to the default and gets
        /// Ledger.xlsm.
        /// </summary>
        public static string GetFileName(AccountType _accountType)
        {
            switch (_accountType)
            {
                case AccountType.Cost_centre_sales:
                    return Cost_centre_sales;
                case AccountType.Cost_centre_purchase:
                    return Cost_centre_purchase;
                case AccountType.Journal_sales_inventory:
                    return Journal_sales_inventory;
                case AccountType.Journal_purchase_inventory:
                    return Journal_purchase_inventory;
                case AccountType.Payments:
                    return Payments;
                case AccountType.Receipts:
                    return Receipts;
                case AccountType.Multiple_task_2:
                    return Multiple_task_2;
                case AccountType.Multiple_task_1:
                    return Multiple_task_1;
                case AccountType.Bank_1:
                    return Bank_1;
                case AccountType.Bank_2:
                    return Bank_2;
                case AccountType.Bank_3:
                    return Bank_3;
                case AccountType.Bank_4:
                    return Bank_4;
                case AccountType.Bank_5:
                    return Bank_5;
                case AccountType.Bank_6:
                    return Bank_6;
                case AccountType.Auto:
                    return Auto;
                case AccountType.Stock:
                    return Stock;
                case AccountType.Stock_journal:
                    return Stock_journal;
                case AccountType.Purchase_with_inventory:
                    return Purchase_with_inventory;
                case AccountType.Sales_with_inventory:
                    return Sales_with_inventory;
                case AccountType.Sales_with_inventory_ex:
                    return Sales_with_inventory_ex;
                case AccountType.Sales_as_invoice:
                    return Sales_as_invoice;
                case AccountType.Purchase_as_invoice:
                    return Purchase_as_invoice;
                case AccountType.Purchase_without_inventory:
                    return Purchase_without_inventory;
                case AccountType.Sales_without_inventory:
                    return Sales_without_inventory;
                case AccountType.Stock_item:
                    return Stock_item;
                // Several utility types map to constants whose names differ from the enum member:
                // RoundOff to Roundoff, Separator to Date_separator, SpaceRemover to
                // Space_remover, ViewHelp to Help, and Cost_centre_category to Cost_category.
                case AccountType.RoundOff:
                    return Roundoff;
                case AccountType.Combine:
                    return Combine;
                case AccountType.Separator:
                    return Date_separator;
                case AccountType.SpaceRemover:
                    return Space_remover;
                case AccountType.ViewHelp:
                    return Help;
                case AccountType.Cost_centre_master:
                    return Cost_centre_master;
                case AccountType.Cost_centre_category:
                    return Cost_category;
                case AccountType.Multiple_simple:
                    return Multiple_simple;
                case AccountType.Cost_centre_multiple:
                    return Cost_centre_multiple;
                case AccountType.Cost_centre_columnar:
                    return Cost_centre_columnar;
                case AccountType.Sales_order:
                    return Sales_order;
                case AccountType.Purchase_order:
                    return Purchase_order;
                case AccountType.Stock_group:
                    return Stock_group;
                case AccountType.Item_unit:
                    return Item_unit;
                case AccountType.Multiple_sales_as_invoice:
                    return Multiple_sales_as_invoice;
                case AccountType.Multiple_purchase_as_invoice:
                    return Multiple_purchase_as_invoice;
                case AccountType.Multiple_purchase:
                    return Multiple_purchase;
                case AccountType.Journal:
                    return Journal;
                case AccountType.Multiple_sales:
                    return Multiple_sales;
                case AccountType.Day_book:
                    return Day_book;
                case AccountType.Credit_note_multiple_as_invoice:
                    return Credit_note_multiple_as_invoice;
                case AccountType.Debit_note_multiple_as_invoice:
                    return Debit_note_multiple_as_invoice;
                case AccountType.Credit_note_multiple:
                    return Credit_note_multiple;
                case AccountType.Credit_note_without_inventory:
                    return Credit_note_without_inventory;
                case AccountType.Debit_note_multiple:
                    return Debit_note_multiple;
                case AccountType.Debit_note_without_inventory:
                    return Debit_note_without_invetory;
                case AccountType.Credit_note_with_inventory:
                    return Credit_note_with_inventory;
                case AccountType.Debit_note_with_inventory:
                    return Debit_note_with_invetory;
                case AccountType.Purchase_inventory:
                    return Purchase_inventory;
                case AccountType.Purchase_with_inventory_ex:
                    return Purchase_with_inventory_ex;
                case AccountType.Sales_inventory:
                    return Sales_inventory;
                case AccountType.Cost_centre_1:
                    return Cost_centre_1;
                case AccountType.Cost_centre_2:
                    return Cost_centre_2;
                case AccountType.Matching_ledger_names:
                    return Matching_ledger_names;
                case AccountType.Matching_item_names:
                    return Matching_item_names;
                case AccountType.Alter_ledger_names:
                    return Alter_ledger_names;
                case AccountType.Alter_item_names:
                    return Alter_item_names;
                case AccountType.Ledger_purchase_sales:
                    return Ledger_purchase_sales;
                case AccountType.Cost_centre_3:
                    return Cost_centre_3;
                case AccountType.Cost_centre_4:
                    return Cost_centre_4;
                case AccountType.Ledger_duties_taxes:
                    return Ledger_duties_taxes;
                case AccountType.Debit_note_as_invoice:
                    return Debit_note_as_invoice;
                case AccountType.Credit_note_as_invoice:
                    return Credit_note_as_invoice;
                case AccountType.Custom_1:
                    return Custom_1;
                case AccountType.Custom_2:
                    return Custom_2;
                case AccountType.Custom_3:
                    return Custom_3;
                case AccountType.Custom_4:
                    return Custom_4;
                case AccountType.Custom_5:
                    return Custom_5;
                case AccountType.Custom_6:
                    return Custom_6;
                case AccountType.Custom_7:
                    return Custom_7;
                case AccountType.Custom_8:
                    return Custom_8;
                case AccountType.Custom_9:
                    return Custom_9;
                case AccountType.Custom_10:
                    return Custom_10;
                // Cost_centre, Sales_purchase_auto and Dravivia_Bank also reach this default, so a
                // template path resolved for any of them points to Ledger.xlsm.
                default:
                    return Ledger;
            }
        }
        /// <summary>
        /// Creates a new handler object on every call, so no two calls return the same instance.
        /// Account types map to handlers one to one, with three exceptions: Stock_item depends on
        /// the configured Tally version, Dravivia_Bank reuses the Bank_1 handler, and every
        /// unlisted type gets an Auto_manager.
        /// </summary>
        public static IAccount GetManager(AccountType accountType)
        {
            IAccount maneger;
            // The enum chooses the handler only; the sheet layout for the same type comes
            // separately from GetReaderInfo or GetBankReaderInfo. Both switches must therefore
            // agree on which template a type uses.
            switch (accountType)
            {
                case AccountType.Journal_sales_inventory:
                    maneger = new Journal_sales_inventory_manager();
                    break;
                case AccountType.Journal_purchase_inventory:
                    maneger = new Journal_purchase_inventory_manager();
                    break;
                case AccountType.Cost_centre_sales:
                    maneger = new Cost_centre_sales_manager();
                    break;
                case AccountType.Cost_centre_purchase:
                    maneger = new Cost_centre_purchase_manager();
                    break;
                case AccountType.Bank_1:
                    maneger = new Bank_1_manager();
                    break;
                case AccountType.Bank_2:
                    maneger = new Bank_2_manager();
                    break;
                case AccountType.Bank_5:
                    maneger = new Bank_5_manager();
                    break;
                case AccountType.Bank_6:
                    maneger = new Bank_6_manager();
                    break;
                case AccountType.Multiple_task_1:
                    maneger = new Multiple_task_1_manager();
                    break;
                case AccountType.Multiple_task_2:
                    maneger = new Multiple_task_2_manager();
                    break;
                case AccountType.Multiple_simple:
                    maneger = new Multiple_simple_manager();
                    break;
                case AccountType.Cost_centre_multiple:
                    maneger = new Cost_centre_multiple_manager();
                    break;
                case AccountType.Cost_centre_columnar:
                    maneger = new Cost_centre_columnar_manager();
                    break;
                case AccountType.Ledger:
                    maneger = new Ledger_manager();
                    break;
                case AccountType.Stock:
                    maneger = new StockManager();
                    break;
                case AccountType.Stock_journal:
                    maneger = new Stock_journal_manager();
                    break;
                case AccountType.Stock_item:
                    // The Tally version is read from AppInfo.AppSettings at the moment of the
                    // call, so a handler created before the setting changes keeps its original
                    // type. Only TallyPrime30 selects StockItemTrePointOManager; every other
                    // version value gets StockItemManager.
                    if (AppInfo.AppSettings.TallyVersion == TallyVersion.TallyPrime30)
                    {
                        maneger = new StockItemTrePointOManager();
                    }
                    else
                    {
                        maneger = new StockItemManager();
                    }
                    break;
                case AccountType.Bank_3:
                    maneger = new Bank_3_manager();
                    break;
                case AccountType.Cost_centre:
                    maneger = new Cost_centre_manager();
                    break;
                case AccountType.Purchase_with_inventory:
                    maneger = new Purchase_with_inventory_manager();
                    break;
                case AccountType.Purchase_with_inventory_ex:
                    maneger = new Purchase_with_inventory_ex_manager();
                    break;
                case AccountType.Purchase_without_inventory:
                    maneger = new Purchase_without_inventory_manager();
                    break;
                case AccountType.Sales_with_inventory:
                    maneger = new Sales_with_inventory_manager();
                    break;
                case AccountType.Sales_with_inventory_ex:
                    maneger = new Sales_with_inventory_ex_manager();
                    break;
                case AccountType.Sales_without_inventory:
                    maneger = new Sales_without_inventory_manager();
                    break;
                case AccountType.Sales_order:
                    maneger = new Sales_order_manager();
                    break;
                case AccountType.Purchase_order:
                    maneger = new Purchase_order_manager();
                    break;
                case AccountType.Purchase_as_invoice:
                    maneger = new Purchase_as_invoice_manager();
                    break;
                case AccountType.Sales_as_invoice:
                    maneger = new Sales_as_invoice_manager();
                    break;
                case AccountType.Cost_centre_master:
                    maneger = new Cost_centre_master_manager();
                    break;
                case AccountType.Cost_centre_category:
                    maneger = new Cost_centre_category_manager();
                    break;
                case AccountType.Stock_group:
                    maneger = new Stock_group_manager();
                    break;
                case AccountType.Item_unit:
                    maneger = new Item_unit_manager();
                    break;
                case AccountType.Multiple_sales:
                    maneger = new Multiple_sales_manager();
                    break;
                case AccountType.Payments:
                    maneger = new Payment_manager();
                    break;
                case AccountType.Receipts:
                    maneger = new Receipts_manager();
                    break;
                case AccountType.Multiple_purchase:
                    maneger = new Multiple_purchase_manager();
                    break;
                case AccountType.Multiple_sales_as_invoice:
                    maneger = new Multiple_sales_as_invoice_manager();
                    break;
                case AccountType.Multiple_purchase_as_invoice:
                    maneger = new Multiple_purchase_as_invoice_manager();
                    break;
                case AccountType.Bank_4:
                    maneger = new Bank_4_manager();
                    break;
                case AccountType.Credit_note_multiple:
                    maneger = new Credit_note_multiple_manager();
                    break;
                case AccountType.Debit_note_multiple:
                    maneger = new Debit_note_multiple_manager();
                    break;
                case AccountType.Credit_note_as_invoice:
                    maneger = new Credit_note_as_invoice_manager();
                    break;
                case AccountType.Debit_note_as_invoice:
                    maneger = new Debit_note_as_invoice_manager();
                    break;
                case AccountType.Credit_note_multiple_as_invoice:
                    maneger = new Credit_note_multiple_as_invoice_manager();
                    break;
                case AccountType.Debit_note_multiple_as_invoice:
                    maneger = new Debit_note_multiple_as_invoice_manager();
                    break;
                case AccountType.Credit_note_without_inventory:
                    maneger = new Credit_note_without_inventory_manager();
                    break;
                case AccountType.Debit_note_without_inventory:
                    maneger = new Debit_note_without_inventory_manager();
                    break;
                case AccountType.Credit_note_with_inventory:
                    maneger = new Credit_note_with_inventory_manager();
                    break;
                case AccountType.Debit_note_with_inventory:
                    maneger = new Debit_note_with_inventory_manager();
                    break;
                case AccountType.Cost_centre_1:
                    maneger = new Cost_centre_1_manager();
                    break;
                case AccountType.Cost_centre_2:
                    maneger = new Cost_centre_2_manager();
                    break;
                case AccountType.Cost_centre_3:
                    maneger = new Cost_centre_3_manager();
                    break;
                case AccountType.Alter_ledger_names:
                    maneger = new Alter_ledger_names_manager();
                    break;
                case AccountType.Alter_item_names:
                    maneger = new Alter_stockItem_names_manager();
                    break;
                case AccountType.Ledger_purchase_sales:
                    maneger = new Ledger_purchase_sales_manager();
                    break;
                case AccountType.Cost_centre_4:
                    maneger = new Cost_centre_4_manager();
                    break;
                case AccountType.Ledger_duties_taxes:
                    maneger = new Ledger_duties_taxes_manager();
                    break;
                case AccountType.Journal:
                    maneger = new Journal_manager();
                    break;
                case AccountType.Day_book:
                    maneger = new Day_book_manager();
                    break;
                // The Dravivia bank import reuses the double-column bank handler, but its sheet
                // layout comes from GetBankReaderInfo rather than from GetReaderInfo.
                case AccountType.Dravivia_Bank:
                    maneger = new Bank_1_manager();
                    break;
                // Auto, Custom_1 to Custom_10, Matching_ledger_names, Matching_item_names,
                // Sales_purchase_auto, and utility types such as Combine or RoundOff all land here
                // and get an Auto_manager.
                default:
                    maneger = new Auto_manager();
                    break;
            }
            return maneger;
        }

        /// <summary>
        /// Decides whether Office counts as installed by looking for Word's entry under the
        /// machine-wide App Paths registry key. Only Word is probed, so the result does not depend
        /// on whether Excel itself is registered.
        /// </summary>
        public static bool IsOfficeInstalled()
        {
            // OpenSubKey opens the key read-only when it exists and returns null when it does not,
            // so a missing key leads to false.
            var officeInstallPathKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe");
            // The handle is closed straight away because only the key's existence matters. Closing
            // does not reset the local variable, so the null test on the next line still shows
            // whether the key was found.
            if (officeInstallPathKey != null) officeInstallPathKey.Close();
            return officeInstallPathKey != null;
        }
    }
}
