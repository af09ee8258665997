using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// One choice on the import page: a label and the account type it imports.
    /// </summary>
    public class ImportTypeChoice
    {
        /// <summary>
        /// Fields are readonly with getters only, so a choice cannot change once the page has it.
        /// </summary>
        private readonly string label;
        private readonly AccountType accountType;

        public ImportTypeChoice(string label, AccountType accountType)
        {
            this.label = label;
            this.accountType = accountType;
        }

        public string Label
        {
            get { return label; }
        }

        public AccountType AccountType
        {
            get { return accountType; }
        }
    }

    /// <summary>
    /// A group of import types shown under one heading on the import page.
    /// </summary>
    public class ImportTypeGroup
    {
        /// <summary>
        /// The most choices a group is allowed to have.
        /// </summary>
        public const int MostChoicesInAGroup = 4;

        /// <summary>
        /// The groups the import page shows, in order.
        /// </summary>
        public static readonly List<ImportTypeGroup> All = new List<ImportTypeGroup>
        {
            new ImportTypeGroup(
                "Sales",
                new ImportTypeChoice("Invoices", AccountType.Multiple_sales_as_invoice),
                new ImportTypeChoice("Invoices with items", AccountType.Sales_with_inventory),
                new ImportTypeChoice("Credit notes", AccountType.Credit_note_multiple_as_invoice),
                new ImportTypeChoice("Credit notes with items", AccountType.Credit_note_with_inventory)),
            new ImportTypeGroup(
                "Purchase",
                new ImportTypeChoice("Bills", AccountType.Multiple_purchase_as_invoice),
                new ImportTypeChoice("Bills with items", AccountType.Purchase_with_inventory),
                new ImportTypeChoice("Debit notes", AccountType.Debit_note_multiple_as_invoice),
                new ImportTypeChoice("Debit notes with items", AccountType.Debit_note_with_inventory)),
            new ImportTypeGroup(
                "Vouchers",
                new ImportTypeChoice("Payments", AccountType.Payments),
                new ImportTypeChoice("Journal entries", AccountType.Journal)),
            new ImportTypeGroup(
                "Masters",
                new ImportTypeChoice("Ledgers and parties", AccountType.Ledger),
                new ImportTypeChoice("Duties and taxes ledgers", AccountType.Ledger_duties_taxes),
                new ImportTypeChoice("Stock groups", AccountType.Stock_group),
                new ImportTypeChoice("Stock items", AccountType.Stock_item))
        };

        private readonly string name;
        private readonly List<ImportTypeChoice> choices;

        /// <summary>
        /// Private so the only groups are the ones in All.
        /// </summary>
        private ImportTypeGroup(string name, params ImportTypeChoice[] choices)
        {
            this.name = name;
            // Copied into a list, so changing the array passed in does not change the group
            // afterwards.
            this.choices = choices.ToList();
        }

        public string Name
        {
            get { return name; }
        }

        public List<ImportTypeChoice> Choices
        {
            get { return choices; }
        }

        /// <summary>
        /// The group holding the choice for an account type, or <c>null</c> when no group
        /// holds it.
        /// </summary>
        public static ImportTypeGroup For(AccountType accountType)
        {
            // Returns the first group that holds the type, so a type listed twice belongs to the
            // earlier group.
            return All.FirstOrDefault(group => group.Choices.Any(choice => choice.AccountType == accountType));
        }
    }
}
