/*
 * Keeps all saved column mappings as one JSON list in the mapping file under application data.
 * Write loads the whole list through Get, appends the new mapping unless one with the same name
 * already exists, and writes the list back. Get turns a null read into an empty list, so Write
 * always has a list to add to.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    public class MappingFileManager
    {           
        public static bool Write(Mapping mapping)
        {
            List<Mapping> list = Get();

            // Matching uses MappingName alone, is case-sensitive and spans all companies. An
            // existing mapping with that name is not replaced, yet the file is still rewritten and
            // the result of that write is returned.
            if (list.FirstOrDefault(x => x.MappingName == mapping.MappingName) == null)
                list.Add(mapping);

            return JsonManager.Write(list, FilePathManager.GetFilePath(FileType.Mapping, Environment.SpecialFolder.ApplicationData));  
        }

        public static List<Mapping> Get()
        {
            return JsonManager.Read<List<Mapping>>(FilePathManager.GetFilePath(FileType.Mapping, Environment.SpecialFolder.ApplicationData)) ?? new List<Mapping>();
        }
    }

    /// <summary>
    /// A plain settings holder that goes into the mapping file. HeaderRow and Column are stored as
    /// strings, and MappingList stays null unless it is assigned.
    /// </summary>
    public class Mapping
    {    
        private string _companyName;
        private string _mappingName;
        private string _sheetName;
        private string _headerRow;
        private string _column;
        private List<mappingItem> _mappingList;

        public string CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                _companyName = value;
            }
        }

        public string MappingName
        {
            get
            {
                return _mappingName;
            }
            set
            {
                _mappingName = value;
            }
        }

        public string SheetName
        {
            get
            {
                return _sheetName;
            }
            set
            {
                _sheetName = value;
            }
        }

        public string HeaderRow
        {
            get
            {
                return _headerRow;
            }
            set
            {
                _headerRow = value;
            }
        }

        public string Column
        {
            get
            {
                return _column;
            }
            set
            {
                _column = value;
            }
        }

        public List<mappingItem> MappingList
        {
            get
            {
                return _mappingList;
            }
            set
            {
                _mappingList = value;
            }
        }
    }



    /// <summary>
    /// Each item pairs an XlsToTallyColumn value with a YourColumns value.
    /// </summary>
    public class mappingItem
    {        
        private string _TallyColumns;
        private string _YourColumns;

        public string XlsToTallyColumn
        {
            get
            {
                return _TallyColumns;
            }
            set
            {
                _TallyColumns = value;
            }
        }

        public string YourColumns
        {
            get
            {
                return _YourColumns;
            }
            set
            {
                _YourColumns = value;
            }
        }
    }
}
