/*
 * Converts an order sheet into Tally vouchers and returns them as an indented XML import envelope
 * without a declaration. In the sheet, all rows that share one SL NO value make up a single
 * voucher. ConvertToXml collects the distinct SL No values and passes each one to WriteVoucher.
 * WriteVoucher looks up that group's rows and writes the header from the first row. It then writes
 * one party ledger line, the tax lines of every row in the group, and one inventory entry per row.
 * GetIsDeemed and GetPositiveAmount choose the flag and the sign for each line.
 */
using System;
using System.Linq;
using System.Data;
using System.Xml;
using ExcelToTally;
using System.Windows.Forms;
using System.IO;


namespace ExcelToTally
{
    /// <summary>
    /// Tax columns are read by position rather than by name, so every sheet must keep the same
    /// column layout.
    /// </summary>
    public class Sales_order_manager : AccountWithCount, IAccount
    {
        /// <summary>
        /// One voucher is written for each distinct, non-empty SL No value.
        /// </summary>
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            // Write all the data into an xml string first
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    writer.WriteStartElement("ENVELOPE");

                    writer.WriteStartElement("HEADER");
                    writer.WriteStartElement("TALLYREQUEST");
                    writer.WriteString("Import Data");
                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    writer.WriteStartElement("BODY");
                    writer.WriteStartElement("IMPORTDATA");
                    writer.WriteStartElement("REQUESTDESC");
                    writer.WriteStartElement("REPORTNAME");
                    writer.WriteString("All Masters");
                    writer.WriteEndElement();
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement(); //REQUESTDESC

                    writer.WriteStartElement("REQUESTDATA");

                    //create a dataview from the given datatable
                    DataView view = new DataView(table);
                    DataTable distinctValues = new DataTable();
                    //using the dataview's ToTable() method, get the 'Voucher' DataTable's distinct rows
                    distinctValues = view.ToTable(true, "SL No");

                    // distinctValues holds a single column, so each drv carries only the SL No
                    // value, and WriteVoucher fetches the full rows from table. For example, rows
                    // with SL No values 1, 1 and 2 give two vouchers, and the first one is built
                    // from two rows.
                    foreach (DataRow drv in distinctValues.Rows)
                    {
                        WriteVoucher(drv, table, writer);
                        
                    }
                    writer.WriteEndElement(); //REQUESTDATA
                    writer.WriteEndElement(); //IMPORTDATA
                    writer.WriteEndElement(); //BODY
                    writer.WriteEndElement(); //ENVELOPE

                    writer.Close();
                }
                // The string is read after the writer's using block has closed, so the flushed
                // output is complete.
                return sw.ToString();
            }
        }

        /// <summary>
        /// Works on one SL NO group. The first matching row supplies every header field and the
        /// party line, while all matching rows supply tax lines and inventory entries.
        /// </summary>
        private void WriteVoucher(DataRow row, DataTable dt, XmlWriter writer)
        {
            // A blank SL NO gives no voucher, so rows whose SL NO cell is empty are left out.
            if (string.IsNullOrEmpty(row["SL NO"].ToString()))
                return;

            // Single quotes in the key are doubled because the Select filter uses quoted string
            // literals; a key A'1 becomes 'A''1'. rows[0] is read straight after, so the key must
            // match at least one row.
            DataRow[] rows = dt.Select("[SL NO] = '" + row["SL NO"].ToString().Replace("'", "''") + "'");
            row = rows[0];
            // Voucher Select becomes the VCHTYPE attribute and also chooses signs and flags below.
            // The checks against Purchase and CREDIT NOTE are exact string comparisons, so case
            // matters.
            string voucherType = row["Voucher Select"].ToString();
            string auto_date = DateHelper.FormatDate(row["AUTO DATE"].ToString());

            writer.WriteStartElement("TALLYMESSAGE");

            writer.WriteStartElement("VOUCHER");
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", voucherType);

            // ADDRESS 1 and ADDRESS 2 are each written twice: once in the address list and once in
            // the buyer address list.
            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row["ADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(row["GSTIN"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row["ADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("STATENAME");
            writer.WriteString(row["STATE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISOPTIONAL");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("GUID");
            writer.WriteString("");
            writer.WriteEndElement();

            writer.WriteStartElement("DATE");
            writer.WriteString(auto_date);
            writer.WriteEndElement();

            writer.WriteStartElement("EFFECTIVEDATE");
            writer.WriteString(auto_date);
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(voucherType);
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(row["VOUCHER NO#"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("REFERENCE");
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("NARRATION");
            writer.WriteString(row["NARRATION"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement();

            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement();
            
            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(row["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(row["BUYER"].ToString());
            writer.WriteEndElement();
            // Supplier Date goes through the same formatter as AUTO DATE and fills REFERENCEDATE.
            string supplier_date = DateHelper.FormatDate(row["Supplier Date"].ToString());
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(supplier_date);
            writer.WriteEndElement();

            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString("");
            writer.WriteEndElement();

            string partyname = row["PARTY NAME"].ToString();
            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(partyname);
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYLEDGERNAME");
            writer.WriteString(partyname);
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBASEPARTYNAME");
            writer.WriteString(partyname);
            writer.WriteEndElement();
            
            // A credit note takes its return date, number and nature from BUYERS DATE, DEBIT NOTE
            // NO and REASON. Every other type reuses REF NO and the voucher date, and writes no
            // nature of return.
            if(row["Voucher Select"].ToString() == "CREDIT NOTE")
            {
                writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
                writer.WriteString(DateHelper.FormatDate(row["BUYERS DATE"].ToString()));
                writer.WriteEndElement();

                writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
                writer.WriteString(row["DEBIT NOTE NO"].ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("GSTNATUREOFRETURN");
                writer.WriteString(row["REASON"].ToString());
                writer.WriteEndElement();
            }
            else
            {
                writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
                writer.WriteString(row["REF NO"].ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
                writer.WriteString(auto_date);
                writer.WriteEndElement();
            }
            // The party line comes before any tax or inventory entry and is written once per
            // voucher.
            WriteLedgerEntries(writer, row);
            
            foreach (DataRow drow in rows)
            {
                // Tax names and amounts are read by position, in pairs: columns 17 and 18, 19 and
                // 20, and so on up to 29 and 30. That makes seven pairs and needs at least 31
                // columns. A pair with an empty name cell is skipped. The loop runs over every row
                // of the group, so a tax filled on two rows is written as two lines.
                for (int tax = 17; tax < 30; tax = tax + 2)
                {
                    DataColumn drTaxName = drow.Table.Columns[tax];
                    DataColumn drTaxAmt = drow.Table.Columns[tax + 1];
                    if (!string.IsNullOrEmpty(drow[drTaxName.ColumnName].ToString()))
                    {
                        string taxName = drow[drTaxName.ColumnName].ToString();
                        string taxAMT = drow[drTaxAmt.ColumnName].ToString();
                        // The first row is passed here, not drow, so the sign and flag of every
                        // tax line follow the first row's voucher type columns.
                        WriteTaxEntries(writer, taxName, taxAMT, row);
                    }
                }

            }

            WriteInventoryEntries(writer, row, voucherType);

            writer.WriteEndElement(); //VOUCHER
            writer.WriteEndElement(); //TALLYMESSAGE
        }

        /// <summary>
        /// Writes the party ledger line with a New Ref bill allocation named after REF NO. Both
        /// AMOUNT elements carry the same signed TOTAL. For a type other than Purchase or CREDIT
        /// NOTE, a TOTAL of 1180 is written as -1180 with YES; for Purchase it is written as 1180
        /// with NO.
        /// </summary>
        private void WriteLedgerEntries(XmlWriter writer, DataRow row)
        {
            writer.WriteStartElement("LEDGERENTRIES.LIST");

            string debit_credit = GetIsDeemed(row["Voucher Select"].ToString());
            string dr = GetPositiveAmount(row["Voucher Select"].ToString()) + row["TOTAL"].ToString();
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(row["PARTY NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(debit_credit);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(dr);
            writer.WriteEndElement();
            
            writer.WriteStartElement("BILLALLOCATIONS.LIST");
            writer.WriteStartElement("NAME");
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BILLTYPE");
            writer.WriteString("New Ref");
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(dr);
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();

        }
        
        
        /// <summary>
        /// Returns the sign text put in front of amounts. With ph false (the party side), Purchase
        /// and CREDIT NOTE get no sign and every other type gets a minus. With ph true (the tax and
        /// item side) this is reversed, so for one type the two sides get opposite signs.
        /// </summary>
        private string GetPositiveAmount(string vType, bool ph = false)
        {
            string val;
            if (vType == "Purchase" || vType == "CREDIT NOTE")
            {
                if (ph == true)
                {
                    val = "-";
                }
                else
                {
                    val = "";
                }
            }
            else
            {
                if (ph == true)
                {
                    val = "";
                }
                else
                {
                    val = "-";
                }
            }
            return val;
        }

        /// <summary>
        /// Works like GetPositiveAmount but gives the ISDEEMEDPOSITIVE flag; a minus sign pairs
        /// with YES and no sign with NO. For example, Purchase gives NO for the party and YES for
        /// items, while any other type gives YES for the party and NO for items.
        /// </summary>
        private string GetIsDeemed(string vType, bool bhav = false)
        {
            string val;
            if (vType == "Purchase" || vType == "CREDIT NOTE")
            {
                if (bhav == true)
                {
                    val = "YES";
                }
                else
                {
                    val = "NO";
                }
            }
            else
            {
                if (bhav == true)
                {
                    val = "NO";
                }
                else
                {
                    val = "YES";
                }
            }
            return val;
        }

        /// <summary>
        /// Writes one tax ledger line. The sign and flag come from the Voucher Select1 column of
        /// the row passed in; Voucher Select is used only for the Purchase check below.
        /// </summary>
        private void WriteTaxEntries(XmlWriter writer, string taxName, string taxAMT, DataRow row)
        {
            string vType = row["Voucher Select"].ToString();
            string debit_credit = GetIsDeemed(row["Voucher Select1"].ToString(), true);
            string posNeg = GetPositiveAmount(row["Voucher Select1"].ToString(), true);
            taxAMT = posNeg + taxAMT;
            // Putting a minus in front of an amount that is already negative gives a double minus,
            // and removing it makes the amount positive. With posNeg - and an amount of -45, the
            // text becomes --45 and then 45.
            if (taxAMT.Contains("--"))
            {
                taxAMT = taxAMT.Replace("--", "");
            }
            if (vType == "Purchase" && posNeg.Contains("-"))
            {
                taxAMT = taxAMT.Replace("--", "");
            }
            writer.WriteStartElement("LEDGERENTRIES.LIST");

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(taxName);
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(debit_credit);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(taxAMT);
            writer.WriteEndElement();

            writer.WriteEndElement();

        }

        /// <summary>
        /// Selects the same SL NO group again from the row's table, so one ALLINVENTORYENTRIES.LIST
        /// is written per row in the group. Each entry posts to that row's own PURCHASE SALE
        /// LEDGER.
        /// </summary>
        private void WriteInventoryEntries(XmlWriter writer, DataRow row, string voucherType)
        {
            
            foreach (DataRow item in row.Table.Select("[SL NO]='" + row["SL NO"].ToString().Replace("'", "''") + "'"))
            {
                string salesLedgerName = item["PURCHASE SALE LEDGER"].ToString();
                WriteStockItemEntry(writer, item, salesLedgerName, voucherType);

            }


        }


        /// <summary>
        /// Writes one stock item entry, taking the sign and flag from this item row's own Voucher
        /// Select. VALUE is used unchanged for the inventory amount, the ledger allocation, the
        /// optional cost allocation and the batch allocation. QTY fills both the actual and the
        /// billed quantity, in the entry and in its batch.
        /// </summary>
        private void WriteStockItemEntry(XmlWriter writer, DataRow row,  string SalesLedgerName, string voucherType)
        {

            string debit_credit = GetIsDeemed(row["Voucher Select"].ToString(), true);
            string positive = GetPositiveAmount(row["Voucher Select"].ToString(), true);

            writer.WriteStartElement("ALLINVENTORYENTRIES.LIST");

            writer.WriteStartElement("STOCKITEMNAME");
            writer.WriteString(row["ITEM NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(debit_credit);
            writer.WriteEndElement();

            writer.WriteStartElement("RATE");
            writer.WriteString(row["RATE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("DISCOUNT");
            writer.WriteString(row["DISC %"].ToString());
            writer.WriteEndElement();

            string amount = row["VALUE"].ToString();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(positive + amount);
            writer.WriteEndElement();

            string qty = row["QTY"].ToString();

            writer.WriteStartElement("ACTUALQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();

            writer.WriteStartElement("BILLEDQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();
            writer.WriteStartElement("ACCOUNTINGALLOCATIONS.LIST");

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(SalesLedgerName);
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(debit_credit);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(positive + amount);
            writer.WriteEndElement();

         
            // Cost allocation is written only when COST CENTRE has a value. That column fills
            // the centre NAME, and COST CATEGORY fills CATEGORY.
            if (!string.IsNullOrEmpty(row["COST CENTRE"].ToString()))
            {
                writer.WriteStartElement("CATEGORYALLOCATIONS.LIST");

                writer.WriteStartElement("CATEGORY");
                writer.WriteString(row["COST CATEGORY"].ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("ISDEEMEDPOSITIVE");
                writer.WriteString(debit_credit);
                writer.WriteEndElement();

                writer.WriteStartElement("COSTCENTREALLOCATIONS.LIST");
                writer.WriteStartElement("NAME");
                writer.WriteString(row["COST CENTRE"].ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("AMOUNT");
                writer.WriteString(positive + amount);
                writer.WriteEndElement();
                // Closes COSTCENTREALLOCATIONS.LIST, and the next call closes
                // CATEGORYALLOCATIONS.LIST.
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            
            // Closes ACCOUNTINGALLOCATIONS.LIST, so the batch allocation below sits directly
            // inside the inventory entry.
            writer.WriteEndElement();

            // GODOWN is used for both the source and the destination godown name.
            string godown_name = row["GODOWN"].ToString();
            writer.WriteStartElement("BATCHALLOCATIONS.LIST");
            writer.WriteStartElement("GODOWNNAME");
            writer.WriteString(godown_name);
            writer.WriteEndElement();

            writer.WriteStartElement("BATCHNAME");
            writer.WriteString(row["BATCH LOT NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("DESTINATIONGODOWNNAME");
            writer.WriteString(godown_name);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(positive + amount);
            writer.WriteEndElement();

            writer.WriteStartElement("ACTUALQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();

            writer.WriteStartElement("BILLEDQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();
            // The due date is optional. Its column is checked first, so a sheet without it gets no
            // ORDERDUEDATE instead of an exception from the row indexer.
            if (row.Table.Columns.Contains("ORDER DUE DATE"))
            {
                writer.WriteStartElement("ORDERDUEDATE");
                writer.WriteString(DateHelper.FormatDate(row["ORDER DUE DATE"].ToString()));
                writer.WriteEndElement();
            }

            // Closes BATCHALLOCATIONS.LIST, and the next call closes ALLINVENTORYENTRIES.LIST.
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

    }
}
