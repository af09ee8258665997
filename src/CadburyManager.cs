/*
 * Turns a Cadbury sales register sheet into a sales table and a credit-note table, and hands both
 * to ECommerceSchema.ProcessSalesAndCreditNotes. Process reads Sheet1 with its header range set to
 * A1:AC and runs the same table through two builders. Rows whose Transation cell reads SALES GOODS
 * become sales rows, SALES RETURN rows become credit notes, and other rows are dropped. Both
 * builders copy the party, item, rate, discount and tax columns when they are present. They share
 * CalculateTotalGstRateCadbury for the rate, SetCessTax for ledger slot 4 and
 * DetermineGstRegistrationTypeCadbury for the registration type. Unlike the Amazon import, the
 * party name, unit rate and discount come from the sheet.
 */
using System;
using System.Data;

namespace ExcelToTally
{
    using System;
    using System.Data;

    public class CadburyManager
    {
        /// <summary>
        /// A missing data set, an empty table list and a null first table all raise the same
        /// exception. This method never returns false on its own; its result is whatever
        /// ProcessSalesAndCreditNotes returns.
        /// </summary>
        public bool Process(string fileName, AccountFacade accountFacade, Action<int, string> progressCallback)
        {
            var fastData = ExcelManager.ExcelReader.ReadAnySheet(new ExcelReadInfo
            {
                FilePath = fileName,
                SheetName = "Sheet1",
                HeaderRow = "A1:AC"
            }, 1);

            if (fastData == null || fastData.Tables.Count == 0 || fastData.Tables[0] == null)
            {
                throw new Exception("No data found in the provided file.");
            }

            var dt = fastData.Tables[0];

            // Both builders scan every source row. A row's Transation text matches at most one of
            // the two labels, so no row appears in both tables.
            var salesDataTable = CreateSalesDataCadbury(dt);
            var creditNoteDataTable = CreateCreditNoteDataCadbury(dt);

            var dsSales = new DataSet();
            dsSales.Tables.Add(salesDataTable);

            var dsCreditNote = new DataSet();
            dsCreditNote.Tables.Add(creditNoteDataTable);

            return ECommerceSchema.ProcessSalesAndCreditNotes(dsSales, dsCreditNote, accountFacade, progressCallback);
        }

        /// <summary>
        /// Builds one sales row per SALES GOODS row. The Transation column is read without a
        /// Contains check, so a sheet lacking it makes the indexer throw; every other column is
        /// optional. TOTAL and VALUE go through StringHelper.RemoveAmountMinusSign, while the CGST,
        /// SGST and IGST amounts are copied as the sheet holds them.
        /// </summary>
        private static DataTable CreateSalesDataCadbury(DataTable dt)
        {
            var dataTable = ECommerceSchema.CreateSalesSchema();

            foreach (DataRow dr in dt.Rows)
            {
                DataRow datarow;

                // Matching ignores case, so Sales Goods also counts, but a label with extra spaces
                // would not match.
                if (dr["Transation"].ToString().Equals("SALES GOODS", StringComparison.OrdinalIgnoreCase))
                {
                    datarow = dataTable.NewRow();

                    if (dt.Columns.Contains("Inv Date"))
                    {
                        datarow["AUTO DATE"] = dr["Inv Date"].ToString();
                        datarow["DATE"] = dr["Inv Date"].ToString();
                    }

                    datarow["Voucher Select"] = "Cadbury Sales";

                    if (dt.Columns.Contains("Inv No"))
                    {
                        var invoiceNo = dr["Inv No"].ToString();
                        datarow["VOUCHER NO#"] = invoiceNo;
                        datarow["SL NO"] = invoiceNo;
                        // REF NO falls back to the invoice number when the REF No. column is
                        // missing or its cell is blank or whitespace. For example, Inv No 1001
                        // with an empty REF No. gives 1001 in all three fields, while a REF No. of
                        // R-7 puts R-7 in REF NO only.
                        var referenceNo = dt.Columns.Contains("REF No.") ? dr["REF No."].ToString() : "";
                        datarow["REF NO"] = String.IsNullOrWhiteSpace(referenceNo) ? invoiceNo : referenceNo;
                    }

                    if (dt.Columns.Contains("SKU Name"))
                    {
                        datarow["NARRATION"] = dr["SKU Name"].ToString();
                    }

                    if (dt.Columns.Contains("GSTR No"))
                    {
                        datarow["GSTIN"] = dr["GSTR No"].ToString();
                    }

                    if (dt.Columns.Contains("Party Name"))
                    {
                        // The sheet's party name fills both the buyer and the party fields.
                        datarow["BUYER NAME"] = datarow["PARTY NAME"] = dr["Party Name"].ToString();
                    }

                    if (dt.Columns.Contains("Net Amount"))
                    {
                        datarow["TOTAL"] = StringHelper.RemoveAmountMinusSign(dr["Net Amount"].ToString());
                    }

                    datarow["LEDGER NAME"] = "Sales GST";

                    if (dt.Columns.Contains("SKU Code"))
                    {
                        datarow["ITEM NAME"] = dr["SKU Code"].ToString();
                    }

                    if (dt.Columns.Contains("HSN Code"))
                    {
                        datarow["HSN"] = dr["HSN Code"].ToString();
                    }

                    if (dt.Columns.Contains("Qty"))
                    {
                        datarow["QTY"] = dr["Qty"].ToString();
                    }

                    datarow["ITEM UNIT"] = "Nos";

                    // Unit rate and discount are copied as text without any parsing or sign
                    // handling.
                    if (dt.Columns.Contains("Rate"))
                    {
                        datarow["RATE"] = dr["Rate"].ToString();
                    }

                    if (dt.Columns.Contains("Disc"))
                    {
                        datarow["DISC %"] = dr["Disc"].ToString();
                    }

                    if (dt.Columns.Contains("Taxable Amount"))
                    {
                        datarow["VALUE"] = StringHelper.RemoveAmountMinusSign(dr["Taxable Amount"].ToString());
                    }

                    // Determine transaction type based on CGST amount
                    if (dt.Columns.Contains("CGST Amt"))
                    {
                        datarow["PUR TYPE"] = ECommerceSchema.DetermineTransactionType(dr["CGST Amt"].ToString());
                    }
                    else
                    {
                        datarow["PUR TYPE"] = "Inter";
                    }

                    // Calculate total GST rate
                    datarow["GST RATE"] = CalculateTotalGstRateCadbury(dr, dt);

                    // Ledger slots 1 to 3 always carry the tax ledger names; only the amounts
                    // depend on their columns being present.
                    datarow["LEDGER 1"] = "Cgst Tax";
                    if (dt.Columns.Contains("CGST Amt"))
                    {
                        datarow["AMOUNT 1"] = dr["CGST Amt"].ToString();
                        datarow["CGST"] = dr["CGST Amt"].ToString();
                    }

                    datarow["LEDGER 2"] = "Sgst Tax";
                    if (dt.Columns.Contains("SGST Amt"))
                    {
                        datarow["AMOUNT 2"] = dr["SGST Amt"].ToString();
                        datarow["SGST"] = dr["SGST Amt"].ToString();
                    }

                    datarow["LEDGER 3"] = "Igst Tax";
                    if (dt.Columns.Contains("IGST Amt"))
                    {
                        datarow["AMOUNT 3"] = dr["IGST Amt"].ToString();
                        datarow["IGST"] = dr["IGST Amt"].ToString();
                    }

                    // Cess takes slot 4, so the unused ledgers are cleared from slot 5 onward.
                    SetCessTax(dr, dt, datarow);
                    ECommerceSchema.SetEmptyLedgers(datarow, 5, 12);
                    datarow["SUPPLIER DATE"] = "";

                    if (dt.Columns.Contains("Place Of Supply"))
                    {
                        // One Place Of Supply cell fills the first address line and every state
                        // field. Without that column all of them stay unset.
                        datarow["ADDRESS 1"] = dr["Place Of Supply"].ToString();
                        datarow["PLACE OF SUPPLY"] = dr["Place Of Supply"].ToString();
                        datarow["STATE"] = dr["Place Of Supply"].ToString();
                        datarow["BILL TO PLACE"] = dr["Place Of Supply"].ToString();
                        datarow["SHIP TO PLACE"] = dr["Place Of Supply"].ToString();
                    }

                    datarow["ADDRESS 2"] = "";
                    datarow["COUNTRY"] = "India";
                    datarow["GST REGN TYPE"] = DetermineGstRegistrationTypeCadbury(dr, dt);
                    // No source column is read for the postal code, so PINCODE is always blank.
                    datarow["PINCODE"] = "";

                    ECommerceSchema.SetEmptyTrailingFields(datarow, false);
                    dataTable.Rows.Add(datarow);
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Mirrors the sales builder for SALES RETURN rows. The party goes into SUPPLIER NAME. The
        /// three GST amounts pass through StringHelper.RemoveAmountMinusSign before they are
        /// stored, and AMOUNT 1 and CGST are set only inside the CGST Amt check. The cess amount
        /// from SetCessTax is stored without that sign handling.
        /// </summary>
        private static DataTable CreateCreditNoteDataCadbury(DataTable dt)
        {
            var dataTableCN = ECommerceSchema.CreateCreditNoteSchema();

            foreach (DataRow dr in dt.Rows)
            {
                DataRow datarow;

                if (dr["Transation"].ToString().Equals("SALES RETURN", StringComparison.OrdinalIgnoreCase))
                {
                    datarow = dataTableCN.NewRow();

                    if (dt.Columns.Contains("Inv Date"))
                    {
                        datarow["AUTO DATE"] = dr["Inv Date"].ToString();
                        datarow["DATE"] = dr["Inv Date"].ToString();
                    }

                    datarow["Voucher Select"] = "Cadbury Sales";

                    if (dt.Columns.Contains("Inv No"))
                    {
                        var invoiceNo = dr["Inv No"].ToString();
                        datarow["VOUCHER NO#"] = invoiceNo;
                        datarow["SL NO"] = invoiceNo;
                        var referenceNo = dt.Columns.Contains("REF No.") ? dr["REF No."].ToString() : "";
                        datarow["REF NO"] = String.IsNullOrWhiteSpace(referenceNo) ? invoiceNo : referenceNo;
                    }

                    if (dt.Columns.Contains("SKU Name"))
                    {
                        datarow["NARRATION"] = dr["SKU Name"].ToString();
                    }

                    if (dt.Columns.Contains("GSTR No"))
                    {
                        datarow["GSTIN"] = dr["GSTR No"].ToString();
                    }

                    datarow["GST REGN TYPE"] = DetermineGstRegistrationTypeCadbury(dr, dt);

                    if (dt.Columns.Contains("Party Name"))
                    {
                        datarow["SUPPLIER NAME"] = datarow["PARTY NAME"] = dr["Party Name"].ToString();
                    }

                    if (dt.Columns.Contains("Net Amount"))
                    {
                        datarow["TOTAL"] = StringHelper.RemoveAmountMinusSign(dr["Net Amount"].ToString());
                    }


                    datarow["LEDGER NAME"] = "Sales GST";

                    if (dt.Columns.Contains("SKU Code"))
                    {
                        datarow["ITEM NAME"] = dr["SKU Code"].ToString();
                    }

                    if (dt.Columns.Contains("HSN Code"))
                    {
                        datarow["HSN"] = dr["HSN Code"].ToString();
                    }

                    if (dt.Columns.Contains("Qty"))
                    {
                        datarow["QTY"] = dr["Qty"].ToString();
                    }

                    datarow["ITEM UNIT"] = "Nos";

                    if (dt.Columns.Contains("Rate"))
                    {
                        datarow["RATE"] = dr["Rate"].ToString();
                    }

                    if (dt.Columns.Contains("Disc"))
                    {
                        datarow["DISC %"] = dr["Disc"].ToString();
                    }

                    if (dt.Columns.Contains("Taxable Amount"))
                    {
                        datarow["VALUE"] = StringHelper.RemoveAmountMinusSign(dr["Taxable Amount"].ToString());
                    }

                    // Determine transaction type based on CGST amount
                    if (dt.Columns.Contains("CGST Amt"))
                    {
                        // The sign-stripped CGST text is used both for the transaction type and as
                        // the stored amount, whereas the sales path passes the raw cell.
                        var cgstAmt = StringHelper.RemoveAmountMinusSign(dr["CGST Amt"].ToString());
                        datarow["PUR TYPE"] = ECommerceSchema.DetermineTransactionType(cgstAmt);
                        datarow["AMOUNT 1"] = cgstAmt;
                        datarow["CGST"] = cgstAmt;
                    }
                    else
                    {
                        datarow["PUR TYPE"] = "Inter";
                    }

                    // Calculate total GST rate
                    datarow["GST RATE"] = CalculateTotalGstRateCadbury(dr, dt);

                    datarow["LEDGER 1"] = "Cgst Tax";

                    datarow["LEDGER 2"] = "Sgst Tax";
                    if (dt.Columns.Contains("SGST Amt"))
                    {
                        var sgstAmt = StringHelper.RemoveAmountMinusSign(dr["SGST Amt"].ToString());
                        datarow["AMOUNT 2"] = sgstAmt;
                        datarow["SGST"] = sgstAmt;
                    }

                    datarow["LEDGER 3"] = "Igst Tax";
                    if (dt.Columns.Contains("IGST Amt"))
                    {
                        var igstAmt = StringHelper.RemoveAmountMinusSign(dr["IGST Amt"].ToString());
                        datarow["AMOUNT 3"] = igstAmt;
                        datarow["IGST"] = igstAmt;
                    }

                    SetCessTax(dr, dt, datarow);
                    ECommerceSchema.SetEmptyLedgers(datarow, 5, 12);
                    datarow["SUPPLIER DATE"] = "";

                    if (dt.Columns.Contains("Place Of Supply"))
                    {
                        datarow["ADDRESS 1"] = dr["Place Of Supply"].ToString();
                        datarow["PLACE OF SUPPLY"] = dr["Place Of Supply"].ToString();
                        datarow["STATE"] = dr["Place Of Supply"].ToString();
                        datarow["BILL TO PLACE"] = dr["Place Of Supply"].ToString();
                        datarow["SHIP TO PLACE"] = dr["Place Of Supply"].ToString();
                    }

                    datarow["ADDRESS 2"] = "";
                    datarow["COUNTRY"] = "India";
                    datarow["PINCODE"] = "";

                    // true selects the credit-note variant of the trailing fields.
                    ECommerceSchema.SetEmptyTrailingFields(datarow, true);
                    dataTableCN.Rows.Add(datarow);
                }
            }

            return dataTableCN;
        }

        /// <summary>
        /// Returns the combined GST percentage as text. The rate columns are used as percentages
        /// without scaling: a CGST % of 9 and an SGST % of 9 give 18. Any positive IGST %, such as
        /// 18, is returned alone and the other two are ignored. Cells that are blank, or not
        /// numbers under the current culture, parse as 0, and a total that is not positive becomes
        /// empty text.
        /// </summary>
        private static string CalculateTotalGstRateCadbury(DataRow dr, DataTable dt)
        {
            decimal gstRate = 0;

            decimal cgstRate = 0;
            decimal sgstRate = 0;
            decimal igstRate = 0;

            if (dt.Columns.Contains("CGST %"))
            {
                decimal.TryParse(dr["CGST %"].ToString(), out cgstRate);
            }

            if (dt.Columns.Contains("SGST %"))
            {
                decimal.TryParse(dr["SGST %"].ToString(), out sgstRate);
            }

            if (dt.Columns.Contains("IGST %"))
            {
                decimal.TryParse(dr["IGST %"].ToString(), out igstRate);
            }

            if (igstRate > 0)
            {
                gstRate = igstRate;
            }
            else
            {
                gstRate = cgstRate + sgstRate;
            }

            // The text keeps the larger scale of the parsed cells, so 9.00 plus 9.00 gives 18.00
            // while 9 plus 9 gives 18.
            return gstRate > 0 ? gstRate.ToString() : "";
        }

        /// <summary>
        /// Always names ledger slot 4 Cess Tax, which is why both builders clear the empty ledgers
        /// from slot 5. The amount is blanked whenever ECommerceSchema.IsZero judges it zero. When
        /// the CESS Amt column is missing, IsZero receives the empty string.
        /// </summary>
        private static void SetCessTax(DataRow sourceRow, DataTable sourceTable, DataRow targetRow)
        {
            var cessAmt = "";
            if (sourceTable.Columns.Contains("CESS Amt"))
            {
                cessAmt = sourceRow["CESS Amt"].ToString();
            }

            targetRow["LEDGER 4"] = "Cess Tax";
            targetRow["AMOUNT 4"] = ECommerceSchema.IsZero(cessAmt) ? "" : cessAmt;
        }

        /// <summary>
        /// Party Type wins whenever that column exists. Only the text REGISTERED, in any case,
        /// gives Regular; anything else, including a blank cell, gives Unregistered even when a
        /// GSTIN is present. Without a Party Type column, a non-empty GSTR No gives Regular, and
        /// with neither column the party is Unregistered.
        /// </summary>
        private static string DetermineGstRegistrationTypeCadbury(DataRow dr, DataTable dt)
        {
            if (dt.Columns.Contains("Party Type"))
            {
                return dr["Party Type"].ToString().Equals("REGISTERED", StringComparison.OrdinalIgnoreCase)
                    ? "Regular"
                    : "Unregistered";
            }

            if (dt.Columns.Contains("GSTR No"))
            {
                return string.IsNullOrEmpty(dr["GSTR No"].ToString()) ? "Unregistered" : "Regular";
            }

            return "Unregistered";
        }
    }
}
