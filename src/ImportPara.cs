/*
 * Holds the settings for one export request: the collection name and object type, the fields to
 * fetch, an optional filter formula, an optional parent object and an optional date range.
 * PullTallyDataManager fills one of these per request and turns it into request XML.
 */
using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    public class ImportPara
    {
        private string _CollectionID;
        private string type;
        private List<string> _methods;
        private string _filter;
        private string _childOf;
        private DateTime? _fromDate;
        private DateTime? _toDate;

        public string CollectionID
        {
            get { return _CollectionID; }
            set { _CollectionID = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Must be non-null when the request is built. An empty list there asks for every field
        /// instead of the named ones.
        /// </summary>
        public List<string> Methods
        {
            get { return _methods; }
            set { _methods = value; }
        }

        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        public string ChildOf
        {
            get { return _childOf; }
            set { _childOf = value; }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value; }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { _toDate = value; }
        }

    }
}
