/*
 * Checks what the main form shows right after it opens when the required external program is
 * absent, and what the About dialog displays, comparing the version texts with the program
 * assembly's own version.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RENBERIO.Fatca.Tests
{
    public class StartAndAboutTests
    {
        [Fact]
        public void Load_WithoutBalance2W_ShowsVersionAndRedTextAndDisablesTabs()
        {
            using (var form = Ui.ShowMainForm())
            {
                // The expected version is read from the assembly that defines FatcaForm, so the
                // checks follow whatever version is built.
                var version = typeof(FatcaForm).Assembly.GetName().Version.ToString();
                var status = Ui.Get<ToolStripStatusLabel>(form, "statusLabel");

                // With the tab control disabled, the user can only read the red status text.
                Assert.False(Ui.Get<TabControl>(form, "tabControl").Enabled);
                Assert.Contains("Баланс-2W", status.Text);
                Assert.Equal(System.Drawing.Color.Red, status.ForeColor);
                Assert.Equal("Версия " + version, Ui.Get<ToolStripStatusLabel>(form, "VersionStatusLabel").Text);
                Assert.EndsWith("(" + version + ")", form.Text);
            }
        }

        [Fact]
        public void AboutMenu_ShowsReadmeAndVersion()
        {
            using (var form = Ui.ShowMainForm())
            {
                string readme = null, version = null;
                // The About dialog opens modally; the check runs while it is open, copies out its
                // single text box and single label, and then closes it with OK.
                Ui.Run(() => Ui.Click(form, "miAbout_Click"), Ui.Inspect(about =>
                {
                    Assert.IsType<About>(about);
                    readme = about.Controls.OfType<TextBox>().Single().Text;
                    version = about.Controls.OfType<Label>().Single().Text;
                }, DialogResult.OK));

                Assert.StartsWith("Если файл-отчет не проходит проверку", readme.Trim());
                Assert.EndsWith("Уведомление можно расшифровать, используя данную программу.", readme);
                Assert.Equal("Версия " + typeof(FatcaForm).Assembly.GetName().Version, version);
            }
        }
    }
}
