namespace ExcelToTally
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    public partial class frmExcelImport : BaseForm
    {
        // True while the files open in Excel are being looked for
        private bool searchingOpen;
        // Searches run only while this is 1
        private int openFilesLock = 1;

        private ExcelSource OpenInitialFile()
        {
            return ExcelSource.FromFile(this.InitialFilePath);
        }

        private bool IsMandatoryAutoMap(FieldMapping field)
        {
            // Only mandatory fields that can be auto-mapped and are shown on our side of the grid count.
            return field.CanAutoMap && field.IsMandatory && field.IsVisible;
        }

        private class TypeChoice
        {
            public AccountType AccountType { get; private set; }
            private readonly string caption;

            public TypeChoice(AccountType accountType, string caption)
            {
                this.AccountType = accountType;

                this.caption = caption;
            }

            public override string ToString()
            {
                return this.caption;
            }
        }

        /// <summary>Find the excel files open in other programs and let the chance to choose them
        /// instead of asking for the path of a file in the hard drive.</summary>
        private async Task fetchOpenFiles()
        {
            // Returns at once while a search is running or the lock value is anything but 1, so
            // overlapping searches never start.
            if (this.searchingOpen || this.openFilesLock != 1) { return; }
            this.searchingOpen = true;
            List<OpenWorkbook> instances;
            // The search runs on a worker thread, and the finally clears the flag even when it
            // throws, so later calls are not blocked for good.
            try { instances = await Task.Run(() => OpenExcelWorkbooks.FindAll()); }
            finally { this.searchingOpen = false; }

            // The form may have closed during the await; a null result leaves the current list as
            // it is.
            if (this.IsDisposed || instances == null) { return; }

            this.openWorkbooks = instances;
            this.UpdateOpenWorkbooks();
        }

        /// <summary>
        /// Async void, so this catch is the only place a failed search is handled; it is logged as
        /// a warning and the form stays usable.
        /// </summary>
        private async void populateOpenFiles()
        {
            try
            {
                await this.fetchOpenFiles();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Could not list the files open in Excel", LogLevel.Warning);
            }
        }

        /// <summary>
        /// Coming back to the window looks again for the files open in Excel, so a workbook opened
        /// meanwhile can be picked.
        /// </summary>
        private void frmExcelImport_Activated(object sender, EventArgs e)
        {
            populateOpenFiles();
        }

        private void quarantine()
        {
            // Queued with BeginInvoke, so EndEdit runs after the current event has finished rather
            // than inside it.
            this.BeginInvoke(new Action(() => this.dgvMapping.EndEdit()));
        }

        private bool HasCustomizedFrozenMaster(KeyValuePair<string, string> pair)
        {
            return this.savedConfigurations.ContainsKey(pair.Key);
        }
    }
}
