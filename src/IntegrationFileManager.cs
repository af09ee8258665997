using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    public class IntegrationFileManager
    {
        public static List<Integration> Get()
        {
            // A missing or unreadable file gives an empty list, never null.
            return JsonManager.Read<List<Integration>>(FilePathManager.GetFilePath(FileType.Integration)) ?? new List<Integration>();
        }
    }

    /// <summary>
    /// Defines a custom mapping configuration between an Excel column and its corresponding field in the accounting software.
    /// </summary>
    public class Integration
    {
        private string _templateName;
        private string _accountType;
        private string _sheetName;
        private string _header;
        private string _column;
        private List<MappingEntity> _mapping;
        private string _mappingString;

        /// <summary>
        /// Name of the mapping template in Excel To Tally.
        /// </summary>
        public string TemplateName { get => _templateName; set => _templateName = value; }
        /// <summary>
        /// Account type used in Excel To Tally mapping template. ex:Ledger Account, Inventory Voucher.
        /// </summary>
        public string AccountType { get => _accountType; set => _accountType = value; }
        ///<summary>Tally worksheet name where the column will be inserted.</summary>
        public string SheetName { get => _sheetName; set => _sheetName = value; }
        ///<summary>Header text used for the target column in Tally worksheet.</summary>
        public string Header { get => _header; set => _header = value; }
        ///<summary>Tally value entered below the custom header.</summary>
        public string Column { get => _column; set => _column = value; }
        ///<summary>List of key-value pairs defining how Excel column names map to Tally column fields. Used when TallyMapping Type is Json.</summary>
        public List<MappingEntity> Mapping { get => _mapping; set => _mapping = value; }
        ///<summary>Raw mapping string of the format ExcelColumnName:TallyColumnName,ExcelColumnName:TallyColumnName. Used when TallyMapping Type is Mapping String.</summary>
        public string MappingString { get => _mappingString; set => _mappingString = value; }

        /// <summary>
        /// Mapping starts as an empty list so callers can add to it without a null check.
        /// </summary>
        public Integration()
        {
            Mapping = new List<MappingEntity>();
        }
    }

    /// <summary>
    /// One pair of column names: the customer's column and the Excel To Tally column it maps to.
    /// </summary>
    public class MappingEntity
    {
        private string _customerColumnName;
        private string _excelToTallyColumnName;

        public string CustomerColumnName { get => _customerColumnName; set => _customerColumnName = value; }
        public string ExcelToTallyColumnName { get => _excelToTallyColumnName; set => _excelToTallyColumnName = value; }
    }
}
