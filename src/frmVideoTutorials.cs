/*
 * Fills a two-level tree from the saved tutorial file, one node per category with its tutorials as
 * children, and shows the selected tutorial in the detail panel. Selecting a node on load raises
 * AfterSelect, which fills the labels and shows each link only when its URL is set. The link
 * handlers read the URL back from the selected node's Tag, so after loading the tree is where the
 * tutorial data lives.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Lists the video tutorials and articles saved in tutorial.json by category, and opens the
    /// chosen one in the browser. A topic picks the first entry whose category, name or tag
    /// matches it.
    /// </summary>
    public partial class frmVideoTutorials : BaseForm
    {
        private readonly string _topic;

        public frmVideoTutorials(string topic = "")
        {
            InitializeComponent();
            // A null topic becomes empty, which Matches treats as no topic, so the first tutorial
            // is selected.
            _topic = topic ?? string.Empty;
        }

        private void frmVideoTutorials_Load(object sender, EventArgs e)
        {
            Icon = Properties.Resources.icon;
            // When Read returns null, an empty TutorialData takes its place.
            var data = JsonManager.Read<TutorialData>(FilePathManager.GetFilePath(FileType.Tutorial)) ?? new TutorialData();

            treeTutorials.BeginUpdate();
            foreach (var category in data.Categories)
            {
                var categoryNode = treeTutorials.Nodes.Add(category.Node);
                // Each child keeps its TutorialSubNode in Tag, which Matches casts without a
                // check; the label falls back to SubNode when Title is null.
                foreach (var tutorial in category.SubNodes)
                    categoryNode.Nodes.Add(new TreeNode(tutorial.Title ?? tutorial.SubNode) { Tag = tutorial });
            }
            treeTutorials.ExpandAll();
            treeTutorials.EndUpdate();

            if (treeTutorials.Nodes.Count == 0)
            {
                lblTitle.Text = "No tutorials are saved on this computer yet.";
                lblSubTitle.Text = "Visit our website for help videos and articles.";
                lnkWatch.Visible = false;
                lnkRead.Visible = false;
                return;
            }

            // Only tutorial nodes are searched, so Matches always sees a parent; if every category
            // is empty, nothing is selected and AfterSelect does not run.
            var all = treeTutorials.Nodes.Cast<TreeNode>().SelectMany(node => node.Nodes.Cast<TreeNode>()).ToList();
            treeTutorials.SelectedNode = all.FirstOrDefault(node => Matches(node, _topic)) ?? all.FirstOrDefault();
        }

        private static bool Matches(TreeNode node, string topic)
        {
            if (string.IsNullOrEmpty(topic))
                return false;
            var tutorial = (TutorialSubNode)node.Tag;
            // A topic of "gst" matches a tutorial whose category, SubNode, Tag or Title is "GST",
            // ignoring case.
            return new[] { node.Parent.Text, tutorial.SubNode, tutorial.Tag, tutorial.Title }
                .Any(text => string.Equals(text, topic, StringComparison.OrdinalIgnoreCase));
        }

        private void treeTutorials_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var tutorial = e.Node.Tag as TutorialSubNode;
            // Category nodes carry no Tag, so selecting one returns here and leaves the previous
            // tutorial's details on screen.
            if (tutorial == null)
                return;

            lblTitle.Text = tutorial.Title;
            lblSubTitle.Text = tutorial.SubTitle;
            // A WatchTime of "5 min" gives "Watch video (5 min)"; an empty one keeps the plain
            // text.
            lnkWatch.Text = string.IsNullOrEmpty(tutorial.WatchTime) ? "Watch video" : "Watch video (" + tutorial.WatchTime + ")";
            lnkWatch.Visible = !string.IsNullOrEmpty(tutorial.YouTubeUrl);
            lnkRead.Text = string.IsNullOrEmpty(tutorial.ReadTime) ? "Read article" : "Read article (" + tutorial.ReadTime + ")";
            lnkRead.Visible = !string.IsNullOrEmpty(tutorial.BlogUrl);
        }

        private void lnkWatch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Open((treeTutorials.SelectedNode?.Tag as TutorialSubNode)?.YouTubeUrl);
        }

        private void lnkRead_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Open((treeTutorials.SelectedNode?.Tag as TutorialSubNode)?.BlogUrl);
        }

        private void lnkWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Open(AppConstants.WEBSITE_URL);
        }

        private static void Open(string url)
        {
            // A failure to launch is reported through ErrorHandler instead of leaving the click
            // handler.
            try
            {
                ProcessManager.StartProcess(url);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "Could not open the browser.");
            }
        }
    }
}
