/*
 * Pairs a cleaned row with its serial-number text, so that column lookups answer the "srNo" key
 * from that text and pass every other key to the row.
 */
namespace ExcelToTally
{
    public class DraviViaBankRow
    {
        public DraviViaCleanedRow Row { get; private set; }

        public string SerialNumberText { get; private set; }

        public bool IsMissingEntry
        {
            get
            {
                return Row != null && Row.IsMissingEntry;
            }
        }

        public int SerialNumber
        {
            get
            {
                int result;
                // Any text that is not a whole number, including null or "12a", gives 0.
                return int.TryParse(SerialNumberText, out result) ? result : 0;
            }
        }

        public DraviViaBankRow(DraviViaCleanedRow row, string serialNumberText)
        {
            Row = row;
            SerialNumberText = serialNumberText;
        }

        public string ValueOf(string columnKey)
        {
            if (columnKey == "srNo")
            {
                return SerialNumberText;
            }

            // A missing row gives an empty string for every other key.
            return Row != null ? Row.ValueOf(columnKey) : string.Empty;
        }
    }
}
