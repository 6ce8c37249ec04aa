/*
 * Drives the FrmExport wizard the way a user would. It presses Next, fills in the Subversion URL
 * and credentials, presses Next again, then waits for the completion page. It checks the page
 * title and that the new repository got three revisions, and that Finish closes the form. Buttons
 * are pressed only after checking they are visible and fit inside the form.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraWizard;
using EvraRex.MarsOne.ExportHistory;
using Xunit;

namespace MarsOne.Tests
{
    public class WizardTests
    {
        [Fact]
        public void WizardExportsToSubversionAndReachesTheCompletionPage()
        {
            string repository = History.NewFolder();
            History.Run("svnadmin", "create \"" + repository + "\"");
            string url = new Uri(repository).AbsoluteUri;

            using (FrmExport form = new FrmExport(History.Read(History.First)))
            {
                form.Show();
                // Find searches all nested controls and throws unless exactly one has the name.
                WizardControl wizard = (WizardControl)Find(form, "wizardControl1");
                Button next = (Button)Find(wizard, "btnNext");
                // The first Next leaves the opening page, which shows the server fields filled in
                // below.
                Press(form, next);
                Find(form, "cbServerPath").Text = url;
                Find(form, "tbUserName").Text = "user";
                Find(form, "tbPassWord").Text = "secret";
                // The second Next starts the export; the fields must be set before it.
                Press(form, next);

                Stopwatch watch = Stopwatch.StartNew();
                // The message loop is pumped until the completion page is selected or 60 seconds
                // pass; if time runs out, the title check that follows fails.
                while (!(wizard.SelectedPage is CompletionWizardPage) && watch.Elapsed < TimeSpan.FromSeconds(60))
                {
                    Application.DoEvents();
                }

                Assert.Equal("历史记录导入成功", wizard.SelectedPage.Text);
                // With -q each revision's header line begins with "r", so counting those lines
                // counts commits, three for the sample history.
                Assert.Equal(3, History.Run("svn", "log -q " + url).Split('\n').Count(line => line.StartsWith("r")));
                Press(form, (Button)Find(wizard, "btnFinish"));
                // After Finish the form passes either by being disposed or by being hidden.
                Assert.True(form.IsDisposed || !form.Visible);
            }
        }

        /// <summary>
        /// Clicks the button as a user can: only where it shows within the form.
        /// </summary>
        private static void Press(Form form, Button button)
        {
            // The button's client rectangle is mapped to screen coordinates and then into the
            // form's client coordinates, so the two can be compared.
            Rectangle bounds = form.RectangleToClient(button.RectangleToScreen(button.ClientRectangle));
            Assert.True(button.Visible && form.ClientRectangle.Contains(bounds), button.Text + " lies at " + bounds + ", outside the form");
            button.PerformClick();
        }

        private static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }
    }
}
