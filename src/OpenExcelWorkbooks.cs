using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;

namespace ExcelToTally
{
    public static class OpenExcelWorkbooks
    {
        [DllImport("ole32.dll")] // GIVES US THE REGISTRY OF PROGRAMS CURRENTLY RUNNING IN THE SYSTEM
        private static extern int GetRunningObjectTable(int reserved, out IRunningObjectTable runningObjectTable);

        private static readonly TimeSpan LookBudget     = TimeSpan.FromSeconds(5);  // LookBudget = THE MAXIMUM TIME WE'RE WILLING TO WAIT FOR EXCEL TO ANSWER A QUESTION

        private static readonly TimeSpan StandardBudget = TimeSpan.FromSeconds(60); // THE MAXIMUM TIME WE'RE WILLING TO WAIT FOR EXCEL TO SAVE A COPY

        // SPREADSHEET FORMAT NUMBERS THAT EXCEL REPORTS (xlOpenXMLWorkbook, xlOpenXMLWorkbookMacroEnabled, xlExcel8)

        private static readonly Dictionary<int, string> ExtensionByFormat = new Dictionary<int, string>
        {
            [51] = ".xlsx", [52] = ".xlsm",
            [56] = ".xls"
        };
        
        // MAIN FUNCTION THAT HANDLES EXCEL CALLS
        public static List<OpenWorkbook> FindAll() // WE FIRST TRY TO CHECK THE REGISTRY OF PROGRAMS CURRENTLY RUNNING IN THE SYSTEM
        {
            var registry = Try(FindAllInRegistry, LookBudget); // INVOKES THE GENERIC TRY HELPER AND RETURNS A LIST OF OPEN WORKBOOKS
                                                            
                                                            // TRIES TO FIND ALL OPEN WORKBOOKS ON SYSTEM
                                                            // BEST POSSIBLE OUTCOME: EXCEL RESPONDS QUICKLY
                                                            // WORST POSSIBLE OUTCOME: EXCEL IS HANGING OR ISN'T RESPONSIVE

            if (registry != null && registry.Any()) // IF REGISTRY WASN'T CANCELED AND ISN'T EMPTY
                return registry;

            return ExcelWindowWorkbooks.FindAll(); // IF THAT FAILED WE USE ANOTHER FUNCTION CALLED ExcelWindowWorkbooks.FindAll()
        }

        public static WorkbookLookup Find(string fullName) =>
            Try(() => FindInRegistry(fullName), LookBudget); // SAME ORIGINAL FIND FUNCTION IN A TRY FORM



        // THE FUNCTION BELOW IS WHAT WE USE TO COPY AN OPEN WORKBOOK

        public static bool SaveCopy(string fullName, string copyPath) => 
            Try(() => CopyByExtension(fullName, copyPath), StandardBudget) != null; // WHERE STANDARD BUDGET IS A 60 SECOND LIMIT


        // ASKS A QUESTION OFF OF THE MAIN THREAD WITH A DEADLINE BUT NEVER ABANDONS THE QUESTION.

        private static T Try<T>(Func<T> question, TimeSpan budget) where T : class
        {
            // The task is never cancelled; on timeout it keeps running in the background, so a
            // hung Excel call may finish or throw later with no one observing it.
            var asking = Task.Run(() => Ask(question));
            T answer;
            try
            {
                if (asking.Wait(budget))
                    answer = asking.Result;
                else
                {
                    Logger.LogException($"Excel did not answer within {budget.TotalSeconds} seconds");
                    answer = null;
                }
            }
            catch (AggregateException ae)
            {
                // A COM failure inside the question surfaces here wrapped in an
                // AggregateException; the caller sees only null, the same as a timeout.
                Logger.LogException(ae.InnerException ?? ae, "Could not talk to the running Excel", LogLevel.Warning);
                answer = null;
            }

            return answer;
        }

        private static T Ask<T>(Func<T> question)
        {
            try
            {
                return question();
            }
            finally
            {
                // COLLECTING RELEASES THE COM REFERENCES TO EXCEL SO IT IS NOT LEFT BEHIND AS AN ORPHANED PROCESS
                GC.Collect();
                // Waiting for finalizers lets the runtime callable wrappers drop their references
                // before the answer is returned.
                GC.WaitForPendingFinalizers(); 
            }
        }



        /// <summary>
        /// Add-ins and formats outside the table are left out, so only .xlsx, .xlsm and .xls
        /// workbooks are listed.
        /// </summary>
        private static List<OpenWorkbook> FindAllInRegistry() => GetRunningObjects().Where(IsReadable)
                                                      .Select(workbook => new OpenWorkbook((string) workbook.Name,
                                                                                           (string) workbook.FullName)
                                                      {
                                                          SheetName = (string) workbook.ActiveSheet.Name,
                                                          Hwnd = (int) workbook.Application.Hwnd
                                                      }).ToList();

        private static WorkbookLookup FindInRegistry(string fullName)
        {
            var workbook = FindWorkbook(fullName); // TAKE ITEM NULL OR DEF; ONE WORKBOOK.
            if (workbook == null || !IsReadable(workbook))
                return WorkbookLookup.NotOpen;
                

            return new WorkbookLookup // RETURNING A NEW BOOK LOOKUP WILL RESULT IN A PROPER RETURN TYPE TO USER
            {
                IsOpen        = true,
                CopyFileName  = Path.GetFileNameWithoutExtension((string) workbook.Name) + ExtensionByFormat[(int) workbook.FileFormat],
                OpenSheetName = (string) workbook.ActiveSheet.Name
            };
        }


        private static string CopyByExtension(string fullName, string copyPath) // COPIES THE BOOK
        {
            var workbook = FindWorkbook(fullName);

            if (workbook == null)
                return null; // WORKBOOK IS CLOSED AND WE CAN'T DO ANYTHING

            // A failed save throws a COMException that reaches Try and turns into a false result.
            workbook.SaveCopyAs(copyPath); // IT ACTUALLY SAVES A COPY AND DOES NOT EDIT THE ORIGINAL
            return copyPath;
        }

        private static dynamic FindWorkbook(string fullName) =>
            GetRunningObjects().FirstOrDefault(item => IsSamePath((string) item.FullName, fullName));

        private static bool IsReadable(dynamic workbook) =>
            !(bool) workbook.IsAddin && ExtensionByFormat.ContainsKey((int) workbook.FileFormat);

        private static bool IsSamePath(string left, string right) =>
            string.Equals(left, right, StringComparison.OrdinalIgnoreCase);


        // LISTS EVERY OPEN WORKBOOK OF EVERY RUNNING EXCEL, EACH ONLY ONCE

        private static List<dynamic> GetRunningObjects() 
        {
            var bindings = new List<dynamic>();
            var seen     = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var application in GetRunningApplications())
            foreach (var workbook in WorkbooksOf(application))
            {
                var fullName = (string) workbook.FullName;
                // The same workbook can be reached through more than one instance, so the first
                // one found wins and paths compare case-insensitively like Windows paths.
                if (seen.Add(fullName)) // WE DON'T ADD THIS PARTICULAR WORKBOOK IF IT HAS ALREADY BEEN LISTED
                    bindings.Add(workbook);
            }

            return bindings;
        }

        // THE WORKBOOKS ONE RUNNING EXCEL HAS OPEN
        private static List<object> WorkbooksOf(dynamic application)
        {
            var books = new List<object>();

            try
            {
                foreach (var book in application.Workbooks)
                    books.Add(book);
            }
            catch (Exception ex) when (!IsUnreachable(ex))
            {
                Logger.LogException(ex, "Skipped an Excel window that did not list its workbooks", LogLevel.Debug);
            }
            return books;
        }

        private static List<dynamic> GetRunningApplications()
        {
            var bindings = new List<dynamic>(); // A LIST OF BINDINGS ARE CREATED TO PUSH ON AS OBJECTS ARE CHECKED
            // A nonzero HRESULT means no table is available, and the lookup reports no running
            // Excel.
            if (GetRunningObjectTable(0, out var registry) != 0)
                return bindings;
                                                                 
            registry.EnumRunning(out var monikers);
            var monikerBuffer = new IMoniker[1];
            // Next returns 0 (S_OK) only while a moniker was fetched; any other value ends the
            // walk, so an empty table yields an empty list.
            while (monikers.Next(1, monikerBuffer, IntPtr.Zero) == 0)
            {
                var value = GetObject(registry, monikerBuffer[0]);
                // One Excel instance registers several running objects (the application and each
                // workbook), so instances are kept once each by window handle.
                if (value != null && !bindings.Any(known => IsSameApplication(known, value)))
                    bindings.Add(value);
            }

            return bindings;
        }


        // RETURNS THE APPLICATION BEHIND A RUNNING OBJECT IF ITS NAME CONTAINS "EXCEL"

        private static dynamic GetObject(IRunningObjectTable registry, IMoniker moniker)
        {
            try
            {
                registry.GetObject(moniker, out var value);
                // Every running object is asked for Application; objects without it throw and are
                // skipped below, which is how non-Excel entries drop out.
                var application = ((dynamic) value).Application;
                string name = application.Name;
                return name.Contains("Excel") ? application : null;
            }
            catch (Exception ex) when (!IsUnreachable(ex))
            {
                Logger.LogException(ex, "Skipped a running program that is not Excel", LogLevel.Debug);
                return null;
            }
        }

        /// <summary>
        /// Busy-server rejections are not caught by the filters that use this, so they escape to
        /// Try and fail the whole lookup instead of silently skipping one window.
        /// </summary>
        private static bool IsUnreachable(Exception exception) => exception is COMException com &&
                                                                  (com.ErrorCode == -2147418111 || com.ErrorCode == -2147417846); // RPC_E_CALL_REJECTED OR RPC_E_SERVERCALL_RETRYLATER

        private static bool IsSameApplication(dynamic known, dynamic candidate) =>
            (int) known.Hwnd == (int) candidate.Hwnd;
    }
}
