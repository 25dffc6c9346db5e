using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;

namespace RENBERIO.Fatca.ErrorNotificationDefinition25
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:fatca:fatcanotificationbase")]
    [System.Xml.Serialization.XmlRootAttribute("OriginalFileProcessingDataGrp", Namespace = "urn:fatca:fatcanotificationbase", IsNullable = false)]
    public class OriginalFileProcessingDataGrpType
    {

        private FileTypeCdType fileTypeCdField;

        private string financialInstitutionCntField;

        private string recordCntField;

        private string dupAccountReportRecordCntField;

        private string nonDupAccountReportRecordCntField;

        private string pooledReportRecordCntField;

        private string nilReportRecordCntField;

        public FileTypeCdType FileTypeCd
        {
            get
            {
                return this.fileTypeCdField;
            }
            set
            {
                this.fileTypeCdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string FinancialInstitutionCnt
        {
            get
            {
                return this.financialInstitutionCntField;
            }
            set
            {
                this.financialInstitutionCntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string RecordCnt
        {
            get
            {
                return this.recordCntField;
            }
            set
            {
                this.recordCntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string DupAccountReportRecordCnt
        {
            get
            {
                return this.dupAccountReportRecordCntField;
            }
            set
            {
                this.dupAccountReportRecordCntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string NonDupAccountReportRecordCnt
        {
            get
            {
                return this.nonDupAccountReportRecordCntField;
            }
            set
            {
                this.nonDupAccountReportRecordCntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string PooledReportRecordCnt
        {
            get
            {
                return this.pooledReportRecordCntField;
            }
            set
            {
                this.pooledReportRecordCntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string NilReportRecordCnt
        {
            get
            {
                return this.nilReportRecordCntField;
            }
            set
            {
                this.nilReportRecordCntField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:fatca:fatcanotificationbase")]
    [System.Xml.Serialization.XmlRootAttribute("FieldErrorGrp", Namespace = "urn:fatca:fatcanotificationbase", IsNullable = false)]
    public class FieldErrorGrpType
    {

        private string fieldPartNumField;

        private string fieldLineNumField;

        private string fieldNmField;

        private string fieldErrorCdField;

        private string fieldErrorTxtField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string FieldPartNum
        {
            get
            {
                return this.fieldPartNumField;
            }
            set
            {
                this.fieldPartNumField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string FieldLineNum
        {
            get
            {
                return this.fieldLineNumField;
            }
            set
            {
                this.fieldLineNumField = value;
            }
        }

        public string FieldNm
        {
            get
            {
                return this.fieldNmField;
            }
            set
            {
                this.fieldNmField = value;
            }
        }

        public string FieldErrorCd
        {
            get
            {
                return this.fieldErrorCdField;
            }
            set
            {
                this.fieldErrorCdField = value;
            }
        }

        public string FieldErrorTxt
        {
            get
            {
                return this.fieldErrorTxtField;
            }
            set
            {
                this.fieldErrorTxtField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:fatca:fatcanotificationbase")]
    [System.Xml.Serialization.XmlRootAttribute("ActionRequestedGrp", Namespace = "urn:fatca:fatcanotificationbase", IsNullable = false)]
    public class ActionRequestedGrpType
    {
        private string actionRequestedTxtField;
        private string actionRequestedDueDateTxtField;
        public string ActionRequestedTxt
        {
            get
            {
                return this.actionRequestedTxtField;
            }
            set
            {
                this.actionRequestedTxtField = value;
            }
        }

        public string ActionRequestedDueDateTxt
        {
            get
            {
                return this.actionRequestedDueDateTxtField;
            }
            set
            {
                this.actionRequestedDueDateTxtField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:fatca:fatcafileerrornotification")]
    [System.Xml.Serialization.XmlRootAttribute("FATCAFileErrorNotification", Namespace = "urn:fatca:fatcafileerrornotification", IsNullable = false)]
    public class FATCAFileErrorNotificationType
    {
        private FATCANotificationHeaderGrpType fATCANotificationHeaderGrpField;
        private OriginalFileMetadataGrpType originalFileMetadataGrpField;
        private string notificationContentTxtField;
        private ActionRequestedGrpType actionRequestedGrpField;
        private string hCTATreatyStampTxtField;
        private string versionField;
        public FATCAFileErrorNotificationType()
        {
            this.versionField = "2.5";
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:fatca:fatcanotificationbase", IsNullable = false)]
        public FATCANotificationHeaderGrpType FATCANotificationHeaderGrp
        {
            get
            {
                return this.fATCANotificationHeaderGrpField;
            }
            set
            {
                this.fATCANotificationHeaderGrpField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:fatca:fatcanotificationbase")]
        public OriginalFileMetadataGrpType OriginalFileMetadataGrp
        {
            get
            {
                return this.originalFileMetadataGrpField;
            }
            set
            {
                this.originalFileMetadataGrpField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace= "urn:fatca:fatcanotificationbase")]
        public string NotificationContentTxt
        {
            get
            {
                return this.notificationContentTxtField;
            }
            set
            {
                this.notificationContentTxtField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:fatca:fatcanotificationbase")]
        public ActionRequestedGrpType ActionRequestedGrp
        {
            get
            {
                return this.actionRequestedGrpField;
            }
            set
            {
                this.actionRequestedGrpField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:fatca:fatcanotificationbase")]
        public string HCTATreatyStampTxt
        {
            get
            {
                return this.hCTATreatyStampTxtField;
            }
            set
            {
                this.hCTATreatyStampTxtField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        public string AsXmlString()
        {
            byte[] bytes = AsByteArray();
            return Encoding.UTF8.GetString(bytes);
        }

        public byte[] AsByteArray()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                var xs = new XmlSerializer(GetType());
                xs.Serialize(stream, this);
                return stream.ToArray();
            }
        }

        public static FATCAFileErrorNotificationType FromXmlString(string xmlString)
        {
            return FromByteArray(Encoding.UTF8.GetBytes(xmlString));
        }

        public static FATCAFileErrorNotificationType FromByteArray(byte[] byteArray)
        {
            using (MemoryStream stream = new MemoryStream(byteArray))
            {
                var xs = new XmlSerializer(typeof(FATCAFileErrorNotificationType));
                return (FATCAFileErrorNotificationType)xs.Deserialize(stream);
            }
        }

        public byte[] AsByteArrayBinary()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                var bf = new BinaryFormatter();
                bf.Serialize(stream, this);
                return stream.ToArray();
            }
        }

        public static FATCAFileErrorNotificationType FromByteArrayBinary(byte[] byteArray)
        {
            using (MemoryStream stream = new MemoryStream(byteArray))
            {
                var bf = new BinaryFormatter();
                bf.Binder = new NotificationSerializationBinder();
                return (FATCAFileErrorNotificationType)bf.Deserialize(stream);
            }
        }
    }

    internal sealed class NotificationSerializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            var ownAssembly = typeof(FATCAFileErrorNotificationType).Assembly;
            var requested = new System.Reflection.AssemblyName(assemblyName);
            if (String.Equals(requested.Name, ownAssembly.GetName().Name, StringComparison.OrdinalIgnoreCase))
            {
                Type type = ownAssembly.GetType(typeName, false);
                if (type != null)
                {
                    return type;
                }
            }
            throw new SerializationException("Type is not allowed: " + typeName);
        }
    }
}
