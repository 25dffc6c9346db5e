/*
 * Tests the notification features end to end: loading a decrypted notification into the main form,
 * reading and round-tripping the notification types as XML and binary, the code and field-error
 * dictionaries, and the NotificationForm viewer's rows, colours and export archive. The main-form
 * tests name private members and controls as strings, and every test compares exact Russian texts,
 * so renaming a member or rewording a message breaks them.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using RENBERIO.Fatca.Dictionaries;
using RENBERIO.Fatca.ErrorNotificationDefinition25;
using RENBERIO.Fatca.ValidNotificationDefinition25;
using Xunit;

namespace RENBERIO.Fatca.Tests
{
    public class NotificationTests
    {
        /// <summary>
        /// Reads one named sample notification file as text.
        /// </summary>
        private static string Sample(string name)
        {
            return File.ReadAllText(Path.Combine(Ui.DataFolder, name));
        }

        /// <summary>
        /// Each row loads a sample with its notification code changed, so the shown title depends
        /// on both. A valid-file sample gives one title for NVF and another for NIM, while the
        /// record-errors sample with NVF gives the record-level error title.
        /// </summary>
        [Theory]
        [InlineData("notification-valid.xml", "NVF", "Вы зашифровали НВФ или НВФ-nil!.", "Уведомление IRS: Id NOTIF-VALID-0001 от 02.03.2026 08:15:30.")]
        [InlineData("notification-valid.xml", "NIM", "Вы зашифровали фатка-валид!.", "Уведомление IRS: Id NOTIF-VALID-0001 от 02.03.2026 08:15:30.")]
        [InlineData("notification-record-errors.xml", "NVF", "Ошибка на уровне записи.", "Уведомление IRS: Id NOTIF-RECORD-0002 от 02.03.2026 08:15:30.")]
        [InlineData("notification-file-error.xml", "NSV", "Ошибка обработки файла!.", "Уведомление IRS: Id NOTIF-ERROR-0003 от 02.03.2026 09:00:00.")]
        public void DecryptedXml_LoadsAsBrowseHandlerLoadsIt(string sample, string code, string title, string idLine)
        {
            // Only element text that is exactly NVF is replaced, so with code NVF the sample loads
            // unchanged.
            var content = Sample(sample).Replace(">NVF<", ">" + code + "<");
            using (var form = Ui.ShowMainForm())
            {
                Ui.Click(form, "miFrom_Click");
                Ui.Set(form, "_notificationPath", Ui.WriteFile(sample, content));

                // DeserializeNotification returns false on success and true on failure, as the
                // next test shows.
                Assert.False((bool)Ui.Call(form, "DeserializeNotification"));
                Assert.Equal(title, Ui.Get<Label>(form, "lbNotificationType").Text);
                Assert.Equal(idLine, Ui.Get<Label>(form, "lbNotificationNumTs").Text);
                Assert.True(Ui.Get<Button>(form, "btnViewNotification").Visible);
            }
        }

        [Fact]
        public void DecryptedXml_WithoutNotification_ShowsError()
        {
            using (var form = Ui.ShowMainForm())
            {
                // Well-formed XML whose root is not a notification, so loading fails with a
                // message naming the file.
                Ui.Set(form, "_notificationPath", Ui.WriteFile("other.xml", "<root/>"));
                object result = null;

                var messages = Ui.Run(() => result = Ui.Call(form, "DeserializeNotification"), Ui.Reply(DialogResult.OK));

                Assert.True((bool)result);
                Assert.Equal("В XML-файле other.xml не найдено уведомление по FATCA.", messages.Single());
                Assert.False(Ui.Get<Button>(form, "btnViewNotification").Visible);
            }
        }

        [Fact]
        public void BrowseNotification_MalformedXml_ShowsErrorInsteadOfThrowing()
        {
            using (var form = Ui.ShowMainForm())
            {
                // An unterminated start tag, so the file is not well-formed XML.
                var broken = Ui.WriteFile("broken.xml", "<FATCAValidFileNotification");

                var messages = Ui.Run(() => Ui.Click(form, "btnBrowseNotificationZip_Click"), Ui.OpenFile(Ui.Get<OpenFileDialog>(form, "dlgOpen"), broken), Ui.Reply(DialogResult.OK));

                // Exactly one message and no view button: the parse error is reported rather than
                // thrown out of the click handler.
                Assert.Single(messages);
                Assert.False(Ui.Get<Button>(form, "btnViewNotification").Visible);
            }
        }

        [Fact]
        public void NotificationTypes_ReadSamplesAndRoundTrip()
        {
            // Both the valid and the record-error notifications are read as
            // FATCAValidFileNotificationType; only the second has FATCARecordErrorGrp set.
            var valid = FATCAValidFileNotificationType.FromXmlString(Sample("notification-valid.xml"));
            var record = FATCAValidFileNotificationType.FromXmlString(Sample("notification-record-errors.xml"));
            var error = FATCAFileErrorNotificationType.FromXmlString(Sample("notification-file-error.xml"));

            Assert.Equal(FATCANotificationCdType.NVF, valid.FATCANotificationHeaderGrp.FATCANotificationCd);
            Assert.Equal(new DateTime(2025, 12, 31), valid.OriginalFileMessageSpecGrp.ReportingPeriodDt);
            Assert.Equal(ISO3166Alpha2CountryCodeType.RU, valid.OriginalFileMessageSpecGrp.TransmittingCountryCd);
            Assert.Equal(FileTypeCdType.NEW, valid.OriginalFileProcessingDataGrp.FileTypeCd);
            Assert.Null(valid.FATCARecordErrorGrp);
            var detail = record.FATCARecordErrorGrp.FATCARecordErrorFIGrp.Single().FATCARecordErrorDetailGrp.Single();
            Assert.Equal(FATCAReportTypeCdType.ACCOUNTREPORT, detail.FATCAReportTypeCd);
            Assert.Equal(FatcaDocTypeIndicType.FATCA1, detail.DocTypeIndicCd);
            Assert.Equal(2, detail.FieldErrorGrp.Length);
            Assert.Equal(FATCANotificationCdType.NSV, error.FATCANotificationHeaderGrp.FATCANotificationCd);
            Assert.Equal("30 days", error.ActionRequestedGrp.ActionRequestedDueDateTxt);

            // Round trips through XML and through binary must keep the first field error's text
            // and the reporting date.
            var recordXml = FATCAValidFileNotificationType.FromXmlString(record.AsXmlString());
            var recordBinary = FATCAValidFileNotificationType.FromByteArrayBinary(record.AsByteArrayBinary());
            foreach (var copy in new[] { recordXml, recordBinary })
            {
                Assert.Equal("TIN is missing", copy.FATCARecordErrorGrp.FATCARecordErrorFIGrp[0].FATCARecordErrorDetailGrp[0].FieldErrorGrp[0].FieldErrorTxt);
                Assert.Equal(record.OriginalFileMessageSpecGrp.ReportingPeriodDt, copy.OriginalFileMessageSpecGrp.ReportingPeriodDt);
            }
            // For file-error notifications, the serialized XML must be the same before and after a
            // round trip.
            Assert.Equal(error.AsXmlString(), FATCAFileErrorNotificationType.FromXmlString(error.AsXmlString()).AsXmlString());
            Assert.Equal(error.AsXmlString(), FATCAFileErrorNotificationType.FromByteArrayBinary(error.AsByteArrayBinary()).AsXmlString());
        }

        [Fact]
        public void BinaryReading_RefusesTypeFromElsewhere()
        {
            byte[] foreign;
            using (var stream = new MemoryStream())
            {
                // A Hashtable is valid BinaryFormatter data of a type unrelated to the
                // notifications.
                new BinaryFormatter().Serialize(stream, new Hashtable { { "key", "value" } });
                foreign = stream.ToArray();
            }

            // Both readers must throw SerializationException for it rather than return an object
            // of another type.
            Assert.Throws<SerializationException>(() => FATCAValidFileNotificationType.FromByteArrayBinary(foreign));
            Assert.Throws<SerializationException>(() => FATCAFileErrorNotificationType.FromByteArrayBinary(foreign));
        }

        [Fact]
        public void CodeDictionaries_KnownUnknownAndBlankKeys()
        {
            // Lookups are exact: lower case, a blank key and a null key all give null, and a
            // notification code such as NVF is not a record-level error code.
            Assert.Equal("Ошибка проверки файла пакета на соответствие XML-схеме", FatcaNotifyCodeDictionary.TryGetValue("NSV").BriefDescription);
            Assert.Null(FatcaNotifyCodeDictionary.TryGetValue("nsv"));
            Assert.Null(FatcaNotifyCodeDictionary.TryGetValue(" "));
            Assert.Equal("Ошибка в отчете по счетам", FatcaRecordLevelError.TryGetValue("8007").BriefDescription);
            Assert.Equal("Дублированная запись сводного отчета", FatcaRecordLevelError.TryGetValue("8002").BriefDescription);
            Assert.Null(FatcaRecordLevelError.TryGetValue("NVF"));
            Assert.Null(FatcaRecordLevelError.TryGetValue(null));
        }

        [Fact]
        public void FieldErrorDictionary_Translate()
        {
            // Field and text match ignoring case; an unknown text still gives the section, while
            // an unknown field gives neither.
            FieldErrorDictionary.Translate("tin", "TIN IS MISSING", out var section, out var description);
            Assert.Equal("Часть II. Сведения о владельце счета или получателе платежа", section);
            Assert.Equal("Не указан идентификационный номер налогоплательщика (TIN)", description);

            FieldErrorDictionary.Translate("AccountBalance", "Balance is strange", out section, out description);
            Assert.Equal("Часть IV. Финансовая информация", section);
            Assert.Null(description);

            FieldErrorDictionary.Translate("Nickname", "TIN is missing", out section, out description);
            Assert.Null(section);
            Assert.Null(description);
        }

        /// <summary>
        /// The loader is chosen by file name: names containing file-error go to
        /// LoadErrorNotification, and all others go to LoadValidFileNotification. The form is
        /// returned unshown; the caller shows and disposes it.
        /// </summary>
        private static NotificationForm ShowViewer(string sample)
        {
            var path = Path.Combine(Ui.DataFolder, sample);
            var form = new NotificationForm(path);
            if (sample.Contains("file-error"))
            {
                form.LoadErrorNotification(FATCAFileErrorNotificationType.FromXmlString(File.ReadAllText(path)));
            }
            else
            {
                form.LoadValidFileNotification(FATCAValidFileNotificationType.FromXmlString(File.ReadAllText(path)));
            }
            return form;
        }

        private static DataGridViewRow[] Rows(NotificationForm form)
        {
            return Ui.Get<DataGridView>(form, "dataGridView").Rows.Cast<DataGridViewRow>().ToArray();
        }

        /// <summary>
        /// Single throws when no row, or more than one row, has this first-cell text, so each
        /// caption asserted must be unique. The leading spaces of nested rows are part of the
        /// caption.
        /// </summary>
        private static DataGridViewRow Row(NotificationForm form, string name)
        {
            return Rows(form).Single(r => (r.Cells[0].Value as string) == name);
        }

        [Fact]
        public void Viewer_RecordErrors_ShowsTranslatedFieldErrorsCountsAndColours()
        {
            using (var form = ShowViewer("notification-record-errors.xml"))
            {
                form.Show();

                Assert.Equal("Ошибка на уровне записи.", Ui.Get<Label>(form, "lblTitle").Text);
                // The record-errors sample holds one record error with two field errors.
                Assert.Equal("Количество: 1", Row(form, "ОШИБКИ В ЗАПИСЯХ").Cells[1].Value);
                Assert.Equal("Количество: 2", Row(form, "            ОШИБКИ В ПОЛЯХ ЗАПИСИ").Cells[1].Value);
                Assert.Equal("Не указан идентификационный номер налогоплательщика (TIN)", Row(form, "            Текст ошибки (перевод)").Cells[1].Value);
                Assert.Equal("Часть II. Сведения о владельце счета или получателе платежа", Row(form, "            Раздел отчета F8966").Cells[1].Value);
                Assert.Equal("Ошибка в отчете по счетам", Row(form, "Краткое описание кода ошибки").Cells[1].Value);
                // The notification code cell is yellow here and light green for a valid file, and
                // the DocRefID cell is light coral.
                Assert.Equal(System.Drawing.Color.Yellow, Row(form, "Код уведомления").Cells[1].Style.BackColor);
                Assert.Equal(System.Drawing.Color.LightCoral, Row(form, "DocRefID").Cells[1].Style.BackColor);
                Assert.Equal("ACCOUNTREPORT", Row(form, "FATCAReportTypeCd").Cells[1].Value);
            }
        }

        [Fact]
        public void Viewer_ValidAndFileError_ShowTheirTitlesAndCodes()
        {
            using (var form = ShowViewer("notification-valid.xml"))
            {
                form.Show();
                Assert.Equal("Вы зашифровали НВФ или НВФ-nil!.", Ui.Get<Label>(form, "lblTitle").Text);
                Assert.Equal(System.Drawing.Color.LightGreen, Row(form, "Код уведомления").Cells[1].Style.BackColor);
                Assert.DoesNotContain(Rows(form), r => (r.Cells[0].Value as string) == "ОШИБКИ В ЗАПИСЯХ");
                // The reporting period date is shown as day.month.year.
                Assert.Equal("31.12.2025", Row(form, "Период отчетности").Cells[1].Value);
            }
            using (var form = ShowViewer("notification-file-error.xml"))
            {
                form.Show();
                // Unlike the other titles, the file-error title has no trailing period.
                Assert.Equal("Ошибка обработки файла!", Ui.Get<Label>(form, "lblTitle").Text);
                Assert.Equal("Ошибка проверки файла пакета на соответствие XML-схеме", Row(form, "Краткое описание кода уведомления об ошибке").Cells[1].Value);
                // The recommendation keeps the English text, followed by a blank line and the
                // Russian recommendation.
                Assert.StartsWith("Correct the file and send it again.\n\nРЕКОМЕНДАЦИЯ: ", (string)Row(form, "Рекомендация по устранению ошибки").Cells[1].Value);
            }
        }

        [Fact]
        public void Viewer_Export_WritesNotificationAndHtmlTranslation()
        {
            var folder = Ui.NewFolder();
            using (var form = ShowViewer("notification-record-errors.xml"))
            {
                form.Show();
                var messages = Ui.Run(() => Ui.Click(form, "btnArch_Click"), Ui.Folder(folder), Ui.Reply(DialogResult.No));

                // The archive is named from the sample's base name and the notification Id:
                // notification-record-errors, then NOTIF-RECORD-0002, then _b2.zip.
                Assert.StartsWith("Архив notification-record-errors_NOTIF-RECORD-0002_b2.zip успешно выгружен", messages.Single());
            }

            using (var zip = ZipFile.OpenRead(Path.Combine(folder, "notification-record-errors_NOTIF-RECORD-0002_b2.zip")))
            {
                // The archive holds the notification XML and its HTML translation, sorted by name
                // so the comparison is stable.
                Assert.Equal(new[] { "notification-record-errors_NOTIF-RECORD-0002.xml", "notification-record-errors_NOTIF-RECORD-0002.xml.html" },
                    zip.Entries.Select(e => e.FullName).OrderBy(n => n).ToArray());
                string html;
                using (var reader = new StreamReader(zip.GetEntry("notification-record-errors_NOTIF-RECORD-0002.xml.html").Open()))
                {
                    html = WebUtility.HtmlDecode(reader.ReadToEnd());
                }
                Assert.Contains("Не указан идентификационный номер налогоплательщика (TIN)", html);
                // LightCoral is #F08080, so the HTML keeps the viewer's colour for the row in
                // error.
                Assert.Contains("bgcolor = '#F08080'", html);
            }
        }
    }
}
