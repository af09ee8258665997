/*
 * Walks the user through undoing a logged import: it first asks ImportUndo whether anything blocks
 * the undo, then asks for confirmation, runs the undo, and reports the outcome in a message box.
 * Each stage can stop the flow, and the wait cursor is shown only around the two ImportUndo calls.
 */
using System.Windows.Forms;

namespace ExcelToTally
{
    public static class ImportUndoPrompt
    {
        public static ImportUndoResult Run(IWin32Window owner, ImportLogEntry entry)
        {
            if (!CanStart(owner, entry) || !Confirmed(owner, entry)) { return null; }

            Cursor.Current = Cursors.WaitCursor;
            var result = ImportUndo.Run(entry);
            Cursor.Current = Cursors.Default;

            ShowOutcome(owner, entry, result);
            // Returns the result only when records were actually deleted; a blocked, cancelled or
            // fully failed undo gives null, so callers can treat null as nothing changed.
            return result.HasDeletedRecords ? result : null;
        }

        private static bool CanStart(IWin32Window owner, ImportLogEntry entry)
        {
            Cursor.Current = Cursors.WaitCursor;
            string reason = ImportUndo.FindBlockingReason(entry);
            Cursor.Current = Cursors.Default;

            // A null reason means nothing blocks the undo; any text is shown to the user as the
            // reason for stopping.
            if (reason == null) { return true; }
            MessageBox.Show(owner, reason, "Undo import", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        private static bool Confirmed(IWin32Window owner, ImportLogEntry entry)
        {
            string question = "Undo import of " + entry.ImportedRecords + " records (" +
                entry.TemplateName + ") into " + entry.Company + " from " + entry.Timestamp.ToString("dd-MMM-yyyy HH:mm") +
                "? This deletes them from Tally.";

            using (var dialog = new frmMessageBox("Undo import", question, ImportDetails.Describe(entry), "Undo", "Cancel"))
            {
                // Any dialog result other than Yes, including closing the window, counts as a
                // refusal.
                return dialog.ShowDialog(owner) == DialogResult.Yes;
            }
        }

        private static void ShowOutcome(IWin32Window owner, ImportLogEntry entry, ImportUndoResult result)
        {
            TallyResponseData response = result.Response;

            // Three outcomes: nothing deleted is an error, deletions with some failures give a
            // warning with the response's line error appended, and everything deleted is shown as
            // information.
            if (!result.HasDeletedRecords)
            {
                string reason = string.IsNullOrEmpty(response.LineError) ? "Tally did not delete any records." : response.LineError;
                MessageBox.Show(owner, "Undo failed. " + reason, "Undo import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (response.TotalFailed > 0)
            {
                string warning = "Undo partly completed: " + response.Deleted + " records deleted from " + entry.Company + ", " +
                    response.TotalFailed + " could not be deleted." + ErrorSuffix(response);
                MessageBox.Show(owner, warning, "Undo import", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string message = "Undo completed: " + response.Deleted + " records deleted from " + entry.Company + ".";
            MessageBox.Show(owner, message, "Undo import", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private static string ErrorSuffix(TallyResponseData response)
        {
            return string.IsNullOrEmpty(response.LineError) ? string.Empty : " " + response.LineError;
        }
    }
}
