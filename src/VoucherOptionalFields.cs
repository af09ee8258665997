/*
 * Lists the optional column mappings that a voucher import may fill. Each mapping is built by
 * FieldMappings.Optional from an upper-case column name, a readable label and any number of
 * lower-case alternative names. ForAllVouchers yields header identity, party and e-invoice fields,
 * plus the reason and a profile-derived note-number field for profiles that are not return notes.
 * ForItemVouchers adds consignee, description, dispatch, order and shipping fields, and
 * OtherLedgers yields twelve ledger-and-amount pairs. DateColumns names the mappings whose values
 * are dates. All three methods are lazy iterators, so each enumeration runs the Optional calls
 * again.
 */
using System.Collections.Generic;

namespace ExcelToTally
{
    /// <summary>
    /// The optional columns, written only when a voucher provides them.
    /// </summary>
    public static class VoucherOptionalFields
    {
        /// <summary>
        /// The optional columns that carry dates.
        /// </summary>
        public static readonly string[] DateColumns =
        {
            "SUPPLIER DATE", "BUYERS DATE", "RECEIPT DATE", "LR DATE", "ORDER DATE", "DATE1", "ACK DATE"
        };

        /// <summary>
        /// Identity and party details of a voucher header. A return note ends
        /// after the place details; any other voucher adds the reason and its
        /// note number.
        /// </summary>
        public static IEnumerable<FieldMapping> ForAllVouchers(VoucherProfile profile)
        {
            yield return FieldMappings.Optional("COUNTRY", "Country", "country");
            yield return FieldMappings.Optional(
                "GST REGN TYPE", "GST registration type",
                "registration type", "regn type", "gst type");
            // SUPPLIER DATE and BUYERS DATE, like ACK DATE further down, are among the names
            // listed in DateColumns.
            yield return FieldMappings.Optional(
                "SUPPLIER DATE", "Reference date",
                "supplier date", "supplier invoice date", "reference date", "ref date");
            yield return FieldMappings.Optional(
                "BUYERS DATE", "Original bill date",
                "buyers date", "buyer date", "original bill date", "original invoice date");
            yield return FieldMappings.Optional("COST CENTRE", "Cost centre", "cost centre", "cost center");
            yield return FieldMappings.Optional("COST CATEGORY", "Cost category", "cost category");
            yield return FieldMappings.Optional(
                "COST CENTRE CLASS", "Cost centre class", "cost centre class", "cost center class");
            yield return FieldMappings.Optional("ADDRESS 3", "Address line 3", "address 3", "address line 3");
            yield return FieldMappings.Optional("ADDRESS 4", "Address line 4", "address 4", "address line 4");
            yield return FieldMappings.Optional(
                "GSTREGISTRATION", "GST registration of the company",
                "gst registration", "company gst registration");
            // TYPE gets only a label and no lower-case alternatives, unlike the mappings around
            // it.
            yield return FieldMappings.Optional("TYPE", "Type");
            yield return FieldMappings.Optional("ACK NO", "E-invoice ack number", "ack no", "ack number", "acknowledgement number");
            yield return FieldMappings.Optional("ACK DATE", "E-invoice ack date", "ack date", "acknowledgement date");
            yield return FieldMappings.Optional("IRN", "IRN", "irn no", "irn number", "e invoice irn");
            yield return FieldMappings.Optional("BILL TO PLACE", "Bill to place", "bill to place");
            yield return FieldMappings.Optional("SHIP TO PLACE", "Ship to place", "ship to place");

            // The yield break ends the iterator here. A return-note profile therefore gets neither
            // REASON nor the note-number mapping, and its NoteNumberColumn and NoteLabel are never
            // read.
            if (profile.IsReturnNote)
            {
                yield break;
            }

            yield return FieldMappings.Optional("REASON", "Reason", "reason");

            // The column name comes from the profile, and the label and alternatives are built
            // from NoteLabel. With a NoteLabel of, say, "Debit note", the label is "Debit note
            // number" and the alternatives are "debit note no" and "debit note number". ToLower
            // uses the current culture.
            yield return FieldMappings.Optional(
                profile.NoteNumberColumn, profile.NoteLabel + " number",
                profile.NoteLabel.ToLower() + " no", profile.NoteLabel.ToLower() + " number");
        }

        /// <summary>
        /// The consignee, description, receipt, dispatch and order details of an
        /// item voucher.
        /// </summary>
        public static IEnumerable<FieldMapping> ForItemVouchers()
        {
            yield return FieldMappings.Optional("DISC %", "Discount %", "discount percent", "disc percent", "discount rate");
            yield return FieldMappings.Optional("CONSIGNEE", "Consignee name", "consignee");
            yield return FieldMappings.Optional("CADDRESS 1", "Consignee address 1", "consignee address", "shipping address", "ship to address");
            yield return FieldMappings.Optional("CADDRESS 2", "Consignee address 2", "consignee address 2", "shipping address 2");
            yield return FieldMappings.Optional("CSTATE", "Consignee state", "consignee state", "ship to state");
            yield return FieldMappings.Optional("CGSTIN", "Consignee GST number", "consignee gstin", "ship to gstin");
            yield return FieldMappings.Optional("CPINCODE", "Consignee pincode", "consignee pincode", "consignee pin");
            // This yields five description mappings, DESC 1 to DESC 5, each with "desc n" and
            // "description n" as alternatives.
            for (int i = 1; i <= 5; i++)
            {
                yield return FieldMappings.Optional(
                    "DESC " + i, "Description " + i, "desc " + i, "description " + i);
            }
            yield return FieldMappings.Optional("RECEIPT NO", "Receipt number", "receipt no", "receipt number", "grn no");
            // RECEIPT DATE here, with LR DATE, ORDER DATE and DATE1 below, are the item-voucher
            // names in DateColumns. Keep that array in step when a date mapping is added or
            // renamed.
            yield return FieldMappings.Optional("RECEIPT DATE", "Receipt date", "receipt date", "grn date");
            yield return FieldMappings.Optional("DOCUMENT NO", "Document number", "document no", "document number");
            yield return FieldMappings.Optional("DISPATCHED THROUGH", "Dispatched through", "dispatched through", "dispatch through");
            yield return FieldMappings.Optional("DESTINATION", "Destination", "destination");
            yield return FieldMappings.Optional("CARRIER NAME", "Carrier name", "carrier name", "transporter");
            yield return FieldMappings.Optional("LR NO", "LR number", "lr no", "lr number", "lorry receipt");
            yield return FieldMappings.Optional("LR DATE", "LR date", "lr date");
            yield return FieldMappings.Optional("MOTOR VEHICLE NO", "Vehicle number", "vehicle no", "vehicle number", "motor vehicle");
            yield return FieldMappings.Optional("ORDER NO", "Order number", "order no", "order number");
            yield return FieldMappings.Optional("ORDER DATE", "Order date", "order date");
            yield return FieldMappings.Optional("MODE OF PAYMENT", "Mode of payment", "mode of payment", "payment mode");
            yield return FieldMappings.Optional("OTHER REFERENCES", "Other references", "other reference");
            yield return FieldMappings.Optional("TERMS OF DELIVERY", "Terms of delivery", "terms of delivery", "delivery terms");
            yield return FieldMappings.Optional("SHIPPING BILL NO", "Shipping bill number", "shipping bill no", "shipping bill number");
            // DATE1 is the column name used for the shipping bill date; only its label and
            // alternative say so.
            yield return FieldMappings.Optional("DATE1", "Shipping bill date", "shipping bill date");
            yield return FieldMappings.Optional("PORT CODE", "Port code", "port code");
        }

        /// <summary>
        /// The twelve other ledger slots, each a ledger name and its amount.
        /// </summary>
        public static IEnumerable<FieldMapping> OtherLedgers()
        {
            // Slots 0 to 11 pass column numbers 7 to 18 to VoucherFields and use alias numbers 4
            // to 15. For example, slot 0 passes 7 to both Ledger and AmountAt, with alternatives
            // "ledger 4" and "other ledger 1" for the name and "amount 4" for the amount.
            for (int slot = 0; slot < 12; slot++)
            {
                int ledgerColumn = 7 + slot, amountSlot = 4 + slot;
                int header = slot + 1;
                yield return FieldMappings.Optional(
                    VoucherFields.Ledger(ledgerColumn), "Other ledger " + header, "ledger " + amountSlot,
                    "other ledger " + header);
                // The amount shares its ledger's column number and is marked with AsAmount. Each
                // slot yields the name first and then the amount, giving 24 mappings in all.
                yield return FieldMappings.Optional(
                    VoucherFields.AmountAt(ledgerColumn), "Other ledger " + header + " amount",
                    "amount " + amountSlot, "other ledger " + header + " amount").AsAmount();
            }
        }
    }
}
