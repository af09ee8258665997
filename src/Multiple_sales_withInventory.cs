/*
 * Writes invoice dispatch and order details from one DataRow into an XmlWriter, and defines two
 * Multiple_sales_manager variants for cost-centre purchase and sales. WriteReceipt must be called
 * while the caller has an element open. Every start element it writes is closed again, so the
 * writer ends at the same depth it started. The row must contain every column named below, because
 * a missing name makes the DataRow indexer throw. Empty (DBNull) cells become empty elements.
 */
using System.Data;
using System.Xml;

namespace ExcelToTally
{
    public class WithInventoryHelper
    {
        public static void WriteReceipt(XmlWriter writer, DataRow row)
        {
            // The delivery-note list holds shipping date, delivery note, document, dispatch,
            // destination, carrier, LR, vehicle, payment mode, a reference from DESC 1, and a
            // nested terms list.
            writer.WriteStartElement("INVOICEDELNOTES.LIST");
            writer.WriteStartElement("BASICSHIPPINGDATE");
            writer.WriteString(DateHelper.FormatDate(row["RECEIPT DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("BASICSHIPDELIVERYNOTE");
            writer.WriteString(row["RECEIPT NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICSHIPDOCUMENTNO");
            writer.WriteString(row["DOCUMENT NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICSHIPPEDBY");
            writer.WriteString(row["DISPATCHED THROUGH"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICFINALDESTINATION");
            writer.WriteString(row["DESTINATION"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("EICHECKPOST");
            writer.WriteString(row["CARRIER NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BILLOFLADINGNO");
            writer.WriteString(row["LR NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICSHIPVESSELNO");
            writer.WriteString(row["MOTOR VEHICLE NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICDUEDATEOFPYMT");
            writer.WriteString(row["MODE OF PAYMENT"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("OTHERREFERENCES");
            writer.WriteString(row["DESC 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICORDERTERMS.LIST");
            writer.WriteStartElement("BASICORDERTERMS");
            writer.WriteString(row["TERMS OF DELIVERY"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

            // The order list holds only the order date and order number.
            writer.WriteStartElement("INVOICEORDERLIST.LIST");
            writer.WriteStartElement("BASICORDERDATE");
            writer.WriteString(DateHelper.FormatDate(row["ORDER DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("BASICPURCHASEORDERNO");
            writer.WriteString(row["ORDER NO"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement(); // INVOICEORDERLIST.LIST
            // From here on, elements are written straight into the caller's open element rather
            // than inside a list. Several values already written inside INVOICEDELNOTES.LIST are
            // repeated, such as terms, LR number, carrier, dispatch, document, destination,
            // vehicle, and payment mode.
            writer.WriteStartElement("BASICORDERTERMS.LIST");
            writer.WriteStartElement("BASICORDERTERMS");
            writer.WriteString(row["TERMS OF DELIVERY"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            // The LR date is written only at this outer level, not inside the delivery-note list.
            writer.WriteStartElement("BILLOFLADINGDATE");
            writer.WriteString(DateHelper.FormatDate(row["LR DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("BILLOFLADINGNO");
            writer.WriteString(row["LR NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("EICHECKPOST");
            writer.WriteString(row["CARRIER NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICSHIPPEDBY");
            writer.WriteString(row["DISPATCHED THROUGH"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICSHIPDOCUMENTNO");
            writer.WriteString(row["DOCUMENT NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICFINALDESTINATION");
            writer.WriteString(row["DESTINATION"].ToString());
            writer.WriteEndElement();
            // OTHER REFERENCES feeds BASICORDERREF, while DESC 1 feeds OTHERREFERENCES in the
            // delivery-note list above.
            writer.WriteStartElement("BASICORDERREF");
            writer.WriteString(row["OTHER REFERENCES"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICSHIPVESSELNO");
            writer.WriteString(row["MOTOR VEHICLE NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICDUEDATEOFPYMT");
            writer.WriteString(row["MODE OF PAYMENT"].ToString());
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// These assignments run after the Multiple_sales_manager constructor, so they replace any
    /// values it set. Purchase uses 20 for ColumnCount.
    /// </summary>
    public class Cost_centre_purchase_manager : Multiple_sales_manager
    {
        public Cost_centre_purchase_manager()
        {
            ColumnCount = 20;
            IsValidationRequired = true;
            AccountType = AccountType.Cost_centre_purchase;
        }
    }

    public class Cost_centre_sales_manager : Multiple_sales_manager
    {
        public Cost_centre_sales_manager()
        {
            // Sales uses 30 for ColumnCount. Apart from that and the account type, its settings
            // match the purchase variant.
            ColumnCount = 30;
            IsValidationRequired = true;
            AccountType = AccountType.Cost_centre_sales;
        }
    }
}
