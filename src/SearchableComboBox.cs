/*
 * Provides type-to-filter lookup over string lists in two forms. SearchableComboBox keeps the full
 * list and, on each user edit, replaces its Items with the matches and opens its dropdown, then
 * restores the typed text and caret. SearchSuggestionPopup is one shared instance that attaches to
 * one TextBox at a time and shows matches in a ListBox inside a ToolStripDropDown below it. While
 * that list is visible it registers as an application message filter to steer selection from the
 * keyboard. Both rank and cap results through SearchMatcher, which keeps items containing every
 * typed word and puts those starting with the whole text first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using static ExcelToTally.Logger;

namespace ExcelToTally
{
    /// <summary>
    /// Improved searchable ComboBox with better performance and keyboard navigation
    /// </summary>
    public class SearchableComboBox : ComboBox
    {
        /// <summary>
        /// Full unfiltered list; Items holds only the current filtered view, rebuilt by
        /// UpdateItems.
        /// </summary>
        private readonly List<string> allItems;
        /// <summary>
        /// Set while FilterItems rewrites Items and Text; it blocks nested filtering and tells
        /// WndProc that an index error in that window can be recovered.
        /// </summary>
        private bool isFiltering = false;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int count);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        public SearchableComboBox()
        {
            allItems = new List<string>();
            this.AutoCompleteMode = AutoCompleteMode.None;
            this.AutoCompleteSource = AutoCompleteSource.None;
            // Built-in autocomplete is off so it does not compete with the custom filtering.
            this.IntegralHeight = false;
        }

        public override string Text
        {
            get
            {
                // A selection is stale when SelectedIndex is at or past Items.Count, e.g. index 12
                // after a filter left 5 rows; the getter then reads the native window text, and
                // the setter drops the selection before assigning.
                if (HasStaleSelection())
                    return GetNativeText();
                return base.Text;
            }
            set
            {
                if (HasStaleSelection())
                    ClearSelection();
                base.Text = value;
            }
        }

        /// <summary>
        /// Sets the source for autocomplete with filtering
        /// </summary>
        public void SetSource(IEnumerable<string> items)
        {
            allItems.Clear();
            if (items != null)
            {
                // A null source leaves the list empty; null, empty and whitespace-only entries are
                // dropped.
                allItems.AddRange(items.Where(item => !string.IsNullOrWhiteSpace(item)));
            }

            // Repopulates Items with the whole list but does not open the dropdown.
            ShowAllItems();
        }

        /// <summary>
        /// Shows all items in the dropdown
        /// </summary>
        public void ShowAllItems()
        {
            UpdateItems(allItems);
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Only index errors raised while filtering or with a stale selection are absorbed;
                // any other is rethrown with its original stack. Recovery drops the selection, and
                // the failed message is not retried.
                if (!isFiltering && !HasStaleSelection())
                    throw;

                Logger.LogException(ex, "Recovered stale selection in " + this.Name, LogLevel.Warning);
                ClearSelection();
            }
        }

        protected override void OnTextUpdate(EventArgs e)
        {
            base.OnTextUpdate(e);
            FilterItems();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter is consumed only when HandleEnterKey actually picked an item; otherwise it
            // goes to the base handler.
            if (e.KeyCode == Keys.Return && HandleEnterKey())
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Handles text changes and filtering
        /// </summary>
        private void FilterItems()
        {
            // Nested calls return at once; the finally clause resets the flag even if filtering
            // throws.
            if (isFiltering) return;

            isFiltering = true;  // Reentrancy guard
            try
            {
                // Text and caret are captured first because replacing Items and opening the
                // dropdown can change them; the text is written back only if it differs.
                string text = this.Text;
                int selectionStart = this.SelectionStart;

                List<string> filteredItems = GetFilteredItems(text);

                // Update items
                UpdateItems(filteredItems);

                // Show dropdown
                this.DroppedDown = this.Items.Count > 0;
                Cursor.Current = Cursors.Default;
                // Any selection left over from opening the list is cleared so the typed text, not
                // a list row, stays the value.
                ClearSelection();

                // Restore text and cursor position
                if (this.Text != text)
                    this.Text = text;

                // Nothing stays highlighted, so the next keystroke inserts instead of overwriting.
                this.SelectionStart = selectionStart;
                this.SelectionLength = 0;
            }
            finally
            {
                isFiltering = false;
            }
        }

        /// <summary>
        /// Gets filtered items based on search term
        /// </summary>
        private List<string> GetFilteredItems(string searchTerm)
        {
            // Blank text returns allItems itself, uncapped, so an empty box lists everything; a
            // real search yields at most 50 matches. UpdateItems copies the list with ToArray, so
            // the live list is never put into Items.
            if (string.IsNullOrWhiteSpace(searchTerm))
                return allItems;

            return SearchMatcher.FindMatches(allItems, searchTerm, 50);
        }

        /// <summary>
        /// Handles Enter key press
        /// </summary>
        private bool HandleEnterKey()
        {
            // While the list is closed, Enter keeps its normal meaning.
            if (!this.DroppedDown)
                return false;

            int index = this.SelectedIndex;
            // With nothing highlighted but text typed, the first row is taken, which is the
            // best-ranked match: typing "cash" over "Petty Cash" and "Cash Account" ranks and
            // picks "Cash Account".
            if (index < 0 && this.Items.Count > 0 && !string.IsNullOrWhiteSpace(this.Text))
                index = 0;

            if (index < 0)
                return false;

            this.DroppedDown = false;
            this.SelectedIndex = index;
            this.Text = this.Items[index].ToString();
            this.SelectionStart = this.Text.Length;
            this.SelectionLength = 0;
            return true;
        }

        /// <summary>
        /// Updates items in the combobox efficiently
        /// </summary>
        private void UpdateItems(List<string> filteredItems)
        {
            this.BeginUpdate();
            // Selection is cleared before rows are removed so SelectedIndex never points at a
            // removed row; BeginUpdate and EndUpdate stop per-item redraws.
            ClearSelection();
            this.Items.Clear();
            this.Items.AddRange(filteredItems.ToArray());

            this.EndUpdate();
        }

        private void ClearSelection()
        {
            if (this.SelectedIndex != -1)
                this.SelectedIndex = -1;
        }

        private bool HasStaleSelection()
        {
            return this.SelectedIndex >= Items.Count;
        }

        private string GetNativeText()
        {
            if (!IsHandleCreated)
                return string.Empty;

            // Capacity is the reported length plus one for the terminating null that GetWindowText
            // writes.
            StringBuilder buffer = new StringBuilder(GetWindowTextLength(Handle) + 1);
            GetWindowText(Handle, buffer, buffer.Capacity);
            return buffer.ToString();
        }
    }

    /// <summary>
    /// Draws search suggestions beneath a text editor. A ComboBox cannot replace the DataGridView
    /// editor, so a non-focusable dropdown follows the user's typing and inserts the match.
    /// </summary>
    public class SearchSuggestionPopup : IMessageFilter
    {
        /// <summary>
        /// One shared popup serves every editor; attaching a new TextBox detaches the previous one
        /// first.
        /// </summary>
        private static readonly SearchSuggestionPopup Instance = new SearchSuggestionPopup();

        private readonly ListBox suggestionList;
        private readonly ToolStripDropDown popup;
        private readonly List<string> sourceItems;
        private TextBox editor;
        private Action onPicked;
        /// <summary>
        /// True while InsertSelectedSuggestion writes the editor text, so the resulting TextChanged
        /// does not refilter and reopen the list.
        /// </summary>
        private bool insertingText;
        /// <summary>
        /// Tracks registration so the filter is added and removed at most once per show and hide.
        /// </summary>
        private bool isFilterInstalled;

        private SearchSuggestionPopup()
        {
            suggestionList = new ListBox();
            popup = new ToolStripDropDown();
            sourceItems = new List<string>();

            suggestionList.BorderStyle = BorderStyle.FixedSingle;
            suggestionList.IntegralHeight = false;
            suggestionList.Click += SuggestionList_Click;

            ToolStripControlHost host = new ToolStripControlHost(suggestionList);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;

            // With AutoClose off the popup closes only through HideSuggestions; the host's
            // AutoSize is off so the size set in ShowPopup is kept.
            popup.AutoClose = false;
            popup.DropShadowEnabled = false;
            popup.Padding = Padding.Empty;
            popup.Items.Add(host);
        }

        public static void AttachTo(TextBox editor, IEnumerable<string> items)
        {
            Instance.Attach(editor, items, null);
        }

        public static void AttachTo(TextBox editor, IEnumerable<string> items, Action onPicked)
        {
            Instance.Attach(editor, items, onPicked);
        }

        /// <summary>
        /// Lists every source item whatever the current text and without the 50-item cap; with no
        /// editor or no items it hides the popup.
        /// </summary>
        public static void ShowAllSuggestions()
        {
            Instance.ShowSuggestions(Instance.sourceItems);
        }

        public static void DetachCurrentEditor()
        {
            Instance.Detach();
        }

        private void Attach(TextBox newEditor, IEnumerable<string> items, Action insertionCallback)
        {
            // A null editor is ignored, leaving any current attachment in place.
            if (newEditor == null)
                return;

            Detach();
            editor = newEditor;
            onPicked = insertionCallback;

            sourceItems.Clear();
            if (items != null)
                sourceItems.AddRange(items.Where(item => !string.IsNullOrWhiteSpace(item)));

            // Rows use the editor's font; HandleDestroyed is hooked so a destroyed editor gets
            // detached.
            suggestionList.Font = newEditor.Font;
            editor.TextChanged += Editor_TextChanged;
            editor.LostFocus += Editor_LostFocus;
            editor.HandleDestroyed += EditorHandleDestroyed;
        }

        private void Detach()
        {
            HideSuggestions();

            if (editor == null)
                return;

            editor.TextChanged -= Editor_TextChanged;
            editor.LostFocus -= Editor_LostFocus;
            editor.HandleDestroyed -= EditorHandleDestroyed;
            editor = null;
            onPicked = null;
        }

        private void Editor_TextChanged(object sender, EventArgs e)
        {
            if (insertingText)
                return;

            UpdateSuggestions(editor.Text);
        }

        private void Editor_LostFocus(object sender, EventArgs e)
        {
            HideSuggestions();
        }

        private void EditorHandleDestroyed(object sender, EventArgs e)
        {
            Detach();
        }

        private void SuggestionList_Click(object sender, EventArgs e)
        {
            InsertSelectedSuggestion();
        }

        private void UpdateSuggestions(string searchTerm)
        {
            // Blank text hides the list, unlike SearchableComboBox, which shows every item on
            // blank text.
            if (string.IsNullOrWhiteSpace(searchTerm))
            {
                HideSuggestions();
                return;
            }

            ShowSuggestions(SearchMatcher.FindMatches(sourceItems, searchTerm, 50));
        }

        private void ShowSuggestions(List<string> items)
        {
            if (editor == null || items.Count == 0)
            {
                HideSuggestions();
                return;
            }

            suggestionList.BeginUpdate();
            suggestionList.Items.Clear();
            suggestionList.Items.AddRange(items.ToArray());
            suggestionList.EndUpdate();
            // The first, best-ranked row is preselected so Enter inserts it without arrow keys.
            suggestionList.SelectedIndex = 0;

            ShowPopup(items.Count);
        }

        private void ShowPopup(int count)
        {
            // At most 8 rows show and the rest scroll; the extra 2 pixels make room for the
            // FixedSingle border. E.g. 30 matches at ItemHeight 15 give 8 rows and height 122;
            // width is the editor's but never under 220.
            int visibleRows = Math.Min(count, 8);
            suggestionList.Size = new Size(Math.Max(editor.Width, 220),
                                           visibleRows * suggestionList.ItemHeight + 2);
            popup.Size = suggestionList.Size;
            // Opens under the editor's bottom-left corner, then starts intercepting keys.
            popup.Show(editor, new Point(0, editor.Height));
            InstallMessageFilter();
        }

        private void HideSuggestions()
        {
            // The filter goes first so no keys are intercepted once the list is hidden.
            RemoveMessageFilter();

            if (popup.Visible)
                popup.Close();
        }

        private void InstallMessageFilter()
        {
            if (isFilterInstalled)
                return;

            Application.AddMessageFilter(this);
            isFilterInstalled = true;
        }

        private void RemoveMessageFilter()
        {
            if (!isFilterInstalled)
                return;

            Application.RemoveMessageFilter(this);
            isFilterInstalled = false;
        }

        private void InsertSelectedSuggestion()
        {
            if (editor == null || suggestionList.SelectedItem == null)
                return;

            insertingText = true;
            try
            {
                // The caret ends after the inserted text.
                editor.Text = suggestionList.SelectedItem.ToString();
                editor.SelectionStart = editor.Text.Length;
                editor.SelectionLength = 0;
            }
            finally
            {
                insertingText = false;
            }

            // The callback is read first and run last, after the popup is closed and the filter
            // removed.
            Action callback = onPicked;
            HideSuggestions();
            callback?.Invoke();
        }

        private void MoveSelection(int direction)
        {
            if (suggestionList.Items.Count == 0)
                return;

            // Clamped, not wrapped: Up on the first row or Down on the last leaves the selection
            // unchanged.
            int index = suggestionList.SelectedIndex + direction;
            if (index < 0)
                index = 0;
            if (index > suggestionList.Items.Count - 1)
                index = suggestionList.Items.Count - 1;

            suggestionList.SelectedIndex = index;
        }

        public bool PreFilterMessage(ref Message m)
        {
            // The filter sees messages for the whole application, so it acts on one message type
            // only, while the popup is visible and the attached editor has focus.
            if (m.Msg != 256 || !popup.Visible)
                return false;

            if (editor == null || !editor.Focused)
                return false;

            // Returning true swallows Up, Down, Enter and Escape so the editor never sees them
            // while the list is open; other keys reach the editor, whose TextChanged refilters.
            switch ((Keys)m.WParam.ToInt32())
            {
                case Keys.Down:
                    MoveSelection(1);
                    return true;
                case Keys.Up:
                    MoveSelection(-1);
                    return true;
                case Keys.Return:
                    InsertSelectedSuggestion();
                    return true;
                case Keys.Escape:
                    HideSuggestions();
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Matches list items against the words of a search text.
    /// </summary>
    public class SearchMatcher
    {
        /// <summary>
        /// Search text splits into words on spaces and tabs only.
        /// </summary>
        private static readonly char[] SearchSeparators = { ' ', '\t' };

        /// <summary>
        /// Finds items that contain every search word; items starting with the whole
        /// search text come first.
        /// </summary>
        public static List<string> FindMatches(IEnumerable<string> items, string searchText, int maxMatches)
        {
            // Null items act as an empty list; blank search text returns the first maxMatches
            // items in source order.
            List<string> itemList = items == null ? new List<string>() : items.ToList();
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return itemList.Take(maxMatches).ToList();
            }
            
            string[] searchWords = searchText.Split(SearchSeparators, StringSplitOptions.RemoveEmptyEntries);
            List<string> priorityMatches = new List<string>();
            List<string> regularMatches = new List<string>();

            foreach (string item in itemList)
            {
                // Every word must occur somewhere in the item, in any order and ignoring case, so
                // "hand cash" matches "Cash in Hand".
                if (!ContainsAllWords(item, searchWords))
                    continue;

                // Items starting with the whole search text, spaces included, rank first and each
                // group keeps source order: "cash" over "Petty Cash" and "Cash in Hand" gives
                // "Cash in Hand" then "Petty Cash".
                if (item.StartsWith(searchText, StringComparison.CurrentCultureIgnoreCase))
                    priorityMatches.Add(item);
                else
                    regularMatches.Add(item);
            }

            priorityMatches.AddRange(regularMatches);
            // The cap applies after merging, so prefix matches fill the places first.
            return priorityMatches.Take(maxMatches).ToList();
        }

        private static bool ContainsAllWords(string item, string[] searchWords)
        {
            foreach (string word in searchWords)
            {
                // Stops at the first missing word; an empty word array counts as a match.
                if (item.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) < 0)
                    return false;
            }

            return true;
        }
    }
}
