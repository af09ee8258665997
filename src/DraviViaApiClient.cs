/*
 * Wraps each Dravivia server endpoint in one static method that builds a relative path with its
 * query values and hands the session a delegate taking the token. DraviViaHttp then does the GET,
 * JSON POST, file upload or download and deserializes the reply into the named result type. The
 * methods share no state besides the table page size, so callers may use them in any order, as
 * long as the session can run requests.
 */
using System.Threading.Tasks;

namespace ExcelToTally
{
    /// <summary>
    /// Every call goes through DraviViaSession.Current.ExecuteAsync, which supplies the token,
    /// so each request needs a usable session.
    /// </summary>
    public static class DraviViaApiClient
    {
        /// <summary>
        /// GetTablesAsync always asks for page 1 at this size, and no method here requests a later
        /// page of tables.
        /// </summary>
        private const int ExcelTablePageSize = 100;

        public static Task<DraviViaDocumentPage> GetDocumentsAsync(int page, int pageSize)
        {
            // The page and size go into the query as given, with no range check, so page 1 with
            // size 15 becomes "documents?page=1&pageSize=15".
            var relative = $"documents?page={page}&pageSize={pageSize}";
            return DraviViaSession.Current.ExecuteAsync(token => DraviViaHttp.GetAsync<DraviViaDocumentPage>(relative, token));
        }

        public static Task<DraviViaDocument> GetDocumentAsync(string documentId)
        {
            var relative = $"documents/{documentId}";
            return DraviViaSession.Current.ExecuteAsync(token => DraviViaHttp.GetAsync<DraviViaDocument>(relative, token));
        }

        public static Task<DraviViaConversionStatus> GetConversionStatusAsync(string documentId)
        {
            var relative = $"documents/{documentId}/status";
            return DraviViaSession.Current.ExecuteAsync(token => DraviViaHttp.GetAsync<DraviViaConversionStatus>(relative, token));
        }

        public static Task<DraviViaCreditBalance> GetCreditBalanceAsync()
        {
            return DraviViaSession.Current.ExecuteAsync((string token) => DraviViaHttp.GetAsync<DraviViaCreditBalance>("credits/balance", token));
        }

        public static Task<DraviViaExcelCapability> GetExcelCapabilityAsync()
        {
            return DraviViaSession.Current.ExecuteAsync((string token) => DraviViaHttp.GetAsync<DraviViaExcelCapability>("documents/excel-capability", token));
        }

        public static Task<DraviViaConversionCheck> CheckConversionAsync(int pageCount)
        {
            var relative = $"documents/check-conversion?pageCount={pageCount}";
            return DraviViaSession.Current.ExecuteAsync(token => DraviViaHttp.GetAsync<DraviViaConversionCheck>(relative, token));
        }

        /// <summary>Asks the server whether this exact file (name + size) has already been uploaded.</summary>
        public static Task<DraviViaDuplicateUpload> GetEarlierUploadOfSameFileAsync(string fileName, long fileSize)
        {
            // The file name is percent-escaped so characters such as spaces or an ampersand cannot
            // split the query; "a&b.xlsx" is sent as "a%26b.xlsx".
            var relative = $"documents/check-duplicate?fileName={System.Uri.EscapeDataString(fileName)}&fileSize={fileSize}";
            return DraviViaSession.Current.ExecuteAsync(token => DraviViaHttp.GetAsync<DraviViaDuplicateUpload>(relative, token));
        }

        public static Task<DraviViaUploadResult> UploadAsync(string filePath)
        {
            // Only the path is passed here; the file itself is read by DraviViaHttp.PostFileAsync.
            return DraviViaSession.Current.ExecuteAsync(token => DraviViaHttp.PostFileAsync<DraviViaUploadResult>("documents/upload", filePath, token));
        }

        public static Task<object> StartConversionAsync(string documentId, string password, int? selectedSheetIndex)
        {
            var relative = $"documents/{documentId}/convert";
            // The JSON body always sends forceConvert as false, and it sends selectedSheetIndex as
            // null when no sheet was picked. The reply is typed only as object, so no model is
            // applied to it.
            return DraviViaSession.Current.ExecuteAsync(token => DraviViaHttp.PostAsync<object>(relative, new { forceConvert = false, password = password, selectedSheetIndex = selectedSheetIndex }, token));
        }

        public static Task<DraviViaCleanedTables> GetTablesAsync(string documentId, bool detectMissingEntries)
        {
            // bool.ToString yields "True" or "False", so it is lowercased to send "true" or
            // "false" in the query.
            var relative = $"documents/{documentId}/tables?page=1&pageSize={ExcelTablePageSize}&detectMissingEntries={detectMissingEntries.ToString().ToLowerInvariant()}";
            return DraviViaSession.Current.ExecuteAsync(token => DraviViaHttp.GetAsync<DraviViaCleanedTables>(relative, token));
        }

        public static Task<DraviViaRawTables> GetRawTablesAsync(string documentId)
        {
            var relative = $"documents/{documentId}/tables/raw";
            return DraviViaSession.Current.ExecuteAsync(token => DraviViaHttp.GetAsync<DraviViaRawTables>(relative, token));
        }

        public static Task<DraviViaLedgerSummary> GetLedgerSummaryAsync(string documentId)
        {
            var relative = $"documents/{documentId}/insights";
            return DraviViaSession.Current.ExecuteAsync(token => DraviViaHttp.GetAsync<DraviViaLedgerSummary>(relative, token));
        }

        public static Task<DraviViaDownload> DownloadExcelAsync(string documentId, bool detectMissingEntries)
        {
            // This uses the same lowercase flag as GetTablesAsync, so the downloaded workbook is
            // built with the same missing-entry setting.
            var relative = $"documents/{documentId}/download?detectMissingEntries={detectMissingEntries.ToString().ToLowerInvariant()}";
            // DownloadAsync is not generic: it returns a DraviViaDownload directly rather than
            // deserializing a model type.
            return DraviViaSession.Current.ExecuteAsync(token => DraviViaHttp.DownloadAsync(relative, token));
        }
    }
}
