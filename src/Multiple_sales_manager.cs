/*
 * Turns a DataTable of spreadsheet rows into an XML import fragment: an ENVELOPE with a HEADER and
 * a BODY/IMPORTDATA section holding one voucher for each distinct SL No and Party Name pair.
 * ConvertToXml stores the ExtraInfo, writes the envelope and hands each pair to AddLedgerName.
 * AddLedgerName takes the voucher header from the first matching row, then passes every matching
 * row to AddFields for column positions 1 to ColumnCount. AddFields works out the ledger, amount
 * and sign, and AddLedgerLine writes the entry with its optional inventory, bill, cost-category or
 * bank children. AccountType decides the tags and the sign rules, and _extra must be set by
 * ConvertToXml before any ledger line is written.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ExcelToTally
{
	public class Multiple_sales_manager : AccountWithCount, IAccount
	{
		/// <summary>
		/// Drives every sales, purchase, invoice, journal and cost-centre branch below; the
		/// constructor sets Multiple_sales, and a caller may reassign it before calling
		/// ConvertToXml.
		/// </summary>
		internal AccountType AccountType { get; set; }
		/// <summary>
		/// Set at the start of ConvertToXml and read in AddLedgerLine for the bank-allocation
		/// switch, so ledger lines can only be written after ConvertToXml has stored it.
		/// </summary>
		ExtraInfo _extra;
		bool _IsChequeNumberEnabled = false;

		internal bool IsChequeNumberEnabled
		{
			get { return _IsChequeNumberEnabled; }
			set { _IsChequeNumberEnabled = value; }
		}

		public Multiple_sales_manager()
		{
			this.AccountType = ExcelToTally.AccountType.Multiple_sales;
			// Gives AddLedgerName 20 column positions per row: position 1 reads Party Name/Total,
			// and positions 2 to 20 read Ledger N/Amount N.
			base.ColumnCount = 20;
		}
		public string ConvertToXml(DataTable table, ExtraInfo info)
		{
			_extra = info;

			var settings = new XmlWriterSettings();
			// Fragment conformance with no declaration makes the returned string start directly
			// with the ENVELOPE element.
			settings.ConformanceLevel = ConformanceLevel.Fragment;
			settings.OmitXmlDeclaration = true;
			settings.Indent = true;
			using (StringWriter sw = new StringWriter())
			{
				using (XmlWriter w = XmlWriter.Create(sw, settings))
				{
					w.WriteStartElement("ENVELOPE");
					w.WriteStartElement("HEADER");
					w.WriteStartElement("TALLYREQUEST");
					w.WriteString("Import Data");
					w.WriteEndElement();
					w.WriteEndElement();

					w.WriteStartElement("BODY");
					w.WriteStartElement("IMPORTDATA");
					w.WriteStartElement("REQUESTDESC");
					w.WriteStartElement("REPORTNAME");
					w.WriteString("All Masters");
					w.WriteEndElement();
					// The company tag goes inside REQUESTDESC after REPORTNAME, before REQUESTDESC
					// is closed.
					AccountCommon.AddCompanyTag(w);
					w.WriteEndElement();

					DataView dv = new DataView(table);
					// ToTable with distinct set to true keeps one row per SL No and Party Name
					// combination, so rows (1,A), (1,A), (2,B) yield two vouchers.
					DataTable filtered = dv.ToTable(true, new string[] { "SL No", "Party Name" });

					foreach (var dr in filtered.Rows.Cast<DataRow>())
					{
						w.WriteStartElement("REQUESTDATA");
						// A blank SL No still writes an empty REQUESTDATA element, but no voucher
						// goes inside it.
						if (!string.IsNullOrEmpty(dr[0].ToString()))
						{
							AddLedgerName(dr[0].ToString(), dr[1].ToString(), table, w);
						}
						w.WriteEndElement();
					}

					w.WriteEndElement();
					w.WriteEndElement();
					w.WriteEndElement();
					// Closing flushes the writer so the StringWriter holds the complete fragment
					// before it is read.
					w.Close();
				}
				string s = sw.ToString();

				return s;
			}
		}
		private void AddLedgerName(string slNo, string partyName, DataTable table, XmlWriter w)
		{
			string column = "SL No";

			string op = "=";
			// Single quotes are doubled to escape them in the filter expression, so O'Neil becomes
			// 'O''Neil'; IsNull turns a null Party Name into '' so it matches the empty string
			// that ToString gave for that cell in the distinct table.
			var rows = table.Select("[" + column + "]" + op + "'" + slNo.Replace("'", "''") + "'" + " and IsNull([Party Name], '')" + op + "'" + partyName.Replace("'", "''") + "'");
			// Only the first matching row feeds the header fields; later rows with the same pair
			// add ledger lines only.
			DataRow r = rows[0];
			string VCHTYPE = r["Voucher Select"].ToString();
			string date = DateHelper.FormatDate(r["AUTO DATE"].ToString());
			// The filter has already run, so slNo is free to be reused as the value written to
			// VOUCHERNUMBER.
			slNo = r["VOUCHER No#"].ToString();
			w.WriteStartElement("TALLYMESSAGE");
			w.WriteStartElement("VOUCHER");
			w.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
			w.WriteAttributeString("ACTION", "Create");
			w.WriteAttributeString("VCHTYPE", VCHTYPE);
			// OBJVIEW is added only for the four types listed in SetVoucherView.
			if (SetVoucherView())
			{
				w.WriteAttributeString("OBJVIEW", "Accounting Voucher View");
			}

			w.WriteStartElement("STATENAME");
			w.WriteString(r["STATE"].ToString());
			w.WriteEndElement();

			// BUYER NAME wins when both columns exist; the table needs one of them for the
			// PARTYNAME lookup and, outside purchase types, for BASICBUYERNAME.
			string partyFieldname = string.Empty;
			if (table.Columns.Contains("BUYER NAME"))
			{
				partyFieldname = "BUYER NAME";
			}
			else if (table.Columns.Contains("SUPPLIER NAME"))
			{
				partyFieldname = "SUPPLIER NAME";
			}
			// Purchase vouchers name the selected company as buyer; every other type uses the
			// row's party column.
			if (IsPurchaseAccount())
			{
				w.WriteStartElement("BASICBUYERNAME");
				w.WriteString(AppInfo.CurrentSelection.CompanyName);
				w.WriteEndElement();
			}
			else
			{
				w.WriteStartElement("BASICBUYERNAME");
				w.WriteString(r[partyFieldname].ToString());
				w.WriteEndElement();
			}

			// ADDRESS 1 to 4 are written here and again below as BASICBUYERADDRESS entries.
			w.WriteStartElement("ADDRESS.LIST");
			w.WriteAttributeString("TYPE", "String");
			w.WriteStartElement("ADDRESS");
			w.WriteString(r["ADDRESS 1"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("ADDRESS");
			w.WriteString(r["ADDRESS 2"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("ADDRESS");
			w.WriteString(r["ADDRESS 3"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("ADDRESS");
			w.WriteString(r["ADDRESS 4"].ToString());
			w.WriteEndElement();
			w.WriteEndElement();

			w.WriteStartElement("GSTREGISTRATIONTYPE");
			w.WriteString(r["GST REGN TYPE"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("STATENAME");
			w.WriteString(r["STATE"].ToString());
			w.WriteEndElement();

			w.WriteStartElement("COUNTRYOFRESIDENCE");
			w.WriteString(r["COUNTRY"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("PARTYPINCODE");
			w.WriteString(r["PINCODE"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("PARTYGSTIN");
			w.WriteString(r["GSTIN"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("PARTYNAME");
			w.WriteString(r[partyFieldname].ToString());
			w.WriteEndElement();
			w.WriteStartElement("PLACEOFSUPPLY");
			w.WriteString(r["PLACE OF SUPPLY"].ToString());
			w.WriteEndElement();

			w.WriteStartElement("BASICBUYERADDRESS.LIST");
			w.WriteAttributeString("TYPE", "String");
			w.WriteStartElement("BASICBUYERADDRESS");
			w.WriteString(r["ADDRESS 1"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("BASICBUYERADDRESS");
			w.WriteString(r["ADDRESS 2"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("BASICBUYERADDRESS");
			w.WriteString(r["ADDRESS 3"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("BASICBUYERADDRESS");
			w.WriteString(r["ADDRESS 4"].ToString());
			w.WriteEndElement();

			// Closes BASICBUYERADDRESS.LIST.
			w.WriteEndElement();

			w.WriteStartElement("DATE");
			w.WriteString(date);
			w.WriteEndElement();

			// Taken from Suppliers Date when that column exists, otherwise from Date.
			var referenceDate = GetReferenceDate(r);
			w.WriteStartElement("REFERENCEDATE");
			w.WriteString(referenceDate);
			w.WriteEndElement();

			w.WriteStartElement("NARRATION");
			w.WriteString(r["Narration"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("VOUCHERTYPENAME");
			w.WriteString(VCHTYPE);
			w.WriteEndElement();

			w.WriteStartElement("AUTOCOSTLEVEL");
			w.WriteString(r["COST CENTRE CLASS"].ToString());
			w.WriteEndElement();

			w.WriteStartElement("REFERENCE");
			w.WriteString(r["REF NO"].ToString());
			w.WriteEndElement();

			// Purchase consignee details come from the selected company. Sales consignee details
			// use the row's place of supply, GSTIN and pincode.
			if (IsPurchaseAccount())
			{
				PurchaseConsignee(w);
			}
			else if(IsSalesAccount())
			{
				SaleConsignee(w, r);
			}

			// Invoice types add these two tags, and AddLedgerLine also switches to
			// LEDGERENTRIES.LIST for them.
			if (is_as_invoice())
			{
				w.WriteStartElement("ISINVOICE");
				w.WriteString("Yes");
				w.WriteEndElement();

				w.WriteStartElement("PERSISTEDVIEW");
				w.WriteString("Invoice Voucher View");
				w.WriteEndElement();
			}

			w.WriteStartElement("VOUCHERNUMBER");
			w.WriteString(slNo);
			w.WriteEndElement();

			// An empty return number is written first, and sales and purchase types add a second,
			// filled one below.
			w.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
			w.WriteString("");
			w.WriteEndElement();

			w.WriteStartElement("PARTYLEDGERNAME");
			w.WriteString(r["PARTY NAME"].ToString());
			w.WriteEndElement();

			// Sales types take the return date and number from SUPPLIERS DATE and DEBIT NOTE NO,
			// purchase types from BUYERS DATE and CREDIT NOTE NO; other types write neither.
			if (IsSalesAccount())
			{
				w.WriteStartElement("VATPARTYTRANSRETURNDATE");
				w.WriteString(DateHelper.FormatDate(r["SUPPLIERS DATE"].ToString()));
				w.WriteEndElement();

				w.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
				w.WriteString(r["DEBIT NOTE NO"].ToString());
				w.WriteEndElement();
			}
			else if (IsPurchaseAccount())
			{
				w.WriteStartElement("VATPARTYTRANSRETURNDATE");
				w.WriteString(DateHelper.FormatDate(r["BUYERS DATE"].ToString()));
				w.WriteEndElement();

				w.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
				w.WriteString(r["CREDIT NOTE NO"].ToString());
				w.WriteEndElement();
			}

			w.WriteStartElement("GSTNATUREOFRETURN");
			w.WriteString(r["REASON"].ToString());
			w.WriteEndElement();

			w.WriteStartElement("EFFECTIVEDATE");
			w.WriteString(DataManager.GetEffectiveDate(table, r));
			w.WriteEndElement();

			// BUYER DATE wins over SUPPLIER DATE; one of them must exist for the second
			// REFERENCEDATE below.
			string mainDateFieldName = string.Empty;
			if (table.Columns.Contains("BUYER DATE"))
			{
				mainDateFieldName = "BUYER DATE";
			}
			else if (table.Columns.Contains("SUPPLIER DATE"))
			{
				mainDateFieldName = "SUPPLIER DATE";
			}

			var date2 = DateHelper.FormatDate(r[mainDateFieldName].ToString());

			w.WriteStartElement("REFERENCEDATE");
			w.WriteString(date2);
			w.WriteEndElement();

			// Each matched row gives up to ColumnCount ledger lines, so two rows make 40 AddFields
			// calls; only position 1 gets the first row's REF NO as its bill reference.
			foreach (var dr in rows)
			{   
				for (int j = 1; j <= ColumnCount; j++)
				{
					string reference = j == 1 ? r["REF NO"].ToString() : string.Empty;
					AddFields(dr, w, j, reference);
				}
			}

			w.WriteEndElement();
			w.WriteEndElement();
		}

		/// <summary>
		/// Purchase consignee state, GSTIN and pincode come from the selected company, and its
		/// state is also used as the place of supply.
		/// </summary>
		static void PurchaseConsignee(XmlWriter w)
		{
			w.WriteStartElement("CONSIGNEESTATENAME");
			w.WriteString(AppInfo.CurrentSelection.Company.StateName);
			w.WriteEndElement();

			w.WriteStartElement("CONSIGNEEGSTIN");
			w.WriteString(AppInfo.CurrentSelection.Company.GSTNo);
			w.WriteEndElement();

			w.WriteStartElement("CONSIGNEEPINCODE");
			w.WriteString(AppInfo.CurrentSelection.Company.PinCode);
			w.WriteEndElement();

			w.WriteStartElement("PLACEOFSUPPLY");
			w.WriteString(AppInfo.CurrentSelection.Company.StateName);
			w.WriteEndElement();
		}

		/// <summary>
		/// The row's PLACE OF SUPPLY serves as both the consignee state and the place of supply.
		/// </summary>
		static void SaleConsignee(XmlWriter w, DataRow r)
		{
			w.WriteStartElement("CONSIGNEESTATENAME");
			w.WriteString(r["PLACE OF SUPPLY"].ToString());
			w.WriteEndElement();

			w.WriteStartElement("CONSIGNEEGSTIN");
			w.WriteString(r["GSTIN"].ToString());
			w.WriteEndElement();

			w.WriteStartElement("CONSIGNEEPINCODE");
			w.WriteString(r["PINCODE"].ToString());
			w.WriteEndElement();

			w.WriteStartElement("PLACEOFSUPPLY");
			w.WriteString(r["PLACE OF SUPPLY"].ToString());
			w.WriteEndElement();
		}
		/// <summary>
		/// True for the constructor's default type and for the two sales-side invoice types.
		/// </summary>
		private bool IsSalesAccount()
		{
			if (AccountType == AccountType.Multiple_sales ||
				AccountType == AccountType.Multiple_sales_as_invoice ||
				AccountType == AccountType.Debit_note_multiple_as_invoice)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// True for the three purchase-side types; a type can also be neither sales nor purchase,
		/// and then no consignee or return fields are written.
		/// </summary>
		private bool IsPurchaseAccount()
		{
			if (AccountType == AccountType.Multiple_purchase ||
				AccountType == AccountType.Multiple_purchase_as_invoice ||
				AccountType == AccountType.Credit_note_multiple_as_invoice
				)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Also includes the two journal inventory types, which are neither sales nor purchase.
		/// </summary>
		private bool SetVoucherView()
		{
			if (AccountType == AccountType.Multiple_sales ||
				AccountType == AccountType.Multiple_purchase ||
				AccountType == AccountType.Journal_sales_inventory ||
				AccountType == AccountType.Journal_purchase_inventory
				)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The four invoice types; these also get their own sign rules in AddFields.
		/// </summary>
		private bool is_as_invoice()
		{
			if (AccountType == AccountType.Multiple_purchase_as_invoice ||
				AccountType == AccountType.Credit_note_multiple_as_invoice ||
				AccountType == AccountType.Multiple_sales_as_invoice ||
				AccountType == AccountType.Debit_note_multiple_as_invoice)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Lets a Suppliers Date column override the plain Date column as the source of the
		/// reference date.
		/// </summary>
		private string GetReferenceDate(DataRow r)
		{
			if (r.Table.Columns.Contains("Suppliers Date"))
			{
				return DateHelper.FormatDate((r["Suppliers Date"].ToString())); ;
			}
			return DateHelper.FormatDate(r["Date"].ToString());
		}
		/// <summary>
		/// Position 1 maps to Party Name, Total and the Dr# Cr#1 column, and position n maps to
		/// Ledger n, Amount n and Dr# Cr#n; a missing column or an empty amount skips that position
		/// without output.
		/// </summary>
		private void AddFields(DataRow dr, XmlWriter w, int count, string reference)
		{
			string partyNameFieldName = string.Empty;
			string amountFieldName = string.Empty;
			if (count == 1)
			{
				partyNameFieldName = "Party Name";
				amountFieldName = "Total";
			}
			else
			{
				partyNameFieldName = "Ledger " + count.ToString();
				amountFieldName = "Amount " + count.ToString();
			}


			if (!dr.Table.Columns.Contains(partyNameFieldName))
			{
				return;
			}

			if (!dr.Table.Columns.Contains(amountFieldName))
			{
				return;
			}

			var amount = dr[amountFieldName].ToString();


			if (string.IsNullOrEmpty(amount))
			{
				return;
			}

			var joiner = (count == 0) ? string.Empty : count.ToString();
			var colName = "Dr# Cr#" + joiner;

			if (!dr.Table.Columns.Contains(colName))
			{
				return;
			}

			var ISDEEMEDPOSITIVE = string.Empty;

			// Purchase invoice types: position 1 is not deemed positive, later positions are, and
			// any amount whose marker is not exactly "Cr." is negated. For example, Amount 2 = 500
			// marked Dr. gives YES and -500.
			if (AccountType == AccountType.Multiple_purchase_as_invoice ||
				AccountType == AccountType.Credit_note_multiple_as_invoice)
			{
				ISDEEMEDPOSITIVE = (count > 1) ? "YES" : "NO";

				var isCredit = (dr[colName].ToString() == "Cr.") ? "YES" : "NO";

				if (isCredit == "NO")
				{
					amount = "-" + amount;
				}
			}
			else if (AccountType == AccountType.Multiple_sales_as_invoice ||
				 AccountType == AccountType.Debit_note_multiple_as_invoice)
			{
				// Sales invoice types: position 1 is deemed positive, later positions are not, and
				// only amounts marked exactly "Dr." are negated. For example, Total = 1180 marked
				// Dr. gives YES and -1180.
				ISDEEMEDPOSITIVE = (count > 1) ? "NO" : "YES";

				var isDebit = (dr[colName].ToString() == "Dr.") ? "NO" : "YES";

				if (isDebit == "NO")
				{
					amount = "-" + amount;
				}
			}
			else
			{
				// Other types take the deemed-positive flag straight from a "Dr." marker and
				// negate those amounts, so 300 marked Cr. stays NO and 300.
				ISDEEMEDPOSITIVE = (dr[colName].ToString() == "Dr.") ? "YES" : "NO";

				if (ISDEEMEDPOSITIVE == "YES")
				{
					amount = "-" + amount;
				}
			}

			// An empty ledger name drops the line even though its amount and sign were already
			// worked out.
			if (dr[partyNameFieldName] != null && !string.IsNullOrEmpty(Convert.ToString(dr[partyNameFieldName])))
			{
				AddLedgerLine(dr, dr[partyNameFieldName].ToString(), amount, ISDEEMEDPOSITIVE, w, reference);
			}
		}
		/// <summary>
		/// Writes one ledger entry holding the flag, ledger name and amount, followed by its
		/// optional allocation children, and closes the entry at the end.
		/// </summary>
		private void AddLedgerLine(DataRow r, string ledger, string amount, string positiveOrDeemed, XmlWriter w, string reference)
		{
			if (is_as_invoice())
			{
				w.WriteStartElement("LEDGERENTRIES.LIST");
			}
			else
			{
				w.WriteStartElement("ALLLEDGERENTRIES.LIST");
			}
			w.WriteStartElement("REMOVEZEROENTRIES");
			w.WriteString("NO");
			w.WriteEndElement();

			w.WriteStartElement("ISDEEMEDPOSITIVE");
			w.WriteString(positiveOrDeemed);
			w.WriteEndElement();

			w.WriteStartElement("LEDGERNAME");
			w.WriteString(ledger);
			w.WriteEndElement();

			w.WriteStartElement("AMOUNT");
			w.WriteString(amount);
			w.WriteEndElement();

			// Journal inventory types get an inventory allocation instead of a bill allocation;
			// other types get a bill allocation only when a reference is passed, which happens for
			// position 1 only.
			if (AccountType == AccountType.Journal_purchase_inventory || AccountType == AccountType.Journal_sales_inventory)
			{
				AddInventory(w, r, amount, positiveOrDeemed);
			}
			else if (!string.IsNullOrEmpty(reference))
			{
				w.WriteStartElement("BILLALLOCATIONS.LIST");
				w.WriteStartElement("NAME");
				w.WriteString(reference);
				w.WriteEndElement();
				w.WriteStartElement("AMOUNT");
				w.WriteString(amount);
				w.WriteEndElement();
				w.WriteEndElement();
			}

			// Cost-centre types add a category allocation that carries the same amount and sign as
			// the entry.
			if (AccountType == AccountType.Cost_centre_purchase || AccountType == AccountType.Cost_centre_sales)
			{
				AddCostCategory(w, r, amount, positiveOrDeemed);
			}

			// The flag comes from the ExtraInfo stored by ConvertToXml, so this needs ConvertToXml
			// to have run first.
			if (_extra.IsBankAllocationEnabled)
			{
				UpdateBankAllocations(w, r, amount);
			}

			w.WriteEndElement();
		}

		/// <summary>
		/// Reads the Cost Category and Cost Centre columns of the same row that produced the ledger
		/// line.
		/// </summary>
		private void AddCostCategory(XmlWriter w, DataRow r, string amount, string positiveOrDeemed)
		{
			w.WriteStartElement("CATEGORYALLOCATIONS.LIST");
			w.WriteStartElement("CATEGORY");
			w.WriteString(r["Cost Category"].ToString());
			w.WriteEndElement();

			w.WriteStartElement("ISDEEMEDPOSITIVE");
			w.WriteString(positiveOrDeemed);
			w.WriteEndElement();

			w.WriteStartElement("COSTCENTREALLOCATIONS.LIST");
			w.WriteStartElement("NAME");
			w.WriteString(r["Cost Centre"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("AMOUNT");
			w.WriteString(amount);
			w.WriteEndElement();
			w.WriteEndElement();
			w.WriteEndElement();
		}

		/// <summary>
		/// Each bank field is copied from a column of the row, and the three date columns pass
		/// through DateHelper.FormatDate.
		/// </summary>
		private void UpdateBankAllocations(XmlWriter w, DataRow r, string amount)
		{
			w.WriteStartElement("BANKALLOCATIONS.LIST");
			w.WriteStartElement("DATE");
			w.WriteString(DateHelper.FormatDate(r["DATE"].ToString()));
			w.WriteEndElement();
			w.WriteStartElement("INSTRUMENTDATE");
			w.WriteString(DateHelper.FormatDate(r["INSTRUMENT DATE"].ToString()));
			w.WriteEndElement();
			w.WriteStartElement("BANKPARTYNAME");
			w.WriteString(r["BANK PARTY NAME"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("PAYMENTFAVOURING");
			w.WriteString(r["PAYMENT FAVOURING"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("BANKNAME");
			w.WriteString(r["BANK NAME"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("BANKERSDATE");
			w.WriteString(DateHelper.FormatDate(r["BANK DATE"].ToString()));
			w.WriteEndElement();
			w.WriteStartElement("ACCOUNTNUMBER");
			w.WriteString(r["ACCOUNT NUMBER"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("IFSCODE");
			w.WriteString(r["IFSC CODE"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("TRANSACTIONTYPE");
			w.WriteString(r["TRANSACTION TYPE"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("INSTRUMENTNUMBER");
			w.WriteString(r["INSTRUMENT NUMBER"].ToString());
			w.WriteEndElement();
			w.WriteStartElement("AMOUNT");
			w.WriteString(amount);
			w.WriteEndElement();
			w.WriteEndElement();
		}

		/// <summary>
		/// Uses the RATE column when present and otherwise RATE1; QTY fills both the actual and the
		/// billed quantity.
		/// </summary>
		private void AddInventory(XmlWriter w, DataRow r, string amount, string positiveOrDeemed)
		{
			string ratefieldName = string.Empty;
			if (r.Table.Columns.Contains("RATE"))
			{
				ratefieldName = "RATE";
			}
			else
			{
				ratefieldName = "RATE1";
			}
			var rate = r[ratefieldName].ToString();

			w.WriteStartElement("INVENTORYALLOCATIONS.LIST");

			w.WriteStartElement("STOCKITEMNAME");
			w.WriteString(r["ITEM NAME"].ToString());
			w.WriteEndElement();

			w.WriteStartElement("ISDEEMEDPOSITIVE");
			w.WriteString(positiveOrDeemed);
			w.WriteEndElement();

			w.WriteStartElement("RATE");
			w.WriteString(rate);
			w.WriteEndElement();

			w.WriteStartElement("AMOUNT");
			w.WriteString(amount);
			w.WriteEndElement();

			w.WriteStartElement("ACTUALQTY");
			w.WriteString(r["QTY"].ToString());
			w.WriteEndElement();

			w.WriteStartElement("BILLEDQTY");
			w.WriteString(r["QTY"].ToString());
			w.WriteEndElement();

			// This nested bill allocation is written with empty godown, batch, amount and quantity
			// values.
			w.WriteStartElement("BILLALLOCATIONS.LIST");

			w.WriteStartElement("GODOWNNAME");
			w.WriteString(string.Empty);
			w.WriteEndElement();

			w.WriteStartElement("BATCHNAME");
			w.WriteString(string.Empty);
			w.WriteEndElement();

			w.WriteStartElement("AMOUNT");
			w.WriteString(string.Empty);
			w.WriteEndElement();

			w.WriteStartElement("ACTUALQTY");
			w.WriteString(string.Empty);
			w.WriteEndElement();

			w.WriteStartElement("BILLEDQTY");
			w.WriteString(string.Empty);
			w.WriteEndElement();

			w.WriteEndElement();

			w.WriteEndElement();
		}
	}
}
