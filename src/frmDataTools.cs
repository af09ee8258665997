/*
 * A Windows Forms dialog where the user picks one data tool from grouped buttons and then launches
 * it. Every tool button shares Button_Click, which turns the button's Name into an AccountType
 * stored in _selectedTool and repaints the highlight; the two mapping buttons also open a modal
 * keyword editor at once. Open Template passes _selectedTool to ProcessManager.LaunchOption and
 * closes the form, while the help and quick-action buttons pass the same selection to a tutorial
 * form and QuickActionHelper. Combine is the default: the field starts at Combine and Load
 * highlights its button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally;

public class frmDataTools : BaseForm
{
    /// <summary>
    /// These four colors drive ActiveButton. The default pair equals the literals SetupToolButton
    /// applies, so an unhighlighted button looks as it did when first built, and
    /// InitializeComponent paints btnCombine with the same blue so it already looks selected before
    /// Load runs.
    /// </summary>
    private static readonly Color HighlightColor = Color.FromArgb(33, 150, 243);
    private static readonly Color HighlightTextColor = Color.White;
    private static readonly Color DefaultButtonColor = Color.FromArgb(248, 249, 250);
    private static readonly Color DefaultTextColor = Color.FromArgb(52, 58, 64);

    private bool _quickActionAdded;
    /// <summary>
    /// Holds the current choice, read by Open Template, the help button and Add as Quick Action; it
    /// starts at Combine to agree with the button highlighted on load.
    /// </summary>
    private AccountType _selectedTool = AccountType.Combine;

    private IContainer components;
    private Label lblMainHeading;
    private Label lblSubHeading;
    private Panel panelCard;
    private PrimaryButton btnOpenTemplate;
    private GroupBox groupBoxDataProcessing;
    private Button btnDateSeparator;
    private Button btnSpaceRemover;
    private Button btnRoundOff;
    private Button btnCombine;
    private GroupBox groupBoxAlterOps;
    private Button btnAlterStockItems;
    private Button btnAlterLedgers;
    private GroupBox groupBoxMatchingOps;
    private Button btnAuto;
    private Button btnJournal;
    private GroupBox groupBoxTaskOps;
    private Button btnDayBook;
    private Button btnMultipleTask2;
    private Button btnMultipleTask1;
    private GroupBox groupBoxMappingOps;
    private Button btnLedgerMapping;
    private Button btnBankSuspenseMapping;
    private Label lblDescription;
    private Button button1;
    private Button btnAddToQuickActions;

    public bool QuickActionAdded
    {
        get => _quickActionAdded;
        set => _quickActionAdded = value;
    }

    public frmDataTools()
    {
        InitializeComponent();
    }

    private void frmDataTools_Load(object sender, EventArgs e)
    {
        try
        {
            Icon = Properties.Resources.icon;
            // The icon is set first, so if that assignment throws, the highlight call is skipped
            // and the colors set in InitializeComponent remain.
            ActiveButton(btnCombine);
        }
        catch (Exception ex)
        {
            ErrorHandler.HandleError(ex);
        }
    }

    /// <summary>
    /// Dispatch is on btn.Name, so the names passed to SetupToolButton must match these case labels
    /// and the strings in MapButtonNameToTool exactly; a mismatched name silently selects Combine.
    /// </summary>
    private void Button_Click(object sender, EventArgs e)
    {
        try
        {
            if (sender is not Button btn) return;

            switch (btn.Name)
            {
                // Unlike the other tools, the two mapping buttons open frmSavedKeywords
                // immediately; ShowDialog blocks until that editor closes, and the selection stays
                // set afterwards.
                case "btnBankSuspenseMapping":
                    _selectedTool = AccountType.BankSuspenseClear;
                    ActiveButton(btn);
                    OpenSavedKeywords(AccountType.BankSuspenseClear);
                    return;
                // This case records Ledger as the tool, changes the highlight and opens the editor.
                case "btnLedgerMapping":
                    _selectedTool = AccountType.Ledger;
                    ActiveButton(btn);
                    OpenSavedKeywords(AccountType.Ledger);
                    return;
                default:
                    // For example "btnAuto" yields AccountType.Auto, which Open Template later
                    // launches.
                    _selectedTool = MapButtonNameToTool(btn.Name);
                    ActiveButton(btn);
                    return;
            }
        }
        catch (Exception ex)
        {
            ErrorHandler.HandleError(ex);
        }
    }

    /// <summary>
    /// "btnCombine" and any unlisted name fall to the default arm, Combine; the two mapping names
    /// never reach here because Button_Click handles them first.
    /// </summary>
    private static AccountType MapButtonNameToTool(string buttonName)
    {
        return buttonName switch
        {
            "btnRoundOff" => AccountType.RoundOff,
            "btnSpaceRemover" => AccountType.SpaceRemover,
            "btnDateSeparator" => AccountType.Separator,
            "btnAlterLedgers" => AccountType.Alter_ledger_names,
            "btnAlterStockItems" => AccountType.Alter_item_names,
            "btnJournal" => AccountType.Journal,
            "btnAuto" => AccountType.Auto,
            "btnMultipleTask1" => AccountType.Multiple_task_1,
            "btnMultipleTask2" => AccountType.Multiple_task_2,
            "btnDayBook" => AccountType.Day_book,
            _ => AccountType.Combine
        };
    }

    /// <summary>
    /// Every listed button is repainted on each call, so exactly one ends up highlighted; a button
    /// missing from GetAllActionButtons would keep whatever colors it last had.
    /// </summary>
    private void ActiveButton(Button activeButton)
    {
        var buttons = GetAllActionButtons();

        foreach (var btn in buttons)
        {
            bool isActive = btn == activeButton;
            btn.BackColor = isActive ? HighlightColor : DefaultButtonColor;
            btn.ForeColor = isActive ? HighlightTextColor : DefaultTextColor;
        }
    }

    /// <summary>
    /// Lists all thirteen buttons set up through SetupToolButton; a new tool button must be added
    /// here or it will never lose its highlight.
    /// </summary>
    private Button[] GetAllActionButtons()
    {
        return new[]
        {
            btnCombine, btnRoundOff, btnSpaceRemover, btnDateSeparator,
            btnAlterLedgers, btnAlterStockItems, btnJournal, btnAuto,
            btnMultipleTask1, btnMultipleTask2, btnDayBook,
            btnBankSuspenseMapping, btnLedgerMapping
        };
    }

    private void btnOpenTemplate_Click(object sender, EventArgs e)
    {
        try
        {
            // LaunchOption runs before Close, so if it throws the form stays open and the error
            // goes to ErrorHandler.
            ProcessManager.LaunchOption(_selectedTool);
            Close();
        }
        catch (Exception ex)
        {
            ErrorHandler.HandleError(ex);
        }
    }

    private void OpenSavedKeywords(AccountType accountType)
    {
        try
        {
            var savedKeywordsForm = new frmSavedKeywords(accountType);
            savedKeywordsForm.ShowDialog();
        }
        catch (Exception ex)
        {
            ErrorHandler.HandleError(ex);
        }
    }

    private void panelCard_Paint(object sender, PaintEventArgs e)
    {
    }

    private void button1_Click(object sender, EventArgs e)
    {
        try
        {
            // The topic is chosen from this form's type name, "frmDataTools", together with the
            // current tool, so the video shown follows the last button clicked.
            var videoForm = new frmVideoTutorials(
                TutorialTopicMapper.GetDynamicTutorialTopic(GetType().Name, _selectedTool)
            );
            videoForm.ShowDialog();
        }
        catch (Exception ex)
        {
            ErrorHandler.HandleError(ex);
        }
    }

    private void btnAddToQuickActions_Click(object sender, EventArgs e)
    {
        // Passes the readable name, the tool and this form itself; the form is also what exposes
        // QuickActionAdded.
        QuickActionHelper.HandleAddToQuickActions(
            GetFormDisplayName(),
            _selectedTool,
            this);
    }

    /// <summary>
    /// BankSuspenseClear and Ledger have no arm here, so after a mapping button is clicked the
    /// quick action is named "Data Tools".
    /// </summary>
    private string GetFormDisplayName()
    {
        return _selectedTool switch
        {
            AccountType.Journal => "Journal",
            AccountType.Auto => "Auto",
            AccountType.Combine => "Combine Data",
            AccountType.RoundOff => "Round Off",
            AccountType.SpaceRemover => "Space Remover",
            AccountType.Separator => "Date Separator",
            AccountType.Alter_ledger_names => "Alter Ledgers",
            AccountType.Alter_item_names => "Alter Stock Items",
            AccountType.Multiple_task_1 => "Multiple Task 1",
            AccountType.Multiple_task_2 => "Multiple Task 2",
            AccountType.Day_book => "Day Book",
            _ => "Data Tools"
        };
    }

    protected override void Dispose(bool disposing)
    {
        // The component container is disposed only on an explicit dispose, not from a finalizer,
        // before the base form releases its own resources.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Besides styling, this helper attaches Button_Click, so any button built through it takes
    /// part in tool selection and must carry a name that the dispatch recognises.
    /// </summary>
    private void SetupToolButton(Button button, string name, string text, Point location, Size size, int tabIndex)
    {
        button.BackColor = Color.FromArgb(248, 249, 250);
        button.Cursor = Cursors.Hand;
        button.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
        button.FlatStyle = FlatStyle.Flat;
        button.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        button.ForeColor = Color.FromArgb(52, 58, 64);
        button.Location = location;
        button.Margin = new Padding(4);
        button.Name = name;
        button.Padding = new Padding(9, 5, 9, 5);
        button.Size = size;
        button.TabIndex = tabIndex;
        button.Text = text;
        button.UseVisualStyleBackColor = false;
        button.Click += Button_Click;
    }

    /// <summary>
    /// TabStop is false so keyboard focus skips the frame and goes straight to the buttons inside
    /// it.
    /// </summary>
    private void SetupGroupBox(GroupBox groupBox, string name, string text, Point location, Size size, int tabIndex)
    {
        groupBox.BackColor = Color.White;
        groupBox.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
        groupBox.ForeColor = Color.FromArgb(52, 58, 64);
        groupBox.Location = location;
        groupBox.Margin = new Padding(4);
        groupBox.Name = name;
        groupBox.Padding = new Padding(15, 10, 15, 15);
        groupBox.Size = size;
        groupBox.TabIndex = tabIndex;
        groupBox.TabStop = false;
        groupBox.Text = text;
    }

    /// <summary>
    /// Unlike SetupToolButton, no click handler is attached here; the caller wires its own, as done
    /// for the help and quick-action buttons.
    /// </summary>
    private void SetupSmallButton(Button button, string name, string text, Image image, Point location, Size size, int tabIndex)
    {
        button.BackColor = Color.FromArgb(248, 249, 250);
        button.Cursor = Cursors.Hand;
        button.FlatAppearance.BorderColor = Color.FromArgb(158, 158, 158);
        button.FlatAppearance.MouseDownBackColor = Color.FromArgb(222, 226, 230);
        button.FlatAppearance.MouseOverBackColor = Color.FromArgb(233, 236, 239);
        button.FlatStyle = FlatStyle.Flat;
        button.Font = new Font("Segoe UI", 9F);
        button.ForeColor = Color.FromArgb(108, 117, 125);
        button.Image = image;
        button.ImageAlign = ContentAlignment.MiddleLeft;
        button.Location = location;
        button.Margin = new Padding(4);
        button.Name = name;
        button.Padding = new Padding(3, 0, 3, 0);
        button.Size = size;
        button.TabIndex = tabIndex;
        button.Text = text;
        button.TextAlign = ContentAlignment.MiddleRight;
        button.TextImageRelation = TextImageRelation.ImageBeforeText;
        button.UseVisualStyleBackColor = false;
    }

    /// <summary>
    /// Layout is suspended on the panel, each group box and the form while children are added and
    /// positioned, then resumed once at the end. Child locations are relative to their group box,
    /// and the long description text is loaded from the form's resource file.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(frmDataTools));
        lblMainHeading = new Label();
        lblSubHeading = new Label();
        panelCard = new Panel();
        btnAddToQuickActions = new Button();
        btnOpenTemplate = new PrimaryButton();
        groupBoxMappingOps = new GroupBox();
        btnLedgerMapping = new Button();
        btnBankSuspenseMapping = new Button();
        groupBoxTaskOps = new GroupBox();
        btnMultipleTask2 = new Button();
        btnMultipleTask1 = new Button();
        groupBoxMatchingOps = new GroupBox();
        btnDayBook = new Button();
        btnAuto = new Button();
        btnJournal = new Button();
        groupBoxAlterOps = new GroupBox();
        btnAlterStockItems = new Button();
        btnAlterLedgers = new Button();
        groupBoxDataProcessing = new GroupBox();
        btnDateSeparator = new Button();
        btnSpaceRemover = new Button();
        btnRoundOff = new Button();
        btnCombine = new Button();
        lblDescription = new Label();
        button1 = new Button();
        panelCard.SuspendLayout();
        groupBoxMappingOps.SuspendLayout();
        groupBoxTaskOps.SuspendLayout();
        groupBoxMatchingOps.SuspendLayout();
        groupBoxAlterOps.SuspendLayout();
        groupBoxDataProcessing.SuspendLayout();
        SuspendLayout();

        lblMainHeading.AutoSize = true;
        lblMainHeading.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblMainHeading.ForeColor = Color.FromArgb(52, 58, 64);
        lblMainHeading.Location = new Point(12, 7);
        lblMainHeading.Margin = new Padding(4, 0, 4, 0);
        lblMainHeading.Name = "lblMainHeading";
        lblMainHeading.Size = new Size(229, 38);
        lblMainHeading.TabIndex = 0;
        lblMainHeading.Text = "Data Tools Suite";

        lblSubHeading.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
        lblSubHeading.ForeColor = Color.FromArgb(108, 117, 125);
        lblSubHeading.Location = new Point(12, 49);
        lblSubHeading.Margin = new Padding(4, 0, 4, 0);
        lblSubHeading.Name = "lblSubHeading";
        lblSubHeading.Size = new Size(1000, 49);
        lblSubHeading.TabIndex = 1;
        lblSubHeading.Text = "Select the data processing, ledger, or mapping tool you want to use. Choose from data manipulation, ledger operations, matching tools, and mapping utilities.";

        panelCard.BackColor = Color.White;
        panelCard.BorderStyle = BorderStyle.FixedSingle;
        panelCard.Controls.Add(btnAddToQuickActions);
        panelCard.Controls.Add(btnOpenTemplate);
        panelCard.Controls.Add(groupBoxMappingOps);
        panelCard.Controls.Add(groupBoxTaskOps);
        panelCard.Controls.Add(groupBoxMatchingOps);
        panelCard.Controls.Add(groupBoxAlterOps);
        panelCard.Controls.Add(groupBoxDataProcessing);
        panelCard.Controls.Add(lblDescription);
        panelCard.Location = new Point(13, 103);
        panelCard.Margin = new Padding(4);
        panelCard.Name = "panelCard";
        panelCard.Padding = new Padding(20, 17, 20, 17);
        panelCard.Size = new Size(1099, 600);
        panelCard.TabIndex = 2;
        panelCard.Paint += panelCard_Paint;

        SetupSmallButton(btnAddToQuickActions, "btnAddToQuickActions", "Add as Quick Action",
            Properties.Resources.addpc, new Point(31, 544), new Size(217, 28), 14);
        btnAddToQuickActions.Click += btnAddToQuickActions_Click;

        btnOpenTemplate.Image = Properties.Resources.sheet;
        btnOpenTemplate.ImageAlign = ContentAlignment.MiddleLeft;
        btnOpenTemplate.Location = new Point(429, 540);
        btnOpenTemplate.Margin = new Padding(4);
        btnOpenTemplate.Name = "btnOpenTemplate";
        btnOpenTemplate.Size = new Size(256, 36);
        btnOpenTemplate.TabIndex = 1;
        btnOpenTemplate.Text = "Open Template";
        btnOpenTemplate.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnOpenTemplate.Click += btnOpenTemplate_Click;

        SetupGroupBox(groupBoxMappingOps, "groupBoxMappingOps", "Mapping Operations",
            new Point(532, 12), new Size(555, 172), 6);
        groupBoxMappingOps.Controls.Add(btnLedgerMapping);
        groupBoxMappingOps.Controls.Add(btnBankSuspenseMapping);
        SetupToolButton(btnLedgerMapping, "btnLedgerMapping", "Ledger Mapping",
            new Point(304, 70), new Size(240, 48), 1);
        SetupToolButton(btnBankSuspenseMapping, "btnBankSuspenseMapping", "Bank Suspense Mapping",
            new Point(12, 70), new Size(282, 48), 0);

        SetupGroupBox(groupBoxTaskOps, "groupBoxTaskOps", "Task Operations",
            new Point(532, 192), new Size(555, 120), 5);
        groupBoxTaskOps.Controls.Add(btnMultipleTask2);
        groupBoxTaskOps.Controls.Add(btnMultipleTask1);
        SetupToolButton(btnMultipleTask2, "btnMultipleTask2", "Multiple Task 2",
            new Point(304, 44), new Size(240, 48), 1);
        SetupToolButton(btnMultipleTask1, "btnMultipleTask1", "Multiple Task 1",
            new Point(12, 44), new Size(282, 48), 0);

        SetupGroupBox(groupBoxMatchingOps, "groupBoxMatchingOps", " Operational Tools",
            new Point(20, 320), new Size(1067, 120), 4);
        groupBoxMatchingOps.Controls.Add(btnDayBook);
        groupBoxMatchingOps.Controls.Add(btnAuto);
        groupBoxMatchingOps.Controls.Add(btnJournal);
        SetupToolButton(btnDayBook, "btnDayBook", "Day Book",
            new Point(716, 44), new Size(330, 48), 2);
        SetupToolButton(btnAuto, "btnAuto", "Auto",
            new Point(368, 44), new Size(330, 48), 1);
        SetupToolButton(btnJournal, "btnJournal", "Journal",
            new Point(20, 44), new Size(330, 48), 0);

        SetupGroupBox(groupBoxAlterOps, "groupBoxAlterOps", "Alter Operations",
            new Point(20, 192), new Size(500, 120), 3);
        groupBoxAlterOps.Controls.Add(btnAlterStockItems);
        groupBoxAlterOps.Controls.Add(btnAlterLedgers);
        SetupToolButton(btnAlterStockItems, "btnAlterStockItems", "Alter Stock Items",
            new Point(256, 44), new Size(224, 48), 1);
        SetupToolButton(btnAlterLedgers, "btnAlterLedgers", "Alter Ledgers",
            new Point(20, 44), new Size(224, 48), 0);

        SetupGroupBox(groupBoxDataProcessing, "groupBoxDataProcessing", "Data Processing",
            new Point(20, 12), new Size(500, 172), 1);
        groupBoxDataProcessing.Controls.Add(btnDateSeparator);
        groupBoxDataProcessing.Controls.Add(btnSpaceRemover);
        groupBoxDataProcessing.Controls.Add(btnRoundOff);
        groupBoxDataProcessing.Controls.Add(btnCombine);
        SetupToolButton(btnDateSeparator, "btnDateSeparator", "Date Separator",
            new Point(256, 98), new Size(224, 48), 3);
        SetupToolButton(btnSpaceRemover, "btnSpaceRemover", "Space Remover",
            new Point(20, 98), new Size(224, 48), 2);
        SetupToolButton(btnRoundOff, "btnRoundOff", "Round Off",
            new Point(256, 40), new Size(224, 48), 1);
        SetupToolButton(btnCombine, "btnCombine", "Combine",
            new Point(20, 40), new Size(224, 48), 0);
        btnCombine.BackColor = Color.FromArgb(33, 150, 243);
        btnCombine.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
        btnCombine.ForeColor = Color.White;

        lblDescription.Font = new Font("Segoe UI", 9F);
        lblDescription.ForeColor = Color.FromArgb(108, 117, 125);
        lblDescription.Location = new Point(27, 452);
        lblDescription.Margin = new Padding(4, 0, 4, 0);
        lblDescription.Name = "lblDescription";
        lblDescription.Size = new Size(1049, 69);
        lblDescription.TabIndex = 7;
        lblDescription.Text = resources.GetString("lblDescription.Text");

        SetupSmallButton(button1, "button1", "Need Help",
            Properties.Resources.icons8_help_20, new Point(979, 19), new Size(135, 28), 13);
        button1.Click += button1_Click;

        AutoScaleDimensions = new SizeF(8F, 16F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.FromArgb(240, 248, 255);
        ClientSize = new Size(1124, 711);
        Controls.Add(button1);
        Controls.Add(panelCard);
        Controls.Add(lblSubHeading);
        Controls.Add(lblMainHeading);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        Margin = new Padding(4);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmDataTools";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Data Tools Suite";
        Load += frmDataTools_Load;
        panelCard.ResumeLayout(false);
        panelCard.PerformLayout();
        groupBoxMappingOps.ResumeLayout(false);
        groupBoxTaskOps.ResumeLayout(false);
        groupBoxMatchingOps.ResumeLayout(false);
        groupBoxAlterOps.ResumeLayout(false);
        groupBoxDataProcessing.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
