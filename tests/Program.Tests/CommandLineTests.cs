/*
 * Runs ExcelToTally.Program.Start and the mapping and update screens inside the test process,
 * reaching private members by reflection. The Start test runs the method on its own STA thread and
 * checks only that it returns within the time limit without throwing. The mapping test saves
 * through frmXlsMapping's own Save button, then reads MappingFileManager's stored list, which
 * outlasts a run, so each run uses a fresh name. The update test closes modal windows from a timer
 * on its own thread and records what they said.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// The command-line branches of Program. A type runs the licence check first, which on a
    /// machine without a licence stops at the welcome screen; so the two-argument and Updator
    /// branches are tried below that check.
    /// </summary>
    public class CommandLineTests
    {
        [Fact]
        public void AnUnparseableTypeEndsBeforeTheLicenceCheck()
        {
            // The type is looked up by name in AppInfo's assembly, and GetMethod without binding
            // flags finds only a public method named Start.
            var start = typeof(AppInfo).Assembly.GetType("ExcelToTally.Program").GetMethod("Start");
            Exception escaped = null;
            // An exception on this thread would not reach xUnit, so it is kept in escaped; a
            // reflected call wraps it in TargetInvocationException.
            var run = new Thread(() =>
            {
                try { start.Invoke(null, new object[] { new[] { "NoSuchAccountType" } }); }
                catch (Exception ex) { escaped = ex; }
            }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment, and IsBackground lets the process
            // end even if the thread is still blocked when Join gives up.
            run.SetApartmentState(ApartmentState.STA);
            run.Start();

            // Past the parse the licence check would stop at the welcome screen.
            Assert.True(run.Join(TimeSpan.FromSeconds(20)));
            Assert.Null(escaped);
        }

        [Fact]
        public void TwoArgumentsMapTheTemplateColumnsAndSaveTheMappingOnceByName()
        {
            var template = new DataTable("Ledger");
            template.Columns.Add("Name");
            template.Columns.Add("Group");
            // The random suffix keeps the name from matching mappings left by earlier runs, which
            // would make Single throw.
            var name = "Try " + Guid.NewGuid().ToString("N");

            Assert.Equal(DialogResult.OK, SaveMapping(template, name, "Party Name"));
            var saved = MappingFileManager.Get().Single(m => m.MappingName == name);
            Assert.Equal("Ledger", saved.SheetName);
            Assert.Equal(new[] { "Name=Party Name", "Group=Group" },
                saved.MappingList.Select(item => item.XlsToTallyColumn + "=" + item.YourColumns));

            // A second mapping of the same name would be dropped by MappingFileManager.
            Assert.Equal(DialogResult.None, SaveMapping(template, name, "Other"));
            Assert.Equal("Party Name", MappingFileManager.Get().Single(m => m.MappingName == name).MappingList[0].YourColumns);
        }

        [Fact]
        public void UpdatorSaysNoUpdateWasFoundWithoutTheReleaseService()
        {
            var shown = new List<string>();
            // A Windows Forms timer ticks on this thread's message loop, which a modal window
            // keeps running while StartUpdate waits on it.
            using (var closer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // Only the windows of this thread: other tests may have theirs open.
                closer.Tick += (s, e) =>
                {
                    foreach (Form window in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && f.Modal).ToList())
                    {
                        var text = window.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        // A window without msgbox_text is recorded by its type name, so any
                        // unexpected window makes the final comparison fail.
                        shown.Add(text == null ? window.GetType().Name : (string)text.GetValue(window));
                        window.Close();
                    }
                };
                closer.Start();
                UpdateManager.StartUpdate();
            }

            Assert.Equal(new[] { "No update could be found. Please make sure you are connected to the internet, or try again later." }, shown);
            Assert.Null(AppInfo.AvailableRelease);
        }

        /// <summary>
        /// Show makes the button selectable, and PerformClick does nothing on a button that cannot
        /// be selected; the DialogResult returned is whatever the click left on the form, None if
        /// it set nothing.
        /// </summary>
        private static DialogResult SaveMapping(DataTable template, string name, string firstColumn)
        {
            using (var form = new frmXlsMapping(AccountType.Ledger, template))
            {
                form.Show();
                Field<TextBox>(form, "txtMappingName").Text = name;
                Field<DataGridView>(form, "gridMapping").Rows[0].Cells[1].Value = firstColumn;
                Field<Button>(form, "btnSave").PerformClick();
                return form.DialogResult;
            }
        }

        private static T Field<T>(object owner, string name)
        {
            // GetField returns null for a wrong name, which ends in a NullReferenceException; a
            // field of another type throws InvalidCastException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
