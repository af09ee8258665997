/*
 * Plain data holders for release information. ReleaseNote keeps a typed DateTime date with
 * ReleaseHighlight entries. ReleaseNotesPage, PublishedRelease and PublishedHighlight keep their
 * dates and fields as plain strings, and the page excerpt's HTML is wrapped in RenderedHtml.
 */
using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    public class ReleaseNote
    {
        public string Version { get;  set; }
        public DateTime ReleaseDate { get;  set; }
        public string Url { get;  set; }
        public List<ReleaseHighlight> Highlights { get;  set; }
    }

    public class ReleaseHighlight
    {
        public string Category { get;  set; }
        public string Text { get;  set; }

        /// <summary>
        /// False for both a null and an empty Category, so callers can treat either one as having
        /// no category.
        /// </summary>
        public bool HasCategory { get { return !string.IsNullOrEmpty(this.Category); } }
    }



    public class ReleaseNotesPage
    {
        public string Date { get; set; }
        public string Link { get; set; }
        public RenderedHtml Excerpt { get; set; }
    }

    public class RenderedHtml
    {
        public string Rendered { get; set; }
    }
    public class PublishedRelease
    {
        public string Version { get; set; }
        public string ReleaseDate{ get; set; }

        public string BlogUrl{ get; set; }
        public List<PublishedHighlight> Highlights { get; set; }
    }

    public class PublishedHighlight
    {
        public string Tag { get; set; }
        public string Text { get; set; }
    }
}
