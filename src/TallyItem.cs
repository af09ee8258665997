/*
 * Holds one item's Tally details as plain strings: a name and alias each with a corrected form,
 * its group, tax and registration identifiers, location, mailing name, address lines, unit, HSN
 * code and tax rate. The constructor gives most fields a default so they start usable without null
 * checks, but Name, NameCorrected, AliasCorrected, GSTNo and MailingName start as null.
 */
using System.Collections.Generic;

namespace ExcelToTally
{
    public class TallyItem
    {
        private string _name;
        /// <summary>
        /// The corrected fields are independent of Name and Alias; setting one does not change the
        /// other.
        /// </summary>
        private string _nameCorrected;
        private string _alias;
        private string _aliasCorrected;
        private string _group;
        private string _gstNo;
        private string _panNo;
        private string _state;
        private string _country;
        private string _registrationType;
        private string _mailingName;
        private List<string> _address;
        private string _unit;
        private string _hsn;
        /// <summary>
        /// The tax rate is kept as text, so a value such as "18" is stored as given and never
        /// parsed here.
        /// </summary>
        private string _taxRate;

        public TallyItem()
        {
            // Every new item starts in the Suspense A/c group until a caller sets another.
            Group = "Suspense A/c";
            Alias = string.Empty;
            // Each item gets its own empty list, so address lines are not shared between items;
            // the setter can still replace it, including with null.
            Address = new List<string>();
            PANNo = string.Empty;
            State = string.Empty;
            Country = string.Empty;
            RegistrationType = string.Empty;
            Unit = string.Empty;
            HSN = string.Empty;
            TaxRate = string.Empty;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string NameCorrected
        {
            get { return _nameCorrected; }
            set { _nameCorrected = value; }
        }

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        public string AliasCorrected
        {
            get { return _aliasCorrected; }
            set { _aliasCorrected = value; }
        }

        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        public string GSTNo
        {
            get { return _gstNo; }
            set { _gstNo = value; }
        }

        public string PANNo
        {
            get { return _panNo; }
            set { _panNo = value; }
        }

        public string State
        {
            get { return _state; }
            set { _state = value; }
        }

        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        public string RegistrationType
        {
            get { return _registrationType; }
            set { _registrationType = value; }
        }

        public string MailingName
        {
            get { return _mailingName; }
            set { _mailingName = value; }
        }

        public List<string> Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        public string HSN
        {
            get { return _hsn; }
            set { _hsn = value; }
        }

        public string TaxRate
        {
            get { return _taxRate; }
            set { _taxRate = value; }
        }
    }
}
