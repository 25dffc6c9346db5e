/*
 * Shows one FATCA notification, either a file-error notification or a valid-file notification that
 * may carry record-level errors, as a two-column grid of attribute/value rows, and can export it
 * to a zip. The caller constructs the form with the notification XML path, then sets the parsed
 * object through LoadErrorNotification or LoadValidFileNotification before showing it, because the
 * Load handler fills the grid only from whichever object is set, preferring the valid-file one.
 * The Populate methods add rows through AddText, AddColoredText and AddError. DataGridtoHTML later
 * reads those rows back, with their cell back colors, to build the HTML that btnArch_Click zips
 * together with a copy of the source XML.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using RENBERIO.Fatca.Dictionaries;
using RENBERIO.Fatca.ErrorNotificationDefinition25;
using RENBERIO.Fatca.ValidNotificationDefinition25;

namespace RENBERIO.Fatca
{
    public class NotificationForm : Form
    {
        /// <summary>
        /// These back colors mark rows in the grid, and they also reach the exported HTML because
        /// DataGridtoHTML reads each cell's Style.BackColor back as a bgcolor attribute.
        /// </summary>
        static  Color ErrorColor = Color.LightCoral;
        static Color HeaderColor = Color.LightGray;
        static Color OkColor = Color.LightGreen;
        static Color WarningColor = Color.Yellow;

        /// <summary>
        /// At most one of these two is expected to be set. If both are set, the valid-file
        /// notification wins in PopulateDataGridView and in the archive reference id. If neither is
        /// set, the grid stays empty.
        /// </summary>
        private FATCAFileErrorNotificationType _errorNotification;
        private FATCAValidFileNotificationType _validFileNotification;
        /// <summary>
        /// Path of the notification XML. It is only stored here and is read only when the archive
        /// is built.
        /// </summary>
        private readonly string _notificationPath;

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Label lblTitle;
        private Panel panel2;
        private Button btnClose;
        private Panel panel3;
        private DataGridView dataGridView;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private RichTextBox txbContent;
        private DataGridViewTextBoxColumn AttrName;
        private DataGridViewTextBoxColumn AttrValue;
        private Button btnArch;

        /// <summary>
        /// The constructor keeps the path and builds the controls; nothing is parsed or shown until
        /// the Load event.
        /// </summary>
        public NotificationForm(string notificationPath)
        {
            InitializeComponent();

            _notificationPath = notificationPath;
        }

        /// <summary>
        /// Load fires when the form is first shown, so the Load*Notification setter must already
        /// have been called; rows added here are the only content the HTML export ever sees.
        /// </summary>
        private void NotificationForm_Load(object sender, EventArgs e)
        {
            SetupDataGridView();
            PopulateDataGridView();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Builds the archive in a fresh temp folder and then zips the whole folder. For example,
        /// the path "note.xml" with reference id R1 produces "note_R1.xml" and "note_R1.xml.html"
        /// inside the zip, and the zip itself is named "note_R1_b2.zip". Only the lowercase ".xml"
        /// text is matched by Replace.
        /// </summary>
        private void btnArch_Click(object sender, EventArgs e)
        {
            DirectoryInfo tempDir = null;
            try
            {
                FolderBrowserDialog foldBrowseDlg = new FolderBrowserDialog();
                if (foldBrowseDlg.ShowDialog() == DialogResult.OK)
                {
                    string myArchFolderPath = foldBrowseDlg.SelectedPath;

                    // A random folder name keeps runs apart, and starting from an empty folder
                    // means CreateFromDirectory packs just the two files written below.
                    tempDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

                    if (Directory.Exists(tempDir.FullName))
                    {
                        // This placeholder stays in the file names when neither notification
                        // object has been loaded.
                        string notificationRefId = "XXX";

                        if (_validFileNotification != null)
                        {
                            notificationRefId = _validFileNotification.FATCANotificationHeaderGrp.FATCANotificationRefId;
                        }
                        else
                        {
                            if (_errorNotification != null)
                            {
                                notificationRefId = _errorNotification.FATCANotificationHeaderGrp.FATCANotificationRefId;
                            }
                        }

                        string fileToArchive = Path.GetFileName(_notificationPath).Replace(".xml", "_" + notificationRefId + ".xml");
                        // The overwrite flag matters little in a fresh folder; the copy keeps the
                        // original XML bytes next to their rendering.
                        File.Copy(_notificationPath, Path.Combine(tempDir.FullName, fileToArchive), true);

                        // The HTML is taken from the grid as it is displayed, so it reflects
                        // exactly the rows and colors the Populate methods added.
                        StringBuilder strBuilder = DataGridtoHTML(dataGridView);

                        File.WriteAllText(Path.Combine(tempDir.FullName, fileToArchive + ".html"), strBuilder.ToString());

                        string myArchZipPath = Path.Combine(myArchFolderPath, fileToArchive.Replace(".xml","_b2") + ".zip");

                        // ZipFile.CreateFromDirectory throws when the destination file already
                        // exists, so an earlier archive with the same name is removed first.
                        if (File.Exists(myArchZipPath))
                        {
                            File.Delete(myArchZipPath);
                        }

                        ZipFile.CreateFromDirectory(tempDir.FullName, myArchZipPath);

                        // The existence check gates the follow-up question; answering Yes opens
                        // Explorer on the destination folder.
                        if (File.Exists(myArchZipPath))
                        {
                            if (MessageBox.Show(
                                    string.Format("Архив {0} успешно выгружен в папку:\n{1}\n\nПерейти в эту папку?",
                                        Path.GetFileName(myArchZipPath), Path.GetDirectoryName(myArchZipPath)),
                                    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Process.Start("explorer.exe", Path.GetDirectoryName(myArchZipPath));
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception from the dialog, the file copy, the HTML write or zipping ends up
                // here and is shown to the user instead of leaving the click handler.
                MessageBox.Show("Ошибка при выгрузке уведомления и его перевода:\n" + exception.Message, this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                // Runs on success and on failure. tempDir stays null when the user cancels the
                // folder dialog, and the recursive delete removes the copied XML and the HTML.
                if (tempDir != null)
                {
                    tempDir.Delete(true);
                }
            }
        }

        /// <summary>
        /// Only stores the reference; the grid is filled later by the Load handler.
        /// </summary>
        public void LoadErrorNotification(FATCAFileErrorNotificationType notification)
        {
            _errorNotification = notification;
        }

        public void LoadValidFileNotification(FATCAValidFileNotificationType notification)
        {
            _validFileNotification = notification;
        }

        private void SetupDataGridView()
        {
        }

        /// <summary>
        /// Picks the title. A valid-file notification without record errors gets the NVF or the
        /// plain valid-file title depending on its code. One with record errors gets the
        /// record-level error title. An error notification gets the file-error title without the
        /// trailing period.
        /// </summary>
        private void PopulateDataGridView()
        {
            if (_validFileNotification != null)
            {
                if (_validFileNotification.FATCARecordErrorGrp == null)
                {
                    lblTitle.Text = (_validFileNotification.FATCANotificationHeaderGrp.FATCANotificationCd == FATCANotificationCdType.NVF) ?
                        Properties.Resources.NVFNotificationTitle + "." : Properties.Resources.ValidFileNotificationTitle + ".";
                }
                else
                {
                    lblTitle.Text = Properties.Resources.RecordLevelErrorTitle + ".";
                }

                PopulateFromValidFileNotification();
            }
            else
            {
                if (_errorNotification != null)
                {
                    lblTitle.Text = Properties.Resources.FileErrorNotificationTitle;

                    PopulateFromErrorNotification();
                }
            }
        }

        /// <summary>
        /// Adds rows in a fixed order: a header block, then the error block, then the sender and
        /// receiver block, then the original file metadata. Timestamps go through DateTime.Parse
        /// under the current culture, then ToUniversalTime, then the dd.MM.yyyy HH:mm:ss format.
        /// </summary>
        private void PopulateFromErrorNotification()
        {
            AddColoredText("ЗАГОЛОВОК УВЕДОМЛЕНИЯ", string.Empty, Color.Black, HeaderColor);
            AddText("Дата и время создания уведомления (UTC)", DateTime.Parse(_errorNotification.FATCANotificationHeaderGrp.FATCANotificationCreateTs).ToUniversalTime().ToString("dd.MM.yyyy HH:mm:ss"));
            AddText("Идентификационный номер уведомления", _errorNotification.FATCANotificationHeaderGrp.FATCANotificationRefId);

            AddText(string.Empty, string.Empty);

            AddColoredText("ОШИБКА", string.Empty, Color.Black, HeaderColor);
            AddError("Код уведомления об ошибке", _errorNotification.FATCANotificationHeaderGrp.FATCANotificationCd);
            // The lookup key is the enum member name. A null result means the code is not in the
            // dictionary, and both the description rows and the recommendation row are then
            // skipped.
            var myErrorInfo = FatcaNotifyCodeDictionary.TryGetValue(_errorNotification.FATCANotificationHeaderGrp.FATCANotificationCd.ToString());
            if (myErrorInfo != null)
            {
                AddText("Краткое описание кода уведомления об ошибке", myErrorInfo.BriefDescription);
                AddText("Подробное описание кода уведомления об ошибке", myErrorInfo.FullDescription);
            }
            AddText("Текст уведомления об ошибке", _errorNotification.NotificationContentTxt);
            // The same text also fills the read-only box above the grid, which DataGridtoHTML
            // places in its own table at the top of the export.
            txbContent.Text = _errorNotification.NotificationContentTxt;
            if (myErrorInfo != null)
            {
                // The recommendation joins the action text from the notification with the
                // dictionary's corrective action, separated by a blank line, when the latter is
                // not blank.
                var recommendation = _errorNotification.ActionRequestedGrp.ActionRequestedTxt;
                if(!string.IsNullOrWhiteSpace(myErrorInfo.CorrectiveAction))
                {
                    recommendation += "\n\nРЕКОМЕНДАЦИЯ: " + myErrorInfo.CorrectiveAction;
                }
                AddText("Рекомендация по устранению ошибки", recommendation);
            }
            // The due-date row is added whether or not the code was found in the dictionary.
            AddText("Срок устранения ошибки", _errorNotification.ActionRequestedGrp.ActionRequestedDueDateTxt);

            AddText(string.Empty, string.Empty);

            AddColoredText("ПРОЧАЯ ИНФОРМАЦИЯ ИЗ УВЕДОМЛЕНИЯ", string.Empty, Color.Black, HeaderColor);
            AddText("Идентификатор отправителя уведомления", _errorNotification.FATCANotificationHeaderGrp.FATCAEntitySenderId);
            AddText("Идентификатор получателя уведомления", _errorNotification.FATCANotificationHeaderGrp.FATCAEntityReceiverId);
            AddText("Идентификатор получателя копии уведомления", _errorNotification.FATCANotificationHeaderGrp.CopiedToFATCAEntityId);
            AddText("Адрес справочного раздела на сайте IRS", _errorNotification.FATCANotificationHeaderGrp.ContactInformationTxt);

            AddText(string.Empty, string.Empty);
            AddText("Идентификатор IDES исходного сообщения", _errorNotification.OriginalFileMetadataGrp.IDESTransmissionId);
            AddText("Дата и время отправки исходного сообщения в IRS (UTC)", DateTime.Parse(_errorNotification.OriginalFileMetadataGrp.IDESSendingTs).ToUniversalTime().ToString("dd.MM.yyyy HH:mm:ss"));
            AddText("Идентификатор файла исходного сообщения", _errorNotification.OriginalFileMetadataGrp.SenderFileId);
            AddText("Размер расшифрованного и разархивированного файла отчета", _errorNotification.OriginalFileMetadataGrp.UncompressedFileSizeKBQty);

            AddText(string.Empty, string.Empty);
        }

        /// <summary>
        /// Fills the grid from a valid-file notification. The code rows are shaded OkColor when
        /// there is no record error group and WarningColor when there is one, and the record errors
        /// are listed as nested blocks before the shared metadata sections.
        /// </summary>
        private void PopulateFromValidFileNotification()
        {
            AddColoredText("ЗАГОЛОВОК УВЕДОМЛЕНИЯ", string.Empty, Color.Black, HeaderColor);
            AddText("Дата и время создания уведомления (UTC)", DateTime.Parse(_validFileNotification.FATCANotificationHeaderGrp.FATCANotificationCreateTs).ToUniversalTime().ToString("dd.MM.yyyy HH:mm:ss"));
            AddText("Идентификационный номер уведомления", _validFileNotification.FATCANotificationHeaderGrp.FATCANotificationRefId);

            var color = Color.Black;
            var backColor = Color.White;

            if (_validFileNotification.FATCARecordErrorGrp == null)
            {
                color = Color.Black;
                backColor = OkColor;
            }
            else
            {
                color = Color.Black;
                backColor = WarningColor;
            }
            AddColoredText("Код уведомления", _validFileNotification.FATCANotificationHeaderGrp.FATCANotificationCd.ToString(), color, backColor);
            // The lookup uses the same dictionary as the error form; rows are added only when the
            // code is known.
            var myErrorInfo = FatcaNotifyCodeDictionary.TryGetValue(_validFileNotification.FATCANotificationHeaderGrp.FATCANotificationCd.ToString());
            if (myErrorInfo != null)
            {
                AddColoredText("Краткое описание кода уведомления", myErrorInfo.BriefDescription, color, backColor);
                AddColoredText("Полное описание кода уведомления", myErrorInfo.FullDescription, color, backColor);
            }

            if (_validFileNotification.FATCARecordErrorGrp != null)
            {
                AddText(string.Empty, string.Empty);
                // The heading row's index is kept so that the total error count can be written
                // into its value cell after the loops finish.
                var rowIndex = AddColoredText("ОШИБКИ В ЗАПИСЯХ", string.Empty, Color.Black, HeaderColor);

                // The count runs across all institutions and is not reset per institution. For
                // example, two detail errors under the first institution and one under the second
                // are numbered 1, 2 and 3, and the heading shows 3.
                int count = 0;
                if (_validFileNotification.FATCARecordErrorGrp.FATCARecordErrorFIGrp != null)
                {
                    foreach (var myRecordErrorGrpType in _validFileNotification.FATCARecordErrorGrp.FATCARecordErrorFIGrp)
                    {
                        AddText(string.Empty, string.Empty);
                        AddColoredText("ФИНАНСОВЫЙ ИНСТИТУТ", string.Empty, Color.Black, HeaderColor);

                        AddText("GIIN поручителя", myRecordErrorGrpType.SponsorGIIN);
                        AddText("Наименование поручителя", myRecordErrorGrpType.SponsorNm);
                        AddText("GIIN финансового института", myRecordErrorGrpType.ReportingFIGIIN);
                        AddText("Наименование финансового института", myRecordErrorGrpType.ReportingFINm);

                        if (myRecordErrorGrpType.FATCARecordErrorDetailGrp != null)
                        {
                            foreach (var errorGrpType in myRecordErrorGrpType.FATCARecordErrorDetailGrp)
                            {
                                count++;
                                AddText(string.Empty, string.Empty);
                                // The int is stored as the cell value object, and the HTML export
                                // turns it to text with ToString.
                                AddColoredText("Порядковый номер ошибки", count, Color.Black, HeaderColor);

                                AddText("FATCAReportTypeCd", errorGrpType.FATCAReportTypeCd.ToString());

                                AddText("DocTypeIndicCd", errorGrpType.DocTypeIndicCd.ToString());

                                AddError("DocRefID", errorGrpType.DocRefId);

                                AddText("Код ошибки", errorGrpType.RecordLevelErrorCd.ToString());

                                // Record-level codes come from a separate dictionary; an unknown
                                // code leaves out the description and recommendation rows.
                                var myRecordErrorInfo =
                                    FatcaRecordLevelError.TryGetValue(errorGrpType.RecordLevelErrorCd.ToString());
                                if (myRecordErrorInfo != null)
                                {
                                    AddText("Краткое описание кода ошибки", myRecordErrorInfo.BriefDescription);
                                    AddText("Подробное описание кода ошибки", myRecordErrorInfo.FullDescription);
                                    AddText("Рекомендация по устранению ошибки", myRecordErrorInfo.CorrectiveAction);
                                }
                                AddText("Срок устранения ошибки", errorGrpType.ActionRequestedGrp.ActionRequestedDueDateTxt);

                                if (errorGrpType.FieldErrorGrp != null)
                                {
                                    // The leading spaces indent these rows visually. They also
                                    // survive in the export, because every HTML cell uses
                                    // white-space: pre.
                                    AddColoredText("            ОШИБКИ В ПОЛЯХ ЗАПИСИ", "Количество: " + errorGrpType.FieldErrorGrp.Count().ToString(), Color.Black, HeaderColor);
                                    var fieldErrCount = 0;
                                    foreach (var fieldErrorGrpType in errorGrpType.FieldErrorGrp)
                                    {
                                        fieldErrCount++;
                                        // The field error counter restarts for each record error,
                                        // unlike the record error count above.
                                        AddColoredText("            Порядковый номер ошибки", fieldErrCount, Color.Black, HeaderColor);
                                        if (!string.IsNullOrWhiteSpace(fieldErrorGrpType.FieldNm))
                                        {
                                            AddError("            Наименование поля", fieldErrorGrpType.FieldNm);
                                        }
                                        if (!string.IsNullOrWhiteSpace(fieldErrorGrpType.FieldErrorCd))
                                        {
                                            AddText("            Код ошибки", fieldErrorGrpType.FieldErrorCd);
                                        }
                                        if (!string.IsNullOrWhiteSpace(fieldErrorGrpType.FieldErrorTxt))
                                        {
                                            AddText("            Текст ошибки", fieldErrorGrpType.FieldErrorTxt);
                                        }
                                        // Translation runs only when both the field name and the
                                        // error text are present. Trimmed values are passed, and
                                        // each output is shown only when it is not blank.
                                        if (!string.IsNullOrWhiteSpace(fieldErrorGrpType.FieldNm) && !string.IsNullOrWhiteSpace(fieldErrorGrpType.FieldErrorTxt))
                                        {
                                            string schemaSection = null;
                                            string errorDescription = null;

                                            FieldErrorDictionary.Translate(fieldErrorGrpType.FieldNm.Trim(), fieldErrorGrpType.FieldErrorTxt.Trim(), out schemaSection, out errorDescription);

                                            if (!string.IsNullOrWhiteSpace(errorDescription))
                                            {
                                                AddText("            Текст ошибки (перевод)", errorDescription);
                                            }

                                            if (!string.IsNullOrWhiteSpace(schemaSection))
                                            {
                                                AddText("            Раздел отчета F8966", schemaSection);
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                // Writes the final count into the value cell of the heading row, which was added
                // empty.
                dataGridView.Rows[rowIndex].Cells[1].Value = "Количество: " + count.ToString();
            }

            // The sections below are added for every valid-file notification, whether it has
            // record errors or not.
            AddText(string.Empty, string.Empty);
            AddColoredText("ПРОЧАЯ ИНФОРМАЦИЯ ИЗ УВЕДОМЛЕНИЯ", string.Empty, Color.Black, HeaderColor);
            AddText("Идентификатор отправителя уведомления", _validFileNotification.FATCANotificationHeaderGrp.FATCAEntitySenderId);
            AddText("Идентификатор получателя уведомления", _validFileNotification.FATCANotificationHeaderGrp.FATCAEntityReceiverId);
            AddText("Идентификатор получателя копии уведомления", _validFileNotification.FATCANotificationHeaderGrp.CopiedToFATCAEntityId);
            AddText("Адрес справочного раздела на сайте IRS", _validFileNotification.FATCANotificationHeaderGrp.ContactInformationTxt);

            AddText(string.Empty, string.Empty);
            AddText("Идентификатор IDES исходного сообщения", _validFileNotification.OriginalFileMetadataGrp.IDESTransmissionId);
            AddText("Дата и время отправки исходного сообщения в IRS (UTC)", DateTime.Parse(_validFileNotification.OriginalFileMetadataGrp.IDESSendingTs).ToUniversalTime().ToString("dd.MM.yyyy HH:mm:ss"));
            AddText("Идентификатор файла исходного сообщения", _validFileNotification.OriginalFileMetadataGrp.SenderFileId);
            AddText("Размер расшифрованного и разархивированного файла отчета", _validFileNotification.OriginalFileMetadataGrp.UncompressedFileSizeKBQty);


            AddText(string.Empty, string.Empty);
            AddText("Идентификатор файла отчета", _validFileNotification.OriginalFileMessageSpecGrp.MessageRefId);
            AddText("Идентификатор корректируемого файла отчета", _validFileNotification.OriginalFileMessageSpecGrp.CorrMessageRefId);
            AddText("Идентификатор отправителя отчета", _validFileNotification.OriginalFileMessageSpecGrp.SendingCompanyGIIN);
            AddText("Код страны отправителя отчета", _validFileNotification.OriginalFileMessageSpecGrp.TransmittingCountryCd);
            AddText("Код страны получателя отчета", _validFileNotification.OriginalFileMessageSpecGrp.ReceivingCountryCd);
            AddText("Тип сообщения из отчета", _validFileNotification.OriginalFileMessageSpecGrp.MessageTypeCd);
            AddText("Период отчетности", _validFileNotification.OriginalFileMessageSpecGrp.ReportingPeriodDt.ToString("dd.MM.yyyy"));

            AddText(string.Empty, string.Empty);
            AddText("Текст уведомления", _validFileNotification.NotificationContentTxt);
            // As in the error form, the notification text is also copied into the box exported at
            // the top of the HTML.
            txbContent.Text = _validFileNotification.NotificationContentTxt;

            AddText(string.Empty, string.Empty);
            AddText("Тип файла с отчетом", _validFileNotification.OriginalFileProcessingDataGrp.FileTypeCd);
            AddText("Количество финансовых учреждений", _validFileNotification.OriginalFileProcessingDataGrp.FinancialInstitutionCnt);
            AddText("Количество записей в отчете", _validFileNotification.OriginalFileProcessingDataGrp.RecordCnt);
            AddText("Количество повторяющихся записей в отчете", _validFileNotification.OriginalFileProcessingDataGrp.DupAccountReportRecordCnt);
            AddText("Количество неповторяющихся записей в отчете", _validFileNotification.OriginalFileProcessingDataGrp.NonDupAccountReportRecordCnt);
            AddText("Количество объединенных записей в отчете", _validFileNotification.OriginalFileProcessingDataGrp.PooledReportRecordCnt);
        }

        /// <summary>
        /// Error rows use black text on ErrorColor in both cells.
        /// </summary>
        private void AddError(object attrName, object attrValue)
        {
            AddColoredText(attrName, attrValue, Color.Black, ErrorColor);
        }

        /// <summary>
        /// Adds a row and styles both cells identically, then returns the row index so callers can
        /// edit the row later, as the record error heading does.
        /// </summary>
        private int AddColoredText(object attrName, object attrValue, Color foreColor, Color backColor)
        {
            int rowIndex = dataGridView.Rows.Add(attrName, attrValue);
            dataGridView.Rows[rowIndex].Cells[0].Style.BackColor = backColor;
            dataGridView.Rows[rowIndex].Cells[0].Style.ForeColor = foreColor;
            dataGridView.Rows[rowIndex].Cells[1].Style.BackColor = backColor;
            dataGridView.Rows[rowIndex].Cells[1].Style.ForeColor = foreColor;

            return rowIndex;
        }

        /// <summary>
        /// Leaves the cell styles untouched, so their BackColor stays Color.Empty and the HTML
        /// export emits no bgcolor for these rows.
        /// </summary>
        private void AddText(object attrName, object attrValue)
        {
            dataGridView.Rows.Add(attrName, attrValue);
        }

        /// <summary>
        /// Writes the title, a one-row table with the notification text, and then one table row per
        /// grid row with one cell per grid cell. The returned StringBuilder is written to disk by
        /// btnArch_Click.
        /// </summary>
        private StringBuilder DataGridtoHTML(DataGridView dg)
        {
            StringBuilder strHTMLBuilder = new StringBuilder();
            strHTMLBuilder.AppendLine("<html><body><center>");
            strHTMLBuilder.AppendLine(string.Format("<p>{0}</p>", WebUtility.HtmlEncode(lblTitle.Text)));
            strHTMLBuilder.AppendLine("<table border='1' cellpadding='3' cellspacing='0'>");
            strHTMLBuilder.AppendLine(string.Format("<tr><td>{0}</td><td>{1}</td></tr>", "Текст уведомления:", WebUtility.HtmlEncode(txbContent.Text)));
            strHTMLBuilder.AppendLine(string.Format("", lblTitle.Text));
            strHTMLBuilder.AppendLine("</table>");
            strHTMLBuilder.AppendLine("<br>");
            strHTMLBuilder.AppendLine("<table border='1' cellpadding='3' cellspacing='0'>");
            strHTMLBuilder.AppendLine("<tr>");
            strHTMLBuilder.AppendLine("<tr>");

            // Rows are read in display order, so the export follows the order in which the
            // Populate methods added them.
            for (int i = 0; i < dg.Rows.Count; i++)
            {
                strHTMLBuilder.AppendLine("<tr>");
                foreach (DataGridViewCell cell in dg.Rows[i].Cells)
                {
                    Color backColor = cell.Style.BackColor;

                    // Null values, such as missing optional fields, become empty, and empty values
                    // become a non-breaking space so the bordered cell still renders.
                    string strValue = cell.Value == null ? String.Empty : cell.Value.ToString();

                    if (String.IsNullOrEmpty(strValue))
                    {
                        strValue = "&nbsp;";
                    }
                    else
                    {
                        // Encoding keeps values containing characters like < or & from breaking
                        // the markup.
                        strValue = WebUtility.HtmlEncode(strValue);
                    }

                    // The color is written as RGB hex. LightCoral (240,128,128) becomes #F08080
                    // and LightGreen (144,238,144) becomes #90EE90. Cells with Color.Empty get no
                    // attribute.
                    strHTMLBuilder.AppendLine(String.Format("<td style='white-space: pre;' align='left' valign='middle' {0} >{1}</td>",
                        (backColor == Color.Empty ? "" : "bgcolor = '#" +
                                                         backColor.R.ToString("X2") + backColor.G.ToString("X2") + backColor.B.ToString(
                                                             "X2") + "'"),
                        strValue));
                }
                strHTMLBuilder.AppendLine("</tr>");
            }

            strHTMLBuilder.AppendLine("</table></center></body></html>");
            return strHTMLBuilder;
        }

        /// <summary>
        /// Disposes designer components along with the form when it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form: a top panel holds the centered title label and a read-only text box,
        /// a bottom panel holds the export and close buttons, and a filling panel holds the
        /// read-only grid with name and value columns. The value column's FillWeight of 200 gives
        /// it twice the default share. Wrapped cells together with AllCells row sizing grow rows to
        /// fit long text. The close button is both the CancelButton and a Cancel DialogResult, so
        /// Esc or a click closes a dialog-shown form.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationForm));
            this.panel1 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label1 = new Label();
            this.txbContent = new RichTextBox();
            this.lblTitle = new Label();
            this.panel2 = new Panel();
            this.btnArch = new Button();
            this.btnClose = new Button();
            this.panel3 = new Panel();
            this.dataGridView = new DataGridView();
            this.AttrName = new DataGridViewTextBoxColumn();
            this.AttrValue = new DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(7, 0, 7, 6);
            this.panel1.Size = new Size(876, 180);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txbContent, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(7, 46);
            this.tableLayoutPanel1.Margin = new Padding(4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(862, 128);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(4, 0);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(141, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Текст уведомления:";
            // 
            // txbContent
            // 
            this.txbContent.Dock = DockStyle.Fill;
            this.txbContent.Location = new Point(4, 22);
            this.txbContent.Margin = new Padding(4);
            this.txbContent.Name = "txbContent";
            this.txbContent.ReadOnly = true;
            this.txbContent.Size = new Size(854, 102);
            this.txbContent.TabIndex = 1;
            this.txbContent.Text = "";
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.lblTitle.Location = new Point(7, 0);
            this.lblTitle.Margin = new Padding(4, 0, 4, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(862, 46);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "label1";
            this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnArch);
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 557);
            this.panel2.Margin = new Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(876, 76);
            this.panel2.TabIndex = 1;
            // 
            // btnArch
            // 
            this.btnArch.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnArch.Location = new Point(7, 24);
            this.btnArch.Name = "btnArch";
            this.btnArch.Size = new Size(271, 37);
            this.btnArch.TabIndex = 0;
            this.btnArch.Text = "Выгрузить уведомление и перевод";
            this.btnArch.UseVisualStyleBackColor = true;
            this.btnArch.Click += new EventHandler(this.btnArch_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(735, 24);
            this.btnClose.Margin = new Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(133, 37);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Закрыть";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 180);
            this.panel3.Margin = new Padding(4);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new Padding(8, 0, 8, 0);
            this.panel3.Size = new Size(876, 377);
            this.panel3.TabIndex = 2;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.AttrName,
            this.AttrValue});
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.Location = new Point(8, 0);
            this.dataGridView.Margin = new Padding(4);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersWidth = 51;
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridView.Size = new Size(860, 377);
            this.dataGridView.TabIndex = 0;
            // 
            // AttrName
            // 
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.AttrName.DefaultCellStyle = dataGridViewCellStyle1;
            this.AttrName.HeaderText = "Реквизит";
            this.AttrName.MinimumWidth = 6;
            this.AttrName.Name = "AttrName";
            this.AttrName.ReadOnly = true;
            // 
            // AttrValue
            // 
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.AttrValue.DefaultCellStyle = dataGridViewCellStyle2;
            this.AttrValue.FillWeight = 200F;
            this.AttrValue.HeaderText = "Значение";
            this.AttrValue.MinimumWidth = 6;
            this.AttrValue.Name = "AttrValue";
            this.AttrValue.ReadOnly = true;
            this.AttrValue.Resizable = DataGridViewTriState.True;
            this.AttrValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // NotificationForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(876, 633);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.Name = "NotificationForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Уведомление по FATCA от IRS";
            this.Load += new EventHandler(this.NotificationForm_Load);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
