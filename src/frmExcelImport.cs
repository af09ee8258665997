/*
 * Runs the opening steps of an Excel import: choosing what to import, reading a file and its
 * sheets, and moving between three stages on one form. Both constructors call UseManager, which
 * picks the import manager and resets everything tied to one import type: mappings, ledger
 * targets, column links, rates and posting choices. The user picks a type either through group and
 * choice buttons or through the type combo, and every type change ends in
 * cmbTemplate_SelectedIndexChanged. Load fills the controls before it sets layoutReady, so earlier
 * layout calls do nothing. LoadSource reads a file, accepts it, fills the sheet list and then
 * shows stage 2 only if a type was chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ExcelToTally
{
    // Home screen — where every new import starts. It asks what you are
    // importing; after that, the Excel settings screens take over.
    public partial class frmExcelImport : BaseForm
    {
        /// <summary>
        /// Fixed RGB colours for styling and painting; being static readonly, every form instance
        /// uses the same values.
        /// </summary>
        private static readonly Color AccentColor = Color.FromArgb(33, 150, 243);
        private static readonly Color AccentLightColor = Color.FromArgb(248, 251, 255);
        private static readonly Color AccentBorderColor = Color.FromArgb(144, 202, 249);
        private static readonly Color AccentTextColor = Color.FromArgb(21, 101, 192);
        private static readonly Color DarkTextColor = Color.FromArgb(52, 58, 64);
        private static readonly Color ErrorTextColor = Color.FromArgb(220, 53, 69);
        private static readonly Color PanelBackColor = Color.FromArgb(248, 249, 250);
        private static readonly Color BorderColor = Color.FromArgb(221, 221, 221);
        private static readonly Color HeaderColor = Color.FromArgb(233, 236, 239);
        private static readonly Color RowBackColor = Color.FromArgb(255, 244, 206);
        private static readonly Color SelectedRowColor = Color.FromArgb(227, 242, 253);
        private static readonly Color MutedTextColor = Color.FromArgb(108, 117, 125);
        private static readonly Color SuccessColor = Color.FromArgb(40, 167, 69);

        // Italic captions for the field grid
        private Font italicCellFont;

        // What to import, when a caller opened the screen for one type
        private readonly AccountType? presetAccountType;
        // Which group of import types to show on the chooser
        private ImportTypeGroup selectedTypeGroup;
        // True once the user has clicked what they are importing
        private bool userChoseImportType;

        /// <summary>
        /// Cleared by UseManager, so links made for one import type never carry over to another.
        /// </summary>
        private readonly Dictionary<string, string> columnLinks = new Dictionary<string, string>();

        // What is being imported now
        private ImportManagerBase importManager;
        /// <summary>
        /// Replaced from the manager on every UseManager call, together with ledgerTargets.
        /// </summary>
        private List<FieldMapping> fieldMappings;
        private List<LedgerTarget> ledgerTargets = new List<LedgerTarget>();
        /// <summary>
        /// Starts with an empty item list, so matching works before any ledgers are loaded.
        /// </summary>
        private LedgerMatcher ledgerMatcher = new LedgerMatcher(new List<TallyItem>());

        private List<TallyItem> tallyLedgers = new List<TallyItem>();
        /// <summary>
        /// Set back to null by UseManager when the import type changes.
        /// </summary>
        private List<decimal> rateList;

        private List<LedgerSlot> ledgerSlots = new List<LedgerSlot>();

        // 1 pick the sheet -> 2 check the headers -> 3 confirm the columns
        private int currentStage = 1;

        // Set once the form has loaded, so layout work may run
        private bool layoutReady;
        private bool suppressSheetEvents;
        // True while the import type is being switched from the combo
        private bool switchingType;
        private bool suppressGridEvents;
        private int lastRowCount = -1;
        private bool mappingChanged;
        private bool headersConfirmed;
        private string lastSheetKey;
        /// <summary>
        /// Keys compare without regard to letter case, so two names that differ only in case share
        /// one entry.
        /// </summary>
        private readonly Dictionary<string, ImportConfiguration> savedConfigurations = new Dictionary<string, ImportConfiguration>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> manualColumnLinks = new Dictionary<string, string>();
        private bool askedToSave;
        private bool savedOnce;
        /// <summary>
        /// Cleared by UseManager, so it never stays true across a change of import type.
        /// </summary>
        private bool fieldsReviewed;
        private bool closingByImport;
        // The file currently on the screen
        private ExcelSource currentSource;
        private List<OpenWorkbook> openWorkbooks = new List<OpenWorkbook>();

        // Posting choices
        private bool separatePerRate;
        private bool secondPostingChoice;
        /// <summary>
        /// Kept as the inverse of chkRoundOff.Checked, so false means round-off is on.
        /// </summary>
        private bool thirdPostingChoiceOff;
        // True while the posting checkboxes are set from code
        private bool updatingPostingChoices;

        /// <summary>
        /// HasSource needs this to be non-null as well as currentSource.
        /// </summary>
        private DataTable sheetTable;
        private ExcelLayout excelLayout = new ExcelLayout();
        private List<string> excelColumnNames = new List<string>() { string.Empty };
        private SheetConversion sheetConversion = SheetConversion.Unchanged(null);
        private UnclearColumnChoice unclearColumnChoice;
        private bool countsAsSmartImport;
        private string initialFilePath;

        private IContainer components;

        public bool CountsAsSmartImport
        {
            get { return countsAsSmartImport; }
            set { countsAsSmartImport = value; }
        }

        /// <summary>
        /// When this is non-empty at Load, the file is opened right after stage 1 is shown.
        /// </summary>
        public string InitialFilePath
        {
            get { return initialFilePath; }
            set { initialFilePath = value; }
        }

        /// <summary>
        /// Starts on the factory's first manager, so importManager is never null once the form
        /// exists; userChoseImportType stays false, so the titles stay generic until a type is
        /// picked.
        /// </summary>
        public frmExcelImport()
        {
            InitializeComponent();
            ConfirmBeforeClose = true;
            // Comes after InitializeComponent because UseManager sets the posting checkboxes
            // through ResetPostingChoices.
            UseManager(ImportManagerFactory.All().First().AccountType);
        }

        /// <summary>
        /// Marks the type as already chosen, so a loaded file goes straight to stage 2, and gives
        /// presetAccountType a value, which lets ArrangeHeader show the type combo.
        /// </summary>
        public frmExcelImport(AccountType accountType)
        {
            InitializeComponent();
            ConfirmBeforeClose = true;
            presetAccountType = accountType;
            userChoseImportType = true;
            UseManager(accountType);
        }

        /// <summary>
        /// Fills the controls first and sets layoutReady only afterwards, so ArrangeLayout calls
        /// made while filling return early; ShowStage(1) then does the first full layout. An
        /// exception skips every remaining step and goes to ErrorHandler.
        /// </summary>
        private void frmExcelImport_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;
                FitToScreen();
                FillImportTypeCombo();
                SetUpSheetControls();
                FillCompanyStates();
                FillSupplyStates();
                WireFieldGrid();
                SetUpTypeGroupButtons();
                layoutReady = true;
                ShowStage(1);
                if (!string.IsNullOrEmpty(InitialFilePath))
                    LoadSource(OpenInitialFile);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        // The minimum size never exceeds the screen the form is shown on
        private void FitToScreen()
        {
            // Each side is capped separately: a minimum of 1200x800 on a 1366x728 working area
            // becomes 1200x728.
            Rectangle workingArea = Screen.FromControl(this).WorkingArea;
            this.MinimumSize = new Size(Math.Min(this.MinimumSize.Width, workingArea.Width),
                Math.Min(this.MinimumSize.Height, workingArea.Height));
        }

        /// <summary>
        /// Swaps in the manager for the type and clears all per-import state. Calling it again with
        /// the same type would still wipe mappings and links, so callers check for a real change
        /// first.
        /// </summary>
        private void UseManager(AccountType accountType)
        {
            importManager = ImportManagerFactory.GetManager(accountType);
            fieldMappings = importManager.GetFieldMappings();
            ledgerTargets = importManager.GetLedgerTargets();
            // A new import starts from nothing
            fieldsReviewed = false;
            columnLinks.Clear();
            rateList = null;
            // Also pushes the new defaults into the checkboxes through ShowPostingChoices.
            ResetPostingChoices();
        }

        private void ResetPostingChoices()
        {
            VoucherProfile profile = VoucherProfile.For(importManager.AccountType);
            // A type with no profile counts as having no items.
            bool itemsSupported = profile != null && profile.HasItems;
            // Without items both rate choices start on; with items both start off. Round-off
            // always starts on.
            separatePerRate = !itemsSupported;
            secondPostingChoice = !itemsSupported;
            thirdPostingChoiceOff = false;
            ShowPostingChoices();
        }

        private void ShowPostingChoices()
        {
            // The flag makes postingOption_CheckedChanged ignore the CheckedChanged events raised
            // below, so setting the boxes from code never writes back into the fields or rebuilds
            // the ledger grid.
            updatingPostingChoices = true;
            chkBaseLedgerByRate.Checked = separatePerRate;
            chkTaxLedgerByRate.Checked = secondPostingChoice;
            // The round-off box shows the inverse of thirdPostingChoiceOff.
            chkRoundOff.Checked = !thirdPostingChoiceOff;
            updatingPostingChoices = false;
        }

        /// <summary>
        /// Reads all three boxes, whichever one raised the event, so the fields always match the
        /// screen. It then queues a setup save and rebuilds the ledgers.
        /// </summary>
        private void postingOption_CheckedChanged(object sender, EventArgs e)
        {
            if (updatingPostingChoices) return;
            separatePerRate = chkBaseLedgerByRate.Checked;
            secondPostingChoice = chkTaxLedgerByRate.Checked;
            thirdPostingChoiceOff = !chkRoundOff.Checked;
            mQueueSetupSave();
            mRefreshLedgers();
        }

        private void lnkPostingHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Builds the help text from the current type's voucher profile, so it follows any type
            // change.
            DialogService.ShowInfo(PostingChoiceHelp.Describe(VoucherProfile.For(importManager.AccountType)));
        }

        // -------------------------------------------------------------------
        // The home screen — what to import
        // -------------------------------------------------------------------
        private void FillImportTypeCombo()
        {
            // Detached while the items are cleared and the selection is set, so filling the combo
            // never runs the type-switch logic.
            cmbTemplate.SelectedIndexChanged -= cmbTemplate_SelectedIndexChanged;
            cmbTemplate.Items.Clear();
            foreach (ImportManagerBase manager in ImportManagerFactory.All())
                cmbTemplate.Items.Add(new TypeChoice(manager.AccountType, manager.Title));
            SelectImportType(importManager.AccountType);
            // Reattached only after the selection is set, so every later change of the combo goes
            // through cmbTemplate_SelectedIndexChanged.
            cmbTemplate.SelectedIndexChanged += cmbTemplate_SelectedIndexChanged;
            ShowImportTypeTexts();
        }

        private void SelectImportType(AccountType accountType)
        {
            // When no item has the type, FirstOrDefault returns null and the combo is left with no
            // selection.
            cmbTemplate.SelectedItem = cmbTemplate.Items
                .Cast<TypeChoice>()
                .FirstOrDefault(choice => choice.AccountType == accountType);
        }

        private void ShowImportTypeTexts()
        {
            // Lower-cased for the sentence below: a Title of "Sales" gives "Import your sales from
            // Excel".
            string typeName = importManager.Title.ToLower();
            this.Text = userChoseImportType
                ? "Excel Import - " + importManager.Title
                : "Excel Import";
            ShowVersionInTitle();
            lblTitle.Text = userChoseImportType
                ? "Import your " + typeName + " from Excel"
                : "Import from Excel";
            VoucherProfile profile = VoucherProfile.For(importManager.AccountType);
            // Without a profile, the checkbox keeps its previous text.
            if (profile != null)
                chkBaseLedgerByRate.Text = "Separate " + profile.BaseLedgerLabel.ToLower() + " for each GST rate";
            // The state controls follow the manager, so they are hidden for types that don't use
            // them.
            lblStateCaption.Visible = importManager.NeedsDefaultState;
            cmbState.Visible = importManager.NeedsDefaultState;
            lblCompany.Visible = importManager.NeedsCompanyState;
            cmbCompanyState.Visible = importManager.NeedsCompanyState;
            ArrangeLayout();
        }

        /// <summary>
        /// Reselecting the current type returns at once, so it never wipes the mappings.
        /// switchingType is cleared on both the normal and the error path, so a failed switch
        /// cannot leave it set.
        /// </summary>
        private void cmbTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                TypeChoice chosen = cmbTemplate.SelectedItem as TypeChoice;
                if (chosen == null || chosen.AccountType == importManager.AccountType) return;
                switchingType = true;
                UseManager(chosen.AccountType);
                // Keeps the highlighted group button on the group that holds the newly chosen
                // type.
                selectedTypeGroup = ImportTypeGroup.For(chosen.AccountType);
                ShowTypeButtons();
                ShowImportTypeTexts();
                // Its state controls only exist for the manager that needs them
                FillCompanyStates();
                FillSupplyStates();
                // An open sheet is read again so it matches the new type.
                if (HasSource())
                    LoadSheet(false);
                switchingType = false;
            }
            catch (Exception ex)
            {
                switchingType = false;
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private bool StartedWithoutType => !presetAccountType.HasValue;

        /// <summary>
        /// Builds a new array on each access. The button order matches the indices of
        /// ImportTypeGroup.All and of each group's Choices.
        /// </summary>
        private Button[] TypeGroupButtons => new Button[]
        {
            btnImportGroup1, btnImportGroup2, btnImportGroup3, btnImportGroup4
        };

        private Button[] TypeChoiceButtons => new Button[]
        {
            btnImportChoice1, btnImportChoice2, btnImportChoice3, btnImportChoice4
        };

        private void SetUpTypeGroupButtons()
        {
            Button[] buttons = TypeGroupButtons;
            for (int i = 0; i < buttons.Length; i++)
            {
                // Takes the group at the same index, so ImportTypeGroup.All needs at least as many
                // entries as there are buttons.
                buttons[i].Tag = ImportTypeGroup.All[i];
                buttons[i].Text = ImportTypeGroup.All[i].Name;
            }
            ShowTypeButtons();
        }

        /// <summary>
        /// Groups are compared by reference, so clicking the open group does nothing. Opening
        /// another group clears userChoseImportType, which makes the titles generic and removes the
        /// choice highlight, while importManager stays as it was.
        /// </summary>
        private void btnImportGroup_Click(object sender, EventArgs e)
        {
            try
            {
                ImportTypeGroup group = (ImportTypeGroup)((Button)sender).Tag;
                if ((object)group == (object)selectedTypeGroup) return;
                selectedTypeGroup = group;
                userChoseImportType = false;
                ShowTypeButtons();
                ShowImportTypeTexts();
            }
            catch (Exception ex) { ErrorHandler.HandleError(ex, "", ErrorType.None); }
        }

        private void btnImportChoice_Click(object sender, EventArgs e)
        {
            try { ChooseImportType(((ImportTypeChoice)((Button)sender).Tag).AccountType); }
            catch (Exception ex) { ErrorHandler.HandleError(ex, "", ErrorType.None); }
        }

        /// <summary>
        /// Re-picking the current type only refreshes buttons, texts and the sheet. It skips
        /// UseManager, so mappings and links survive.
        /// </summary>
        private void ChooseImportType(AccountType accountType)
        {
            userChoseImportType = true;
            // Asked twice running picks nothing new
            if (importManager.AccountType == accountType)
            {
                ShowTypeButtons();
                ShowImportTypeTexts();
                if (HasSource())
                    LoadSheet(false);
                return;
            }
            // Setting the combo's selection raises cmbTemplate_SelectedIndexChanged, which
            // switches the manager, refreshes the buttons and texts and reloads any open sheet. A
            // type that matches no item leaves the combo with no selection.
            SelectImportType(accountType);
        }

        /// <summary>
        /// A group button is highlighted when its Tag is the selected group object. Choice buttons
        /// past the end of the group's list get a null Tag and empty text: a group with two choices
        /// leaves the third and fourth buttons blank.
        /// </summary>
        private void ShowTypeButtons()
        {
            foreach (Button button in TypeGroupButtons)
                mStyleChoiceButton(button, button.Tag == (object)selectedTypeGroup);

            List<ImportTypeChoice> choices = selectedTypeGroup == null
                ? new List<ImportTypeChoice>()
                : selectedTypeGroup.Choices;
            Button[] choiceButtons = TypeChoiceButtons;
            for (int i = 0; i < choiceButtons.Length; i++)
            {
                ImportTypeChoice choice = i < choices.Count ? choices[i] : null;
                choiceButtons[i].Tag = choice;
                choiceButtons[i].Text = choice == null ? string.Empty : choice.Label;
                // A choice is highlighted only after the user has actually picked a type, even
                // when it matches the current manager.
                mStyleChoiceButton(choiceButtons[i],
                    choice != null && userChoseImportType && choice.AccountType == importManager.AccountType);
            }
            ArrangeLayout();
        }

        /// <summary>
        /// Returns true once a type has been picked; otherwise the message depends on whether a
        /// group is open.
        /// </summary>
        private bool EnsureImportTypeChosen()
        {
            if (userChoseImportType) return true;
            // No type was chosen yet, or a group was opened but nothing picked
            DialogService.ShowInfo(selectedTypeGroup == null
                ? "Please choose what you are importing: Sales, Purchase, Vouchers or Masters."
                : string.Format("Please choose the type of {0} import.", selectedTypeGroup.Name));
            return false;
        }

        private void WireFieldGrid()
        {
            // All grid handlers are attached once here, during Load.
            dgvMapping.CellValueChanged += new DataGridViewCellEventHandler(gridMapping_CellValueChanged);
            dgvMapping.EditingControlShowing += gridMapping_EditingControlShowing;
            dgvMapping.CellPainting += new DataGridViewCellPaintingEventHandler(gridMapping_CellPainting);
            dgvMapping.CurrentCellDirtyStateChanged += new EventHandler(gridMapping_CurrentCellDirtyStateChanged);
            dgvMapping.CellMouseDown += gridMapping_CellMouseDown;
            dgvMapping.CellClick += gridMapping_CellMouseUp;
            // The room the dropdown marker needs  -  just the arrow, no dots.
            ExcelName.DefaultCellStyle.Padding = new Padding(0, 0, 51, 0);
            // Built from the grid's own font, so the italic captions match its size and family.
            italicCellFont = new Font(dgvMapping.DefaultCellStyle.Font, FontStyle.Italic);
            TextBoxPlaceholder.Set(txtFindField, "Search information we need…");
        }

        /// <summary>
        /// Stages 1 and 2 share panelFile, and stage 3 uses panelColumns. Entering stage 3 rebuilds
        /// the mapping view in a fixed order, ending with the progress figure. The other stages
        /// only redraw the preview, and only when a sheet is loaded. Layout runs last, after the
        /// visibility changes.
        /// </summary>
        private void ShowStage(int stage)
        {
            currentStage = stage;
            panelFile.Visible = stage != 3;
            panelColumns.Visible = stage == 3;
            if (panelFile.Visible) panelFile.BringToFront();
            if (panelColumns.Visible) panelColumns.BringToFront();
            btnBack.Visible = stage != 1;
            btnPrimary.Text = stage == 3 ? "Proceed to review" : "Next";
            lblFileTitle.Text = stage == 1
                ? "What are you importing?"
                : "Check your data";
            lblFileHint.Text = stage == 1
                ? ""
                : "We read your file. Fix anything that looks wrong, then press Next.";
            if (stage == 3)
            {
                FetchCompanyGroupsForMapping();
                ShowMappingRows();
                ShowJournalBuilder();
                ShowExcelSample();
                LoadSetups(selectedSetupName);
                RefreshMappingProgress();
            }
            else if (HasSource())
                ShowPreview();
            ArrangeLayout();
        }

        private void SetStatus(string message, Color colour)
        {
            statusMessage.Text = message;
            statusMessage.ForeColor = colour;
        }

        private void ShowFileStatus()
        {
            // With file "Book1.xlsx" and sheet "Data" the status reads "Book1.xlsx  ·  Sheet
            // Data"; without a file it is empty.
            string sheet = cmbSheet.SelectedItem == null
                ? string.Empty
                : "  ·  Sheet " + cmbSheet.SelectedItem;
            statusFile.Text = currentSource == null
                ? string.Empty
                : currentSource.FileName + sheet;
        }

        private void frmExcelImport_Resize(object sender, EventArgs e)
        {
            try { ArrangeLayout(); }
            catch (Exception ex) { ErrorHandler.HandleError(ex, "", ErrorType.None); }
        }

        // -------------------------------------------------------------------
        // Layout
        // -------------------------------------------------------------------
        private void ArrangeLayout()
        {
            // Skipped before Load finishes and while minimised, when the client area has no usable
            // size.
            if (!layoutReady || WindowState == FormWindowState.Minimized) return;
            ArrangeHeader();
            ArrangeFooter();
            if (currentStage == 3)
            {
                ArrangeMappingStage();
                return;
            }
            ArrangeSourceStage();
        }

        private void ArrangeHeader()
        {
            // For a client width of 1200, right is 1174; with the combo shown, its left edge is
            // 934, the label ends 8 pixels before that, and the description must end 24 pixels
            // before the label.
            int right = ClientSize.Width - 26;
            // The type combo only shows once a source has been read, never on
            // the first screen, and only when the screen was opened for a type
            bool chooserInUse = currentStage != 1 && HasSource()
                && !StartedWithoutType;
            lblDetectedType.Visible = chooserInUse;
            cmbTemplate.Visible = chooserInUse;
            if (chooserInUse)
            {
                // Pinned to the far right
                cmbTemplate.Width = 240;
                cmbTemplate.Location = new Point(right - cmbTemplate.Width,
                    lblTitle.Top + (lblTitle.Height - cmbTemplate.Height) / 2);
                lblDetectedType.Location = new Point(cmbTemplate.Left - 8 - lblDetectedType.Width,
                    cmbTemplate.Top + (cmbTemplate.Height - lblDetectedType.Height) / 2);
                right = lblDetectedType.Left - 24;
            }
            FitDescription(lblTitle, lblSubtitle, right);
        }

        private void ArrangeFooter()
        {
            // The company state group sits between Cancel and the leftmost visible button on the
            // right.
            Control primary = btnBack.Visible ? btnBack : btnPrimary;
            int groupStart = btnCancel.Right + 24;
            int slotWidth = Math.Max(0, primary.Left - 24 - groupStart);
            // The label gets its text width plus 8, capped so the combo still fits in the slot.
            // Example: with Cancel ending at 120 the group starts at 144; with the next button at
            // 700 the slot is 532; a combo 200 wide leaves a label cap of 332.
            int labelWidth = Math.Min(
                System.Windows.Forms.TextRenderer.MeasureText(lblCompany.Text, lblCompany.Font).Width + 8,
                Math.Max(0, slotWidth - cmbCompanyState.Width));
            lblCompany.SetBounds(groupStart, btnCancel.Top, labelWidth, btnCancel.Height);
            cmbCompanyState.Location = new Point(lblCompany.Right, btnCancel.Top + (btnCancel.Height - cmbCompanyState.Height) / 2);
        }

        /// <summary>
        /// Empty when nothing is selected, which is what EnsureCompanyState checks.
        /// </summary>
        private string CompanyState => cmbCompanyState.SelectedItem == null ? string.Empty : cmbCompanyState.SelectedItem.ToString();

        // A purchase or contra import is read against the company's own state,
        // so it cannot go on until that state has been given
        private bool EnsureCompanyState()
        {
            // Types that don't need the company state always pass. Otherwise the check fails, and
            // the dropdown is opened to show where the state goes.
            if (!importManager.NeedsCompanyState || CompanyState.Length != 0)
                return true;
            DialogService.ShowInfo("Please choose your company's state at the bottom of the screen.\n\n"
                + "We need it to decide between CGST + SGST and IGST.");
            cmbCompanyState.Focus();
            cmbCompanyState.DroppedDown = true;
            return false;
        }

        /// <summary>
        /// Sizes the description to one text line and places it to the right of the title, with its
        /// bottom 5 pixels above the title's bottom. It is hidden when fewer than 140 pixels
        /// remain. Its width is capped at the text's natural width, so the ellipsis appears only
        /// when the text really gets cut: 300 pixels of text in a 200-pixel gap shows 200 pixels
        /// with an ellipsis.
        /// </summary>
        private static void FitDescription(Label titleLabel, Label descriptionLabel, int sectionRight)
        {
            descriptionLabel.AutoSize = false;
            descriptionLabel.AutoEllipsis = true;
            // The line height is measured rather than restated
            descriptionLabel.Height = System.Windows.Forms.TextRenderer.MeasureText("Ay", descriptionLabel.Font).Height;
            int natural = System.Windows.Forms.TextRenderer.MeasureText(descriptionLabel.Text, descriptionLabel.Font).Width;
            int width = sectionRight - titleLabel.Right - 12;
            descriptionLabel.Visible = width >= 140;
            descriptionLabel.SetBounds(titleLabel.Right + 12, titleLabel.Bottom - descriptionLabel.Height - 5,
                Math.Min(natural, Math.Max(0, width)), descriptionLabel.Height);
        }

        // -------------------------------------------------------------------
        // Step 1 : Pick a file, then pick its sheet
        // -------------------------------------------------------------------
        private void btnChooseFile_Click(object sender, EventArgs e)
        {
            // A cancelled dialog returns null and leaves the current file in place.
            string file = PickExcelFile();
            if (file == null) return;

            LoadSource(() => ExcelSource.FromOriginal(file, App.ReadBuffer));
        }

        private static string PickExcelFile()
        {
            using (OpenFileDialog browse = new OpenFileDialog())
            {
                browse.Filter = "Excel Files (*.xlsx;*.xls;*.xlsm)|*.xlsx;*.xls;*.xlsm";
                browse.Title = "Choose your Excel file";
                // Returns null for any result other than OK.
                return browse.ShowDialog() == DialogResult.OK ? browse.FileName : null;
            }
        }

        // Whatever goes wrong, the user is left somewhere safe: a file that
        // will not read — often one still open in Excel — gets a plain message.
        private void LoadSource(Func<ExcelSource> load)
        {
            try
            {
                this.UseWaitCursor = true;
                // The file is read through the given delegate, so opening a path and opening a
                // workbook already in Excel share the same checks.
                ExcelSource source = load();
                if (source == null)
                {
                    DialogService.ShowInfo("We could not read this file. If it is open in Excel, finish editing there (press Enter or close any open box) and try again.");
                    return;
                }

                SheetList sheets = SheetFinder.Read(source.ReadPath, source.OpenSheetName);
                if (!sheets.Names.Any())
                {
                    // A file with no readable sheets has its copy deleted and is never accepted,
                    // so the previous file stays current.
                    source.DeleteCopy();
                    DialogService.ShowInfo("We could not read the sheets in this file. If it is an old or protected file, open it in Excel, save it as .xlsx, then try once more.");
                    return;
                }

                // The new source is accepted only after its sheets have been read, and before the
                // sheet list is filled.
                AcceptSource(source);
                FillSheetList(sheets);

                SWLStageAfterLoad();
                return;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
            finally
            {
                // Runs on every path, including the early returns and errors, so the wait cursor
                // is always cleared.
                this.UseWaitCursor = false;
            }
        }

        private void SWLStageAfterLoad()
        {
            // Stays on stage 1 until a type is picked; otherwise moves on to checking the data.
            ShowStage(userChoseImportType ? 2 : 1);
        }

        private void AcceptSource(ExcelSource source)
        {
            // The previous source's copy is deleted before it is replaced.
            if (currentSource != null) currentSource.DeleteCopy();
            currentSource = source;
            lblFileName.Text = "Current file: " + source.FileName + "   —   press Next to keep using it";
        }

        /// <summary>
        /// True once a file is read and its sheet holds a table.
        /// </summary>
        private bool HasSource()
        {
            // currentSource is set as soon as a file is accepted, so both checks are needed to
            // know a sheet has been read into a table.
            return currentSource != null && sheetTable != null;
        }

        /// <summary>
        /// Files can be dropped anywhere on the file step, not only on its empty background.
        /// </summary>
        private void SetUpSheetControls()
        {
            EnableDropOnChildren(panelFile);
        }

        /// <summary>
        /// Win32 call that asks the system to put the given window in the foreground.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Brings the Excel window that holds a workbook to the front; 0 means no window is known.
        /// </summary>
        private static void ActivateExcelWindow(long hwnd)
        {
            // A failure is only logged as a warning, so the import goes on without the window
            // coming to the front.
            if (hwnd == 0) return;
            try { SetForegroundWindow(new IntPtr(hwnd)); }
            catch (Exception ex) { Logger.LogException(ex, "Could not bring Excel to the front", LogLevel.Warning); }
        }

        private void LoadOpenWorkbook(OpenWorkbook workbook)
        {
            // The activation callback captures the workbook, so it targets that workbook's own
            // Excel window.
            LoadSource(() => ExcelSource.FromWorkbook(workbook.FileName, workbook.SheetName,
                App.ReadBuffer, () => ActivateExcelWindow((long)workbook.Hwnd)));
        }
    }
}
