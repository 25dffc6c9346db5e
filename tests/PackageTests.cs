/*
 * Exercises the main form's signing and notification-decryption paths end to end. Tests fill the
 * form's private controls through Ui, call its click handlers, answer the modal windows, then open
 * the resulting zip package themselves. Prepare sets up a report copy, an output folder, the tax
 * year and both certificates. OpenPayload undoes the package: it decrypts the session key with the
 * receiver's private key, decrypts the payload file into an inner zip and loads the signed report
 * from it, and Verifies then checks its XML signature. The remaining tests call AesManager and
 * XmlManager directly to check refusals, tampering and which certificate can decrypt a key.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using RENBERIO.Fatca.Helpers;
using Xunit;

namespace RENBERIO.Fatca.Tests
{
    public class PackageTests
    {
        /// <summary>
        /// Fills tab 1 as a user would: the report, the output folder, the tax year and both
        /// certificates chosen through their dialogs.
        /// </summary>
        private static string Prepare(FatcaForm form, string sample, string reportName, string receiver)
        {
            // The sample is copied under reportName into a fresh folder because the package
            // entries are named after this file; for example, report.xml gives report_Payload and
            // report_Metadata.xml.
            var report = Path.Combine(Ui.NewFolder(), reportName);
            File.Copy(Path.Combine(Ui.DataFolder, sample), report);
            var output = Ui.NewFolder();
            Ui.Get<TextBox>(form, "txtXmlFile").Text = report;
            Ui.Get<TextBox>(form, "txtOutputFolder").Text = output;
            Ui.Get<MaskedTextBox>(form, "txbTaxYear").Text = "2025";
            // Make has to run before the dialogs open, since Choose searches their list for the
            // certificates it installs.
            Certificates.Make();
            // Each handler opens one modal certificate dialog, which is answered by picking the
            // given common name; the chosen receiver certificate is the one OpenPayload later
            // decrypts the session key with.
            Ui.Run(() => Ui.Click(form, "btnBrowseCert_Click_1"), Ui.Choose(Certificates.Sender));
            Ui.Run(() => Ui.Click(form, "btnBrowseKeyCert_Click_1"), Ui.Choose(receiver));
            // This confirms the receiver dialog was really answered: the box text begins with the
            // chosen common name followed by a fixed separator.
            Assert.StartsWith(receiver + " до ", Ui.Get<TextBox>(form, "txtReceiverCert").Text);
            return output;
        }

        /// <summary>
        /// Reads a whole zip entry into memory; GetEntry yields null for an absent name, so a
        /// missing entry ends the test with a NullReferenceException rather than an assertion
        /// message.
        /// </summary>
        private static byte[] Entry(ZipArchive zip, string name)
        {
            using (var stream = new MemoryStream())
            {
                zip.GetEntry(name).Open().CopyTo(stream);
                return stream.ToArray();
            }
        }

        /// <summary>Decrypts the package's payload with the receiver's key; returns the signed report.</summary>
        private static XmlDocument OpenPayload(string package, string reportName, out byte[] keyAndIv)
        {
            var folder = Ui.NewFolder();
            using (var zip = ZipFile.OpenRead(package))
            {
                // The key entry has a fixed name whatever the report is called; its decrypted 48
                // bytes are the AES key followed by the IV.
                keyAndIv = AesManager.DecryptAesKey(Entry(zip, "000000.00000.TA.840_Key"), Certificates.ReceiverWithKey);
                File.WriteAllBytes(Path.Combine(folder, "payload"), Entry(zip, reportName + "_Payload"));
            }
            // Take(32) gives the 256-bit AES key and Skip(32) the remaining 16 bytes as the IV;
            // the payload decrypts to an inner zip, not straight to XML.
            AesManager.DecryptFile(Path.Combine(folder, "payload"), Path.Combine(folder, "payload.zip"), keyAndIv.Take(32).ToArray(), keyAndIv.Skip(32).ToArray());
            // Whitespace is kept because the signature digest covers the exact text; normalising
            // it would make Verifies fail on an intact report.
            var document = new XmlDocument { PreserveWhitespace = true };
            using (var zip = ZipFile.OpenRead(Path.Combine(folder, "payload.zip")))
            {
                document.LoadXml(Encoding.UTF8.GetString(Entry(zip, reportName + "_Payload.xml")));
            }
            return document;
        }

        private static bool Verifies(XmlDocument document)
        {
            // LoadXml is given the root element, so the document must be an enveloping signature
            // whose root is the Signature element itself; CheckSignature with no arguments takes
            // the key from the signature's KeyInfo.
            var signedXml = new SignedXml(document);
            signedXml.LoadXml(document.DocumentElement);
            return signedXml.CheckSignature();
        }

        [Fact]
        public void SignXml_BuildsSignedEncryptedPackageAndKeepsWorkFiles()
        {
            using (var form = Ui.ShowMainForm())
            {
                var output = Prepare(form, "report.xml", "report.xml", Certificates.Receiver);
                // Unchecked so that the intermediate files stay in the output folder and can be
                // looked up by name below.
                Ui.Get<CheckBox>(form, "cbDeleteWorkFiles").Checked = false;

                // Exactly one message box is expected; it is answered No, and its text must report
                // success.
                var messages = Ui.Run(() => Ui.Click(form, "btnSignXML_Click"), Ui.Reply(DialogResult.No));

                Assert.Contains("успешно сформирован", messages.Single());
                // The package name is 8 digits, 'T', 9 digits and 'Z' followed by _report.zip;
                // Single fails if no zip or several zips match.
                var package = Directory.GetFiles(output, "*.zip").Single(f => Regex.IsMatch(Path.GetFileName(f), @"^\d{8}T\d{9}Z_report\.zip$"));
                // The stamp, the package name without .zip, names the sender's key copy and the
                // readme, and must appear as SenderFileId in the metadata.
                var stamp = Path.GetFileNameWithoutExtension(package);
                foreach (var name in new[] { "report_Payload.xml", "report_Payload.zip", "report_Metadata.xml", stamp + "_Key_Sender", stamp + "_Readme.txt" })
                {
                    Assert.True(File.Exists(Path.Combine(output, name)), name);
                }
                // The readme is written in code page 1251, so it is decoded with that encoding
                // before searching for the expected phrase.
                Assert.Contains("Сформирован транспортный файл", Encoding.GetEncoding(1251).GetString(File.ReadAllBytes(Path.Combine(output, stamp + "_Readme.txt"))));
                using (var zip = ZipFile.OpenRead(package))
                {
                    // The package must hold exactly these three entries; sorting makes the check
                    // independent of the order in which they were written.
                    Assert.Equal(new[] { "000000.00000.TA.840_Key", "report_Metadata.xml", "report_Payload" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n).ToArray());
                    var metadata = Encoding.UTF8.GetString(Entry(zip, "report_Metadata.xml"));
                    Assert.Contains("<TaxYear>2025</TaxYear>", metadata);
                    Assert.Contains("<SenderFileId>" + stamp + "</SenderFileId>", metadata);
                }

                var signed = OpenPayload(package, "report", out var keyAndIv);
                Assert.True(Verifies(signed));
                Assert.Contains("RU2025-A1B2C3-0001", signed.DocumentElement.InnerXml);
                // 48 bytes means a 32-byte key plus a 16-byte IV.
                Assert.Equal(48, keyAndIv.Length);
                // The sender's key file holds the same key and IV encrypted for the sender's own
                // certificate, so decrypting it with SenderWithKey yields identical bytes.
                Assert.Equal(keyAndIv, AesManager.DecryptAesKey(File.ReadAllBytes(Path.Combine(output, stamp + "_Key_Sender")), Certificates.SenderWithKey));
            }
        }

        [Fact]
        public void SignXml_TestMode_TurnsDocTypesIntoTestOnesAndDeletesWorkFiles()
        {
            using (var form = Ui.ShowMainForm())
            {
                var output = Prepare(form, "report.xml", "report.xml", Certificates.Receiver);
                // Test mode is turned on and schema validation off; the delete-work-files box
                // keeps its initial state, under which the output must end up holding only the
                // package.
                Ui.Get<CheckBox>(form, "cbMakeFileTest").Checked = true;
                Ui.Get<CheckBox>(form, "cbValidateXml").Checked = false;

                // Two message boxes are answered in order, Yes then No; a third box or a missing
                // one fails Ui.Run.
                Ui.Run(() => Ui.Click(form, "btnSignXML_Click"), Ui.Reply(DialogResult.Yes), Ui.Reply(DialogResult.No));

                // GetFileSystemEntries counts files and folders alike, so Single proves that every
                // work file was removed and only the package remains.
                var package = Directory.GetFileSystemEntries(output).Single();
                var signed = OpenPayload(package, "report", out _);
                Assert.True(Verifies(signed));
                // Both DocTypeIndic elements of the sample, in the FATCA namespace, must now carry
                // the test value.
                var types = signed.GetElementsByTagName("DocTypeIndic", "urn:oecd:ties:fatca:v2").Cast<XmlElement>().Select(e => e.InnerText).ToArray();
                Assert.Equal(new[] { "FATCA11", "FATCA11" }, types);
            }
        }

        [Fact]
        public void SignXml_WithoutReport_IsRefused()
        {
            using (var form = Ui.ShowMainForm())
            {
                // No report path was filled in, so the handler stops at its first check with one
                // message box.
                var messages = Ui.Run(() => Ui.Click(form, "btnSignXML_Click"), Ui.Reply(DialogResult.OK));

                Assert.Equal("Не указан XML-файл с отчетом по FATCA 8966.", messages.Single());
            }
        }

        [Fact]
        public void DecryptZip_PackageForChosenCertificate_LoadsNotification()
        {
            using (var form = Ui.ShowMainForm())
            {
                // The sender's own certificate is chosen as receiver, so the package is encrypted
                // for a key held in the personal store and the form can decrypt it in this run.
                var output = Prepare(form, "notification-record-errors.xml", "A1B2C3.00000.LE.643.xml", Certificates.Sender);
                Ui.Get<CheckBox>(form, "cbValidateXml").Checked = false;
                Ui.Run(() => Ui.Click(form, "btnSignXML_Click"), Ui.Reply(DialogResult.No));
                var package = Directory.GetFiles(output, "*.zip").Single();
                var folder = Ui.NewFolder();

                Ui.Click(form, "miFrom_Click");
                Ui.Get<TextBox>(form, "txtNotificationZip").Text = package;
                Ui.Get<TextBox>(form, "txtNotificationFolder").Text = folder;
                // The decrypting certificate is picked through the dialog and matches the one the
                // package was encrypted for.
                Ui.Run(() => Ui.Click(form, "btnBrowseRecCert_Click"), Ui.Choose(Certificates.Sender));
                var messages = Ui.Run(() => Ui.Click(form, "btnDecryptZip_Click"), Ui.Reply(DialogResult.OK));

                Assert.Equal("Расшифровка уведомления завершена.", messages.Single());
                // The package is unpacked into a subfolder named after it without .zip; the form
                // then reads the notification type from it and shows the view button.
                var unpacked = Path.Combine(folder, Path.GetFileNameWithoutExtension(package));
                Assert.True(File.Exists(Path.Combine(unpacked, "A1B2C3.00000.LE.643_Payload.xml")));
                Assert.Equal("Ошибка на уровне записи.", Ui.Get<Label>(form, "lbNotificationType").Text);
                Assert.True(Ui.Get<Button>(form, "btnViewNotification").Visible);
            }
        }

        [Fact]
        public void DecryptZip_WithoutKeyFile_IsRefused()
        {
            // The package has a payload entry but no key entry, so the handler refuses before any
            // certificate is used; the receiver box is filled with plain text instead of going
            // through the dialog.
            var package = Path.Combine(Ui.NewFolder(), "notice.zip");
            using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
            {
                zip.CreateEntry("notice_Payload");
            }
            using (var form = Ui.ShowMainForm())
            {
                Ui.Get<TextBox>(form, "txtNotificationZip").Text = package;
                Ui.Get<TextBox>(form, "txbNotifyReceiverCert").Text = "receiver";
                Ui.Get<TextBox>(form, "txtNotificationFolder").Text = Ui.NewFolder();

                var messages = Ui.Run(() => Ui.Click(form, "btnDecryptZip_Click"), Ui.Reply(DialogResult.OK));

                Assert.Equal("Не найден файл, содержащий зашифрованный ключ AES.", messages.Single());
            }
        }

        /// <summary>
        /// Each case gives a '../' name to one of two entries, either the outer key entry or the
        /// XML inside the encrypted payload; both must be refused before anything is written.
        /// </summary>
        [Theory]
        [InlineData("../escaped_Key", "notice_Payload.xml")]
        [InlineData("notice_Key", "../escaped.xml")]
        public void DecryptZip_EntryLeadingOutOfItsFolder_IsRefused(string keyEntry, string notificationEntry)
        {
            var work = Ui.NewFolder();
            var key = AesManager.GenerateRandomKey(32);
            var iv = AesManager.GenerateRandomKey(16);
            // The inner zip carries the valid notification under the name under test and is then
            // encrypted and paired with its session key, so only the entry name makes the package
            // unusual.
            using (var zip = ZipFile.Open(Path.Combine(work, "payload.zip"), ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(Path.Combine(Ui.DataFolder, "notification-valid.xml"), notificationEntry);
            }
            AesManager.EncryptFile(Path.Combine(work, "payload.zip"), Path.Combine(work, "notice_Payload"), key, iv);
            // The key is encrypted for the sender, whose private key the dialog below selects, so
            // decryption itself would succeed.
            AesManager.EncryptAesKey(key, iv, Certificates.SenderWithKey, Path.Combine(work, "notice_Key"));
            var package = Path.Combine(work, "notice.zip");
            using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(Path.Combine(work, "notice_Key"), keyEntry);
                zip.CreateEntryFromFile(Path.Combine(work, "notice_Payload"), "notice_Payload");
            }
            var folder = Ui.NewFolder();
            using (var form = Ui.ShowMainForm())
            {
                Ui.Get<TextBox>(form, "txtNotificationZip").Text = package;
                Ui.Get<TextBox>(form, "txtNotificationFolder").Text = folder;
                Ui.Run(() => Ui.Click(form, "btnBrowseRecCert_Click"), Ui.Choose(Certificates.Sender));

                var messages = Ui.Run(() => Ui.Click(form, "btnDecryptZip_Click"), Ui.Reply(DialogResult.OK));

                Assert.Contains("за пределы папки", messages.Single());
                Assert.Empty(Directory.GetFiles(folder, "escaped*"));
            }
        }

        [Fact]
        public void Signature_NoLongerVerifiesOnceReportChanges()
        {
            // Signs the report directly through XmlManager with an enveloping signature, bypassing
            // the form and the encryption.
            var signed = XmlManager.Sign(XmlSignatureType.Enveloping, File.ReadAllBytes(Path.Combine(Ui.DataFolder, "report.xml")), Certificates.SenderWithKey, true);
            var document = new XmlDocument { PreserveWhitespace = true };
            document.LoadXml(Encoding.UTF8.GetString(signed));
            Assert.True(Verifies(document));
            // The signature must use RSA PKCS#1 with SHA-256 as its SignatureMethod.
            Assert.Equal(RSAPKCS1SHA256SignatureDescription.SignatureMethod, ((XmlElement)document.GetElementsByTagName("SignatureMethod", SignedXml.XmlDsigNamespaceUrl)[0]).GetAttribute("Algorithm"));

            // MessageRefId lies inside the signed content, so changing its text alters the
            // reference digest and CheckSignature must then return false.
            var refId = document.GetElementsByTagName("MessageRefId", "urn:oecd:ties:stffatcatypes:v2")[0];
            refId.InnerText = "CHANGED";

            Assert.False(Verifies(document));
        }

        [Fact]
        public void SessionKey_WrongCertificateCannotDecrypt()
        {
            var file = Path.Combine(Ui.NewFolder(), "key");
            var key = AesManager.GenerateRandomKey(32);
            var iv = AesManager.GenerateRandomKey(16);
            // The 48-byte key and IV pair is encrypted for the sender only.
            AesManager.EncryptAesKey(key, iv, Certificates.SenderWithKey, file);

            // Decrypting with the matching certificate returns the key followed by the IV.
            Assert.Equal(key.Concat(iv).ToArray(), AesManager.DecryptAesKey(File.ReadAllBytes(file), Certificates.SenderWithKey));
            // Stays null when DecryptAesKey throws; the assertion tests the exception first, so
            // SequenceEqual is never called on null.
            byte[] wrong = null;
            var error = Record.Exception(() => wrong = AesManager.DecryptAesKey(File.ReadAllBytes(file), Certificates.ReceiverWithKey));
            // The Windows provider refuses the block; Mono's returns other bytes.
            Assert.True(error is CryptographicException || !wrong.SequenceEqual(key.Concat(iv)));
        }
    }
}
