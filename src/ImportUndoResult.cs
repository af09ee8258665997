using System;

namespace ExcelToTally
{

    // This Class is the Undo Result, After the undo operation is done, this class will be used to show the result of the operation
    public class ImportUndoResult
    {
        public ImportUndoResult(TallyResponseData response, TimeSpan duration)
        {
            Response = response;
            Duration = duration;
        }

        public TallyResponseData Response { get; private set; }

        public TimeSpan Duration { get; private set; }

        /// <summary>
        /// Partial deletions still count, so one deleted record is enough for the import to be
        /// marked undone.
        /// </summary>
        public bool HasDeletedRecords
        {
            get { return Response.Deleted > 0; }
        }
    }
}
