/*
 * Validates an XML file against two schemas embedded as resources and shows each problem as a row
 * of severity, line, position and message. VerifyFatcaXml clears the list, loads the schemas into
 * the reader settings and reads the whole file, so the validating reader reports every problem
 * through its handler. It then judges the result by whether any row was added.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace RENBERIO.Fatca
{
    /// <summary>
    /// Checks a FATCA 8966 report against the FATCA XML v2.0 schema that ships inside the program
    /// and lists every error and warning found, with its line and position.
    /// </summary>
    public class VerifyXmlForm : Form
    {
        /// <summary>
        /// Resource file names; each is loaded as "RENBERIO.Fatca.Schemas." followed by the name.
        /// </summary>
        private static readonly string[] SchemaNames = { "stffatcatypes_v2.0.xsd", "FatcaXML_v2.0.xsd" };

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ListView lvErrors;
        private System.Windows.Forms.ColumnHeader chSeverity;
        private System.Windows.Forms.ColumnHeader chLine;
        private System.Windows.Forms.ColumnHeader chPosition;
        private System.Windows.Forms.ColumnHeader chMessage;
        private System.Windows.Forms.Button btnClose;

        public VerifyXmlForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true when the report has neither errors nor warnings. A file that is not
        /// well-formed XML gives an error in the list, not an exception.
        /// </summary>
        public bool VerifyFatcaXml(string path)
        {
            // Rows from an earlier call are cleared, since the result counts the rows.
            this.lvErrors.Items.Clear();
            this.lblTitle.Text = "Результаты проверки файла " + Path.GetFileName(path) + " на соответствие схеме FATCA XML v2.0:";

            var settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            // Warnings become rows too, so a file that has only warnings still returns false.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            foreach (var schemaName in SchemaNames)
            {
                using (var stream = typeof(VerifyXmlForm).Assembly.GetManifestResourceStream("RENBERIO.Fatca.Schemas." + schemaName))
                {
                    settings.Schemas.Add(XmlSchema.Read(stream, null));
                }
            }
            // With a handler set, schema errors arrive here and reading goes on instead of
            // throwing, so all of them are listed.
            settings.ValidationEventHandler += (sender, e) =>
                AddMessage(e.Severity, e.Exception.LineNumber, e.Exception.LinePosition, e.Message);

            try
            {
                using (var reader = XmlReader.Create(path, settings))
                {
                    // Validation happens as the reader advances, so the loop only has to read to
                    // the end.
                    while (reader.Read())
                    {
                    }
                }
            }
            catch (XmlException ex)
            {
                // A well-formedness error stops reading; it becomes one more row after any schema
                // problems found before it.
                AddMessage(XmlSeverityType.Error, ex.LineNumber, ex.LinePosition, ex.Message);
            }

            return this.lvErrors.Items.Count == 0;
        }

        private void AddMessage(XmlSeverityType severity, int line, int position, string message)
        {
            // The item text fills the severity column, and the three subitems follow in the order
            // of the columns: line, position, message.
            var item = new ListViewItem(severity == XmlSeverityType.Error ? "Ошибка" : "Предупреждение");
            item.ForeColor = severity == XmlSeverityType.Error ? System.Drawing.Color.Red : System.Drawing.Color.DarkOrange;
            item.SubItems.Add(line.ToString());
            item.SubItems.Add(position.ToString());
            item.SubItems.Add(message);
            this.lvErrors.Items.Add(item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lvErrors = new System.Windows.Forms.ListView();
            this.chSeverity = new System.Windows.Forms.ColumnHeader();
            this.chLine = new System.Windows.Forms.ColumnHeader();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chMessage = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.lblTitle.Size = new System.Drawing.Size(784, 30);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Результаты проверки";
            // 
            // lvErrors
            // 
            this.lvErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvErrors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSeverity,
            this.chLine,
            this.chPosition,
            this.chMessage});
            this.lvErrors.FullRowSelect = true;
            this.lvErrors.Location = new System.Drawing.Point(9, 33);
            this.lvErrors.Name = "lvErrors";
            this.lvErrors.Size = new System.Drawing.Size(766, 370);
            this.lvErrors.TabIndex = 1;
            this.lvErrors.UseCompatibleStateImageBehavior = false;
            this.lvErrors.View = System.Windows.Forms.View.Details;
            // 
            // chSeverity
            // 
            this.chSeverity.Text = "Тип";
            this.chSeverity.Width = 110;
            // 
            // chLine
            // 
            this.chLine.Text = "Строка";
            this.chLine.Width = 60;
            // 
            // chPosition
            // 
            this.chPosition.Text = "Позиция";
            this.chPosition.Width = 60;
            // 
            // chMessage
            // 
            this.chMessage.Text = "Сообщение";
            this.chMessage.Width = 520;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(675, 413);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Закрыть";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // VerifyXmlForm
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(784, 455);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lvErrors);
            this.Controls.Add(this.lblTitle);
            this.MinimizeBox = false;
            this.Name = "VerifyXmlForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Проверка XML-файла с отчетом по FATCA 8966";
            this.ResumeLayout(false);
        }
    }
}
