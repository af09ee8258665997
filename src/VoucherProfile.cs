/*
 * Describes each voucher type the app can generate as a fixed profile of column names, ledger
 * names and Dr./Cr. signs, keyed by account type. The four base profiles are built first, and
 * ForItems clones each into an item-bearing variant that sets HasItems and adds item header words
 * to its signature list. Callers reach the eight profiles only through All() or For(), which both
 * read the static Profiles list. VoucherFields holds the column names shared by all types and the
 * numbering of ledger slots, with helpers that build slot-numbered column headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// The wording, party column, ledgers and signs of each voucher type the
    /// app can generate.  A profile says which sign the party takes and which
    /// the lines take.
    /// </summary>
    public class VoucherProfile
    {
        public const string DebitFlag = "Dr.";
        public const string CreditFlag = "Cr.";

        /// <summary>
        /// All four base profiles take this round-off limit, and ForItems keeps it through the
        /// clone.
        /// </summary>
        const decimal DefaultRoundOffLimit = 1;

        /// <summary>
        /// ForItems appends these to a base profile's signature words, so item sheets carry the
        /// base words plus these four.
        /// </summary>
        static readonly string[] ItemHeaderWords =
            { "item", "product", "qty", "hsn" };

        /// <summary>
        /// For a purchase the party is credited and each line is debited, against the Purchase
        /// ledger in Purchase Accounts with input tax.
        /// </summary>
        static readonly VoucherProfile Purchase = new VoucherProfile
        {
            AccountType = AccountType.Multiple_purchase_as_invoice,
            Subject = "Purchase bills",
            VoucherType = "Purchase",
            PartyLabel = "Supplier name",
            PartyNameColumn = VoucherFields.SupplierName,
            NoteNumberColumn = "CREDIT NOTE NO",
            PartySign = CreditFlag,
            LineSign = DebitFlag,
            BaseLedgerLabel = "Purchase ledger",
            BaseLedgerName = "Purchase",
            BaseLedgerGroup = "Purchase Accounts",
            TaxLedgerHint = "input",
            RoundOffLimit = DefaultRoundOffLimit,
            NoteLabel = "Credit note",
            SignatureWords = new List<string>
            {
                "supplier", "purchase", "gstin of supplier", "taxable", "invoice"
            }
        };

        /// <summary>
        /// Mirrors Purchase: the party is debited and the lines credited, against the Sales ledger
        /// with output tax.
        /// </summary>
        static readonly VoucherProfile Sales = new VoucherProfile
        {
            AccountType = AccountType.Multiple_sales_as_invoice,
            Subject = "Sales invoices",
            VoucherType = "Sales",
            PartyLabel = "Customer name",
            PartyNameColumn = "BUYER NAME",
            NoteNumberColumn = "DEBIT NOTE NO",
            PartySign = DebitFlag,
            LineSign = CreditFlag,
            BaseLedgerLabel = "Sales ledger",
            BaseLedgerName = "Sales",
            BaseLedgerGroup = "Sales Accounts",
            TaxLedgerHint = "output",
            RoundOffLimit = DefaultRoundOffLimit,
            NoteLabel = "Debit note",
            SignatureWords = new List<string>
            {
                "customer", "buyer", "sales", "taxable", "invoice"
            }
        };

        /// <summary>
        /// A return note with the same signs as Purchase (party Cr., lines Dr.), but it posts to
        /// Sales Return under Sales Accounts with output tax.
        /// </summary>
        static readonly VoucherProfile CreditNote = new VoucherProfile
        {
            AccountType = AccountType.Credit_note_multiple_as_invoice,
            Subject = "Credit notes",
            VoucherType = "Credit Note",
            PartyLabel = "Customer name",
            PartyNameColumn = "BUYER NAME",
            NoteNumberColumn = "CREDIT NOTE NO",
            PartySign = CreditFlag,
            LineSign = DebitFlag,
            BaseLedgerLabel = "Sales returns ledger",
            BaseLedgerName = "Sales Return",
            BaseLedgerGroup = "Sales Accounts",
            TaxLedgerHint = "output",
            RoundOffLimit = DefaultRoundOffLimit,
            IsReturnNote = true,
            NoteLabel = "Credit note",
            SignatureWords = new List<string>
            {
                "credit note", "sales return", "customer", "buyer", "taxable"
            }
        };

        /// <summary>
        /// A return note with the same signs as Sales (party Dr., lines Cr.), posting to Purchase
        /// Return under Purchase Accounts with input tax.
        /// </summary>
        static readonly VoucherProfile DebitNote = new VoucherProfile
        {
            AccountType = AccountType.Debit_note_multiple_as_invoice,
            Subject = "Debit notes",
            VoucherType = "Debit Note",
            PartyLabel = "Supplier name",
            PartyNameColumn = VoucherFields.SupplierName,
            NoteNumberColumn = "DEBIT NOTE NO",
            PartySign = DebitFlag,
            LineSign = CreditFlag,
            BaseLedgerLabel = "Purchase returns ledger",
            BaseLedgerName = "Purchase Return",
            BaseLedgerGroup = "Purchase Accounts",
            TaxLedgerHint = "input",
            RoundOffLimit = DefaultRoundOffLimit,
            IsReturnNote = true,
            NoteLabel = "Debit note",
            SignatureWords = new List<string>
            {
                "debit note", "purchase return", "supplier", "taxable"
            }
        };

        public AccountType AccountType { get; private set; }
        public string Subject { get; private set; }
        public string VoucherType { get; private set; }
        public string PartyLabel { get; private set; }
        public string PartyNameColumn { get; private set; }
        public string NoteNumberColumn { get; private set; }
        /// <summary>
        /// The sign the party ledger takes.
        /// </summary>
        public string PartySign { get; private set; }
        /// <summary>
        /// The sign a line takes.
        /// </summary>
        public string LineSign { get; private set; }
        public string BaseLedgerLabel { get; private set; }
        public string BaseLedgerName { get; private set; }
        public string BaseLedgerGroup { get; private set; }
        public string TaxLedgerHint { get; private set; }
        /// <summary>
        /// Derived from the base ledger name, so Purchase gives "Purchase Local" and Sales gives
        /// "Sales Local".
        /// </summary>
        public string LocalLedgerName { get { return BaseLedgerName + " Local"; } }
        public string InterLedgerName { get { return BaseLedgerName + " Inter"; } }
        public string TaxLedgerPrefix
        {
            get
            {
                // Upper-cases only the first letter, so "input" becomes "Input". The hint must be
                // non-empty, and each profile here sets one.
                return char.ToUpper(TaxLedgerHint[0]) + TaxLedgerHint.Substring(1);
            }
        }
        public bool IsReturnNote { get; private set; }
        /// <summary>
        /// Never set on the four base profiles, so it is false for them and true only on clones
        /// made by ForItems.
        /// </summary>
        public bool HasItems { get; private set; }
        public decimal RoundOffLimit { get; private set; }
        public string NoteLabel { get; private set; }
        /// <summary>
        /// Words that mark a sheet of this kind.
        /// </summary>
        public List<string> SignatureWords { get; private set; }

        static VoucherProfile ForItems(VoucherProfile b, AccountType t, string subject,
            string partyColumn)
        {
            // MemberwiseClone makes a shallow copy, so the clone starts out sharing the base's
            // SignatureWords list.
            VoucherProfile p = (VoucherProfile)b.MemberwiseClone();
            p.AccountType = t;
            p.Subject = subject;
            p.PartyNameColumn = partyColumn;
            p.HasItems = true;
            // A new list replaces the shared one, so the base profile's words stay unchanged.
            // Purchase's five words plus the four item words give nine.
            p.SignatureWords = b.SignatureWords.Concat(ItemHeaderWords).ToList();
            return p;
        }

        /// <summary>
        /// Returns the shared list itself, ordered so that each base profile comes right before its
        /// item variant.
        /// </summary>
        public static IEnumerable<VoucherProfile> All() { return Profiles; }

        /// <summary>
        /// Must stay declared after the four base profiles and ItemHeaderWords, because static
        /// initializers run in textual order. Declared earlier, ForItems would get null and throw
        /// while the type initializes.
        /// </summary>
        static readonly List<VoucherProfile> Profiles = new List<VoucherProfile>
        {
            Purchase,
            ForItems(Purchase, AccountType.Purchase_with_inventory,
                "Purchase bills with items", Purchase.PartyNameColumn),
            Sales,
            ForItems(Sales, AccountType.Sales_with_inventory,
                "Sales invoices with items", Sales.PartyNameColumn),
            CreditNote,
            ForItems(CreditNote, AccountType.Credit_note_with_inventory,
                "Credit notes with items", "SUPPLIER NAME"),
            DebitNote,
            ForItems(DebitNote, AccountType.Debit_note_with_inventory,
                "Debit notes with items", "BUYER NAME")
        };

        public static VoucherProfile For(AccountType accountType)
        {
            // Gives the first profile with that account type, or null when no profile has it. The
            // eight profiles each carry a different account type.
            return Profiles.FirstOrDefault(p => p.AccountType == accountType);
        }
    }

    /// <summary>
    /// Field names that are not specific to any one account type.
    /// </summary>
    public static class VoucherFields
    {
        public const string AutoDate = "AUTO DATE";
        public const string Date = "Date";
        public const string VoucherSelect = "Voucher Select";
        public const string VoucherNumber = "VOUCHER NO#";
        public const string SerialNumber = "SL NO";
        public const string ReferenceNumber = "REF NO";
        public const string Narration = "Narration";

        public const string PartyName = "PARTY NAME";
        public const string SupplierName = "SUPPLIER NAME";
        public const string Gstin = "GSTIN";
        public const string State = "STATE";
        public const string PlaceOfSupply = "PLACE OF SUPPLY";
        public const string Country = "COUNTRY";
        public const string RegistrationType = "GST REGN TYPE";
        public const string TaxableValue = "TAXABLE VALUE";
        public const string CgstAmount = "CGST";
        public const string SgstAmount = "SGST";
        public const string IgstAmount = "IGST";
        public const string CessAmount = "CESS";
        public const string TotalTax = "GST AMOUNT";

        public const string Total = "TOTAL";
        public const string SaleType = "SALE TYPE";
        public const string GstRate = "GST RATE";
        public const string Reason = "REASON";
        public const string SupplierDate = "SUPPLIER DATE";
        public const string SuppliersDate = "SUPPLIERS DATE";
        public const string ReverseCharge = "REVERSE CHARGE";
        public const string ItcAvailable = "ITC AVAILABLE";

        public const string ItemName = "ITEM NAME";
        public const string ItemLedger = "LEDGER NAME";
        public const string Quantity = "QTY";
        public const string ItemUnit = "ITEM UNIT";
        public const string ItemRate = "RATE";
        public const string Hsn = "HSN";
        public const string Godown = "GODOWN";
        public const string Batch = "BATCH LOT NO";

        public const string DebitLedger = "Debit";
        public const string CreditLedger = "Credit";
        public const string Amount = "Amount";

        public const string DefaultCountry = "India";

        /// <summary>
        /// The ledger slot numbering: 2 base, 3-6 the three tax lines and cess,
        /// 7 to 18 other ledgers, 19 the round-off debit and 20 its credit.
        /// </summary>
        public const int FirstLedgerSlot = 2;
        /// <summary>
        /// Slots run from 2 to 20 inclusive, with 2 being BaseSlot.
        /// </summary>
        public const int LastLedgerSlot = 20;
        public const int BaseSlot = 2;
        public const int CgstSlot = 3;
        public const int SgstSlot = 4;
        public const int IgstSlot = 5;
        public const int CessSlot = 6;
        public const int FirstOtherLedgerSlot = 7;
        /// <summary>
        /// Twelve other-ledger slots from slot 7 put the last one at 18, just below the round-off
        /// pair.
        /// </summary>
        public const int OtherLedgerCount = 12;

        public const int FirstTemplateOtherLedgerNumber = 4;

        public const int RoundOffDebitSlot = 19;
        public const int RoundOffCreditSlot = 20;

        public static int LastOtherLedgerSlot
        {
            // 7 + 12 - 1 = 18, so the range is inclusive at both ends.
            get { return FirstOtherLedgerSlot + OtherLedgerCount - 1; }
        }

        public static bool IsOtherLedgerSlot(int slot)
        {
            // True for 7 through 18. It is false for the cess slot 6 and the round-off debit slot
            // 19.
            return slot >= FirstOtherLedgerSlot && slot <= LastOtherLedgerSlot;
        }

        public static string Ledger(int slot)
        {
            // Builds the ledger column header for a slot, so slot 5 gives "Ledger 5".
            return "Ledger " + slot;
        }

        public static string AmountAt(int slot)
        {
            // Same pattern for amounts, so slot 5 gives "Amount 5".
            return "Amount " + slot;
        }

        public static string Sign(int slot)
        {
            // Appends the slot with no space, so slot 3 gives "Dr# Cr#3", unlike the spaced form
            // of Ledger and AmountAt.
            return "Dr# Cr#" + slot;
        }
    }
}
