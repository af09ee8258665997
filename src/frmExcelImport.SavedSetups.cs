using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmExcelImport : BaseForm
    {
        // True while a saved setup is being put on the screen
        private bool applyingSetup;
        // True while a save of the open setup waits to run
        private bool setupSaveQueued;
        // Set once the ledgers were asked of Tally
        private bool ledgersFetched;

        /// <summary>
        /// Looks for a saved setup while the file is being opened.
        /// </summary>
        /// <returns>Returns true when a setup was picked for this file.</returns>
        private bool mSetupMatchesFile()
        {
            // While a saved setup is being applied, or one is already chosen, this must not pick
            // another; applying one sets the open setup name, so a second pass leaves the person's
            // choice alone.
            if (applyingSetup || selectedSetupName != null)
            {
                return false;
            }

            // Matching compares the file's columns, so with no file loaded there is nothing to
            // match against.
            if (!HasSource())
            {
                return false;
            }

            // FindBest only sees setups of this import's account type; null means none fits the
            // loaded columns.
            ImportConfiguration lConfiguration = SetupMatcher.FindBest(ImportConfigurationManager.GetConfigurations(importManager.AccountType), excelColumnNames);
            if (lConfiguration == null)
            {
                return false;
            }

            // No sheet move here, since the file is still being opened on the sheet the person
            // chose; the note says the setup was picked automatically.
            mApplySavedSetup(lConfiguration.ConfigurationName, false, true);
            return true;
        }

        /// <summary>
        /// Puts a saved setup onto the screen. The file, its sheet and its columns must already be loaded.
        /// </summary>
        /// <param name="pConfigurationName">The setup to use.</param>
        /// <param name="pShowSheetNotice">True to move to the sheet and header rows the setup was saved with.</param>
        /// <param name="pIsAutomatic">True when the setup was chosen automatically, false when the person did.</param>
        private void mApplySavedSetup(string pConfigurationName, bool pShowSheetNotice, bool pIsAutomatic)
        {
            // A setup that cannot be loaded leaves the screen untouched, with no note shown.
            ImportConfiguration lConfiguration = ImportConfigurationManager.LoadConfiguration(pConfigurationName);
            if (lConfiguration == null)
            {
                return;
            }

            // Raised for the whole apply so that the screen changes below do not queue saves or
            // start another automatic match; the finally block lowers it even when a step throws.
            applyingSetup = true;
            try
            {
                // Columns remembered from a setup applied earlier must not leak into this one, so
                // the remembered names are dropped before anything is filled in.
                columnLinks.Clear();

                if (pShowSheetNotice)
                {
                    // The sheet and header rows go first because moving them reloads the columns
                    // that the field mappings below are checked against.
                    mUseSavedSheet(lConfiguration);
                }

                mPutSavedPostingChoicesOnScreen(lConfiguration);
                mPutSavedColumnsOnScreen(lConfiguration);

                List<string> lMissingFields = SetupMatcher.MissingColumns(lConfiguration, excelColumnNames);

                // Runs after the saved columns are put on screen, so it can remember exactly what
                // the setup held before blanking the ones this file lacks.
                mForgetColumnsTheFileDoesNotHave(lMissingFields);

                // The first copy loaded for a name is kept as "the setup this file was opened
                // with"; applying it again must not overwrite that baseline, or Undo and the
                // change marks would compare against later edits.
                if (!savedConfigurations.ContainsKey(pConfigurationName))
                {
                    savedConfigurations[pConfigurationName] = lConfiguration;
                }

                // Run after the baseline is stored, because the list refresh and the field redraw
                // read it to mark changed fields.
                ImportConfigurationManager.MarkUsed(pConfigurationName);
                LoadSetups(pConfigurationName);
                LoadSetups(selectedSetupName);
                RefreshMappingProgress();
                RebuildSlots();
                ShowMappingRows();

                // Shown without Undo: nothing has changed yet since the setup was opened.
                mSetSetupNote(mBuildSetupNote(lConfiguration, lMissingFields, pIsAutomatic), false);
            }
            finally
            {
                applyingSetup = false;
            }
        }

        /// <summary>
        /// Moves to the saved sheet and header rows, when this file has them.
        /// </summary>
        /// <param name="pConfiguration">The saved setup.</param>
        private void mUseSavedSheet(ImportConfiguration pConfiguration)
        {
            // A saved sheet this file does not have is skipped quietly; the setup note then tells
            // the person the current sheet was kept.
            if (!pConfiguration.HasSheetLayout || !HasSource() || !cmbSheet.Items.Contains(pConfiguration.SheetName))
            {
                return;
            }

            // Compared without case so that a sheet differing only in letter case is not selected
            // again, which would reload it needlessly.
            if (!string.Equals(cmbSheet.SelectedItem as string, pConfiguration.SheetName, StringComparison.OrdinalIgnoreCase))
            {
                cmbSheet.SelectedItem = pConfiguration.SheetName;
            }

            bool pRowsDiffer =
                excelLayout.Header.FirstRow != pConfiguration.HeaderFirstRow ||
                excelLayout.Header.LastRow != pConfiguration.HeaderLastRow ||
                excelLayout.FirstDataRow != pConfiguration.FirstDataRow;

            // Rows already match, so the layout is not reapplied and the loaded columns stay as
            // they are.
            if (!pRowsDiffer)
            {
                return;
            }

            txtHeaderRow.Text = pConfiguration.HeaderFirstRow.ToString();
            txtHeaderRowTo.Text = pConfiguration.HeaderLastRow.ToString();
            txtStartRow.Text = pConfiguration.FirstDataRow.ToString();
            // The last data row comes from the file now loaded, not from the setup, because a
            // setup only stores where the header and data start.
            txtEndRow.Text = excelLayout.LastDataRow.ToString();

            LoadSheet(false);
        }

        /// <summary>
        /// Puts the saved choices on Basic Settings screen.
        /// </summary>
        /// <param name="pConfiguration">The saved setup.</param>
        private void mPutSavedPostingChoicesOnScreen(ImportConfiguration pConfiguration)
        {
            if (!pConfiguration.HasPostingChoices || !layoutReady)
            {
                return;
            }

            // HasPostingChoices is taken to mean all three saved choices have values; .Value
            // throws if any is null.
            separatePerRate = pConfiguration.IsBaseLedgerByRate.Value;
            secondPostingChoice = pConfiguration.IsTaxLedgerByRate.Value;
            // The screen keeps the opposite of the saved flag, so it is negated here and again
            // when saving.
            thirdPostingChoiceOff = !pConfiguration.IsRoundOff.Value;
            ShowPostingChoices();
        }

        /// <summary>
        /// Fills the fields of the merged field mapping list from the saved setup.
        /// </summary>
        /// <param name="pConfiguration">The saved setup.</param>
        private void mPutSavedColumnsOnScreen(ImportConfiguration pConfiguration)
        {
            if (pConfiguration.FieldMappings == null)
            {
                return;
            }

            foreach (FieldMapping lSaved in pConfiguration.FieldMappings)
            {
                // Fields are matched by field name; saved fields with no matching
                // field on screen are dropped.
                FieldMapping lField = fieldMappings
                    .FirstOrDefault(delegate(FieldMapping pField) { return pField.FieldName == lSaved.FieldName; });

                if (lField == null)
                {
                    continue;
                }

                lField.ExcelColumn = lSaved.ExcelColumn;
                lField.DefaultData = lSaved.DefaultData;
            }

            // Only some imports have a journal lines page; for the others saved journal lines are
            // ignored.
            if (Journal() != null && pConfiguration.JournalLines != null)
            {
                Journal().UseSavedLines(pConfiguration.JournalLines);
            }
        }

        /// <summary>
        /// Remembers the names of the columns the saved setup uses, and takes them off the setup.
        /// Fixed text and Manual Input values are not columns and are kept.
        /// </summary>
        /// <param name="pMissingFields">Columns the saved setup uses and this file does not have.</param>
        private void mForgetColumnsTheFileDoesNotHave(List<string> pMissingFields)
        {
            // Column names are compared without case, so "Amount" and "amount" count as the same
            // missing column.
            HashSet<string> lMissing = new HashSet<string>(pMissingFields, StringComparer.OrdinalIgnoreCase);

            foreach (FieldMapping lField in fieldMappings.Where(delegate(FieldMapping pField) { return lMissing.Contains(pField.ExcelColumn); }))
            {
                // Remembered so that saving writes the column back; a setup opened on a file
                // lacking a column does not lose it for later files.
                columnLinks[lField.FieldName] = lField.ExcelColumn;
                lField.ExcelColumn = string.Empty;
            }
        }

        /// <summary>
        /// Says which columns the saved setup expected but this file does not have.
        /// </summary>
        /// <param name="pConfiguration">The chosen setup.</param>
        /// <param name="pMissingFields">Columns the saved setup uses and this file does not have.</param>
        /// <param name="pIsAutomatic">True when the setup was chosen automatically.</param>
        private string mBuildSetupNote(ImportConfiguration pConfiguration, List<string> pMissingFields, bool pIsAutomatic)
        {
            // The wording tells whether the setup was picked automatically or chosen by the
            // person.
            string lSource = (pIsAutomatic ? "We picked your saved setup \"" : "Using your saved setup \"") + pConfiguration.ConfigurationName + "\".";

            // Missing columns are the most useful thing to report, so they win over the sheet
            // notice; only one message is ever shown.
            if (pMissingFields.Any())
            {
                return lSource + " " + pMissingFields.Count + (pMissingFields.Count == 1 ? " column is" : " columns are") +
                    " not in this file: " + string.Join(", ", pMissingFields) + ".";
            }

            if (pConfiguration.HasSheetLayout && HasSource() && !cmbSheet.Items.Contains(pConfiguration.SheetName))
            {
                return lSource + " This file has no sheet \"" + pConfiguration.SheetName + "\", so we kept the current sheet.";
            }

            // Only an automatic pick invites a change, since the person did not choose it.
            return pIsAutomatic ? lSource + " Change it if needed." : lSource;
        }

        /// <summary>
        /// Shows what we did for you on the setup card. Hidden when we did nothing.
        /// </summary>
        /// <param name="pNote">Say nothing to hide the card.</param>
        /// <param name="pCanUndo">True while "Undo" puts the setup back as it was.</param>
        private void mSetSetupNote(string pNote, bool pCanUndo)
        {
            // A null note hides the card; an empty string still shows it.
            lnkSetupStatus.Visible = pNote != null;

            if (pNote == null)
            {
                return;
            }

            string lText = pCanUndo ? pNote + "   ·   Undo" : pNote;
            lnkSetupStatus.Text = lText;
            // The link covers only the trailing word "Undo"; a zero-length area makes the rest of
            // the text plain.
            lnkSetupStatus.LinkArea = pCanUndo ? new System.Windows.Forms.LinkArea(lText.Length - "Undo".Length, "Undo".Length) : new System.Windows.Forms.LinkArea(0, 0);
        }

        /// <summary>
        /// Putting the setup back as it was.
        /// </summary>
        /// <param name="pSender">Sender object.</param>
        /// <param name="pEvents">Event Data.</param>
        private void lnkSetupStatus_LinkClicked(object pSender, LinkLabelLinkClickedEventArgs pEvents)
        {
            try
            {
                ImportConfiguration lSavedConfiguration;
                // Undo needs both an open setup and its baseline; without a baseline there is
                // nothing to put back.
                if (selectedSetupName == null || !savedConfigurations.TryGetValue(selectedSetupName, out lSavedConfiguration))
                {
                    return;
                }

                string lConfigurationName = selectedSetupName;

                // Any save queued but not yet run is dropped so it cannot write the undone changes
                // back after the restore.
                setupSaveQueued = false;

                // The baseline is written to disk first; if that fails the screen is left as it
                // is, so screen and disk still agree.
                if (!ImportConfigurationManager.SaveConfiguration(lSavedConfiguration))
                {
                    mShowSaveFailure("undo your changes to this setup");
                    return;
                }

                // The restore is applied as a chosen setup, moving back to its saved sheet and
                // rows, and the undo note replaces the one it shows.
                mApplySavedSetup(lConfigurationName, true, false);
                mSetSetupNote("Changes to \"" + lConfigurationName + "\" are undone.", false);
            }
            catch (Exception lEx)
            {
                ErrorHandler.HandleError(lEx, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Marks a field whose column or fixed value differs from the setup this file was opened with.
        /// </summary>
        /// <param name="pRow">Row of the field list.</param>
        private void mMarkChangedField(DataGridViewRow pRow)
        {
            // Rows without a field, or fields absent from the baseline, get the plain look and no
            // tooltip.
            FieldMapping lSavedField = mFindSavedField(pRow.Tag as FieldMapping);
            if (lSavedField == null)
            {
                pRow.Cells["FieldName"].Style.ForeColor = Color.Empty;
                pRow.Cells["FieldName"].ToolTipText = string.Empty;
                return;
            }

            string lSavedValue = SetupMatcher.DescribeValue(lSavedField.ExcelColumn, lSavedField.DefaultData);
            string lExcelColumn = Convert.ToString(pRow.Cells["ExcelName"].Value);
            // A column blanked because this file lacks it still counts as the saved one, so it is
            // not shown as changed.
            if (lExcelColumn.Trim().Length == 0 && columnLinks.ContainsKey(lSavedField.FieldName))
            {
                lExcelColumn = columnLinks[lSavedField.FieldName];
            }

            // Compared through DescribeValue and without case, so a field with the same column or
            // fixed value in other wording or letter case is not marked changed.
            bool lIsChanged = !string.Equals(SetupMatcher.DescribeValue(lExcelColumn, Convert.ToString(pRow.Cells["DefaultData"].Value)), lSavedValue, StringComparison.OrdinalIgnoreCase);
            pRow.Cells["FieldName"].Style.ForeColor = lIsChanged ? AccentTextColor : Color.Empty;
            pRow.Cells["FieldName"].ToolTipText = lIsChanged ? "Changed. The saved setup had: " + lSavedValue : string.Empty;
        }

        /// <summary>
        /// The field as it was in the setup this file was opened with.
        /// </summary>
        /// <param name="pField">Field on screen.</param>
        /// <returns>The saved field, or null when there is none.</returns>
        private FieldMapping mFindSavedField(FieldMapping pField)
        {
            ImportConfiguration lOpenedWith;
            if (pField == null || selectedSetupName == null || !savedConfigurations.TryGetValue(selectedSetupName, out lOpenedWith) || lOpenedWith.FieldMappings == null)
            {
                return null;
            }

            // Looked up by field name here, as applying a setup matches.
            return lOpenedWith.FieldMappings.FirstOrDefault(delegate(FieldMapping pSaved) { return pSaved.FieldName == pField.FieldName; });
        }

        /// <summary>
        /// Opening "Manage setups".
        /// </summary>
        /// <param name="pSender">Sender object.</param>
        /// <param name="pEvents">Event Data.</param>
        private void lnkManageSetups_LinkClicked(object pSender, LinkLabelLinkClickedEventArgs pEvents)
        {
            try
            {
                using (frmManageSetups lForm = new frmManageSetups(importManager.AccountType))
                {
                    // Renames are applied whatever the dialog result, since they are already on
                    // disk even when the person cancels.
                    DialogResult lResult = lForm.ShowDialog(this);

                    // Returns null when the open setup was deleted, which clears the selection
                    // below.
                    string lCurrentName = mApplyRenames(lForm.RenamedSetups);

                    LoadSetups(lCurrentName);
                    LoadSetups(selectedSetupName);

                    if (lResult == DialogResult.OK && lForm.ChosenSetupName != null)
                    {
                        // Applied after the list refresh so the chosen setup shows as selected in
                        // the new list.
                        mApplySavedSetup(lForm.ChosenSetupName, true, false);
                    }
                }
            }
            catch (Exception pEx)
            {
                ErrorHandler.HandleError(pEx, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Keeps the work on screen when the setup it was built on is renamed or deleted in Manage Setups.
        /// </summary>
        /// <param name="pRenamedSetups">Old name to new name.</param>
        /// <returns>The name of the setup open on screen now, or null.</returns>
        private string mApplyRenames(Dictionary<string, string> pRenamedSetups)
        {
            // Copied with ToList because the loop changes the dictionary it was filtered from;
            // only renames of setups held as baselines are moved.
            foreach (KeyValuePair<string, string> lRename in pRenamedSetups.Where(delegate(KeyValuePair<string, string> pPair) { return savedConfigurations.ContainsKey(pPair.Key); }).ToList())
            {
                savedConfigurations[lRename.Value] = savedConfigurations[lRename.Key];
                savedConfigurations[lRename.Value].ConfigurationName = lRename.Value;
                savedConfigurations.Remove(lRename.Key);
            }

            string lNewName;
            // An open setup that was not renamed keeps its own name.
            string lResult = selectedSetupName != null && pRenamedSetups.TryGetValue(selectedSetupName, out lNewName) ? lNewName : selectedSetupName;

            // A name no longer on disk, for example a deleted setup, gives null.
            return lResult != null && ImportConfigurationManager.IsNameTaken(lResult) ? lResult : null;
        }

        /// <summary>
        /// Clears every column the person matched, after asking. Fixed text and Manual Input are kept.
        /// The cleared columns are saved to the open setup.
        /// </summary>
        /// <param name="pSender">Sender object.</param>
        /// <param name="pEvents">Event Data.</param>
        private void btnClearMapping_Click(object pSender, EventArgs pEvents)
        {
            try
            {
                // The default button is No, so pressing Enter does not clear the columns.
                if (MessageBox.Show("Clear every Excel column you have matched? Fixed values are kept.",
                    "Excel To Tally", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }

                // Only the column is cleared; DefaultData stays, which is how fixed values are
                // kept.
                foreach (FieldMapping lField in fieldMappings)
                {
                    lField.ExcelColumn = string.Empty;
                }

                LoadSetups(selectedSetupName);
                ShowMappingRows();
                // Queued rather than saved at once; with no setup open the queue does nothing.
                mQueueSetupSave();
            }
            catch (Exception lEx)
            {
                ErrorHandler.HandleError(lEx, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Keeps this whole setup as it is now, under a new name the person types.
        /// </summary>
        /// <param name="pSender">Sender object.</param>
        /// <param name="pEvents">Event Data.</param>
        private void btnSaveMapping_Click(object pSender, EventArgs pEvents)
        {
            try
            {
                string lSetupName = mPickSetupName(new SaveSetupRequest
                {
                    Heading = "Save this setup",
                    Hint = "Next time you open a file like this, we fill in the columns for you.",
                    SaveText = "Save setup",
                    SecondaryText = "Cancel",
                    SuggestedName = mSuggestSetupName(),
                });

                if (lSetupName == null)
                {
                    return;
                }

                mStoreCurrentSetup(lSetupName);
            }
            catch (Exception pEx)
            {
                ErrorHandler.HandleError(pEx, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Starts a new setup from what is on screen. The setup you were working on is left as it was.
        /// </summary>
        /// <param name="pSender">Sender object.</param>
        /// <param name="pEvents">Event Data.</param>
        private void btnSaveAsNew_Click(object pSender, EventArgs pEvents)
        {
            try
            {
                string lOriginalName = selectedSetupName;

                string lNewName = mPickSetupName(new SaveSetupRequest
                {
                    Heading = "Save as a new setup",
                    Hint = "Saves these columns under a new name. \"" + lOriginalName + "\" stays as it was when you opened it.",
                    SaveText = "Save as new",
                    SecondaryText = "Cancel",
                    SuggestedName = ImportConfigurationManager.UniqueName(lOriginalName + " (copy)"),
                });

                if (lNewName == null)
                {
                    return;
                }

                // Pending edits are applied before the screen is read, and a queued save is
                // dropped so it cannot write these changes onto the original setup.
                ReadMappingsFromGrid();
                setupSaveQueued = false;

                if (!mWriteSetupToDisk(lNewName))
                {
                    mShowSaveFailure("save this setup");
                    return;
                }

                // The original goes back to its baseline after the new one is safely written, so
                // the edits live only under the new name.
                mRevertConfiguration(lOriginalName);
                // From now on the new setup is the one open, with its saved state as the baseline.
                mStampConfiguration(lNewName);
                mSetSetupNote("Saved as \"" + lNewName + "\". \"" + lOriginalName + "\" is unchanged.", false);
            }
            catch (Exception pEx)
            {
                ErrorHandler.HandleError(pEx, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Puts a setup back as it was when the person opened this file, when it was changed since.
        /// </summary>
        /// <param name="pConfigurationName">Setup to restore.</param>
        private void mRevertConfiguration(string pConfigurationName)
        {
            if (!mHasChangesSinceOpening(pConfigurationName))
            {
                return;
            }

            if (!ImportConfigurationManager.SaveConfiguration(savedConfigurations[pConfigurationName]))
            {
                mShowSaveFailure("put \"" + pConfigurationName + "\" back as it was");
            }
        }

        /// <summary>
        /// Writes the current setup to disk under the given name.
        /// </summary>
        /// <param name="pConfigurationName">Name of the setup.</param>
        private void mStoreCurrentSetup(string pConfigurationName)
        {
            // Settings still being edited are applied first so they are part of what is saved.
            ReadMappingsFromGrid();

            if (!mWriteSetupToDisk(pConfigurationName))
            {
                mShowSaveFailure("save this setup");
                return;
            }

            mStampConfiguration(pConfigurationName);
            mSetSetupNote("Saved as \"" + pConfigurationName + "\". Next time we fill these columns in for you.", false);
        }

        /// <summary>
        /// Takes the setup as now saved as the one this file was opened with, and shows it as chosen.
        /// </summary>
        /// <param name="pConfigurationName">Name of the setup.</param>
        private void mStampConfiguration(string pConfigurationName)
        {
            // The baseline is reloaded from disk rather than built from the screen, so it holds
            // exactly what was written.
            savedConfigurations[pConfigurationName] = ImportConfigurationManager.LoadConfiguration(pConfigurationName);
            ImportConfigurationManager.MarkUsed(pConfigurationName);
            LoadSetups(pConfigurationName);
            LoadSetups(selectedSetupName);
        }

        /// <summary>
        /// Writes a setup to disk, with the sheet and header rows of the file on screen.
        /// </summary>
        /// <param name="pConfigurationName">Name of the setup.</param>
        /// <returns>True when the setup was written to disk.</returns>
        private bool mWriteSetupToDisk(string pConfigurationName)
        {
            return ImportConfigurationManager.SaveConfiguration(mConfigurationFromScreen(pConfigurationName));
        }

        /// <summary>
        /// The setup as it is on screen, under the given name.
        /// </summary>
        /// <param name="pConfigurationName">Name of the setup.</param>
        /// <returns>The setup as it is on screen, under the given name.</returns>
        private ImportConfiguration mConfigurationFromScreen(string pConfigurationName)
        {
            ImportConfiguration lConfiguration = new ImportConfiguration
            {
                ConfigurationName = pConfigurationName,
                AccountType = importManager.AccountType,
                FieldMappings = fieldMappings.Select(delegate(FieldMapping pField)
                {
                    // Each field is copied so the saved setup does not share objects with the
                    // fields on screen.
                    FieldMapping pCopy = pField.Copy();

                    string lPreviousColumn;
                    // A column blanked because this file lacks it is saved back from memory, so
                    // saving from this file does not erase it from the setup.
                    if (string.IsNullOrEmpty(pCopy.ExcelColumn) && columnLinks.TryGetValue(pField.FieldName, out lPreviousColumn))
                    {
                        pCopy.ExcelColumn = lPreviousColumn;
                    }

                    return pCopy;
                }).ToList(),
                JournalLines = Journal() == null ? null : Journal().Layout.Lines,
                IsBaseLedgerByRate = separatePerRate,
                IsTaxLedgerByRate = secondPostingChoice,
                IsRoundOff = !thirdPostingChoiceOff,
                SheetName = HasSource() ? cmbSheet.SelectedItem as string : null,
                HeaderFirstRow = HasSource() ? excelLayout.Header.FirstRow : (int?)null,
                HeaderLastRow = HasSource() ? excelLayout.Header.LastRow : (int?)null,
                FirstDataRow = HasSource() ? excelLayout.FirstDataRow : (int?)null,
            };

            return lConfiguration;
        }

        /// <summary>
        /// A free name for a new setup, made from the file name and the kind of import.
        /// </summary>
        /// <returns>The suggested name.</returns>
        private string mSuggestSetupName()
        {
            string lFileName = currentSource == null ? string.Empty : Path.GetFileNameWithoutExtension(currentSource.FileName);
            // With no file name the title alone is used, for example "Sales"; with one, "march -
            // Sales". UniqueName makes it free.
            return ImportConfigurationManager.UniqueName(lFileName.Length == 0 ? importManager.Title : lFileName + " - " + importManager.Title);
        }

        /// <summary>
        /// Asks the person for a setup name.
        /// </summary>
        /// <param name="pRequest">What the dialog shows.</param>
        /// <returns>The name typed, or null when the person cancels.</returns>
        private string mPickSetupName(SaveSetupRequest pRequest)
        {
            using (frmSaveSetup lSaveForm = new frmSaveSetup(pRequest))
            {
                return lSaveForm.ShowDialog(this) == DialogResult.OK ? lSaveForm.SetupName : null;
            }
        }

        /// <summary>
        /// Saves changes to the open setup once the current event is done.
        /// </summary>
        private void mQueueSetupSave()
        {
            // Skipped during form start, while a setup is applied, when a save is already queued,
            // with no setup open, or before the window handle exists, which BeginInvoke needs.
            if (!layoutReady || applyingSetup || setupSaveQueued || selectedSetupName == null || !IsHandleCreated)
            {
                return;
            }

            // The flag means a save is pending; any step may clear it to cancel the save before it
            // runs.
            setupSaveQueued = true;
            // Posted to run once the current event is done, so many edits in one event lead to one
            // save.
            BeginInvoke(new Action(mSaveQueuedSetupChanges));
        }

        /// <summary>
        /// Writes the queued changes to the open setup, when it differs from what is on disk.
        /// </summary>
        private void mSaveQueuedSetupChanges()
        {
            // Cleared since it was queued, for example by Undo or Save As, so this save is
            // cancelled.
            if (!setupSaveQueued)
            {
                return;
            }

            setupSaveQueued = false;
            try
            {
                if (selectedSetupName == null)
                {
                    return;
                }

                ReadMappingsFromGrid();

                ImportConfiguration lStored = ImportConfigurationManager.LoadConfiguration(selectedSetupName);
                // Skips the write when the screen matches disk, so a no-op edit does not show a
                // note.
                if (lStored != null && !SetupMatcher.DescribeChanges(lStored, mConfigurationFromScreen(selectedSetupName)).Any())
                {
                    return;
                }

                if (!mWriteSetupToDisk(selectedSetupName))
                {
                    mShowSaveFailure("save your changes to this setup");
                    return;
                }

                // Undo is offered only while the disk copy differs from the baseline.
                mSetSetupNote("Changes saved to \"" + selectedSetupName + "\".", mHasChangesSinceOpening(selectedSetupName));
            }
            catch (Exception lEx)
            {
                ErrorHandler.HandleError(lEx, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Keeps the later changes to the current setup, after asking the person.
        /// </summary>
        /// <returns>False when they back out without answering.</returns>
        private bool mConfirmSetupChanges()
        {
            if (selectedSetupName == null)
            {
                // With no setup open, a save is offered only if some column was matched; otherwise
                // the import goes on.
                return !fieldMappings.Any(delegate(FieldMapping pField) { return !string.IsNullOrEmpty(pField.ExcelColumn); }) || mOfferToSaveNewSetup();
            }

            return mConfirmChanges();
        }

        /// <summary>
        /// Offers to keep the matched columns as a new setup.
        /// </summary>
        /// <returns>False when the person backs out of the import.</returns>
        private bool mOfferToSaveNewSetup()
        {
            SaveSetupRequest lRequest = new SaveSetupRequest();
            lRequest.Heading = "Save these columns for next time?";
            lRequest.Hint = "Next time you open a file like this, we fill in the columns for you.";
            lRequest.SaveText = "Save setup";
            lRequest.SecondaryText = "Skip";
            lRequest.SuggestedName = mSuggestSetupName();

            using (frmSaveSetup lSaveForm = new frmSaveSetup(lRequest))
            {
                DialogResult lResult = lSaveForm.ShowDialog(this);

                if (lResult == DialogResult.OK)
                {
                    mStoreCurrentSetup(lSaveForm.SetupName);
                }

                // "Skip" returns No and goes on without saving; closing the dialog any other way
                // backs out.
                return lResult == DialogResult.OK || lResult == DialogResult.No;
            }
        }

        /// <summary>
        /// True when the setup on disk differs from the one this file was opened with.
        /// </summary>
        /// <param name="pConfigurationName">Name of the setup.</param>
        /// <returns>True when something changed.</returns>
        private bool mHasChangesSinceOpening(string pConfigurationName)
        {
            return mDescribeChangesToCurrentSetup(pConfigurationName).Any();
        }

        /// <summary>
        /// What changed in this setup since it was opened.
        /// </summary>
        /// <param name="pConfigurationName">Name of the setup.</param>
        /// <returns>What changed in this setup since it was opened.</returns>
        private List<string> mDescribeChangesToCurrentSetup(string pConfigurationName)
        {
            ImportConfiguration lStored = ImportConfigurationManager.LoadConfiguration(pConfigurationName);
            ImportConfiguration lOpenedWith;

            // A setup missing on disk or without a baseline counts as unchanged.
            if (lStored == null || !savedConfigurations.TryGetValue(pConfigurationName, out lOpenedWith))
            {
                return new List<string>();
            }

            return SetupMatcher.DescribeChanges(lOpenedWith, lStored);
        }

        /// <summary>
        /// Renaming the setup that is on screen.
        /// </summary>
        /// <param name="pSender">Sender object.</param>
        /// <param name="pEvents">Event Data.</param>
        private void btnRenameSetup_Click(object pSender, EventArgs pEvents)
        {
            try
            {
                string lOldName = selectedSetupName;

                string lNewName = mPickSetupName(new SaveSetupRequest
                {
                    Heading = "Rename setup",
                    Hint = "Use a name you will recognise, for example the party or the report it comes from.",
                    SaveText = "Rename",
                    SecondaryText = "Cancel",
                    SuggestedName = lOldName,
                    CurrentName = lOldName,
                });

                // An unchanged name or a cancel does nothing.
                if (lNewName == null || lNewName == lOldName)
                {
                    return;
                }

                if (!ImportConfigurationManager.RenameConfiguration(lOldName, lNewName))
                {
                    mShowSaveFailure("rename this setup");
                    return;
                }

                // The baseline is moved to the new name so Undo and the change marks keep working.
                mApplyRenames(new Dictionary<string, string> { { lOldName, lNewName } });
                LoadSetups(lNewName);
            }
            catch (Exception pEx)
            {
                ErrorHandler.HandleError(pEx, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Deleting the setup that is on screen. Nothing else changes - the setup was only kept, not applied.
        /// </summary>
        /// <param name="pSender">Sender object.</param>
        /// <param name="pEvents">Event Data.</param>
        private void btnDeleteSetup_Click(object pSender, EventArgs pEvents)
        {
            try
            {
                string lConfigurationName = selectedSetupName;

                if (MessageBox.Show("Delete the setup \"" + lConfigurationName + "\"?\n\nYou can restore it from \"Manage setups\" for " +
                    30 + " days.", "Excel To Tally",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }

                // The setup is only moved, not removed, so it can be restored later; on failure
                // nothing on screen changes.
                if (!ImportConfigurationManager.MoveToDeleted(lConfigurationName))
                {
                    mShowSaveFailure("delete this setup");
                    return;
                }

                // The baseline goes too, so Undo and the change marks stop for this setup.
                savedConfigurations.Remove(lConfigurationName);
                LoadSetups(null);
                LoadSetups(selectedSetupName);

                mSetSetupNote("\"" + lConfigurationName + "\" is deleted. You can restore it from \"Manage setups\".", false);
            }
            catch (Exception pEx)
            {
                ErrorHandler.HandleError(pEx, "", ErrorType.None);
            }
        }

        private void mShowSaveFailure(string pAction)
        {
            DialogService.ShowInfo("We could not " + pAction + ". Please check that the folder \"" +
                FilePathManager.GetExcelTallyMappingFolder() + "\" can be written to, then try again.");
        }

        /// <summary>
        /// Asks what to do with changes to this setup, when there are any.
        /// </summary>
        /// <returns>False when the person backs out.</returns>
        private bool mConfirmChanges()
        {
            string lConfigurationName = selectedSetupName;

            ReadMappingsFromGrid();
            // The question below replaces any queued save, so the queued one is dropped.
            setupSaveQueued = false;

            ImportConfiguration lSavedConfiguration;
            ImportConfiguration lStored = mConfigurationFromScreen(lConfigurationName);
            // With no baseline there are no differences to ask about.
            List<string> lDifferences = savedConfigurations.TryGetValue(lConfigurationName, out lSavedConfiguration) ?
                SetupMatcher.DescribeChanges(lSavedConfiguration, lStored) : new List<string>();

            // With no differences the screen is still written, so sheet and row choices reach
            // disk; a failure shows a message but the import goes on.
            if (!lDifferences.Any() && !ImportConfigurationManager.SaveConfiguration(lStored))
            {
                mShowSaveFailure("save your changes to this setup");
            }

            if (lDifferences.Any())
            {
                string lHeading = "You changed " + (lDifferences.Count == 1 ? "1 thing" : lDifferences.Count + " things") + " in \"" + lConfigurationName + "\".";
                string lQuestion = "Keep these changes for next time?";

                using (frmMessageBox lChangesForm = new frmMessageBox("Keep your changes?",
                    lHeading + " " + lQuestion, string.Join(Environment.NewLine, lDifferences),
                    "Keep changes", "Only this time"))
                {
                    DialogResult lResult = lChangesForm.ShowDialog(this);

                    // Anything but the two answers, such as closing the box, backs out of the
                    // import.
                    if (lResult != DialogResult.Yes && lResult != DialogResult.No)
                    {
                        return false;
                    }

                    if (lResult == DialogResult.No)
                    {
                        // "Only this time" keeps the changes on screen for this import but puts
                        // the disk copy back.
                        mPutBackSetup(lConfigurationName);
                    }
                    else
                    {
                        mWriteChangesOnToSetup(lConfigurationName, lStored);
                    }
                }
            }

            ImportConfigurationManager.MarkUsed(lConfigurationName);
            return true;
        }

        /// <summary>
        /// Writes the changes back onto the setup.
        /// </summary>
        /// <param name="pConfigurationName">Setup to write to.</param>
        /// <param name="pStored">The setup as it is on screen.</param>
        private void mWriteChangesOnToSetup(string pConfigurationName, ImportConfiguration pStored)
        {
            if (!ImportConfigurationManager.SaveConfiguration(pStored))
            {
                mShowSaveFailure("save your changes to this setup");
                return;
            }

            // The saved state becomes the new baseline, so later comparisons start from here.
            savedConfigurations[pConfigurationName] = ImportConfigurationManager.LoadConfiguration(pConfigurationName);
        }

        /// <summary>
        /// Puts the setup back on disk exactly as it was when this file was opened.
        /// </summary>
        /// <param name="pConfigurationName">Setup to restore.</param>
        private void mPutBackSetup(string pConfigurationName)
        {
            // The key is assumed present; the caller only reaches this when a baseline was found.
            if (!ImportConfigurationManager.SaveConfiguration(savedConfigurations[pConfigurationName]))
            {
                mShowSaveFailure("put this setup back as it was");
                return;
            }

            mSetSetupNote("This import uses your changes. \"" + pConfigurationName + "\" is kept as it was.", false);
        }

        #region The two buttons at the bottom of the screen

        /// <summary>
        /// The left button goes back from the settings screen to the file, and from the columns screen to the settings.
        /// </summary>
        /// <param name="pSender">Sender object.</param>
        /// <param name="pEvents">Event Data.</param>
        private void btnBack_Click(object pSender, EventArgs pEvents)
        {
            try
            {
                // From the columns screen back to settings; from settings back to the file, after
                // pending edits are applied.
                if (currentStage == 2)
                {
                    ShowStage(1);
                    return;
                }

                ReadMappingsFromGrid();

                // Cleared so the rate choices are rebuilt from the current settings when shown
                // again.
                rateList = null;
                RebuildSlots();
                ShowStage(2);
            }
            catch (Exception pEx)
            {
                ErrorHandler.HandleError(pEx, "", ErrorType.None);
            }
        }

        /// <summary>
        /// The right button moves from the file to the settings, then to the columns, then posts the data.
        /// </summary>
        /// <param name="pSender">Sender object.</param>
        /// <param name="pEvents">Event Data.</param>
        private void btnPrimary_Click(object pSender, EventArgs pEvents)
        {
            try
            {
                if (currentStage == 1)
                {
                    if (!EnsureImportTypeChosen())
                    {
                        return;
                    }

                    if (currentSource == null)
                    {
                        DialogService.ShowInfo("Please choose your Excel file first.");
                        return;
                    }

                    ShowStage(2);
                    return;
                }

                if (currentStage == 2)
                {
                    // When the ledgers were just loaded the person stays here to see the redrawn
                    // ledger list before moving on.
                    if (!mCheckBasicSettings() || !EnsureCompanyState() || mEnsurePullMasterData() || !mCheckLedgerSlots())
                    {
                        return;
                    }

                    ShowStage(3);
                    return;
                }

                ReadMappingsFromGrid();

                if (!mCheckRequiredFields() || !mCheckLedgerSlots())
                {
                    return;
                }

                // Asked only after the checks pass, so a failed check does not prompt about
                // saving.
                if (!mConfirmSetupChanges())
                {
                    return;
                }

                mPostTheData();
            }
            catch (Exception pEx)
            {
                ErrorHandler.HandleError(pEx, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Loads the ledgers from Tally once, when the setup needs them and none are loaded yet.
        /// </summary>
        private void mEnsurePullMasterDataForColumns()
        {
            // Loads at most once per flag reset, only when ledgers are needed and none are loaded.
            if (ledgersFetched || !ledgerTargets.Any() || ledgerMatcher.GetNames().Any())
            {
                return;
            }

            ledgersFetched = true;

            // The wait cursor is not reset if loading throws.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            PullTallyDataManager lTally = new PullTallyDataManager(600000);
            tallyLedgers = lTally.GetLedgers();
            ledgerMatcher = new LedgerMatcher(tallyLedgers);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Loads the ledgers from Tally when the setup needs them and does not have them yet.
        /// </summary>
        /// <returns>True when the ledgers were just loaded and the ledger list was redrawn.</returns>
        private bool mEnsurePullMasterData()
        {
            if (!ledgerTargets.Any() || ledgerMatcher.GetNames().Any())
            {
                return false;
            }

            // The flag is reset so this call can load again.
            ledgersFetched = false;
            mEnsurePullMasterDataForColumns();

            // Loading gave no ledgers, so the person is let through without a redraw.
            if (!ledgerMatcher.GetNames().Any())
            {
                return false;
            }

            RebuildSlots();
            ReflectNamingStatus();
            return true;
        }

        private void mRefreshLedgers()
        {
            try
            {
                RebuildSlots();
                ReflectNamingStatus();
            }
            catch (Exception lEx)
            {
                ErrorHandler.HandleError(lEx, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Colours a choice button as chosen or not chosen.
        /// </summary>
        /// <param name="pButton">The button.</param>
        /// <param name="pIsSelected">True when the button is the chosen one.</param>
        private static void mStyleChoiceButton(Button pButton, bool pIsSelected)
        {
            pButton.BackColor = pIsSelected ? AccentColor : PanelBackColor;
            pButton.ForeColor = pIsSelected ? Color.White : DarkTextColor;
            pButton.FlatAppearance.BorderColor = pIsSelected ? AccentColor : BorderColor;
            pButton.FlatAppearance.BorderSize = 1;
        }

        /// <summary>
        /// Checks that a file is chosen and its sheet has rows to import.
        /// </summary>
        /// <returns>False to stay on this screen.</returns>
        private bool mCheckBasicSettings()
        {
            if (currentSource == null)
            {
                DialogService.ShowInfo("Please choose your Excel file first.");
                return false;
            }

            // A sheet with no data rows cannot be imported.
            if (sheetTable == null || excelLayout.RowCount <= 0)
            {
                DialogService.ShowInfo("We could not find any rows to import in this sheet. Pick another sheet, or change the row numbers under \"Where is your data?\".");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks that every ledger slot has a Tally ledger.
        /// </summary>
        /// <returns>False when a ledger is still to be chosen.</returns>
        private bool mCheckLedgerSlots()
        {
            LedgerSlot lEmptySlot = ledgerSlots.FirstOrDefault(delegate(LedgerSlot pSlot) { return string.IsNullOrEmpty(pSlot.LedgerName); });
            if (lEmptySlot == null)
            {
                return true;
            }

            DialogService.ShowInfo("Please choose the Tally ledger for \"" + lEmptySlot.Caption + "\".");
            return false;
        }

        /// <summary>
        /// Checks that every required field has a column or a fixed value.
        /// </summary>
        /// <returns>False when a required field is still empty.</returns>
        private bool mCheckRequiredFields()
        {
            List<FieldMapping> lMissingFields = fieldMappings.Where(delegate(FieldMapping pField)
            {
                // A field passes with a column or with a fixed value.
                return pField.IsMandatory && string.IsNullOrEmpty(pField.ExcelColumn) && string.IsNullOrEmpty(pField.DefaultData);
            }).ToList();

            if (!lMissingFields.Any())
            {
                return true;
            }

            DialogService.ShowInfo("Please tell us which column holds:\n\n" + string.Join("\n", lMissingFields.Select(delegate(FieldMapping pField) { return pField.FieldName; })));
            return false;
        }

        /// <summary>
        /// Reads the chosen sheet, runs the import's own checks and posts the data.
        /// </summary>
        private void mPostTheData()
        {
            // SelectedItem is assumed set here; the checks before posting need a loaded sheet.
            string lSheetName = cmbSheet.SelectedItem.ToString();
            DataTable lData = ReadReviewedTable(lSheetName);
            if (lData == null)
            {
                return;
            }

            ImportContext lContext = BuildContext(lSheetName);
            // Import-specific checks run before anything is posted; any failure lists every
            // message and posts nothing.
            ProcessingResult lResult = importManager.ProcessAdditionalLogic(lData, fieldMappings, lContext);
            if (!lResult.Success)
            {
                DialogService.ShowInfo(string.Join("\n", lResult.Messages));
                return;
            }

            PostAndReview(lResult, lContext, lData);
        }

        #endregion
    }
}
