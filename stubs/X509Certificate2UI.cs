// Stand-in for the Windows certificate dialogs (System.Security.Cryptography.X509Certificates.X509Certificate2UI).
// Mono's System.Security has the class but throws NotImplementedException, so off Windows the project builds this
// plain Windows Forms version instead: only the two members that FatcaForm calls.
using System.Drawing;
using System.Windows.Forms;

namespace System.Security.Cryptography.X509Certificates
{
    public static class X509Certificate2UI
    {
        /// <summary>
        /// Lists the certificates in a modal dialog; returns the chosen one, or an empty collection on
        /// Cancel or when none is chosen.
        /// </summary>
        public static X509Certificate2Collection SelectFromCollection(X509Certificate2Collection certificates, string title, string message, X509SelectionFlag selectionFlag)
        {
            // The message and selectionFlag arguments are not used here: no message is shown and
            // at most one certificate can be chosen. The .NET Framework dialog shows the message
            // and lets several certificates be chosen under MultiSelection.
            var result = new X509Certificate2Collection();
            using (var form = CreateDialog(title, true))
            {
                var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
                list.Columns.Add("Кому выдан", 200);
                list.Columns.Add("Кем выдан", 200);
                list.Columns.Add("Действителен до", 130);
                foreach (var certificate in certificates)
                {
                    var item = new ListViewItem(new[] { certificate.GetNameInfo(X509NameType.SimpleName, false), certificate.GetNameInfo(X509NameType.SimpleName, true), certificate.NotAfter.ToString() });
                    item.Tag = certificate;
                    list.Items.Add(item);
                }
                form.Controls.Add(list);
                list.BringToFront();

                if (form.ShowDialog() == DialogResult.OK && list.SelectedItems.Count > 0)
                {
                    result.Add((X509Certificate2)list.SelectedItems[0].Tag);
                }
            }
            return result;
        }

        /// <summary>
        /// Shows the certificate's subject, issuer, serial number, validity and thumbprint.
        /// </summary>
        public static void DisplayCertificate(X509Certificate2 certificate)
        {
            // Shows only five fields as plain text, unlike the .NET Framework class, which opens
            // the Windows certificate dialog.
            using (var form = CreateDialog("Сертификат", false))
            {
                var text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
                text.Text = "Кому выдан: " + certificate.Subject + Environment.NewLine
                    + "Кем выдан: " + certificate.Issuer + Environment.NewLine
                    + "Серийный номер: " + certificate.SerialNumber + Environment.NewLine
                    + "Действителен с " + certificate.NotBefore + " по " + certificate.NotAfter + Environment.NewLine
                    + "Отпечаток: " + certificate.Thumbprint;
                form.Controls.Add(text);
                text.BringToFront();
                form.ShowDialog();
            }
        }

        private static Form CreateDialog(string title, bool withCancel)
        {
            var form = new Form { Text = title, ClientSize = new Size(560, 260), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(ok);
            form.AcceptButton = ok;
            if (withCancel)
            {
                var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
                buttons.Controls.Add(cancel);
                form.CancelButton = cancel;
            }
            form.Controls.Add(buttons);
            return form;
        }
    }
}
