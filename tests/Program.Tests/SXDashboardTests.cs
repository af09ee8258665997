using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// The statement-conversion dashboard opens for a user who is not signed in: the sign-in is
    /// offered, and the upload card and the statements list are laid out side by side, signed out.
    /// </summary>
    public class SXDashboardTests
    {
        private static Control Find(Control form, string name) => form.Controls.Find(name, true).Single();

        [Fact]
        public void OpensSignedOutWithTheUploadCardBesideTheStatementList()
        {
            SettingsManager.ReadSetting();
            var offered = new List<string>();
            using (var form = new frmSXDashboardv2())
            using (var closer = new Timer { Interval = 200 })
            {
                // The dialogs the dashboard opens while it loads (sign-in, company details) are
                // noted and closed; the loading window closes by itself.
                closer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>()
                        .Where(f => f != form && f.Modal && !(f is frmExportProgress)).ToList())
                    {
                        offered.Add(dialog.GetType().Name);
                        dialog.Close();
                    }
                };
                closer.Start();
                form.Show();
                for (int i = 0; i < 10; i++) Application.DoEvents();

                Assert.Contains(nameof(frmSXLogin), offered);
                Assert.True(Find(form, "cardStatements").Left >= Find(form, "tlpLeft").Right);
                Assert.True(Find(form, "cardDropZone").Visible && Find(form, "btnBrowse").Enabled);
                Assert.False(Find(form, "pnlStatus").Visible);
                Assert.False(Find(form, "dgvStatements").Visible);
                Assert.Equal("Sign in to Dravivia to see your statements.", Find(form, "lblNoStatements").Text);
                Assert.Equal("Sign in", Find(form, "btnSignOut").Text);
                Assert.False(Find(form, "btnRefreshStatements").Enabled);
                var grid = (DataGridView)Find(form, "dgvStatements");
                Assert.Equal(7, grid.Columns.Count);
                Assert.False(grid.Columns[0].Visible);
                form.Close();
            }
        }
    }
}
