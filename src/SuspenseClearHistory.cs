using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    /// <summary>
    /// Point-in-time capture of a statement table's row values and its company's saved rule
    /// set, used as a before/after endpoint when recording undo steps
    /// </summary>
    public class SuspenseClearSnapshot
    {
        private SuspenseClearSnapshot(Dictionary<DataRow, object[]> rowValues, string rules)
        {
            RowValues = rowValues;
            Rules = rules;
        }

        /// <summary>
        /// Values of every row at the moment of capture, keyed by the row itself -
        /// row references stay comparable after AcceptChanges, see <see cref="SuspenseClearStep.Between"/>
        /// </summary>
        public Dictionary<DataRow, object[]> RowValues { get; private set; }

        /// <summary>
        /// Saved company rules at the moment of capture, as a JSON blob
        /// </summary>
        public string Rules { get; private set; }

        /// <summary>
        /// Captures the current row values and company rules of a statement table
        /// </summary>
        public static SuspenseClearSnapshot Of(DataTable table, BankSuspenseMappings mappings)
        {
            // Keys are compared by DataRow reference, so a row deleted and added again counts as a
            // new row with no before-value.
            Dictionary<DataRow, object[]> rowValues = new Dictionary<DataRow, object[]>();
            foreach (DataRow row in table.Rows)
            {
                // ItemArray returns a new array, so later edits to the row don't change the
                // captured values.
                rowValues[row] = row.ItemArray;
            }

            return new SuspenseClearSnapshot(rowValues, mappings.CaptureRules());
        }
    }

    /// <summary>
    /// One row's transition between two <see cref="SuspenseClearSnapshot"/> captures,
    /// restorable in either direction
    /// </summary>
    public class SuspenseClearRowChange
    {
        public SuspenseClearRowChange(DataRow row, object[] before, object[] after)
        {
            Row = row;
            Before = before;
            After = after;
        }

        public DataRow Row { get; private set; }
        public object[] Before { get; private set; }
        public object[] After { get; private set; }

        /// <summary>
        /// Whether this row is still part of its table, rows removed while the company's
        /// rules were being rebuilt can no longer be restored
        /// </summary>
        public bool IsRowStillInTable
        {
            // Rows removed after a capture are skipped on restore rather than throwing on a
            // detached row.
            get { return Row.RowState != DataRowState.Detached && Row.RowState != DataRowState.Deleted; }
        }

        /// <summary>
        /// Writes the captured values back to the row, skipping columns that can't be set
        /// directly: read-only ones like [Period] and expression columns like [Status]
        /// </summary>
        /// <param name="values">Snapshot values to apply</param>
        public void Restore(object[] values)
        {
            if (!IsRowStillInTable)
            {
                return;
            }

            DataColumnCollection columns = Row.Table.Columns;
            // Both limits guard against the table gaining or losing columns between the capture
            // and the restore.
            for (int i = 0; i < values.Length && i < columns.Count; i++)
            {
                DataColumn column = columns[i];
                // Writing to a read-only or expression column would throw, and an expression
                // column recalculates from the restored values anyway.
                if (column.ReadOnly || !string.IsNullOrEmpty(column.Expression))
                {
                    continue;
                }

                // Only differing cells are written, so unchanged columns raise no change events
                // and keep their row state.
                if (!object.Equals(Row[i], values[i]))
                {
                    Row[i] = values[i];
                }
            }
        }
    }

    /// <summary>
    /// A single recorded action - the snapshots either side of it - that undo/redo replays
    /// in either direction
    /// </summary>
    public class SuspenseClearStep
    {
        private SuspenseClearStep(string description, List<SuspenseClearRowChange> rowChanges, string rulesBefore, string rulesAfter)
        {
            Description = description;
            RowChanges = rowChanges;
            RulesBefore = rulesBefore;
            RulesAfter = rulesAfter;
        }

        public string Description { get; private set; }
        public List<SuspenseClearRowChange> RowChanges { get; private set; }
        public string RulesBefore { get; private set; }
        public string RulesAfter { get; private set; }
        /// <summary>
        /// A step that changes only rules, such as forgetting a ledger with no rows touched, still
        /// counts as a change.
        /// </summary>
        public bool HasChanges { get { return RowChanges.Count > 0 || RulesBefore != RulesAfter; } }

        /// <summary>
        /// Builds the step between two snapshots, keeping only rows whose values differ
        /// </summary>
        public static SuspenseClearStep Between(SuspenseClearSnapshot before, SuspenseClearSnapshot after, string description)
        {
            List<SuspenseClearRowChange> rowChanges = new List<SuspenseClearRowChange>();
            // Only rows present in both snapshots are compared; rows added or removed during the
            // action are not recorded.
            foreach (KeyValuePair<DataRow, object[]> row in after.RowValues)
            {
                if (before.RowValues.ContainsKey(row.Key) && !SameValues(before.RowValues[row.Key], row.Value))
                {
                    rowChanges.Add(new SuspenseClearRowChange(row.Key, before.RowValues[row.Key], row.Value));
                }
            }

            return new SuspenseClearStep(description, rowChanges, before.Rules, after.Rules);
        }

        private static bool SameValues(object[] left, object[] right)
        {
            // SequenceEqual uses Equals on each value, so boxed equal numbers and DBNull cells
            // count as the same.
            return left.Length == right.Length && System.Linq.Enumerable.SequenceEqual(left, right);
        }

        /// <summary>
        /// Rolls the table and the company's rules back to before the step was applied
        /// </summary>
        public void RestoreBefore(BankSuspenseMappings mappings)
        {
            foreach (SuspenseClearRowChange change in RowChanges)
            {
                change.Restore(change.Before);
            }

            // Rows are restored before rules, and the rules restore replaces the lists; it does
            // not reapply rules to the table.
            mappings.RestoreRules(RulesBefore);
        }

        /// <summary>
        /// Replays the step (the opposite of undo) on the table and the company's rules
        /// </summary>
        public void RestoreAfter(BankSuspenseMappings mappings)
        {
            foreach (SuspenseClearRowChange change in RowChanges)
            {
                change.Restore(change.After);
            }

            mappings.RestoreRules(RulesAfter);
        }
    }

    /// <summary>
    /// In-memory undo/redo history of recorded Bank Suspense Clear actions, capped at
    /// <see cref="MaximumUndoSteps"/> (oldest dropped first); nothing is persisted, so the
    /// history restarts whenever a statement is opened
    /// </summary>
    public class SuspenseClearHistory
    {
        public const int MaximumUndoSteps = 10;

        /// <summary>
        /// A linked list lets the newest step be taken from the end while the oldest is dropped
        /// from the front once the cap of 10 is passed.
        /// </summary>
        private readonly LinkedList<SuspenseClearStep> undoSteps = new LinkedList<SuspenseClearStep>();
        private readonly Stack<SuspenseClearStep> redoSteps = new Stack<SuspenseClearStep>();

        public bool CanUndo { get { return undoSteps.Count > 0; } }
        public bool CanRedo { get { return redoSteps.Count > 0; } }

        /// <summary>
        /// Most recent undoable step, or null if there is none
        /// </summary>
        public SuspenseClearStep NextUndo { get { return CanUndo ? undoSteps.Last.Value : null; } }

        /// <summary>
        /// Most recent redoable step, or null if there is none
        /// </summary>
        public SuspenseClearStep NextRedo { get { return CanRedo ? redoSteps.Peek() : null; } }

        /// <summary>
        /// Records a completed action as a new step unless nothing actually changed
        /// </summary>
        /// <param name="before">Snapshot taken before the action</param>
        /// <param name="after">Snapshot taken after the action</param>
        /// <param name="description">Caption shown in the undo/redo button tooltips</param>
        public void Record(SuspenseClearSnapshot before, SuspenseClearSnapshot after, string description)
        {
            SuspenseClearStep step = SuspenseClearStep.Between(before, after, description);
            // Actions that changed nothing are dropped, so they neither take a history slot nor
            // clear the redo branch.
            if (!step.HasChanges)
            {
                return;
            }

            undoSteps.AddLast(step);
            if (undoSteps.Count > MaximumUndoSteps)
            {
                undoSteps.RemoveFirst();
            }

            // Branching from mid-history discards the redo branch
            redoSteps.Clear();
        }

        /// <summary>
        /// Moves the most recent step from the undo branch onto the redo branch
        /// </summary>
        public void Undo(BankSuspenseMappings mappings)
        {
            // Throws when the history is empty; callers must check CanUndo first.
            SuspenseClearStep step = undoSteps.Last.Value;
            undoSteps.RemoveLast();
            step.RestoreBefore(mappings);
            redoSteps.Push(step);
        }

        /// <summary>
        /// Moves the most recent step from the redo branch back onto the undo branch
        /// </summary>
        public void Redo(BankSuspenseMappings mappings)
        {
            // Stack.Pop throws when there is nothing to redo; callers must check CanRedo first.
            SuspenseClearStep step = redoSteps.Pop();
            step.RestoreAfter(mappings);
            // Redo adds the step back without checking the cap, which is safe because undo took it
            // off the same list.
            undoSteps.AddLast(step);
        }
    }
}
