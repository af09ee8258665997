namespace ExcelToTally
{
    /// <summary>
    /// A ledger target of an import: a key, the label to show, whether it is
    /// required, and a suggested ledger, blank unless one is set.
    /// </summary>
    public class LedgerTarget
    {
        public string Key { get; set; }
        public string Label { get; set; }
        public bool IsRequired { get; set; }
        public string Suggestion { get; set; }

        public LedgerTarget(string key, string label, bool isRequired)
        {
            Key = key;
            Label = label;
            IsRequired = isRequired;
            // Suggestion starts blank rather than null, so callers can read it without a null
            // check.
            Suggestion = string.Empty;
        }
    }
}
