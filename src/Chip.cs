namespace ExcelToTally
{
    /// <summary>
    /// One keyword shown as a clickable chip in a <see cref="KeywordChips"/> panel.
    /// </summary>
    public class Chip
    {
        public Chip(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
