/*
 * Holds the settings for reading a spreadsheet as plain mutable properties: a single file path, a
 * list of paths, a main sheet name, an additional sheet name, and two header-row settings. Every
 * value, including the header rows, is stored as a string. Nothing is validated, defaulted or
 * derived, so each value stays null until a caller assigns it.
 */
namespace ExcelToTally
{
    using System.Collections.Generic;

    public class ExcelReadInfo
    {
        private string filePath;

        /// <summary>
        /// Kept separately from filePath. Setting one does not change or check the other, so a
        /// caller can fill either one or both.
        /// </summary>
        private List<string> filePaths;

        private string sheetName;

        private string additionalSheetName;

        private string headerRow;

        private string extraHeaderRow;

        public string FilePath
        {
            get
            {
                return this.filePath;
            }

            set
            {
                this.filePath = value;
            }
        }

        public List<string> FilePaths
        {
            get
            {
                return this.filePaths;
            }

            set
            {
                this.filePaths = value;
            }
        }

        public string SheetName
        {
            get
            {
                return this.sheetName;
            }

            set
            {
                this.sheetName = value;
            }
        }

        public string AdditionalSheetName
        {
            get
            {
                return this.additionalSheetName;
            }

            set
            {
                this.additionalSheetName = value;
            }
        }

        public string HeaderRow
        {
            get
            {
                return this.headerRow;
            }

            set
            {
                this.headerRow = value;
            }
        }

        public string ExtraHeaderRow
        {
            get
            {
                return this.extraHeaderRow;
            }

            set
            {
                this.extraHeaderRow = value;
            }
        }
    }
}
