/*
 * Keeps a JSON log of successful imports into Tally, together with the undo XML files that belong
 * to them. A push first snapshots masters and sends the request, then Record builds an entry,
 * prepends it to the log and saves it. BuildEntry parses the response, records the voucher date
 * range and writes an undo file when ImportUndoPolicy returns a definition. Every Read drops
 * expired entries, undo operations and entries with no imported records, so each Save also prunes
 * them from the file. Undo files that no kept entry references are then deleted. Log reads and
 * writes share one lock, except GetLastSavedAt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ExcelToTally
{
    public static class ImportHistory //To Maintain All Imports
    {

        /// <summary>
        /// Entries whose Timestamp is older than this many days before now are filtered out on
        /// every Read, so they vanish from the file at the next Save.
        /// </summary>
        public const int RetentionDays = 15; 

        /// <summary>
        /// Captures the eight digits inside each DATE element of the request; RecordVoucherDates
        /// parses them as yyyyMMdd.
        /// </summary>
        private static readonly Regex _voucherDateRegex = new Regex("<DATE>(\\d{8})</DATE>");

        private static readonly string HistoryPath =
            Path.Combine(FilePathManager.GetLogFolderPath(), "ExportLog.json");

        private static readonly string UndoXmlFolder = FilePathManager.GetHistoryFolderPath();

        /// <summary>
        /// Serialises the read-modify-write cycle on the log file and the undo-folder cleanup
        /// within this process.
        /// </summary>
        private static readonly object Locker = new object();

        public static ImportLogEntry PushToTally(ImportRun run, int timeoutMilliseconds)
        {
            // Snapshot the masters before the push, so undo can tell which ones this import created.
            run.MastersBeforePush = MasterSnapshot.ReadBeforePush(run.RequestXml);
            // The raw reply is kept on the run so BuildEntry can parse it, and DescribeFailure can
            // tell an empty reply apart from a line error.
            run.TallyResponse = TallyODBCManager.SendRequest(run.RequestXml, timeoutMilliseconds, true);
            return Record(run);
        }

        public static ImportLogEntry Record(ImportRun run)
        {
            // Building the entry writes its undo file, so it runs under the lock as well: another
            // import's cleanup would otherwise delete that file before this entry is saved.
            lock (Locker)
            {
                var entry = BuildEntry(run);

                if (entry.Outcome == ImportOutcome.Failed)  // a failed import gets no entry
                    return entry;

                // Read has already dropped expired entries, so inserting the new entry first and
                // saving rewrites the file without them.
                var entries = Read();
                entries.Insert(0, entry);
                Save(entries);
                // Runs after Save so the referenced set includes the new entry's undo file and it
                // is not deleted.
                RemoveExpiredUndoXmlFiles(entries);
                return entry;
            }
        }

        public static List<ImportLogEntry> GetAll()
        {
            lock (Locker)
                return Read().OrderByDescending(entry => entry.Timestamp).ToList();
        }

        public static DateTime GetLastSavedAt()
        {
            // Does not take the lock, and returns DateTime.MinValue when no log has been written
            // yet.
            return File.Exists(HistoryPath) ? File.GetLastWriteTimeUtc(HistoryPath) : DateTime.MinValue;
        }

        public static int CountUndoable()
        {
            return GetAll().Count(entry => entry.CanUndo);
        }

        public static void MarkUndone(string logId, TallyResponseData undoResponse)
        {
            lock (Locker)
            {
                var entries = Read();
                // The lookup runs against the filtered list, so an expired entry is reported as no
                // longer in history.
                var entry = entries.FirstOrDefault(candidate => candidate.LogId == logId);
                if (entry == null)
                    throw new InvalidOperationException("This import is no longer in Import History.");

                entry.IsUndone = true;
                // Local time, matching how Read turns UTC timestamps into local ones.
                entry.UndoneAt = DateTime.Now;
                entry.UndoResponse = undoResponse;
                Save(entries);
            }
        }

        public static void Delete(string logId)
        {
            lock (Locker)
            {
                var entries = Read();
                // RemoveAll returns how many entries matched; zero means the id is absent from the
                // filtered log.
                if (entries.RemoveAll(candidate => candidate.LogId == logId) == 0)
                    throw new InvalidOperationException("This import is no longer in Import History.");

                Save(entries);
                // The removed entry's undo file is now unreferenced, so this cleanup deletes it.
                RemoveExpiredUndoXmlFiles(entries);
            }
        }

        private static ImportLogEntry BuildEntry(ImportRun run)
        {
            var response = TallyResponseParser.Parse(run.TallyResponse);

            var entry = new ImportLogEntry
            {
                Timestamp = run.StartedAt,
                AccountType = run.AccountType,
                AccountTypeDisplayName = AccountTypeManager.GetAccountTypeDisplayName(run.AccountType),
                Company = AppInfo.CurrentSelection.CompanyName,
                TotalRecords = run.RecordCount,
                ImportedRecords = response.TotalImported,
                FailedRecords = response.TotalFailed,
                FilePath = run.FilePath,
                FileName = Path.GetFileName(run.FilePath ?? string.Empty),
                ErrorMessage = DescribeFailure(run, response),
                Duration = DateTime.Now - run.StartedAt,
                TallyResponse = response,
                TransactionTotals = ImportTransactionTotals.FromRequestXml(run.RequestXml)
            };

            RecordVoucherDates(entry, run.RequestXml);

            // The undo file is written before the entry is saved; if the write fails,
            // UndoXmlFilePath stays null.
            var undoXml = ImportUndoPolicy.BuildUndoXml(run, response);
            if (undoXml != null)
                entry.UndoXmlFilePath = SaveUndoXml(entry, undoXml);

            return entry;
        }

        private static string DescribeFailure(ImportRun run, TallyResponseData response)
        {
            // An error recorded on the run takes priority, then an empty reply, then the line
            // error parsed from Tally's response.
            if (!string.IsNullOrEmpty(run.ErrorMessage))
                return run.ErrorMessage;

            if (string.IsNullOrEmpty(run.TallyResponse))
                return "Tally did not respond.";

            return response.LineError;
        }

        private static void RecordVoucherDates(ImportLogEntry entry, string requestXml)
        {
            // Only requests containing VOUCHER elements get a date range; other requests leave
            // both dates null.
            if (requestXml == null || !requestXml.Contains("<VOUCHER"))
                return;

            // Digit strings that are not real dates, such as one with month 13, fail TryParseExact
            // and are skipped instead of throwing.
            var voucherDates = _voucherDateRegex
                .Matches(requestXml)
                .Cast<Match>()
                .Select(match => ParseVoucherDate(match.Groups[1].Value))
                .Where(date => date.HasValue)
                .Select(date => date.Value)
                .ToList();

            if (voucherDates.Count == 0)
                return;

            entry.FirstVoucherDate = voucherDates.Min();
            entry.LastVoucherDate = voucherDates.Max();
        }

        private static DateTime? ParseVoucherDate(string value)
        {
            return DateTime.TryParseExact(value, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture,
                                          System.Globalization.DateTimeStyles.None, out var date)
                ? date
                : (DateTime?)null;
        }

        private static string SaveUndoXml(ImportLogEntry entry, TallyUndoXml undoXml)
        {
            try
            {
                Directory.CreateDirectory(UndoXmlFolder);

                // The LogId prefix keeps names unique per entry, and the _undo.xml suffix is the
                // pattern the cleanup searches for.
                var fileName = $"{entry.LogId}_{entry.AccountType}_{entry.Timestamp:yyyyMMdd_HHmmss}_undo.xml";
                var filePath = Path.Combine(UndoXmlFolder, fileName);
                File.WriteAllText(filePath, undoXml.ToDeleteXml());

                return filePath;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                Logger.LogException(ex, "Undo data could not be saved, so this import cannot be undone", LogLevel.Warning);
                return null;
            }
        }

        private static List<ImportLogEntry> Read()
        {
            // A null result from the JSON reader is treated as an empty log.
            var entries = JsonManager.Read<List<ImportLogEntry>>(HistoryPath, false) ?? new List<ImportLogEntry>();
            var cutoff = DateTime.Now.AddDays(-ImportHistory.RetentionDays);

            return entries
                .Where(entry => entry.FilePath != "Undo Operation")
                .Where(entry => entry.ImportedRecords > 0)
                .Select(ReadAsLocalTime)
                .Where(entry => entry.Timestamp >= cutoff)
                .ToList();
        }

        private static ImportLogEntry ReadAsLocalTime(ImportLogEntry entry)
        {
            entry.Timestamp = ReadAsLocalTime(entry.Timestamp);
            entry.UndoneAt = ReadAsLocalTime(entry.UndoneAt);
            entry.FirstVoucherDate = ReadAsLocalTime(entry.FirstVoucherDate);
            entry.LastVoucherDate = ReadAsLocalTime(entry.LastVoucherDate);
            return entry;
        }

        private static DateTime ReadAsLocalTime(DateTime date)
        {
            // Local and Unspecified values are returned unchanged.
            return date.Kind == DateTimeKind.Utc ? date.ToLocalTime() : date;
        }

        private static DateTime? ReadAsLocalTime(DateTime? date)
        {
            return date.HasValue ? ReadAsLocalTime(date.Value) : date;
        }

        private static void Save(List<ImportLogEntry> entries)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(HistoryPath));
            JsonManager.Write(entries, HistoryPath, false);
        }

        // Undo XML is only needed while an import is undoable, so old import
        // actions do not leave these larger files behind indefinitely.
        private static void RemoveExpiredUndoXmlFiles(List<ImportLogEntry> entries)
        {
            if (!Directory.Exists(UndoXmlFolder))
                return;

            // Case is ignored, so a stored path that differs only in letter case from the one
            // Directory.GetFiles returns still counts as referenced.
            var referencedFiles = new HashSet<string>(
                entries
                    .Where(entry => !string.IsNullOrEmpty(entry.UndoXmlFilePath))
                    .Select(entry => entry.UndoXmlFilePath),
                StringComparer.OrdinalIgnoreCase);

            foreach (var undoFile in Directory.GetFiles(UndoXmlFolder, "*_undo.xml"))
            {
                // Deletes the files of entries that expired, were deleted or were filtered out by
                // Read, as well as any other unreferenced file that matches the pattern.
                if (!referencedFiles.Contains(undoFile))
                    DeleteUndoXmlFile(undoFile);
            }
        }

        private static void DeleteUndoXmlFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // The failure is only logged; the file stays on disk and is tried again at the
                // next cleanup.
                Logger.LogException(ex, $"Expired undo file could not be deleted: {filePath}", LogLevel.Warning);
            }
        }
    }
}
