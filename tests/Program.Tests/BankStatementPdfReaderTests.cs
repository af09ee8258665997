/*
 * Builds a one-page statement PDF in memory with PdfPig, writes it to a temporary file, then reads
 * it through BankStatementPdfReader and SXBankTransformer and checks the rows that come out.
 */
using System.Data;
using System.IO;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// A PDF bank statement becomes rows in the Bank_1 layout, every one on Suspense A/C.
    /// </summary>
    public class BankStatementPdfReaderTests
    {
        [Fact]
        public void StatementLinesBecomeBankRowsWithDebitsAndCreditsUnderTheirHeadings()
        {
            var builder = new PdfDocumentBuilder();
            PdfPageBuilder page = builder.AddPage(595, 842);
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            void Write(string text, double x, double y) => page.AddText(text, 9, new PdfPoint(x, y), font);
            // The heading row sits at y 760. Entries go below it, because PDF y coordinates grow
            // up the page.
            foreach (var (text, x) in new[] { ("Date", 40.0), ("Narration", 110.0), ("Withdrawal", 330.0), ("Deposit", 420.0), ("Balance", 500.0) })
                Write(text, x, 760);
            // The amount is at x 335, next to the Withdrawal heading at 330 rather than Deposit at
            // 420, so it is expected as a debit.
            Write("01/04/2024", 40, 740); Write("NEFT ACME TRADERS", 110, 740); Write("1,250.50", 335, 740); Write("8,749.50", 500, 740);
            // A dateless line under an entry is expected to continue that entry's narration,
            // joined with a space.
            Write("INV 0041", 110, 728);
            Write("02/04/2024", 40, 716); Write("SALARY APRIL", 110, 716); Write("5,000.00", 420, 716); Write("13,749.50", 500, 716);
            // This line has no leading date and yields no row, so exactly two rows are expected.
            Write("Closing balance 13,749.50", 40, 690);
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            File.WriteAllBytes(path, builder.Build());

            DataTable bank = new SXBankTransformer().Transform(BankStatementPdfReader.Read(path), string.Empty);
            File.Delete(path);

            Assert.Equal(2, bank.Rows.Count);
            // 01/04/2024 becomes 2024-04-01 and 1,250.50 becomes 1250.50, with no thousands
            // separator; a withdrawal becomes a Payment on Dr.
            Assert.Equal(new object[] { "Payment", "2024-04-01", "Dr.", "1250.50", "Suspense A/C", "NEFT ACME TRADERS INV 0041" },
                new[] { bank.Rows[0]["Voucher Select"], bank.Rows[0]["AUTO DATE"], bank.Rows[0]["DR# CR# "], bank.Rows[0]["Amount 1"], bank.Rows[0]["Ledger 1"], bank.Rows[0]["Narration"] });
            Assert.Equal(new object[] { "Receipt", "Cr.", "5000.00" }, new[] { bank.Rows[1]["Voucher Select"], bank.Rows[1]["DR# CR# "], bank.Rows[1]["Amount 1"] });
        }
    }
}
