/*
 * Asks the user for a destination path in a save dialog, then writes the DataTable there as
 * tab-separated text. The dialog runs on a short-lived STA thread that the caller waits on, and it
 * hands the chosen path back through a captured local variable. The output has an upper-cased
 * header line of column names, followed by one line per row.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class ExcelSaveManager
    {
        public static void Save(DataTable table, string fileName)
        {
            string str = null;

            // WinForms common dialogs need a single-threaded apartment. The apartment is set
            // before Start, and Join blocks until the dialog closes, so str is final before it is
            // read.
            Thread thread = new Thread(() =>
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog()
                {
                    FileName = fileName,
                    Filter = "Excel Files|*.xls;*.xlsx;*.xlsm"
                };

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    str = saveFileDialog.FileName;
                }
            });

            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            // Cancelling the dialog leaves str null, so no file is created or overwritten.
            if (str == null)
            {
                return;
            }

            using (StreamWriter writer = new StreamWriter(str))
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    writer.Write(table.Columns[i].ToString().ToUpper() + "\t");
                }

                writer.WriteLine();

                foreach (DataRow dr in table.Rows)
                {
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        // A DBNull cell prints as an empty string. Every field, including the last
                        // one, is followed by a tab, so each line ends with a trailing tab.
                        writer.Write(dr[i]?.ToString() + "\t");
                    }
                    writer.WriteLine();
                }
            }
        }
    }
}
