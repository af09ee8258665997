using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    // A table of rows kept together with the Excel row number each one came from.
    public class MappedRows
    {
        public DataTable Table { get; private set; }
        public List<int> ExcelRows { get; private set; }

        public MappedRows(DataTable table, List<int> excelRows)
        {
            Table = table;
            ExcelRows = excelRows;
        }

        // The rows remaining once every row of the listed bills is taken out.
        public DataTable WithoutBillsOf(List<RowProblem> problems)
        {
            var bills = problems.Select(BillReference.Of).ToList();
            // Clone copies the columns without rows, so the result keeps the schema and holds only
            // the rows that pass.
            var kept = Table.Clone();

            foreach (DataRow row in Table.Rows)
            {
                // A row is dropped if any problem's bill contains it, so all rows of a problem
                // bill go, not just the row that failed.
                if (!bills.Any(bill => bill.Contains(row))) kept.ImportRow(row);
            }

            return kept;
        }

        // How many distinct bills still remain once the problem bills are removed.
        public int CountBillsWithout(List<RowProblem> problems)
        {
            // Rows with an empty bill number are left out of the count, and bills are counted by
            // key, so several rows of one bill count once.
            return WithoutBillsOf(problems).Rows.Cast<DataRow>()
                .Select(BillReference.Of).Where(bill => bill.BillNumber.Length > 0)
                .Select(bill => bill.Key).Distinct().Count();
        }
    }
}
