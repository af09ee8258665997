/*
 * Holds the import counters from one Tally response and adds responses together, so a push sent in
 * parts can report one total.
 */
namespace ExcelToTally
{
    public class TallyResponseData
    {
        public int Created { get; set; }
        public int Altered { get; set; }
        public int Deleted { get; set; }
        public int Ignored { get; set; }
        public int Errors { get; set; }
        public int Cancelled { get; set; }
        public int Combined { get; set; }
        public string LineError { get; set; }

        /// <summary>
        /// Deleted, Cancelled and Combined count toward neither total.
        /// </summary>
        public int TotalImported => Created + Altered;
        public int TotalFailed => Ignored + Errors;

        public void Append(TallyResponseData other)
        {
            Created += other.Created;
            Altered += other.Altered;
            Deleted += other.Deleted;
            Ignored += other.Ignored;
            Errors += other.Errors;
            Cancelled += other.Cancelled;
            Combined += other.Combined;
            // Only the first non-empty line error is kept; later ones are dropped.
            if (string.IsNullOrEmpty(LineError)) LineError = other.LineError;
        }
    }
}
