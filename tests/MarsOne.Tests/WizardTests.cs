using System;
using System.Diagnostics;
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
                WizardControl wizard = (WizardControl)Find(form, "wizardControl1");
                Button next = (Button)Find(wizard, "btnNext");
                next.PerformClick();
                Find(form, "cbServerPath").Text = url;
                Find(form, "tbUserName").Text = "user";
                Find(form, "tbPassWord").Text = "secret";
                next.PerformClick();

                Stopwatch watch = Stopwatch.StartNew();
                while (!(wizard.SelectedPage is CompletionWizardPage) && watch.Elapsed < TimeSpan.FromSeconds(60))
                {
                    Application.DoEvents();
                }

                Assert.Equal("历史记录导入成功", wizard.SelectedPage.Text);
                Assert.Equal(3, History.Run("svn", "log -q " + url).Split('\n').Count(line => line.StartsWith("r")));
                ((Button)Find(wizard, "btnFinish")).PerformClick();
                Assert.True(form.IsDisposed || !form.Visible);
            }
        }

        private static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }
    }
}
