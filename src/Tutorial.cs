/*
 * Plain data holders for tutorials: TutorialData holds categories, and each category holds
 * sub-nodes with titles, video and blog links, times and a tag.
 */
using System.Collections.Generic;

namespace ExcelToTally
{
    public class TutorialData
    {
        public List<TutorialCategory> Categories { get; set; }

        public TutorialData()
        {
            // The list starts empty rather than null, so categories can be added at once, though
            // the public setter can still assign null.
            Categories = new List<TutorialCategory>();
        }
    }

    public class TutorialCategory
    {
        public string Node { get; set; }
        public List<TutorialSubNode> SubNodes { get; set; }

        public TutorialCategory()
        {
            SubNodes = new List<TutorialSubNode>();
        }
    }

    public class TutorialSubNode
    {
        public string SubNode { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string YouTubeUrl { get; set; }
        /// <summary>
        /// Times are stored as text, and no format is checked here.
        /// </summary>
        public string WatchTime { get; set; }
        public string BlogUrl { get; set; }
        public string ReadTime { get; set; }
        public string PreviewImageUrl { get; set; }
        public string Tag { get; set; }
    }
}
