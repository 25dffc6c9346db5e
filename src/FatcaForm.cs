/*
 * Builds and reads FATCA exchange packages from a two-tab Windows Forms window. The first tab
 * takes a report XML and can check it against the schema. It then signs it with the sender
 * certificate, zips it and encrypts the zip with a fresh AES key and IV. That key pair is
 * encrypted once for the receiver and once for the sender, and a metadata XML, the receiver key
 * file and the encrypted payload are packed into one timestamped zip. The second tab takes a
 * received notification zip or a bare XML: it unpacks the zip, decrypts the key file with a
 * personal certificate, then decrypts and unpacks the payload. It parses the notification XML into
 * a valid-file or a file-error object. Certificates and the parsed notification are kept in fields
 * set by one handler and read by later ones, so a certificate must be picked before the build or
 * decrypt button is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RENBERIO.Fatca.Helpers;
using System.IO;
using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;
using RENBERIO.Fatca.ValidNotificationDefinition25;
using System.IO.Compression;
using System.Xml;
using System.Xml.Linq;
using RENBERIO.Fatca.ErrorNotificationDefinition25;

namespace RENBERIO.Fatca
{
    /// <summary>
    /// Main window; the first group of fields below holds the state that the click handlers share,
    /// the rest are the controls built in InitializeComponent.
    /// </summary>
    public class FatcaForm : Form
    {
        /// <summary>
        /// Picked from the personal store; it signs the report and encrypts the sender's own copy
        /// of the key, and IsError checks its validity dates before a build.
        /// </summary>
        private X509Certificate2 _senderCert;
        /// <summary>
        /// Picked from the other-users store; only the copy of the AES key and IV that goes inside
        /// the package is encrypted with it.
        /// </summary>
        private X509Certificate2 _receiverCert;
        /// <summary>
        /// Personal-store certificate that decrypts the key file of a received notification;
        /// btnDecryptZip warns when it is outside its validity dates.
        /// </summary>
        private X509Certificate2 _notifyReceiverCert;
        /// <summary>
        /// Parsed valid-file notification; DeserializeNotification clears both notification objects
        /// before parsing, so at most one of them is set afterwards.
        /// </summary>
        private FATCAValidFileNotificationType _validNotificationObj;
        private FATCAFileErrorNotificationType _errorNotificationObj;
        /// <summary>
        /// Path of the notification XML being shown; it is set from a bare XML pick or from the
        /// first XML found after decryption, and the view and open buttons read it.
        /// </summary>
        private string _notificationPath;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tpTo;
        private System.Windows.Forms.TabPage tpFrom;
        private System.Windows.Forms.Button btnSignXML;
        private System.Windows.Forms.TextBox txtXmlFile;
        private System.Windows.Forms.Label lblLoadXML;
        private System.Windows.Forms.OpenFileDialog dlgOpen;
        private System.Windows.Forms.Button btnBrowseOutput;
        private System.Windows.Forms.TextBox txtNotificationFolder;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.Button btnDecryptZip;
        private System.Windows.Forms.Button btnBrowseRecCert;
        private System.Windows.Forms.TextBox txbNotifyReceiverCert;
        private System.Windows.Forms.Label lblReceiverCert;
        private System.Windows.Forms.Button btnBrowseNotificationZip;
        private System.Windows.Forms.TextBox txtNotificationZip;
        private System.Windows.Forms.Label lblZipFile;
        private System.Windows.Forms.FolderBrowserDialog dlgOpenFolder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MaskedTextBox txbTaxYear;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtReceiverCert;
        private System.Windows.Forms.Button btnBrowseKeyCert;
        private System.Windows.Forms.Label lblCert;
        private System.Windows.Forms.TextBox txtSenderCert;
        private System.Windows.Forms.Button btnBrowseCert;
        private System.Windows.Forms.MenuStrip MainMenu;
        private System.Windows.Forms.ToolStripMenuItem miAbout;
        private System.Windows.Forms.ToolStripMenuItem файлToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miTo;
        private System.Windows.Forms.ToolStripMenuItem miFrom;
        private System.Windows.Forms.ToolStripMenuItem miExit;
        private System.Windows.Forms.Button btnBrowseXml;
        private System.Windows.Forms.Button btnSenderCert;
        private System.Windows.Forms.Button btnReceiverCert;
        private System.Windows.Forms.Button btnNotifyCert;
        private System.Windows.Forms.LinkLabel linkIrsPublicKey;
        private System.Windows.Forms.CheckBox cbValidateXml;
        private System.Windows.Forms.Button btnViewNotification;
        private System.Windows.Forms.Label lbNotificationType;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.Button btnReportFileView;
        private System.Windows.Forms.CheckBox cbDeleteWorkFiles;
        private System.Windows.Forms.Button btnOutputFolderOpen;
        private System.Windows.Forms.Button btnOutupFolderDialog;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtOutputFolder;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.CheckBox cbMakeFileTest;
        private System.Windows.Forms.ToolStripStatusLabel VersionStatusLabel;
        private System.Windows.Forms.Label lbNotificationNumTs;

        public FatcaForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes the path only when the dialog gives a non-empty one; the view button is enabled,
        /// and the output folder follows the report's folder only if that file really exists.
        /// </summary>
        private void btnBrowseXml_Click(object sender, EventArgs e)
        {
            var selectedFilePath = dlgOpen.ShowDialogWithFilter("XML Files (*.xml)|*.xml");

            if (!String.IsNullOrEmpty(selectedFilePath))
            {
                this.txtXmlFile.Text = selectedFilePath;
                this.btnReportFileView.Enabled = true;

                if (!string.IsNullOrEmpty(selectedFilePath) && File.Exists(selectedFilePath))
                {
                    SetOutputFolder(Path.GetDirectoryName(selectedFilePath));
                }
            }                       
        }

        /// <summary>
        /// Builds the transport package in order: field checks, test-mode prompt, optional schema
        /// check, then signing, zipping, encryption, metadata and the outer zip. Any exception
        /// inside the try block is shown under the caption and stops the run, and files already
        /// written by then stay on disk.
        /// </summary>
        private void btnSignXML_Click(object sender, EventArgs e)
        {
            #region Проверки перед выполнением обработки

            string caption = "Формирование транспортного файла";

            // IsError shows its own message box, so this only has to stop.
            if (IsError())
            {
                return;
            }

            // Test mode asks for confirmation first; answering No stops before the report is read.
            if (cbMakeFileTest.Checked)
            {
                if (MessageBox.Show("Внимание! Вы выбрали режим тестовой отправки. Отправляемые данные не будут учтены налоговой службой США." +
                                "\nПродолжить?"
                                , this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                == DialogResult.No)
                {
                    return;
                }
            }

            // The report must exist even when the schema check is turned off; when the check
            // fails, the details form is shown and the user may still go on.
            if (File.Exists(this.txtXmlFile.Text))
            {
                if (cbValidateXml.Checked)
                {
                    // The wait cursor covers only the verification call and is restored before any
                    // dialog appears.
                    Cursor tempCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    VerifyXmlForm verifyXmlForm = new VerifyXmlForm();
                    bool isXmlValid = verifyXmlForm.VerifyFatcaXml(this.txtXmlFile.Text);

                    Cursor.Current = tempCursor;

                    if (isXmlValid == false)
                    {
                        verifyXmlForm.ShowDialog();

                        if (MessageBox.Show("XML-файл с отчетом по FATCA 8966 содержит ошибки или предупреждения." +
                                            "\n Продолжить формирование транспортного файла?"
                                            , this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                            == DialogResult.No)
                        {
                            return;
                        }
                    }            
                }               
            }
            else
            {
                MessageBox.Show("Указанный путь к XML-файлу с отчетом по FATCA 8966 является несуществующим." 
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }
            #endregion

            try
            {
                #region Исходные данные

                byte[] xmlContent = null;
                // In test mode the report is parsed and each element whose text value is exactly
                // FATCA1, FATCA2, FATCA3 or FATCA4 gets a 1 after FATCA, so FATCA1 becomes FATCA11
                // and FATCA4 becomes FATCA14. The changed document is signed from memory and the
                // file on disk is left as it was; in normal mode the file bytes are signed
                // unchanged.
                if (cbMakeFileTest.Checked)
                {
                        XDocument document;
                        // CloseInput makes the reader close the file stream handed to it once
                        // loading is done.
                        using (var reader = XmlReader.Create(File.OpenRead(this.txtXmlFile.Text), new XmlReaderSettings { CloseInput = true }))
                            document = XDocument.Load(reader);
                        var elements = document.Descendants()
                            .Where(el => el.Value == "FATCA1" ||
                            el.Value == "FATCA2" ||
                            el.Value == "FATCA3" ||
                            el.Value == "FATCA4");
                        foreach (var element in elements)
                        {
                            switch (element.Value)
                            {
                                case "FATCA1":
                                    element.Value = "FATCA11";
                                    break;
                                case "FATCA2":
                                    element.Value = "FATCA12";
                                    break;
                                case "FATCA3":
                                    element.Value = "FATCA13";
                                    break;
                                case "FATCA4":
                                    element.Value = "FATCA14";
                                    break;
                                    default:
                                    break;
                            }
                        }
                        // The edited document is saved into memory, and ToArray copies out every
                        // byte written so far.
                        var outputStream = new MemoryStream();
                        document.Save(outputStream);
                    xmlContent = outputStream.ToArray();
                }
                else {
                    xmlContent = File.ReadAllBytes(this.txtXmlFile.Text);
                }

                // The report name without extension names the outputs: for report.xml the signed
                // file is report_Payload.xml and the metadata file is report_Metadata.xml, and
                // "report" becomes the sender id in the metadata.
                var filenameNoPath = Path.GetFileNameWithoutExtension(this.txtXmlFile.Text);
                var folder = Path.GetDirectoryName(this.txtXmlFile.Text);
                var outputFolder = this.txtOutputFolder.Text;


                #endregion

                #region Подписываем сертификатом и кладем в архив
           
                // Подпись                 
                var signedXML = XmlManager.Sign(XmlSignatureType.Enveloping, xmlContent, _senderCert, true);
                // The signed file goes into the chosen output folder, not next to the source
                // report.
                var fileForSign = Path.Combine(outputFolder, filenameNoPath + "_Payload.xml");

                File.WriteAllBytes(fileForSign, signedXML);

                // подписанный XML-файл запаковываем в архив
                var archiveWithSingleSignedXml = Path.ChangeExtension(fileForSign, ".zip");
                // The signed file is zipped beside itself, e.g. report_Payload.xml into
                // report_Payload.zip.
                ZipManager.CreateArchive(fileForSign, archiveWithSingleSignedXml);

                #endregion 

                #region Шифруем файл

                // A fresh key and IV are generated for every package. The key is
                // AesManager.KeySize / 8 bytes and the IV 16 bytes. Both are later encrypted
                // together for each certificate.
                var aesKey = AesManager.GenerateRandomKey(AesManager.KeySize / 8);
                var aesIv = AesManager.GenerateRandomKey(16);

                // ChangeExtension with null strips the extension, so report_Payload.zip gives
                // report_Payload as the encrypted payload name. singlePackageArchive keeps this
                // path because encryptedFile is reused for the key file below.
                var encryptedFile = Path.ChangeExtension(archiveWithSingleSignedXml, null);
                var singlePackageArchive = encryptedFile;

                // шифруем архив с подписанным XML
                AesManager.EncryptFile(archiveWithSingleSignedXml, encryptedFile, aesKey, aesIv);

                //  для IRS
                encryptedFile = Path.GetDirectoryName(archiveWithSingleSignedXml) + @"\000000.00000.TA.840_Key";
                // The same key and IV are encrypted with the receiver certificate into a file
                // that goes into the package.
                AesManager.EncryptAesKey(aesKey, aesIv, this._receiverCert, encryptedFile);

                // The package name is the UTC pack time as year, month, day, T, hours, minutes,
                // seconds, milliseconds and Z, then an underscore and the report name. The same
                // name is used for SenderFileId, the outer zip, the sender key file and the
                // readme.
                var packTime = DateTime.UtcNow;
                var packName = packTime.ToString("yyyyMMddTHHmmssfffZ") + "_" + filenameNoPath;

                // Для отправителя
                //  архив для отсылает самому себе
                var returnToSenderKeyFile = outputFolder + @"\"
                    + packName + "_Key_Sender";

                // A second copy of the key and IV is encrypted with the sender's own
                // certificate. It lets the sender decrypt this package later. It stays beside the
                // package and is never added to the zip.
                AesManager.EncryptAesKey(aesKey, aesIv, this._senderCert, returnToSenderKeyFile);
                #endregion

                #region Формируем файл метаданных
                // Once both key files are written the key, IV and signed bytes are no longer
                // needed, so the references are dropped before the metadata step.
                signedXML = null;
                aesIv = null;
                aesKey = null;
                // Declared outside the try so the finally block can close the writer if writing
                // fails halfway.
                XmlWriter w = null;
                
                // UtcNow is read again here, so FileCreateTs can differ slightly from the pack
                // time in packName; it has only seconds precision and ends with a literal Z.
                string send_time = DateTime.UtcNow.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ssZ");
               
                try
                {
                    // Tab indentation and an XML declaration are written, and CloseOutput makes
                    // closing the writer close the metadata file as well.
                    var settings = new System.Xml.XmlWriterSettings();
                    settings.Indent = true;            // отступ для тегов
                    settings.IndentChars = "\t";       // знак отступа - табуляция
                    settings.OmitXmlDeclaration = false;// если true - то не отображается <?xml version="1.0" encoding="utf-8">
                    settings.NewLineHandling = System.Xml.NewLineHandling.Replace;
                    settings.CloseOutput = true;

                    var reportMetaFilePath = outputFolder + @"\" + filenameNoPath + "_Metadata.xml";
                    w = XmlWriter.Create(reportMetaFilePath, settings);
                    // The root element declares the metadata namespace as its default and also
                    // declares the xsi prefix.
                    w.WriteStartElement("FATCAIDESSenderFileMetadata", "urn:fatca:idessenderfilemetadata");
                    w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                    // Most values are fixed: the receiver id string, RPT, XML, NONE and a revision
                    // flag of false; only the sender id, SenderFileId, FileCreateTs and TaxYear
                    // vary.
                    w.WriteStartElement("FATCAEntitySenderId");
                    w.WriteString(filenameNoPath);
                    w.WriteEndElement();
                    w.WriteStartElement("FATCAEntityReceiverId");
                    w.WriteString("000000.00000.TA.840");
                    w.WriteEndElement();
                    w.WriteStartElement("FATCAEntCommunicationTypeCd");
                    w.WriteString("RPT");
                    w.WriteEndElement();
                    w.WriteStartElement("SenderFileId");
                    w.WriteString(packName);
                    w.WriteEndElement();
                    w.WriteStartElement("FileFormatCd");
                    w.WriteString("XML");
                    w.WriteEndElement();
                    w.WriteStartElement("BinaryEncodingSchemeCd");
                    w.WriteString("NONE");
                    w.WriteEndElement();
                    w.WriteStartElement("FileCreateTs");
                    w.WriteString(send_time);
                    w.WriteEndElement();
                    w.WriteStartElement("TaxYear");
                    // TaxYear is copied straight from the masked box, which IsError has already
                    // required to be complete.
                    w.WriteString(this.txbTaxYear.Text);
                    w.WriteEndElement();
                    w.WriteStartElement("FileRevisionInd");
                    w.WriteString("false");
                    w.WriteEndElement();
                    // WriteEndDocument closes the root element that is still open.
                    w.WriteEndDocument();
                    w.Close();// Обязательно в конце закрыть
                    w.Flush();

                    // The outer zip, packName.zip, is created from the metadata file and then has
                    // the receiver key file and the encrypted payload added to it; the sender key
                    // file is not included.
                    var metadataArchivePath = outputFolder + @"\" + packName + ".zip";
                    ZipManager.CreateArchive(reportMetaFilePath, metadataArchivePath);
                    ZipManager.UpdateArchive(encryptedFile, metadataArchivePath);
                    ZipManager.UpdateArchive(singlePackageArchive, metadataArchivePath);

                    // When the delete box is ticked (it starts ticked), the six intermediate
                    // files, including the sender key copy, are removed and only packName.zip
                    // remains. Otherwise they are kept and a readme listing them is written.
                    if (cbDeleteWorkFiles.Checked)
                    {
                        DeleteWorkFile(reportMetaFilePath);
                        DeleteWorkFile(encryptedFile);
                        DeleteWorkFile(singlePackageArchive);
                        DeleteWorkFile(archiveWithSingleSignedXml);
                        DeleteWorkFile(fileForSign);
                        DeleteWorkFile(returnToSenderKeyFile);
                    }
                    else
                    {
                        // Формирование текстового файла, содержащего список созданных файлов
                        try
                        {
                            // The argument order must match the indexes CreateTableOfContent
                            // reads: 0 outer zip, 1 signed XML, 2 its zip, 3 receiver key, 4
                            // encrypted payload, 5 metadata, 6 sender key, 7 readme.
                            string tableContent = CreateTableOfContent(packName + ".zip",
                                fileForSign,
                                archiveWithSingleSignedXml,
                                encryptedFile,
                                singlePackageArchive,
                                reportMetaFilePath,
                                returnToSenderKeyFile,
                                packName + "_Readme.txt");

                            if (folder != null)
                            {
                                // The readme is encoded in code page 1251; if writing it fails the
                                // error is shown and the success prompt still follows.
                                File.WriteAllBytes(Path.Combine(outputFolder, packName + "_Readme.txt"), System.Text.Encoding.GetEncoding(1251).GetBytes(tableContent));
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.DisplayException(caption);
                        }
                    }

                    // Запрашивается разрешение на открытие папки с сформированным транспортным файлом
                    if (MessageBox.Show(string.Format("Транспортный файл для отправки в IRS успешно сформирован (имя файла: {0}).\n\nОткрыть папку с этим файлом?",
                        packName + ".zip")
                        , this.Text
                        , MessageBoxButtons.YesNo
                        , MessageBoxIcon.Question)
                        == DialogResult.Yes)
                    {
                        // Process.Start on a folder path opens it in the shell.
                        System.Diagnostics.Process.Start(outputFolder);
                    }
                }
                finally
                {
                    // Covers the case where writing throws before the explicit Close in the try
                    // block.
                    if (w != null)
                    {
                        w.Close();
                    }
                }
              
                #endregion
            }
            catch (Exception ex)
            {
                ex.DisplayException(caption);
            }               
        }
        
        private void chkM1O2_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A missing file is skipped; a failed deletion is shown and the caller goes on to the next
        /// file.
        /// </summary>
        private void DeleteWorkFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this.Text);
            }
        }

        /// <summary>
        /// Lists the current user's personal store; if the user cancels or selects nothing, the
        /// previous certificate and text stay. The text shows the simple name, " до " and the
        /// expiry date and time in local format.
        /// </summary>
        private void btnBrowseCert_Click_1(object sender, EventArgs e)
        {
            var store = new X509Store(StoreName.My); // my - (сертификат пользователя)
            store.Open(OpenFlags.ReadOnly);
            var certCollection = X509Certificate2UI.SelectFromCollection(store.Certificates,
                "Выберите сертификат отправителя", String.Empty, X509SelectionFlag.SingleSelection);

            if (certCollection.Count > 0)
            {
                _senderCert = certCollection[0];
                this.txtSenderCert.Text = _senderCert.GetNameInfo(X509NameType.SimpleName, false) + " до " + _senderCert.NotAfter.ToShortDateString() + " " +
                                          _senderCert.NotAfter.ToLongTimeString();
                this.btnSenderCert.Enabled = true;
            }
            store.Close();
        }

        /// <summary>
        /// Same as the sender pick, but from the other-users store; the chosen certificate is only
        /// used for encryption, so no private key is needed.
        /// </summary>
        private void btnBrowseKeyCert_Click_1(object sender, EventArgs e)
        {
            var store = new X509Store(StoreName.AddressBook); // - Другие пользователи (сертификат для зашифровывания наружу)
            store.Open(OpenFlags.ReadOnly);
            var certCollection = X509Certificate2UI.SelectFromCollection(store.Certificates,
                "Выберите сертификат получателя", String.Empty, X509SelectionFlag.SingleSelection);

            if (certCollection.Count > 0)
            {
                _receiverCert = certCollection[0];
                this.txtReceiverCert.Text = _receiverCert.GetNameInfo(X509NameType.SimpleName, false) + " до " + _receiverCert.NotAfter.ToShortDateString() + " " +
                                            _receiverCert.NotAfter.ToLongTimeString();
                this.btnReceiverCert.Enabled = true;
            }
            store.Close();
        }

        /// <summary>
        /// A .zip choice enables the decrypt controls. A .xml choice disables them, clears the
        /// certificate and folder text and parses the file at once, and a later decrypt click then
        /// stops at its empty-certificate check. Any other extension only fills the path box.
        /// </summary>
        private void btnBrowseNotificationZip_Click(object sender, EventArgs e)
        {
            string openedFile = dlgOpen.ShowDialogWithFilter("ZIP-файл (*.zip)|*.zip|XML-файл (*.xml)|*.xml");

            if (!string.IsNullOrWhiteSpace(openedFile))
            {
                groupBox.Visible = false;

                this.txtNotificationZip.Text = openedFile;
                // ToLower makes the check case-insensitive, so NOTICE.ZIP is handled as .zip.
                string extensionType = Path.GetExtension(txtNotificationZip.Text).ToLower();

                if (extensionType == ".zip")
                {
                    this.btnBrowseRecCert.Enabled = true;
                    this.btnBrowseOutput.Enabled = true;
                    this.btnDecryptZip.Enabled = true;
                    this.txtNotificationFolder.Enabled = true;
                    this.txbNotifyReceiverCert.Enabled = true;
                    return;
                }

                if (extensionType == ".xml")
                {
                    _notificationPath = openedFile;

                    this.btnBrowseRecCert.Enabled = false;
                    this.btnBrowseOutput.Enabled = false;
                    this.btnDecryptZip.Enabled = false;
                    this.txtNotificationFolder.Enabled = false;
                    this.txbNotifyReceiverCert.Enabled = false;                    

                    this.txbNotifyReceiverCert.Text = string.Empty;
                    this.txtNotificationFolder.Text = string.Empty;
                    this.btnNotifyCert.Enabled = false;

                    try
                    {
                        // DeserializeNotification throws on a missing or unreadable file; the
                        // error is shown here and the result group stays hidden.
                        DeserializeNotification();
                    }
                    catch (Exception ex)
                    {
                        ex.DisplayException("Обработка уведомления от IRS");
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// The certificate for decrypting notifications comes from the personal store, because its
        /// private key must be available.
        /// </summary>
        private void btnBrowseRecCert_Click(object sender, EventArgs e)
        { 
            var store = new X509Store(StoreName.My); // my - (сертификат пользователя)
            store.Open(OpenFlags.ReadOnly);
            var certCollection = X509Certificate2UI.SelectFromCollection(store.Certificates,
                "Выберите сертификат получателя", String.Empty, X509SelectionFlag.SingleSelection);

            if (certCollection.Count > 0)
            {
                _notifyReceiverCert = certCollection[0];
                this.txbNotifyReceiverCert.Text = _notifyReceiverCert.GetNameInfo(X509NameType.SimpleName, false) + " до " + _notifyReceiverCert.NotAfter.ToShortDateString() + " " +
                                          _notifyReceiverCert.NotAfter.ToLongTimeString();
                this.btnNotifyCert.Enabled = true;
            }
            store.Close();
        }

        /// <summary>
        /// Decrypts a notification archive. It extracts the outer zip, decrypts the AES key and
        /// IV with the chosen certificate, decrypts the payload into an inner zip, extracts that,
        /// and loads the first XML inside.
        /// </summary>
        private void btnDecryptZip_Click(object sender, EventArgs e)
        {
            var caption = "Обработка уведомления от IRS";
            this.groupBox.Visible = false;

            // Earlier results are cleared first, so a run that fails leaves nothing from a
            // previous notification for the view and open buttons.
            this._errorNotificationObj = null;
            this._validNotificationObj = null;
            this._notificationPath = null;

            if (string.IsNullOrWhiteSpace(this.txtNotificationZip.Text))
            {
                MessageBox.Show("Не указан архив с уведомлением."
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The text box is checked rather than the field; the field is only set together with
            // the text, and an XML pick clears the text.
            if (string.IsNullOrWhiteSpace(this.txbNotifyReceiverCert.Text))
            {
                MessageBox.Show("Не указан сертификат получателя." 
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (this._notifyReceiverCert != null)
            {
                // An expired or not-yet-valid certificate only triggers a warning; choosing Yes
                // continues the decryption.
                if (_notifyReceiverCert.NotBefore > DateTime.Now || DateTime.Now > _notifyReceiverCert.NotAfter )
                {
                    if (MessageBox.Show("Истек либо не наступил срок действия сертификата получателя уведомления." +
                                        "\nПродолжить все равно?"
                                        , this.Text
                                        , MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                        == DialogResult.No)
                    {
                        return;
                    }
                }
            }


            if (string.IsNullOrEmpty(txtNotificationFolder.Text))
            {
                MessageBox.Show("Не выбрана папка для расшифрованного уведомления."
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }

            if (!Directory.Exists(txtNotificationFolder.Text))
            {
                MessageBox.Show("Выбранная папка для расшифрованного уведомления не существует."
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The subfolder is named after the zip, e.g. notice.zip gives <folder>\notice. If it
            // already exists, the user either deletes it with all its contents or aborts.
            var unzipPath = txtNotificationFolder.Text + @"\" + Path.GetFileNameWithoutExtension(txtNotificationZip.Text);

            if (Directory.Exists(unzipPath))
            {                
                if (MessageBox.Show($"В выбранной папке для расшифрованного уведомления уже существует подпапка {Path.GetFileNameWithoutExtension(txtNotificationZip.Text)}." +
                    $"\nУдалить подпапку и ее содержимое?", this.Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Directory.Delete(unzipPath, true);
                }
                else
                {
                    return;
                }
            }

            //  Часть 3.4.4.6.7 «unzip filename_Payload»
            var fileFolder = "";
            try
            {
                // Later searches look in the folder returned here; a failed extraction is shown
                // and ends the handler.
                fileFolder = ZipManager.ExtractArchive(this.txtNotificationZip.Text, this.txtNotificationFolder.Text);
            }
            catch (Exception ex)
            {
                ex.DisplayException(caption);
                return;
            }
            //  Часть 3.4.4.6.8 «unzip filename_receiverCD_payload (содержит файл представления ключа;
            //  должен находиться в том же каталоге, что и файл выше. Поэтому он может быть извлечен первым)»
            //  Часть 3.4.4.6.9 «обязательно Расшифровать файл представления ключа …»
            //  Часть 3.4.4.6.10 «обязательно Обрабатывать файл представления ключа в порядке: …»
            var filenameKeyZipEncrypted = "";
            var filenameZipEncrypted = "";

            // Only the top level is searched, and if several files match, the first returned is
            // used; Directory.GetFiles does not guarantee any order.
            var zipKeyEncr = Directory.GetFiles(fileFolder, "*_Key", SearchOption.TopDirectoryOnly);
            var zipEncr = Directory.GetFiles(fileFolder, "*_Payload", SearchOption.TopDirectoryOnly);
            if (zipKeyEncr.Length == 0)
            {
                MessageBox.Show("Не найден файл, содержащий зашифрованный ключ AES."
                    , this.Text
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (zipEncr.Length == 0)
            {
                MessageBox.Show("Не найден зашифрованный файл с данными (Payload)."
                    , this.Text
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            filenameKeyZipEncrypted = zipKeyEncr[0];
            filenameZipEncrypted = zipEncr[0]; 
            
            byte[] fileKeyZip = null;
            byte[] aesKey = null;
            byte[] aesIv = null;
            try
            {
                fileKeyZip = File.ReadAllBytes(filenameKeyZipEncrypted);

                // The decrypted blob holds the key followed by the IV and is split on the next two
                // lines.
                aesKey = AesManager.DecryptAesKey(fileKeyZip, this._notifyReceiverCert);

                // The decrypted blob is read as a 32-byte AES key followed by a 16-byte IV. For
                // a 48-byte blob, bytes 0–31 become the key and bytes 32–47 the IV. Take does
                // not throw on a short blob; it just returns a shorter IV. The IV must be
                // sliced before aesKey is cut down on the next line, because both read the same
                // array and Skip(32) on the cut array would return nothing.
                aesIv = aesKey.Skip(AesManager.KeySize / 8).Take(16).ToArray();
                aesKey = aesKey.Take(AesManager.KeySize / 8).ToArray();

                // decrypt: 2nd archive - zip - decrypted
                var decryptedZipfilename = Path.Combine(Path.GetDirectoryName(filenameZipEncrypted),
                    Path.GetFileName(filenameZipEncrypted).Replace("_Payload", "_Payload_decrypted.zip"));
                AesManager.DecryptFile(filenameZipEncrypted, decryptedZipfilename, aesKey, aesIv);

                // unpack root file   
                List<string> result = ZipManager.ExtractArchive(decryptedZipfilename);

                // A null or empty extraction result skips parsing and goes straight to the
                // completion message.
                if (result != null && result.Count > 0)
                {
                    // если в этом архиве больше одного файла - покажем только первый
                    _notificationPath = result.FirstOrDefault(r => Path.GetExtension(r) == ".xml" || Path.GetExtension(r) == ".XML");

                    if (!string.IsNullOrEmpty(_notificationPath))
                    {
                        var deserializationResult = DeserializeNotification();
                        // DeserializeNotification returns true only after it has already reported
                        // that no notification was found, so the completion message is skipped in
                        // that case.
                        if (deserializationResult == true) // нет уведомления внутри
                        {
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("После расшифровки в архиве не обнаружен XML-файл", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                MessageBox.Show("Расшифровка уведомления завершена.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;  
            }
            catch (Exception ex)
            {
                // Any failure in reading, key decryption, payload decryption, extraction or
                // parsing ends up here with the extra text.
                ex.DisplayException(caption, "Не удалось расшифровать.");
                return;
            }
            finally
            {
                if (fileKeyZip != null)
                    fileKeyZip = null;

                if (aesKey != null)
                    aesKey = null;

                if (aesIv != null)
                    aesIv = null;
            }            
        }
        
        private void btnBrowseOutput_Click(object sender, EventArgs e)
        {
            if (dlgOpenFolder.ShowDialog() == DialogResult.OK)
            {
                this.txtNotificationFolder.Text = dlgOpenFolder.SelectedPath;
            }
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            var form = new About();
            form.ShowDialog();
        }

        /// <summary>
        /// Puts the assembly version in the status bar and the title. When
        /// RegistryManager.IsExistB2WInstall returns false, the whole tab control is disabled and a
        /// red status message is shown, while the menu and the exit button still work.
        /// </summary>
        private void FatcaForm_Load(object sender, EventArgs e)
        {
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            VersionStatusLabel.Text = $"Версия {version }";
            this.Text = this.Text + " " + $" ({version })";
            VersionStatusLabel.ForeColor = System.Drawing.Color.Blue;
            if (!RegistryManager.IsExistB2WInstall())
            {
                this.tabControl.Enabled = false;
                this.statusStrip.Visible = true;
                this.statusLabel.ForeColor = System.Drawing.Color.Red;
                this.statusLabel.Text = @"Для работы требуется наличие установленной программы ""Баланс-2W"" АО ""ПРИМЕР СОФТ"".";
            }

            //  Здесь анализируем переданные при запуске параметры.
            //  Первый параметр - полное имя файла с отчетом по FATCA.
            //  Второй параметр - папка, в которой будут сохранены результаты обработки     
            var args = Environment.GetCommandLineArgs();
            if (args.Length < 2) return;
            var reportPath = args[1];
            // A report path that does not exist stops here, so the folder argument is ignored too.
            if (!File.Exists(reportPath)) return;
            var reportExtension = Path.GetExtension(reportPath);
            // Only the two exact spellings are accepted; an existing file with another extension
            // is not placed, but the folder argument below still applies.
            if (reportExtension == ".xml" || reportExtension == ".XML")
            {
                this.txtXmlFile.Text = reportPath;
                this.btnReportFileView.Enabled = true;
            }

            //  Дополнительный параметр - папка, в которую будет сохранен результат обработки отчета  
            string argFolder = null;

            if (args.Length >= 3)
            {
                argFolder = args[2];
            }            

            // A valid folder argument wins; otherwise the output folder falls back to the folder
            // of the placed report.
            if (!string.IsNullOrWhiteSpace(argFolder) && Directory.Exists(argFolder))
            {
                this.SetOutputFolder(argFolder);

                return;
            }

            if (!string.IsNullOrWhiteSpace(this.txtXmlFile.Text) && File.Exists(this.txtXmlFile.Text))
            {
                SetOutputFolder(Path.GetDirectoryName(this.txtXmlFile.Text));
            }
        }

        private void txbTaxYear_Enter(object sender, EventArgs e)
        {
            // BeginInvoke queues the select-all until Enter handling has finished, so the
            // control's own focus and caret handling doesn't undo the selection.
            BeginInvoke(new Action(() => SetMaskedTextBoxSelectAll((MaskedTextBox)sender)));
        }

        private void label1_Click(object sender, EventArgs e)
        {
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing, so the confirmation prompt still appears.
            Application.Exit();
        }

        private void miTo_Click(object sender, EventArgs e)
        {
            tabControl.SelectedTab = tpTo;           
        }

        private void miFrom_Click(object sender, EventArgs e)
        {
            tabControl.SelectedTab = tpFrom;
        }

        private void btnSenderCert_Click(object sender, EventArgs e)
        {
            if (this._senderCert != null)
            {
                X509Certificate2UI.DisplayCertificate(_senderCert);
            }
        }

        private void btnReceiverCert_Click(object sender, EventArgs e)
        {
            if (this._receiverCert != null)
            {                
                X509Certificate2UI.DisplayCertificate(_receiverCert);
            }
        }

        private void btnNotifyCert_Click(object sender, EventArgs e)
        {
            if (_notifyReceiverCert != null)
            {
                X509Certificate2UI.DisplayCertificate(_notifyReceiverCert);
            }
        }

        private void FatcaForm_FormClosing(object sender, FormClosingEventArgs e)
        {                                           
            // The prompt appears on every close, including the menu and exit buttons; answering No
            // cancels the close.
            if(MessageBox.Show("Вы уверены, что хотите завершить работу с программой?", this.Text , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        private void linkIrsPublicKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens a fixed web address in the default browser.
            System.Diagnostics.Process.Start("https://ides-support.com/");
        }

        private void cbValidateXml_CheckedChanged(object sender, EventArgs e)
        {        
        }

        /// <summary>
        /// The valid notification is preferred; otherwise the error object is passed, which is null
        /// if neither was parsed. The path goes to the form as well.
        /// </summary>
        private void btnViewNotification_Click(object sender, EventArgs e)
        {
            var notificationForm = new NotificationForm(this._notificationPath);

            if(_validNotificationObj != null)
            {
                notificationForm.LoadValidFileNotification(_validNotificationObj);
            }
            else
            {
                notificationForm.LoadErrorNotification(_errorNotificationObj);
            }
            
            notificationForm.ShowDialog(this);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_notificationPath))
            {
                // Process.Start on a file path opens it with the program associated with its type.
                System.Diagnostics.Process.Start(_notificationPath);
            }
        }

        private void btnReportFileView_Click(object sender, EventArgs e)
        {
            if(!string.IsNullOrEmpty(this.txtXmlFile.Text) && File.Exists(this.txtXmlFile.Text))
            {
                System.Diagnostics.Process.Start(this.txtXmlFile.Text);
            }
        }

        private void btnOutupFolderDialog_Click(object sender, EventArgs e)
        {
            if (dlgOpenFolder.ShowDialog() == DialogResult.OK)
            {
                SetOutputFolder(dlgOpenFolder.SelectedPath);
            }
        }

        private void btnOutputFolderOpen_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(this.txtOutputFolder.Text) && Directory.Exists(this.txtOutputFolder.Text))
            {
                System.Diagnostics.Process.Start(this.txtOutputFolder.Text);
            }
        }

        /// <summary>
        /// Returns true after showing a message for the first check that fails: report path, output
        /// folder empty or missing, sender and receiver certificate text, and a tax year that fills
        /// the "0000" mask (so "202" fails). Last come the certificate validity warnings, which
        /// return true only if the user declines. The report file's existence is checked by the
        /// caller.
        /// </summary>
        private bool IsError()
        {
            if (string.IsNullOrWhiteSpace(this.txtXmlFile.Text))
            {
                MessageBox.Show("Не указан XML-файл с отчетом по FATCA 8966." 
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }

            if (string.IsNullOrWhiteSpace(this.txtOutputFolder.Text))
            {
                MessageBox.Show("Не указана папка для создаваемого транспортного  файла."
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }

            if (!Directory.Exists(this.txtOutputFolder.Text))
            {
                MessageBox.Show("Указанный путь для создаваемого транспортного файла является несуществующим." 
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }

            if (string.IsNullOrWhiteSpace(this.txtSenderCert.Text))
            {
                MessageBox.Show("Не выбран сертификат отправителя." 
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }

            if (string.IsNullOrWhiteSpace(this.txtReceiverCert.Text))
            {
                MessageBox.Show("Не выбран сертификат получателя." 
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }

            if (string.IsNullOrWhiteSpace(this.txbTaxYear.Text) || !this.txbTaxYear.MaskCompleted)
            {
                MessageBox.Show("Неверно указан налоговый период." 
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }

            if (this._senderCert != null)
            {
                if (_senderCert.NotBefore > DateTime.Now || DateTime.Now > _senderCert.NotAfter)
                {
                    if (MessageBox.Show("Истек либо не наступил срок действия сертификата отправителя." +
                                        "\nПродолжить все равно?"
                                        , this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                        == DialogResult.No)
                    {
                        return true;
                    }
                }
            }

            if (this._receiverCert != null)
            {
                if (_receiverCert.NotBefore > DateTime.Now || DateTime.Now > _receiverCert.NotAfter)
                {
                    if (MessageBox.Show("Истек либо не наступил срок действия сертификата получателя." +
                                            "\nПродолжить все равно?"
                                            , this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                        == DialogResult.No)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// Builds the readme text from the argument order used by the build handler. files[0] is
        /// named as the package, and files[1] to files[7] are listed with numbers 1 to 7, so
        /// files[3] appears as "3. &lt;name&gt; …". Only file names are printed, not folders.
        /// </summary>
        private string CreateTableOfContent(params string[] files)
        {
            var sb = new System.Text.StringBuilder(300);
            int index = 1;
            sb.AppendFormat($"Сформирован транспортный файл, готовый для отправки в IRS:");
            sb.AppendLine(@"");
            sb.AppendLine(@"");
            sb.AppendFormat("\t{0} - ZIP-архив, содержащий отчет по FATCA 8966, подписанный сертификатом отправителя и зашифрованный сеансовым ключом.", Path.GetFileName(files[0]));
            sb.AppendLine(@"");
            sb.AppendLine(@"");
            sb.AppendFormat("В результате формирования транспортного файла {0} были созданы также следующие служебные файлы:", Path.GetFileName(files[0]));
            sb.AppendLine(@"");
            sb.AppendLine(@"");
            sb.AppendFormat("\t{0}. {1} " +
                       "- отчет по FATCA 8966, подписанный сертификатом отправителя.", index++, Path.GetFileName(files[1]));
            sb.AppendLine(@"");
            sb.AppendLine(@"");
            sb.AppendFormat("\t{0}. {1} - ZIP-архив, содержащий отчет по FATCA 8966, подписанный сертификатом отправителя.", index++, Path.GetFileName(files[2]));
            sb.AppendLine(@"");
            sb.AppendLine(@"");
            sb.AppendFormat("\t{0}. {1} - сеансовый ключ, зашифрованный сертификатом получателя.", index++, Path.GetFileName(files[3]));
            sb.AppendLine(@"");
            sb.AppendLine(@"");
            sb.AppendFormat("\t{0}. {1} - зашифрованный сеансовым ключом ZIP-архив, содержащий отчет по FATCA 8966, подписанный сертификатом отправителя.", index++, Path.GetFileName(files[4]));
            sb.AppendLine(@"");
            sb.AppendLine(@"");
            sb.AppendFormat("\t{0}. {1} - XML-файл с метаданными.", index++, Path.GetFileName(files[5]));
            sb.AppendLine(@"");
            sb.AppendLine(@"");
            sb.AppendFormat("\t{0}. {1} - сеансовый ключ, зашифрованный сертификатом отправителя." +
                " Для персонального использования, в целях расшифрования ранее подготовленного к отправке отчета.", index++, Path.GetFileName(files[6]));
            sb.AppendLine(@"");
            sb.AppendLine(@"");
            sb.AppendFormat("\t{0}. {1} - список служебных файлов, созданных в процессе формирования транспортного файла.", index, Path.GetFileName(files[7]));

            return sb.ToString();
        }

        /// <summary>
        /// Метод десериализует и проверяет полученное уведомление
        /// </summary>
        /// <returns><c>false</c> если уведомление загружено и проинициализировано, 
        /// в обработных случаях возвращается <c>true</c></returns>
        private bool DeserializeNotification()
        {
            // Both objects and the group are reset first, so a throw or a missing notification
            // leaves nothing visible from an earlier run.
            this._validNotificationObj = null;
            this._errorNotificationObj = null;
            this.groupBox.Visible = false;

            // XDocument.Load throws on a missing or malformed file, and the exception goes to the
            // caller.
            var xDoc = XDocument.Load(_notificationPath);

            if (xDoc != null)
            {
                XNamespace ns1 = "urn:fatca:fatcavalidfilenotification";
                // Descendants searches the whole tree, so the notification element can sit inside
                // a wrapper; only the first match is used.
                var validNotificationDocument = xDoc.Descendants(ns1 + "FATCAValidFileNotification").FirstOrDefault();

                var notificationId = string.Empty;
                var notificationSendTime = string.Empty;

                if (validNotificationDocument != null)
                {
                    try
                    {
                        // The element's XML text is deserialized; a failure is rethrown with the
                        // file name and a schema hint, and the original error is kept as the inner
                        // exception.
                        this._validNotificationObj = FATCAValidFileNotificationType.FromXmlString(validNotificationDocument.ToString());
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"Ошибка при чтении XML-файла {Path.GetFileName(this._notificationPath)}." +
                             $"\n Проверьте соответствие содержимого XML-файла схеме XSD.", ex);
                    }

                    this.groupBox.Visible = true;

                    if (this._validNotificationObj != null)
                    {
                        try
                        {
                            // The header id and creation time fill the label; any failure here is
                            // swallowed and leaves empty strings, giving a label like "Id  от .".
                            notificationId = this._validNotificationObj.FATCANotificationHeaderGrp.FATCANotificationRefId;
                            // The creation timestamp is parsed as UTC and shown as dd.MM.yyyy
                            // HH:mm:ss.
                            var validNotificationTime = XmlConvert.ToDateTime(_validNotificationObj.FATCANotificationHeaderGrp.FATCANotificationCreateTs, XmlDateTimeSerializationMode.Utc);
                            notificationSendTime = validNotificationTime.ToString("dd.MM.yyyy HH:mm:ss");
                        }
                        catch
                        {
                        }

                        // No record-level error group means a green label, with the NVF title when
                        // the notification code is NVF and the valid-file title otherwise; a
                        // record error group gives a red record-level title.
                        if (_validNotificationObj.FATCARecordErrorGrp == null)
                        {
                            this.lbNotificationType.ForeColor = this.lbNotificationNumTs.ForeColor = System.Drawing.Color.Green;
                            this.lbNotificationType.Text = _validNotificationObj.FATCANotificationHeaderGrp.FATCANotificationCd == FATCANotificationCdType.NVF ?
                                Properties.Resources.NVFNotificationTitle + "."
                                : Properties.Resources.ValidFileNotificationTitle + ".";
                        }
                        else
                        {
                            this.lbNotificationType.ForeColor = this.lbNotificationNumTs.ForeColor = System.Drawing.Color.Red;
                            this.lbNotificationType.Text = Properties.Resources.RecordLevelErrorTitle + ".";
                        }

                        this.btnViewNotification.Visible = true;
                        this.btnOpenFile.Visible = true;
                    }

                }
                else
                {
                    // The file-error notification is looked for only when no valid-file
                    // notification exists, and it is always shown in red.
                    XNamespace ns2 = "urn:fatca:fatcafileerrornotification";
                    var errorNotificationDocument = xDoc.Descendants(ns2 + "FATCAFileErrorNotification").FirstOrDefault();

                    if (errorNotificationDocument != null)
                    {
                        try
                        {
                            _errorNotificationObj = FATCAFileErrorNotificationType.FromXmlString(errorNotificationDocument.ToString());
                        }
                        catch (Exception ex)
                        {
                            throw new Exception($"Ошибка при чтении XML-файла {Path.GetFileName(this._notificationPath)}." +
                                            $"\n Проверьте соответствие содержимого XML-файла схеме XSD.", ex);
                        }

                        if (_errorNotificationObj != null)
                        {
                            try
                            {
                                notificationId = this._errorNotificationObj.FATCANotificationHeaderGrp.FATCANotificationRefId;
                                var errorNotificationTime = XmlConvert.ToDateTime(_errorNotificationObj.FATCANotificationHeaderGrp.FATCANotificationCreateTs, XmlDateTimeSerializationMode.Utc);
                                notificationSendTime = errorNotificationTime.ToString("dd.MM.yyyy HH:mm:ss");
                            }
                            catch
                            {
                            }
                        }

                        this.groupBox.Visible = true;
                        this.lbNotificationType.ForeColor = this.lbNotificationNumTs.ForeColor = System.Drawing.Color.Red;
                        this.lbNotificationType.Text = Properties.Resources.FileErrorNotificationTitle + ".";
                        this.btnViewNotification.Visible = true;
                        this.btnOpenFile.Visible = true;

                    }
                    else
                    {
                        // With neither kind found the user is told, the group stays hidden and
                        // true is returned so the caller skips its completion message.
                        MessageBox.Show($"В XML-файле {Path.GetFileName(this._notificationPath)} не найдено уведомление по FATCA."
                            , "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return true;
                    }
                }

                // Shared by both branches; the id and time are whatever the header parsing
                // produced.
                this.lbNotificationNumTs.Text = $"Уведомление IRS: Id {notificationId} от {notificationSendTime}.";
            }

            return false;
        }

        private void SetMaskedTextBoxSelectAll(MaskedTextBox txtbox)
        {
            txtbox.SelectAll();
        }

        /// <summary>
        /// A folder that doesn't exist is ignored, leaving the previous text and the open button
        /// unchanged.
        /// </summary>
        private void SetOutputFolder(string path)
        {
            if (Directory.Exists(path))
            {
                this.txtOutputFolder.Text = path;
                this.btnOutputFolderOpen.Enabled = true; 
            }
        }

        /// <summary>
        /// Disposes the components container before the base form releases its controls.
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
        /// Creates and lays out both tabs and the menu. The decrypt controls start disabled until a
        /// zip is chosen, the result group and its buttons start hidden, both the schema-check and
        /// delete-work-files boxes start ticked, and the tax-year box takes exactly four digits.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FatcaForm));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpTo = new System.Windows.Forms.TabPage();
            this.cbMakeFileTest = new System.Windows.Forms.CheckBox();
            this.btnOutputFolderOpen = new System.Windows.Forms.Button();
            this.btnOutupFolderDialog = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtOutputFolder = new System.Windows.Forms.TextBox();
            this.cbDeleteWorkFiles = new System.Windows.Forms.CheckBox();
            this.btnReportFileView = new System.Windows.Forms.Button();
            this.cbValidateXml = new System.Windows.Forms.CheckBox();
            this.linkIrsPublicKey = new System.Windows.Forms.LinkLabel();
            this.btnReceiverCert = new System.Windows.Forms.Button();
            this.btnSenderCert = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtReceiverCert = new System.Windows.Forms.TextBox();
            this.btnBrowseKeyCert = new System.Windows.Forms.Button();
            this.txbTaxYear = new System.Windows.Forms.MaskedTextBox();
            this.lblCert = new System.Windows.Forms.Label();
            this.txtSenderCert = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnBrowseCert = new System.Windows.Forms.Button();
            this.btnSignXML = new System.Windows.Forms.Button();
            this.btnBrowseXml = new System.Windows.Forms.Button();
            this.txtXmlFile = new System.Windows.Forms.TextBox();
            this.lblLoadXML = new System.Windows.Forms.Label();
            this.tpFrom = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.lbNotificationNumTs = new System.Windows.Forms.Label();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.lbNotificationType = new System.Windows.Forms.Label();
            this.btnViewNotification = new System.Windows.Forms.Button();
            this.btnNotifyCert = new System.Windows.Forms.Button();
            this.btnBrowseOutput = new System.Windows.Forms.Button();
            this.txtNotificationFolder = new System.Windows.Forms.TextBox();
            this.lblOutput = new System.Windows.Forms.Label();
            this.btnDecryptZip = new System.Windows.Forms.Button();
            this.btnBrowseRecCert = new System.Windows.Forms.Button();
            this.txbNotifyReceiverCert = new System.Windows.Forms.TextBox();
            this.lblReceiverCert = new System.Windows.Forms.Label();
            this.btnBrowseNotificationZip = new System.Windows.Forms.Button();
            this.txtNotificationZip = new System.Windows.Forms.TextBox();
            this.lblZipFile = new System.Windows.Forms.Label();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.dlgOpenFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.файлToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miTo = new System.Windows.Forms.ToolStripMenuItem();
            this.miFrom = new System.Windows.Forms.ToolStripMenuItem();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.VersionStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnExit = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl.SuspendLayout();
            this.tpTo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tpFrom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox.SuspendLayout();
            this.MainMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tpTo);
            this.tabControl.Controls.Add(this.tpFrom);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(648, 440);
            this.tabControl.TabIndex = 0;
            // 
            // tpTo
            // 
            this.tpTo.Controls.Add(this.cbMakeFileTest);
            this.tpTo.Controls.Add(this.btnOutputFolderOpen);
            this.tpTo.Controls.Add(this.btnOutupFolderDialog);
            this.tpTo.Controls.Add(this.pictureBox2);
            this.tpTo.Controls.Add(this.label2);
            this.tpTo.Controls.Add(this.txtOutputFolder);
            this.tpTo.Controls.Add(this.cbDeleteWorkFiles);
            this.tpTo.Controls.Add(this.btnReportFileView);
            this.tpTo.Controls.Add(this.cbValidateXml);
            this.tpTo.Controls.Add(this.linkIrsPublicKey);
            this.tpTo.Controls.Add(this.btnReceiverCert);
            this.tpTo.Controls.Add(this.btnSenderCert);
            this.tpTo.Controls.Add(this.label3);
            this.tpTo.Controls.Add(this.txtReceiverCert);
            this.tpTo.Controls.Add(this.btnBrowseKeyCert);
            this.tpTo.Controls.Add(this.txbTaxYear);
            this.tpTo.Controls.Add(this.lblCert);
            this.tpTo.Controls.Add(this.txtSenderCert);
            this.tpTo.Controls.Add(this.label1);
            this.tpTo.Controls.Add(this.btnBrowseCert);
            this.tpTo.Controls.Add(this.btnSignXML);
            this.tpTo.Controls.Add(this.btnBrowseXml);
            this.tpTo.Controls.Add(this.txtXmlFile);
            this.tpTo.Controls.Add(this.lblLoadXML);
            this.tpTo.Location = new System.Drawing.Point(4, 22);
            this.tpTo.Name = "tpTo";
            this.tpTo.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tpTo.Size = new System.Drawing.Size(640, 414);
            this.tpTo.TabIndex = 0;
            this.tpTo.Text = "Формирование транспортного файла";
            this.tpTo.UseVisualStyleBackColor = true;
            // 
            // cbMakeFileTest
            // 
            this.cbMakeFileTest.AutoSize = true;
            this.cbMakeFileTest.Location = new System.Drawing.Point(14, 73);
            this.cbMakeFileTest.Name = "cbMakeFileTest";
            this.cbMakeFileTest.Size = new System.Drawing.Size(217, 17);
            this.cbMakeFileTest.TabIndex = 74;
            this.cbMakeFileTest.Text = "Создать файл для тестовой отправки";
            this.cbMakeFileTest.UseVisualStyleBackColor = true;
            // 
            // btnOutputFolderOpen
            // 
            this.btnOutputFolderOpen.Enabled = false;
            this.btnOutputFolderOpen.Location = new System.Drawing.Point(414, 133);
            this.btnOutputFolderOpen.Name = "btnOutputFolderOpen";
            this.btnOutputFolderOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOutputFolderOpen.TabIndex = 73;
            this.btnOutputFolderOpen.Text = "Открыть";
            this.btnOutputFolderOpen.UseVisualStyleBackColor = true;
            this.btnOutputFolderOpen.Click += new System.EventHandler(this.btnOutputFolderOpen_Click);
            // 
            // btnOutupFolderDialog
            // 
            this.btnOutupFolderDialog.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOutupFolderDialog.Location = new System.Drawing.Point(380, 133);
            this.btnOutupFolderDialog.Name = "btnOutupFolderDialog";
            this.btnOutupFolderDialog.Size = new System.Drawing.Size(28, 23);
            this.btnOutupFolderDialog.TabIndex = 72;
            this.btnOutupFolderDialog.Text = "...";
            this.btnOutupFolderDialog.UseVisualStyleBackColor = true;
            this.btnOutupFolderDialog.Click += new System.EventHandler(this.btnOutupFolderDialog_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.Image = Properties.Resources.inner_logo1;
            this.pictureBox2.Location = new System.Drawing.Point(551, 344);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(84, 66);
            this.pictureBox2.TabIndex = 47;
            this.pictureBox2.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 119);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(269, 13);
            this.label2.TabIndex = 71;
            this.label2.Text = "Папка, в которой будет создан транспортный файл";
            // 
            // txtOutputFolder
            // 
            this.txtOutputFolder.Location = new System.Drawing.Point(17, 135);
            this.txtOutputFolder.Name = "txtOutputFolder";
            this.txtOutputFolder.Size = new System.Drawing.Size(357, 20);
            this.txtOutputFolder.TabIndex = 70;
            // 
            // cbDeleteWorkFiles
            // 
            this.cbDeleteWorkFiles.AutoSize = true;
            this.cbDeleteWorkFiles.Checked = true;
            this.cbDeleteWorkFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDeleteWorkFiles.Location = new System.Drawing.Point(14, 341);
            this.cbDeleteWorkFiles.Name = "cbDeleteWorkFiles";
            this.cbDeleteWorkFiles.Size = new System.Drawing.Size(394, 17);
            this.cbDeleteWorkFiles.TabIndex = 69;
            this.cbDeleteWorkFiles.Text = "Удалить служебные файлы после  формирования транспортного файла";
            this.cbDeleteWorkFiles.UseVisualStyleBackColor = true;
            // 
            // btnReportFileView
            // 
            this.btnReportFileView.Enabled = false;
            this.btnReportFileView.Location = new System.Drawing.Point(414, 24);
            this.btnReportFileView.Name = "btnReportFileView";
            this.btnReportFileView.Size = new System.Drawing.Size(75, 23);
            this.btnReportFileView.TabIndex = 68;
            this.btnReportFileView.Text = "Просмотр";
            this.btnReportFileView.UseVisualStyleBackColor = true;
            this.btnReportFileView.Click += new System.EventHandler(this.btnReportFileView_Click);
            // 
            // cbValidateXml
            // 
            this.cbValidateXml.AutoSize = true;
            this.cbValidateXml.Checked = true;
            this.cbValidateXml.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbValidateXml.Location = new System.Drawing.Point(14, 50);
            this.cbValidateXml.Name = "cbValidateXml";
            this.cbValidateXml.Size = new System.Drawing.Size(329, 17);
            this.cbValidateXml.TabIndex = 67;
            this.cbValidateXml.Text = "Проверить содержимое XML-файла на соответствие схеме";
            this.cbValidateXml.UseVisualStyleBackColor = true;
            this.cbValidateXml.CheckedChanged += new System.EventHandler(this.cbValidateXml_CheckedChanged);
            // 
            // linkIrsPublicKey
            // 
            this.linkIrsPublicKey.AutoSize = true;
            this.linkIrsPublicKey.Location = new System.Drawing.Point(285, 266);
            this.linkIrsPublicKey.Name = "linkIrsPublicKey";
            this.linkIrsPublicKey.Size = new System.Drawing.Size(204, 13);
            this.linkIrsPublicKey.TabIndex = 66;
            this.linkIrsPublicKey.TabStop = true;
            this.linkIrsPublicKey.Text = "Получить сертификат получателя - IRS";
            this.linkIrsPublicKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkIrsPublicKey_LinkClicked);
            // 
            // btnReceiverCert
            // 
            this.btnReceiverCert.Enabled = false;
            this.btnReceiverCert.Location = new System.Drawing.Point(414, 241);
            this.btnReceiverCert.Name = "btnReceiverCert";
            this.btnReceiverCert.Size = new System.Drawing.Size(75, 23);
            this.btnReceiverCert.TabIndex = 65;
            this.btnReceiverCert.Text = "Просмотр";
            this.btnReceiverCert.UseVisualStyleBackColor = true;
            this.btnReceiverCert.Click += new System.EventHandler(this.btnReceiverCert_Click);
            // 
            // btnSenderCert
            // 
            this.btnSenderCert.Enabled = false;
            this.btnSenderCert.Location = new System.Drawing.Point(414, 186);
            this.btnSenderCert.Name = "btnSenderCert";
            this.btnSenderCert.Size = new System.Drawing.Size(75, 23);
            this.btnSenderCert.TabIndex = 64;
            this.btnSenderCert.Text = "Просмотр";
            this.btnSenderCert.UseVisualStyleBackColor = true;
            this.btnSenderCert.Click += new System.EventHandler(this.btnSenderCert_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 227);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(420, 13);
            this.label3.TabIndex = 52;
            this.label3.Text = "Зашифровать сертификатом получателя (из хранилища «Другие пользователи»)";
            // 
            // txtReceiverCert
            // 
            this.txtReceiverCert.Location = new System.Drawing.Point(14, 243);
            this.txtReceiverCert.Name = "txtReceiverCert";
            this.txtReceiverCert.ReadOnly = true;
            this.txtReceiverCert.Size = new System.Drawing.Size(360, 20);
            this.txtReceiverCert.TabIndex = 3;
            // 
            // btnBrowseKeyCert
            // 
            this.btnBrowseKeyCert.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseKeyCert.Location = new System.Drawing.Point(380, 241);
            this.btnBrowseKeyCert.Name = "btnBrowseKeyCert";
            this.btnBrowseKeyCert.Size = new System.Drawing.Size(28, 23);
            this.btnBrowseKeyCert.TabIndex = 53;
            this.btnBrowseKeyCert.Text = "...";
            this.btnBrowseKeyCert.UseVisualStyleBackColor = true;
            this.btnBrowseKeyCert.Click += new System.EventHandler(this.btnBrowseKeyCert_Click_1);
            // 
            // txbTaxYear
            // 
            this.txbTaxYear.Location = new System.Drawing.Point(14, 303);
            this.txbTaxYear.Mask = "0000";
            this.txbTaxYear.Name = "txbTaxYear";
            this.txbTaxYear.Size = new System.Drawing.Size(48, 20);
            this.txbTaxYear.TabIndex = 5;
            this.txbTaxYear.Enter += new System.EventHandler(this.txbTaxYear_Enter);
            // 
            // lblCert
            // 
            this.lblCert.AutoSize = true;
            this.lblCert.Location = new System.Drawing.Point(14, 172);
            this.lblCert.Name = "lblCert";
            this.lblCert.Size = new System.Drawing.Size(338, 13);
            this.lblCert.TabIndex = 47;
            this.lblCert.Text = "Подписать сертификатом отправителя (из хранилища «Личное»)";
            // 
            // txtSenderCert
            // 
            this.txtSenderCert.Location = new System.Drawing.Point(14, 188);
            this.txtSenderCert.Name = "txtSenderCert";
            this.txtSenderCert.ReadOnly = true;
            this.txtSenderCert.Size = new System.Drawing.Size(360, 20);
            this.txtSenderCert.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 287);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(271, 13);
            this.label1.TabIndex = 51;
            this.label1.Text = "Налоговый период - год ( 4 цифры в формате ГГГГ )";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // btnBrowseCert
            // 
            this.btnBrowseCert.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseCert.Location = new System.Drawing.Point(380, 186);
            this.btnBrowseCert.Name = "btnBrowseCert";
            this.btnBrowseCert.Size = new System.Drawing.Size(28, 23);
            this.btnBrowseCert.TabIndex = 48;
            this.btnBrowseCert.Text = "...";
            this.btnBrowseCert.UseVisualStyleBackColor = true;
            this.btnBrowseCert.Click += new System.EventHandler(this.btnBrowseCert_Click_1);
            // 
            // btnSignXML
            // 
            this.btnSignXML.Location = new System.Drawing.Point(14, 370);
            this.btnSignXML.Name = "btnSignXML";
            this.btnSignXML.Size = new System.Drawing.Size(198, 30);
            this.btnSignXML.TabIndex = 6;
            this.btnSignXML.Text = "Сформировать транспортный файл";
            this.btnSignXML.UseVisualStyleBackColor = true;
            this.btnSignXML.Click += new System.EventHandler(this.btnSignXML_Click);
            // 
            // btnBrowseXml
            // 
            this.btnBrowseXml.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseXml.Location = new System.Drawing.Point(380, 24);
            this.btnBrowseXml.Name = "btnBrowseXml";
            this.btnBrowseXml.Size = new System.Drawing.Size(28, 23);
            this.btnBrowseXml.TabIndex = 40;
            this.btnBrowseXml.Text = "...";
            this.btnBrowseXml.UseVisualStyleBackColor = true;
            this.btnBrowseXml.Click += new System.EventHandler(this.btnBrowseXml_Click);
            // 
            // txtXmlFile
            // 
            this.txtXmlFile.Location = new System.Drawing.Point(14, 26);
            this.txtXmlFile.Name = "txtXmlFile";
            this.txtXmlFile.Size = new System.Drawing.Size(360, 20);
            this.txtXmlFile.TabIndex = 0;
            // 
            // lblLoadXML
            // 
            this.lblLoadXML.AutoSize = true;
            this.lblLoadXML.Location = new System.Drawing.Point(14, 10);
            this.lblLoadXML.Name = "lblLoadXML";
            this.lblLoadXML.Size = new System.Drawing.Size(166, 13);
            this.lblLoadXML.TabIndex = 38;
            this.lblLoadXML.Text = "XML- файл с отчетом по FATCA";
            // 
            // tpFrom
            // 
            this.tpFrom.Controls.Add(this.pictureBox1);
            this.tpFrom.Controls.Add(this.groupBox);
            this.tpFrom.Controls.Add(this.btnNotifyCert);
            this.tpFrom.Controls.Add(this.btnBrowseOutput);
            this.tpFrom.Controls.Add(this.txtNotificationFolder);
            this.tpFrom.Controls.Add(this.lblOutput);
            this.tpFrom.Controls.Add(this.btnDecryptZip);
            this.tpFrom.Controls.Add(this.btnBrowseRecCert);
            this.tpFrom.Controls.Add(this.txbNotifyReceiverCert);
            this.tpFrom.Controls.Add(this.lblReceiverCert);
            this.tpFrom.Controls.Add(this.btnBrowseNotificationZip);
            this.tpFrom.Controls.Add(this.txtNotificationZip);
            this.tpFrom.Controls.Add(this.lblZipFile);
            this.tpFrom.Location = new System.Drawing.Point(4, 22);
            this.tpFrom.Name = "tpFrom";
            this.tpFrom.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tpFrom.Size = new System.Drawing.Size(640, 414);
            this.tpFrom.TabIndex = 1;
            this.tpFrom.Text = "Обработка уведомления от IRS";
            this.tpFrom.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = Properties.Resources.inner_logo1;
            this.pictureBox1.Location = new System.Drawing.Point(551, 344);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(84, 66);
            this.pictureBox1.TabIndex = 69;
            this.pictureBox1.TabStop = false;
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.lbNotificationNumTs);
            this.groupBox.Controls.Add(this.btnOpenFile);
            this.groupBox.Controls.Add(this.lbNotificationType);
            this.groupBox.Controls.Add(this.btnViewNotification);
            this.groupBox.Location = new System.Drawing.Point(14, 219);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(475, 93);
            this.groupBox.TabIndex = 68;
            this.groupBox.TabStop = false;
            this.groupBox.Visible = false;
            // 
            // lbNotificationNumTs
            // 
            this.lbNotificationNumTs.AutoSize = true;
            this.lbNotificationNumTs.Location = new System.Drawing.Point(6, 15);
            this.lbNotificationNumTs.Name = "lbNotificationNumTs";
            this.lbNotificationNumTs.Size = new System.Drawing.Size(35, 13);
            this.lbNotificationNumTs.TabIndex = 68;
            this.lbNotificationNumTs.Text = "label1";
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Location = new System.Drawing.Point(213, 57);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(103, 30);
            this.btnOpenFile.TabIndex = 67;
            this.btnOpenFile.Text = "Открыть файл";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Visible = false;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // lbNotificationType
            // 
            this.lbNotificationType.AutoSize = true;
            this.lbNotificationType.Location = new System.Drawing.Point(6, 37);
            this.lbNotificationType.Name = "lbNotificationType";
            this.lbNotificationType.Size = new System.Drawing.Size(35, 13);
            this.lbNotificationType.TabIndex = 67;
            this.lbNotificationType.Text = "label2";
            // 
            // btnViewNotification
            // 
            this.btnViewNotification.Location = new System.Drawing.Point(8, 57);
            this.btnViewNotification.Name = "btnViewNotification";
            this.btnViewNotification.Size = new System.Drawing.Size(193, 30);
            this.btnViewNotification.TabIndex = 66;
            this.btnViewNotification.Text = "Просмотр данных из уведомления";
            this.btnViewNotification.UseVisualStyleBackColor = true;
            this.btnViewNotification.Visible = false;
            this.btnViewNotification.Click += new System.EventHandler(this.btnViewNotification_Click);
            // 
            // btnNotifyCert
            // 
            this.btnNotifyCert.Enabled = false;
            this.btnNotifyCert.Location = new System.Drawing.Point(414, 78);
            this.btnNotifyCert.Name = "btnNotifyCert";
            this.btnNotifyCert.Size = new System.Drawing.Size(75, 23);
            this.btnNotifyCert.TabIndex = 65;
            this.btnNotifyCert.Text = "Просмотр";
            this.btnNotifyCert.UseVisualStyleBackColor = true;
            this.btnNotifyCert.Click += new System.EventHandler(this.btnNotifyCert_Click);
            // 
            // btnBrowseOutput
            // 
            this.btnBrowseOutput.Enabled = false;
            this.btnBrowseOutput.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseOutput.Location = new System.Drawing.Point(380, 132);
            this.btnBrowseOutput.Name = "btnBrowseOutput";
            this.btnBrowseOutput.Size = new System.Drawing.Size(28, 23);
            this.btnBrowseOutput.TabIndex = 45;
            this.btnBrowseOutput.Text = "...";
            this.btnBrowseOutput.UseVisualStyleBackColor = true;
            this.btnBrowseOutput.Click += new System.EventHandler(this.btnBrowseOutput_Click);
            // 
            // txtNotificationFolder
            // 
            this.txtNotificationFolder.Enabled = false;
            this.txtNotificationFolder.Location = new System.Drawing.Point(14, 134);
            this.txtNotificationFolder.Name = "txtNotificationFolder";
            this.txtNotificationFolder.Size = new System.Drawing.Size(360, 20);
            this.txtNotificationFolder.TabIndex = 3;
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new System.Drawing.Point(14, 118);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(226, 13);
            this.lblOutput.TabIndex = 43;
            this.lblOutput.Text = "Папка для расшифрованного уведомления";
            // 
            // btnDecryptZip
            // 
            this.btnDecryptZip.Enabled = false;
            this.btnDecryptZip.Location = new System.Drawing.Point(14, 182);
            this.btnDecryptZip.Name = "btnDecryptZip";
            this.btnDecryptZip.Size = new System.Drawing.Size(173, 30);
            this.btnDecryptZip.TabIndex = 4;
            this.btnDecryptZip.Text = "Расшифровать уведомление";
            this.btnDecryptZip.UseVisualStyleBackColor = true;
            this.btnDecryptZip.Click += new System.EventHandler(this.btnDecryptZip_Click);
            // 
            // btnBrowseRecCert
            // 
            this.btnBrowseRecCert.Enabled = false;
            this.btnBrowseRecCert.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseRecCert.Location = new System.Drawing.Point(380, 78);
            this.btnBrowseRecCert.Name = "btnBrowseRecCert";
            this.btnBrowseRecCert.Size = new System.Drawing.Size(28, 23);
            this.btnBrowseRecCert.TabIndex = 35;
            this.btnBrowseRecCert.Text = "...";
            this.btnBrowseRecCert.UseVisualStyleBackColor = true;
            this.btnBrowseRecCert.Click += new System.EventHandler(this.btnBrowseRecCert_Click);
            // 
            // txbNotifyReceiverCert
            // 
            this.txbNotifyReceiverCert.Enabled = false;
            this.txbNotifyReceiverCert.Location = new System.Drawing.Point(14, 80);
            this.txbNotifyReceiverCert.Name = "txbNotifyReceiverCert";
            this.txbNotifyReceiverCert.ReadOnly = true;
            this.txbNotifyReceiverCert.Size = new System.Drawing.Size(360, 20);
            this.txbNotifyReceiverCert.TabIndex = 1;
            // 
            // lblReceiverCert
            // 
            this.lblReceiverCert.AutoSize = true;
            this.lblReceiverCert.Location = new System.Drawing.Point(14, 64);
            this.lblReceiverCert.Name = "lblReceiverCert";
            this.lblReceiverCert.Size = new System.Drawing.Size(366, 13);
            this.lblReceiverCert.TabIndex = 33;
            this.lblReceiverCert.Text = "Сертификат получателя для расшифрования (из хранилища «Личное»)";
            // 
            // btnBrowseNotificationZip
            // 
            this.btnBrowseNotificationZip.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseNotificationZip.Location = new System.Drawing.Point(380, 26);
            this.btnBrowseNotificationZip.Name = "btnBrowseNotificationZip";
            this.btnBrowseNotificationZip.Size = new System.Drawing.Size(28, 23);
            this.btnBrowseNotificationZip.TabIndex = 32;
            this.btnBrowseNotificationZip.Text = "...";
            this.btnBrowseNotificationZip.UseVisualStyleBackColor = true;
            this.btnBrowseNotificationZip.Click += new System.EventHandler(this.btnBrowseNotificationZip_Click);
            // 
            // txtNotificationZip
            // 
            this.txtNotificationZip.Location = new System.Drawing.Point(14, 26);
            this.txtNotificationZip.Name = "txtNotificationZip";
            this.txtNotificationZip.Size = new System.Drawing.Size(360, 20);
            this.txtNotificationZip.TabIndex = 0;
            // 
            // lblZipFile
            // 
            this.lblZipFile.AutoSize = true;
            this.lblZipFile.Location = new System.Drawing.Point(14, 10);
            this.lblZipFile.Name = "lblZipFile";
            this.lblZipFile.Size = new System.Drawing.Size(272, 13);
            this.lblZipFile.TabIndex = 30;
            this.lblZipFile.Text = "ZIP-архив или XML-файл, содержащий уведомление";
            // 
            // dlgOpen
            // 
            this.dlgOpen.Title = "Открыть файл";
            // 
            // dlgOpenFolder
            // 
            this.dlgOpenFolder.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // MainMenu
            // 
            this.MainMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.файлToolStripMenuItem,
            this.miAbout});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.MainMenu.Size = new System.Drawing.Size(648, 24);
            this.MainMenu.TabIndex = 1;
            this.MainMenu.Text = "menuStrip1";
            // 
            // файлToolStripMenuItem
            // 
            this.файлToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTo,
            this.miFrom,
            this.miExit});
            this.файлToolStripMenuItem.Name = "файлToolStripMenuItem";
            this.файлToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.файлToolStripMenuItem.Text = "Файл";
            // 
            // miTo
            // 
            this.miTo.Name = "miTo";
            this.miTo.Size = new System.Drawing.Size(283, 22);
            this.miTo.Text = "Формирование транспортного файла";
            this.miTo.Click += new System.EventHandler(this.miTo_Click);
            // 
            // miFrom
            // 
            this.miFrom.Name = "miFrom";
            this.miFrom.Size = new System.Drawing.Size(283, 22);
            this.miFrom.Text = "Обработка уведомления от IRS";
            this.miFrom.Click += new System.EventHandler(this.miFrom_Click);
            // 
            // miExit
            // 
            this.miExit.Name = "miExit";
            this.miExit.Size = new System.Drawing.Size(283, 22);
            this.miExit.Text = "Выход";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // miAbout
            // 
            this.miAbout.Name = "miAbout";
            this.miAbout.Size = new System.Drawing.Size(94, 20);
            this.miAbout.Text = "О программе";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.statusStrip);
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 464);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(648, 69);
            this.panel1.TabIndex = 2;
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VersionStatusLabel,
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 44);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(648, 25);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 49;
            // 
            // VersionStatusLabel
            // 
            this.VersionStatusLabel.Name = "VersionStatusLabel";
            this.VersionStatusLabel.Size = new System.Drawing.Size(46, 20);
            this.VersionStatusLabel.Text = "Версия";
            // 
            // statusLabel
            // 
            this.statusLabel.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(22, 15);
            this.statusLabel.Text = "     ";
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExit.Location = new System.Drawing.Point(18, 6);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(100, 30);
            this.btnExit.TabIndex = 48;
            this.btnExit.Text = "Выход";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 24);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(648, 440);
            this.panel2.TabIndex = 3;
            // 
            // FatcaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(648, 533);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.MainMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MainMenu;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.Name = "FatcaForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Формирование транспортного файла для сдачи отчетности по FATCA";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FatcaForm_FormClosing);
            this.Load += new System.EventHandler(this.FatcaForm_Load);
            this.tabControl.ResumeLayout(false);
            this.tpTo.ResumeLayout(false);
            this.tpTo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tpFrom.ResumeLayout(false);
            this.tpFrom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
