/*
 * Test helpers that drive the program's Windows Forms through reflection on private fields and
 * handlers, plus a certificate set-up that makes RSA certificates with openssl and installs them
 * with certmgr. Ui.Run executes a handler while a 50 ms forms timer, which ticks inside the modal
 * loops the handler opens, hands each new modal window to the next queued answer.
 * Certificates.Make has to run before a certificate dialog opens; it does its work once per
 * process, and the with-key properties call it themselves. Tests run one at a time because
 * Application.OpenForms, the certificate stores and the static flag are shared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RENBERIO.Fatca.Tests
{
    /// <summary>
    /// Drives the program's forms: calls their private handlers and answers the modal windows
    /// (message boxes, the certificate and folder dialogs) that appear while a handler runs.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Sample files are read from a Data folder beside the test assembly.
        /// </summary>
        public static readonly string DataFolder = Path.Combine(Path.GetDirectoryName(typeof(Ui).Assembly.Location), "Data");

        /// <summary>
        /// Runs the action; each modal window that opens is handed to the next answer in turn.
        /// Returns the texts of the message boxes shown.
        /// </summary>
        public static List<string> Run(Action action, params Func<Form, bool>[] answers)
        {
            // Answers are used first to last, one per modal window, in the order the windows
            // appear.
            var pending = new Queue<Func<Form, bool>>(answers);
            var messages = new List<string>();
            // A form can still be open and visible on a later tick after its DialogResult is set,
            // so it is remembered here to keep it from being answered twice.
            var handled = new HashSet<Form>();
            var unexpected = new List<string>();
            // A Windows Forms timer ticks on the UI thread, including inside the nested loop of a
            // message box or dialog, so it reaches the windows that block action().
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Of the visible modal forms not yet answered, the last one listed is taken.
                var form = Application.OpenForms.Cast<Form>().ToList().LastOrDefault(f => f.Modal && f.Visible && !handled.Contains(f));
                if (form == null)
                {
                    return;
                }
                handled.Add(form);
                // Text is recorded only for forms that have the msgbox_text field that MessageText
                // reads.
                var text = MessageText(form);
                if (text != null)
                {
                    messages.Add(text);
                }
                // A window with no answer left, or whose answer returns false, is cancelled and
                // recorded; for example, answers Yes and No meeting three boxes cancel the third
                // and fail the test.
                if (pending.Count == 0 || !pending.Dequeue()(form))
                {
                    unexpected.Add(form.Text + ": " + text);
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is stopped even if action throws, and in that case the exception skips
                // the checks below.
                timer.Stop();
                timer.Dispose();
            }
            // Fails on any unanswered window and on any answer that no window used.
            Assert.Empty(unexpected);
            Assert.Empty(pending);
            return messages;
        }

        public static Func<Form, bool> Reply(DialogResult result)
        {
            // Setting DialogResult on a modal form closes it with that result.
            return form => { form.DialogResult = result; return true; };
        }

        /// <summary>Chooses the certificate with this common name in the certificate dialog.</summary>
        public static Func<Form, bool> Choose(string commonName)
        {
            return form =>
            {
                var list = form.Controls.OfType<ListView>().Single();
                // First throws when no listed item has that common name.
                var item = list.Items.Cast<ListViewItem>().First(i => i.Text == commonName);
                item.Selected = true;
                form.DialogResult = DialogResult.OK;
                return true;
            };
        }

        /// <summary>Answers a FolderBrowserDialog with this folder.</summary>
        public static Func<Form, bool> Folder(string path)
        {
            return form =>
            {
                // The dialog form keeps its FolderBrowserDialog in a private owner field; the path
                // is set there before the form closes.
                var owner = (FolderBrowserDialog)form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                owner.SelectedPath = path;
                form.DialogResult = DialogResult.OK;
                return true;
            };
        }

        /// <summary>Answers this open-file dialog with this file, typed into its name box.</summary>
        public static Func<Form, bool> OpenFile(FileDialog dialog, string path)
        {
            // The path is typed into the dialog's private file-name box and its open button is
            // clicked, so the dialog handles the name and closes itself; DialogResult is not set
            // here.
            return form =>
            {
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                return true;
            };
        }

        public static Func<Form, bool> Inspect(Action<Form> check, DialogResult result)
        {
            return form => { check(form); form.DialogResult = result; return true; };
        }

        public static string MessageText(Form form)
        {
            // Looked up on the form's runtime type; a form without the field gives null.
            var field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field == null ? null : (string)field.GetValue(form);
        }

        public static T Get<T>(object target, string name)
        {
            // Finds only non-public instance fields declared on the object's runtime type, so a
            // private field of a base class is not found and GetValue is then called on null.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // Same lookup rule as Get, applied to methods.
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>Calls a button's Click handler the way the program wires it.</summary>
        public static void Click(object target, string handler)
        {
            // The target itself is passed as sender, with empty event data.
            Call(target, handler, target, EventArgs.Empty);
        }

        /// <summary>FatcaForm created and shown as Program starts it.</summary>
        public static FatcaForm ShowMainForm()
        {
            var form = new FatcaForm();
            form.Show();
            // Processes the messages queued by showing the form before the test reads its
            // controls.
            Application.DoEvents();
            return form;
        }

        public static string NewFolder()
        {
            // A random name under the temp folder; the folder is not removed afterwards.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Writes the content into a file of this name in a new folder.</summary>
        public static string WriteFile(string name, string content)
        {
            var path = Path.Combine(NewFolder(), name);
            File.WriteAllText(path, content);
            return path;
        }
    }

    /// <summary>
    /// The certificates of a run, made with openssl and put into Mono's stores of the HOME that
    /// tests/run.sh points at a temporary folder: the sender with its key in the personal store,
    /// the receiver's public part in AddressBook (the sender's too, to send a package to itself).
    /// </summary>
    internal static class Certificates
    {
        /// <summary>
        /// These are the common names that Choose looks for in the certificate dialog.
        /// </summary>
        public const string Sender = "Test Sender Bank";
        public const string Receiver = "Test IRS Receiver";
        private const string Password = "test";
        /// <summary>
        /// The folder name includes the process id, so separate runs write their key files apart.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "fatca-test-certificates-" + Process.GetCurrentProcess().Id);
        /// <summary>
        /// Set when Make finishes, so later calls return at once.
        /// </summary>
        private static bool _made;

        /// <summary>
        /// Each call loads a new certificate object, with its private key, from the .pfx file.
        /// </summary>
        public static X509Certificate2 SenderWithKey { get { Make(); return new X509Certificate2(Path.Combine(Folder, "sender.pfx"), Password); } }

        public static X509Certificate2 ReceiverWithKey { get { Make(); return new X509Certificate2(Path.Combine(Folder, "receiver.pfx"), Password); } }

        public static void Make()
        {
            if (_made)
            {
                return;
            }
            Directory.CreateDirectory(Folder);
            foreach (var name in new[] { "sender", "receiver" })
            {
                var cn = name == "sender" ? Sender : Receiver;
                // Mono reads some generated RSA keys wrongly, so a key is made again until its
                // certificate, as the program gets it, encrypts and decrypts.
                for (var attempt = 1; ; attempt++)
                {
                    // Each attempt writes a new key and self-signed certificate, a
                    // password-protected .pfx of both, and a DER .cer of the public part, all in
                    // Folder.
                    Run("openssl", $"req -x509 -newkey rsa:2048 -nodes -keyout {name}.key -out {name}.pem -days 365 -subj \"/CN={cn}\"");
                    Run("openssl", $"pkcs12 -export -in {name}.pem -inkey {name}.key -out {name}.pfx -passout pass:{Password} -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
                    Run("openssl", $"x509 -in {name}.pem -outform der -out {name}.cer");
                    var certificate = new X509Certificate2(Path.Combine(Folder, name + ".pfx"), Password);
                    using (var store = new X509Store(StoreName.My))
                    {
                        if (name == "sender")
                        {
                            // The sender is imported into the personal store and taken back from
                            // it by thumbprint, so Works tests the store's copy.
                            Run("certmgr", $"-add -c -p {Password} My sender.pfx");
                            store.Open(OpenFlags.ReadWrite);
                            certificate = store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false)[0];
                        }
                        if (Works(certificate))
                        {
                            break;
                        }
                        if (name == "sender")
                        {
                            // A rejected sender is removed so the store does not collect several
                            // certificates with the same common name across attempts.
                            store.Remove(certificate);
                        }
                    }
                    // At most ten attempts: the check that follows a tenth failed attempt fails
                    // the test.
                    Assert.True(attempt < 10, "no usable key for " + cn);
                }
                // Each certificate's public part goes to AddressBook once its key works.
                Run("certmgr", $"-add -c AddressBook {name}.cer");
            }
            _made = true;
        }

        private static bool Works(X509Certificate2 certificate)
        {
            try
            {
                // 48 bytes, the size of an AES-256 key plus IV, are encrypted with the public key
                // and decrypted with the private one, both with PKCS#1 padding.
                var data = Enumerable.Range(0, 48).Select(i => (byte)i).ToArray();
                var encrypted = ((RSA)certificate.PublicKey.Key).Encrypt(data, RSAEncryptionPadding.Pkcs1);
                return certificate.HasPrivateKey && ((RSA)certificate.PrivateKey).Decrypt(encrypted, RSAEncryptionPadding.Pkcs1).SequenceEqual(data);
            }
            catch (CryptographicException)
            {
                // A provider that rejects the key counts as unusable, so Make tries again.
                return false;
            }
        }

        private static void Run(string program, string arguments)
        {
            // Runs in Folder and captures both output streams, so a failure message shows what the
            // tool printed.
            var info = new ProcessStartInfo(program, arguments) { WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                // Any non-zero exit fails the test with the full command line and its output.
                Assert.True(process.ExitCode == 0, program + " " + arguments + ": " + output);
            }
        }
    }
}
