/*
 * Writes one e-way bill block for an XML voucher from a single DataRow. WriteEWayBillEntry opens
 * EWAYBILLDETAILS.LIST and writes the consignor and consignee addresses through WriteAddress. It
 * then writes the bill fields and a nested TRANSPORTDETAILS.LIST, and closes both elements it
 * opened, so the writer ends at the depth it started at. Every named column must exist in the
 * row's table, because the DataRow indexer throws on an unknown column name. Empty cells are
 * written as empty elements.
 */
using System;
using System.Data;
using System.Xml;

namespace ExcelToTally
{
    public class EWayBillHelper
    {
        public static void WriteEWayBillEntry(XmlWriter writer, DataRow row)
        {
            writer.WriteStartElement("EWAYBILLDETAILS.LIST");
            WriteAddress(writer, "CONSIGNORADDRESS.LIST", "CONSIGNORADDRESS", row, "CONSIGNOR ADDRESS 1", "CONSIGNOR ADDRESS 2");
            WriteAddress(writer, "CONSIGNEEADDRESS.LIST", "CONSIGNEEADDRESS", row, "CONSIGNEE ADDRESS 1", "CONSIGNEE ADDRESS 2");
            // Only the two date fields go through DateHelper.FormatDate; every other value is
            // written as the cell's ToString text, unchanged.
            writer.WriteElementString("BILLDATE", DateHelper.FormatDate(row["EWAY DATE"].ToString()));
            writer.WriteElementString("DOCUMENTTYPE", row["DOCUMENT TYPE"].ToString());
            writer.WriteElementString("CONSIGNEEPINCODE", row["CONSIGNEE PIN CODE"].ToString());
            writer.WriteElementString("BILLNUMBER", row["EWAY BILL NO"].ToString());
            writer.WriteElementString("SUBTYPE", row["SUB TYPE"].ToString());
            writer.WriteElementString("CONSIGNORPLACE", row["CONSIGNOR PLACE"].ToString());
            writer.WriteElementString("CONSIGNORPINCODE", row["CONSIGNOR PIN CODE"].ToString());
            writer.WriteElementString("CONSIGNEEPLACE", row["CONSIGNEE PLACE"].ToString());
            writer.WriteElementString("SHIPPEDFROMSTATE", row["CONSIGNOR ACTUAL STATE"].ToString());
            writer.WriteElementString("SHIPPEDTOSTATE", row["CONSIGNEE ACTUAL STATE"].ToString());

            writer.WriteStartElement("TRANSPORTDETAILS.LIST");
            writer.WriteElementString("DOCUMENTDATE", DateHelper.FormatDate(row["TRANSPORTER DATE"].ToString()));
            writer.WriteElementString("TRANSPORTERID", row["TRANSPORTER ID"].ToString());
            writer.WriteElementString("DOCUMENTNUMBER", row["DOC LADING RR AIRWAY NO"].ToString());
            writer.WriteElementString("TRANSPORTERNAME", row["TRANSPORTER NAME"].ToString());
            writer.WriteElementString("TRANSPORTMODE", row["MODE"].ToString());
            writer.WriteElementString("VEHICLENUMBER", row["VEHICLE NUMBER"].ToString());
            writer.WriteElementString("VEHICLETYPE", row["VEHICLE TYPE"].ToString());
            writer.WriteElementString("DISTANCE", row["DISTANCE IN KM"].ToString());
            // Closes TRANSPORTDETAILS.LIST; the WriteEndElement below closes EWAYBILLDETAILS.LIST,
            // so each end must stay paired with its start.
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a list element holding exactly two children with the same name, one per address
        /// column, even when the second address line is empty.
        /// </summary>
        private static void WriteAddress(XmlWriter writer, string addressElement, string addressElementValue, DataRow row, string add1Header, string add2Header)
        {
            writer.WriteStartElement(addressElement);
            // The attribute has to come before the child elements, because XmlWriter cannot add
            // attributes once element content has started.
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteElementString(addressElementValue, row[add1Header].ToString());
            writer.WriteElementString(addressElementValue, row[add2Header].ToString());
            writer.WriteEndElement();
        }
    }



}
