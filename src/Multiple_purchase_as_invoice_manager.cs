/*
 * Builds an XML import envelope of invoice vouchers, one for each distinct pair of SL No and Party
 * Name. For each pair, ConvertToXml opens REQUESTDATA and calls the string overload of
 * RemotableClass. That overload selects the pair's rows, writes the voucher header from the first
 * row, and calls the row overload for ledger columns 1 to ColumnCount of every row.
 * PerfromLedgerRead writes each entry with optional bill and bank allocations, and it reads _info,
 * which ConvertToXml must set first.
 */
using System;
using System.Xml;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class Multiple_purchase_as_invoice_manager : AccountWithCount, IAccount
    {
        /// <summary>
        /// Holds the ExtraInfo of the latest ConvertToXml call and stays null until then;
        /// PerfromLedgerRead dereferences it.
        /// </summary>
        ExtraInfo _info;
        public Multiple_purchase_as_invoice_manager()
        {
            // Upper bound of the ledger-column loop. With 20, the code tries Party Name/Total and
            // then Ledger 2..20 with Amount 2..20 on every row.
            ColumnCount = 20;
        }
        public string ConvertToXml(System.Data.DataTable table, ExtraInfo info)
        {
            _info = info;
            // No declaration is written, and the fragment output starts at ENVELOPE.
            var settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            using (System.IO.StringWriter stringWriter = new System.IO.StringWriter())
            {
                using (System.Xml.XmlWriter writer = XmlWriter.Create(stringWriter, settings))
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
                    writer.WriteEndElement();
                    //Get index column filtered data
                    DataView dataView = new DataView(table);
                    // ToTable(true, ...) keeps only distinct SL No and Party Name pairs. Rows (1,
                    // A), (1, A), (2, B) give two vouchers, and both (1, A) rows supply entries to
                    // the first voucher.
                    var dt = dataView.ToTable(true, new string[] { "SL No", "Party Name" });

                    foreach (DataRow dr in dt.Rows)
                    {
                        // A REQUESTDATA element is written for every distinct pair, even when SL
                        // No is empty and nothing is written inside it.
                        writer.WriteStartElement("REQUESTDATA");
                        if (!string.IsNullOrEmpty(dr[0].ToString()))
                            RemotableClass(dr[0].ToString(), dr[1].ToString(), table, writer);
                        writer.WriteEndElement();

                    }
                    // Closes IMPORTDATA, BODY and ENVELOPE, because REQUESTDATA was already closed
                    // inside the loop.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    // Close flushes the writer so stringWriter holds the whole document.
                    writer.Close();
                }
                return stringWriter.ToString();
            }
        }
        /// <summary>
        /// Writes one voucher for an SL No and party pair. The filter doubles single quotes to
        /// escape them, and an empty party matches cells that are NULL or empty. drs[0] supplies
        /// every header value, while all matches contribute ledger entries.
        /// </summary>
        private void RemotableClass(string sl, string party, System.Data.DataTable dataTable, XmlWriter writer)
        {
            DataRow[] drs = dataTable.Select("[SL No]='" + sl.Replace("'", "''") + "' and " + (string.IsNullOrEmpty(party) ? "([Party Name] IS NULL OR [Party Name]='')" : "[Party Name]='" + party.Replace("'", "''") + "'"));
            var dr = drs[0];
            string vType = dr["Voucher Select"].ToString();
            string date = DateHelper.FormatDate(dr["AUTO DATE"].ToString());
            // sl is overwritten with the first row's VOUCHER No# value, which becomes
            // VOUCHERNUMBER; SL No only groups the rows.
            sl = dr["VOUCHER No#"].ToString();
            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", vType);

            writer.WriteStartElement("STATENAME");
            writer.WriteString(dr["STATE"].ToString());
            writer.WriteEndElement();

            // BUYER NAME wins over SUPPLIER NAME when both exist, and PARTYNAME is read from the
            // chosen column.
            string partyNameColumn = string.Empty;
            if (dataTable.Columns.Contains("BUYER NAME"))
            {
                partyNameColumn = "BUYER NAME";
            }
            else if (dataTable.Columns.Contains("SUPPLIER NAME"))
            {
                partyNameColumn = "SUPPLIER NAME";
            }

            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(AppInfo.CurrentSelection.CompanyName);
            writer.WriteEndElement();

            // The four address cells are written twice, in ADDRESS.LIST and again in
            // BASICBUYERADDRESS.LIST.
            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(dr["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(dr["ADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(dr["ADDRESS 3"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(dr["ADDRESS 4"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(dr["GST REGN TYPE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("STATENAME");
            writer.WriteString(dr["STATE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(dr["COUNTRY"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYPINCODE");
            writer.WriteString(dr["PINCODE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(dr["GSTIN"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(dr[partyNameColumn].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(dr["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");

            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(dr["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(dr["ADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(dr["ADDRESS 3"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(dr["ADDRESS 4"].ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("DATE");
            writer.WriteString(date);
            writer.WriteEndElement();

            string referenceDate = GetReferenceDate(dr);
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(referenceDate);
            writer.WriteEndElement();

            writer.WriteStartElement("NARRATION");
            writer.WriteString(dr["Narration"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(vType);
            writer.WriteEndElement();

            writer.WriteStartElement("AUTOCOSTLEVEL");
            writer.WriteString(dr["COST CENTRE CLASS"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("REFERENCE");
            writer.WriteString(dr["REF NO"].ToString());
            writer.WriteEndElement();

            AddConsigneeDetails(writer);

            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement();
            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(sl);
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString("");
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYLEDGERNAME");
            // PARTY NAME resolves to the Party Name column through case-insensitive column lookup.
            writer.WriteString(dr["PARTY NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            writer.WriteString(DateHelper.FormatDate(dr["BUYERS DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(dr["CREDIT NOTE NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("GSTNATUREOFRETURN");
            writer.WriteString(dr["REASON"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("EFFECTIVEDATE");
            writer.WriteString(DataManager.GetEffectiveDate(dataTable, dr));
            writer.WriteEndElement();

            // BUYER DATE wins over SUPPLIER DATE when both exist, and the chosen date is written
            // as another REFERENCEDATE.
            string partyDateColumn = string.Empty;
            if (dataTable.Columns.Contains("BUYER DATE"))
            {
                partyDateColumn = "BUYER DATE";
            }
            else if (dataTable.Columns.Contains("SUPPLIER DATE"))
            {
                partyDateColumn = "SUPPLIER DATE";
            }
            string partyDate = DateHelper.FormatDate(dr[partyDateColumn].ToString());
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(partyDate);
            writer.WriteEndElement();

            // Every matching row, drs[0] included, is scanned across all ledger columns. The first
            // row's REF NO is passed only for column 1, so only the party entry of each row can
            // get a bill allocation.
            foreach (DataRow row in drs)
            {
                for (int i = 1; i <= ColumnCount; i++)
                {
                    var reference = (i == 1) ? dr["REF NO"].ToString() : string.Empty;
                    RemotableClass(row, writer, i, reference);
                }
            }
            writer.WriteEndElement();
            writer.WriteEndElement();

        }

        /// <summary>
        /// Consignee state, GSTIN, pin code and place of supply come from
        /// AppInfo.CurrentSelection.Company, not from the row.
        /// </summary>
        private static void AddConsigneeDetails(XmlWriter writer)
        {
            writer.WriteStartElement("CONSIGNEESTATENAME");
            writer.WriteString(AppInfo.CurrentSelection.Company.StateName);
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEEGSTIN");
            writer.WriteString(AppInfo.CurrentSelection.Company.GSTNo);
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEEPINCODE");
            writer.WriteString(AppInfo.CurrentSelection.Company.PinCode);
            writer.WriteEndElement();
            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(AppInfo.CurrentSelection.Company.StateName);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Uses a Suppliers Date column when the table has one and the Date column otherwise,
        /// formatting either through DateHelper.FormatDate.
        /// </summary>
        private string GetReferenceDate(DataRow dr)
        {
            if (dr.Table.Columns.Contains("Suppliers Date"))
            {
                return DateHelper.FormatDate(dr["Suppliers Date"].ToString());
            }
            return DateHelper.FormatDate(dr["Date"].ToString());
        }

        /// <summary>
        /// Writes the entry for column no of one row. Column 1 maps to Party Name, Total and Dr#
        /// Cr#1; column n above 1 maps to Ledger n, Amount n and Dr# Cr#n. It writes nothing when
        /// any of these columns is missing, the amount is empty or the ledger cell is empty.
        /// </summary>
        private void RemotableClass(System.Data.DataRow dr, XmlWriter writer, int no, string reference)
        {
            string ledgerColumn = (no == 1) ? "Party Name" : "Ledger " + no.ToString();
            string amountColumn = (no == 1) ? "Total" : "Amount " + no.ToString();

            if (!dr.Table.Columns.Contains(ledgerColumn))
            {
                return;
            }
            if (!dr.Table.Columns.Contains(amountColumn))
            {
                return;
            }
            string amount = dr[amountColumn].ToString();
            if (string.IsNullOrEmpty(amount))
            {
                return;
            }
            // The Dr/Cr header is the fixed prefix followed by the column number, for example Dr#
            // Cr#3 when no is 3.
            string name = (no == 0) ? string.Empty : no.ToString();
            string vType = "Dr# Cr#" + name;

            if (!dr.Table.Columns.Contains(vType))
            {
                return;
            }
            // ISDEEMEDPOSITIVE is NO for the party column and YES for every later column.
            var isDistinct = (no > 1) ? "YES" : "NO";
            // Only the exact text Cr. counts as credit; Dr., a blank or any other text makes the
            // amount negative. For Amount 3 = 500 and Dr# Cr#3 = Dr., the entry carries -500 with
            // ISDEEMEDPOSITIVE YES.
            var value = (dr[vType].ToString() == "Cr.") ? "YES" : "NO";

            if (value == "NO")
            {
                amount = "-" + amount;
            }

            // Convert.ToString turns DBNull into an empty string, so a DBNull ledger cell is
            // skipped like a blank one.
            if (dr[ledgerColumn] != null && !string.IsNullOrEmpty(Convert.ToString(dr[ledgerColumn])))
            {
                PerfromLedgerRead(dr, dr[ledgerColumn].ToString(), amount, isDistinct, writer, reference);
            }
        }

        /// <summary>
        /// Writes one LEDGERENTRIES.LIST with the signed amount, and reuses the same amount text in
        /// the bill and bank allocations.
        /// </summary>
        private void PerfromLedgerRead(System.Data.DataRow dr, string name, string amount, string isDistinct, XmlWriter writer, string reference)
        {

            writer.WriteStartElement("LEDGERENTRIES.LIST");
            writer.WriteStartElement("REMOVEZEROENTRIES");
            writer.WriteString("NO");
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDistinct);
            writer.WriteEndElement();
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(name);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();
            // Only the column-1 call gets a non-empty reference, so bill allocations appear only
            // on the party entry and only when REF NO is filled.
            if (!string.IsNullOrEmpty(reference))
            {
                writer.WriteStartElement("BILLALLOCATIONS.LIST");
                writer.WriteStartElement("NAME");
                writer.WriteString(reference);
                writer.WriteEndElement();
                writer.WriteStartElement("AMOUNT");
                writer.WriteString(amount);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            // When the option is on, every entry, party and ledger alike, gets a
            // BANKALLOCATIONS.LIST.
            if (_info.IsBankAllocationEnabled)
            {
                CreateBankAllocationTag(writer, dr, amount);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes bank allocation details from the row. DATE, INSTRUMENT DATE, BANK PARTY NAME,
        /// PAYMENT FAVOURING, BANK NAME, BANK DATE, ACCOUNT NUMBER, IFSC CODE, TRANSACTION TYPE and
        /// INSTRUMENT NUMBER must all exist, or the indexer throws.
        /// </summary>
        private void CreateBankAllocationTag(XmlWriter writer, DataRow dr, string amount)
        {
            writer.WriteStartElement("BANKALLOCATIONS.LIST");

            writer.WriteStartElement("DATE");
            writer.WriteString(DateHelper.FormatDate(dr["DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("INSTRUMENTDATE");
            writer.WriteString(DateHelper.FormatDate(dr["INSTRUMENT DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("BANKPARTYNAME");
            writer.WriteString(dr["BANK PARTY NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PAYMENTFAVOURING");
            writer.WriteString(dr["PAYMENT FAVOURING"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BANKNAME");
            writer.WriteString(dr["BANK NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BANKERSDATE");
            writer.WriteString(DateHelper.FormatDate(dr["BANK DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("ACCOUNTNUMBER");
            writer.WriteString(dr["ACCOUNT NUMBER"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("IFSCODE");
            writer.WriteString(dr["IFSC CODE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("TRANSACTIONTYPE");
            writer.WriteString(dr["TRANSACTION TYPE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("INSTRUMENTNUMBER");
            writer.WriteString(dr["INSTRUMENT NUMBER"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
