/*
 * Tests the FATCA XML check in VerifyXmlForm in two ways: by calling VerifyFatcaXml directly on
 * report.xml or on an edited copy, and by clicking the main form's sign button. Results are read
 * from the lvErrors list. Column 0 holds the severity word, column 1 the line number and column 3
 * the message.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RENBERIO.Fatca.Tests
{
    public class VerifyXmlTests
    {
        /// <summary>
        /// Read once and shared by all tests. Tests only derive edited strings from it and write
        /// them out with Ui.WriteFile, so the fixture text stays unchanged.
        /// </summary>
        private static readonly string Report = File.ReadAllText(Path.Combine(Ui.DataFolder, "report.xml"));

        /// <summary>
        /// Copies the list rows into an array so LINQ assertions can run on them and the form can
        /// be disposed afterwards.
        /// </summary>
        private static ListViewItem[] Items(VerifyXmlForm form)
        {
            return Ui.Get<ListView>(form, "lvErrors").Items.Cast<ListViewItem>().ToArray();
        }

        [Fact]
        public void SignXml_BrokenReport_ShowsErrorsAndNoStopsBeforeAnyFile()
        {
            var broken = Report.Replace("<sfa:MessageRefId>RU2025-A1B2C3-0001</sfa:MessageRefId>", "")
                .Replace("<sfa:ReportingPeriod>2025-12-31<", "<sfa:ReportingPeriod>31.12.2025<");
            var output = Ui.NewFolder();
            using (var form = Ui.ShowMainForm())
            {
                Ui.Get<TextBox>(form, "txtXmlFile").Text = Ui.WriteFile("report.xml", broken);
                Ui.Get<TextBox>(form, "txtOutputFolder").Text = output;
                Ui.Get<TextBox>(form, "txtSenderCert").Text = "sender";
                Ui.Get<TextBox>(form, "txtReceiverCert").Text = "receiver";
                Ui.Get<MaskedTextBox>(form, "txbTaxYear").Text = "2025";
                string[] errors = null;

                // The click should open the verification dialog. Its rows are captured before it
                // is closed with OK, and the next prompt is answered No.
                var messages = Ui.Run(() => Ui.Click(form, "btnSignXML_Click"),
                    Ui.Inspect(dialog => errors = Items((VerifyXmlForm)dialog).Select(i => i.Text + " " + i.SubItems[3].Text).ToArray(), DialogResult.OK),
                    Ui.Reply(DialogResult.No));

                // The validator skips the rest of MessageSpec after its first structural error, so the
                // missing MessageRefId is the error reported, found at ReportingPeriod.
                Assert.Contains(errors, e => e.StartsWith("Ошибка") && e.Contains("'ReportingPeriod'") && e.Contains("MessageRefId"));
                Assert.Contains("содержит ошибки или предупреждения", messages.Single());
                // An empty output folder shows that answering No stops the signing before anything
                // is written.
                Assert.Empty(Directory.GetFileSystemEntries(output));
            }
        }

        [Fact]
        public void VerifyFatcaXml_ValidReport_IsTrueWithEmptyList()
        {
            using (var form = new VerifyXmlForm())
            {
                // The unedited fixture must pass and leave no rows, not even warnings.
                Assert.True(form.VerifyFatcaXml(Path.Combine(Ui.DataFolder, "report.xml")));
                Assert.Empty(Items(form));
            }
        }

        [Fact]
        public void VerifyFatcaXml_ElementOutOfOrderOrValueNotADate_GivesErrorWithItsLine()
        {
            var lines = Report.Split('\n').ToList();
            var messageType = lines.FindIndex(l => l.Contains("<sfa:MessageType>"));
            var moved = lines[messageType];
            lines.RemoveAt(messageType);
            lines.Insert(messageType - 2, moved);
            // Taken from the unedited report, since the date case changes only text and keeps line
            // positions. Adding 1 turns the index into a 1-based line.
            var period = Report.Split('\n').ToList().FindIndex(l => l.Contains("<sfa:ReportingPeriod>"));
            var cases = new[]
            {
                new { Content = string.Join("\n", lines), Line = messageType - 1, Text = "'MessageType'" },
                new { Content = Report.Replace("2025-12-31<", "31.12.2025<"), Line = period + 1, Text = "'31.12.2025'" }
            };
            foreach (var test in cases)
            {
                using (var form = new VerifyXmlForm())
                {
                    Assert.False(form.VerifyFatcaXml(Ui.WriteFile("report.xml", test.Content)));
                    var item = Items(form).Single();
                    Assert.Equal("Ошибка", item.Text);
                    Assert.Equal(test.Line.ToString(), item.SubItems[1].Text);
                    Assert.Contains(test.Text, item.SubItems[3].Text);
                }
            }
        }

        [Fact]
        public void VerifyFatcaXml_NotWellFormed_GivesErrorNotException()
        {
            using (var form = new VerifyXmlForm())
            {
                // The open element is never closed. The parse failure must become an error row
                // rather than an exception. Last() allows for rows added before it.
                Assert.False(form.VerifyFatcaXml(Ui.WriteFile("report.xml", "<ftc:FATCA_OECD xmlns:ftc=\"urn:oecd:ties:fatca:v2\"><open>")));
                Assert.Equal("Ошибка", Items(form).Last().Text);
            }
        }
    }
}
