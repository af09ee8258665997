namespace ExcelToTally
{
    /// <summary>
    /// Decides whether an xml-push's undo is provably limited to what the import
    /// created, and builds that undo definition. It handles only one question:
    /// whether an undo may run - nothing else about Tally or the import.
    /// </summary>
    public static class ImportUndoPolicy
    {
        /// <summary>
        /// Returns the undo definition only when deleting its targets can undo
        /// exactly what the import created. Returns null when there is nothing
        /// to undo, or when no proof is available that undo would delete a
        /// record the import did not create.
        /// </summary>
        public static TallyUndoXml BuildUndoXml(ImportRun run, TallyResponseData response)
        {
            var definition = TallyUndoXml.TryParse(run.RequestXml);
            // No parsable request, no imported records or no targets means there is nothing to
            // undo.
            if (definition == null || response.TotalImported == 0 || !definition.HasTargets)
                return null;

            // Vouchers identified in the request, or a push with no alterations and no failures,
            // can only be records the import created.
            if (definition.TargetsOnlyIdentifiedVouchers || AlteredNothing(response))
                return definition;

            return UndoEquivalentTo(definition, response, run.MastersBeforePush);
        }

        // Nothing was altered and nothing failed, so every target was created by the import.
        private static bool AlteredNothing(TallyResponseData response)
        {
            return response.Altered == 0 && response.TotalFailed == 0;
        }

        // Drops the masters that existed before the push from the undo, and keeps
        // the undo only when the number dropped matches what Tally reported as
        // ignored or altered, and targets remain.
        private static TallyUndoXml UndoEquivalentTo(TallyUndoXml definition, TallyResponseData response,
                                                     MasterSnapshot mastersBeforePush)
        {
            // Without a snapshot that covers every master type in the definition, there is no
            // proof, so undo is refused.
            if (mastersBeforePush == null || !mastersBeforePush.Covers(definition.MasterTypes))
                return null;

            var remaining = definition.RemoveMastersThatExisted(mastersBeforePush);
            var createdByImport = response.Ignored + response.Altered;

            // Example: if 3 pre-existing masters were removed and Tally reported 2 ignored plus 1
            // altered, the counts agree and the undo is kept.
            return remaining == createdByImport && definition.HasTargets ? definition : null;
        }
    }
}
