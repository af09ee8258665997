/*
 * Carries one row-level issue: Excel row number, bill, party, GSTIN and problem text.
 */
namespace ExcelToTally
{
    public class RowProblem
    {
        public int ExcelRow { get; set; }
        public string BillNumber { get; set; }
        public string PartyName { get; set; }
        public string Gstin { get; set; }
        public string Problem { get; set; }
    }
}
