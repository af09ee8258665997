/*
 * Holds one company's details and the host and port used to reach Tally, all as plain strings
 * stored exactly as set with no parsing or checks; ConnectionString is the only derived value and
 * joins server and port.
 */
namespace ExcelToTally
{
    public class Company
    {
        private string _name;
        private string _pinCode;
        private string _stateName;
        private string _place;
        private string _gstNo;
        private string _tallyServer;
        private string _tallyPort;
        private string _windowTitle;
        /// <summary>
        /// Dates are kept as text; nothing here parses them or checks that FromDate comes before
        /// ToDate.
        /// </summary>
        private string _fromDate;
        private string _toDate;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string PinCode
        {
            get { return _pinCode; }
            set { _pinCode = value; }
        }

        public string StateName
        {
            get { return _stateName; }
            set { _stateName = value; }
        }

        public string Place
        {
            get { return _place; }
            set { _place = value; }
        }

        public string GSTNo
        {
            get { return _gstNo; }
            set { _gstNo = value; }
        }

        public string TallyServer
        {
            get { return _tallyServer; }
            set { _tallyServer = value; }
        }

        public string TallyPort
        {
            get { return _tallyPort; }
            set { _tallyPort = value; }
        }

        public string WindowTitle
        {
            get { return _windowTitle; }
            set { _windowTitle = value; }
        }

        public string FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value; }
        }

        public string ToDate
        {
            get { return _toDate; }
            set { _toDate = value; }
        }

        /// <summary>
        /// The computed "server:port" string. Returns an empty string when
        /// either half is missing.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if (!string.IsNullOrEmpty(TallyServer) && !string.IsNullOrEmpty(TallyPort))
                {
                    return TallyServer + ":" + TallyPort;
                }

                return string.Empty;
            }
        }
    }
}
