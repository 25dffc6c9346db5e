namespace RENBERIO.Fatca.ValidNotificationDefinition25 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:fatca:fatcavalidfilenotification")]
    [System.Xml.Serialization.XmlRootAttribute("FATCARecordErrorDetailGrp", Namespace="urn:fatca:fatcavalidfilenotification", IsNullable=false)]
    public class FATCARecordErrorDetailGrpType {
        
        private FATCAReportTypeCdType fATCAReportTypeCdField;
        
        private FatcaDocTypeIndicType docTypeIndicCdField;
        
        private string docRefIdField;
        
        private string corrMessageRefIdField;
        
        private string corrDocRefIdField;
        
        private string recordLevelErrorCdField;
        
        private FieldErrorGrpType[] fieldErrorGrpField;
        
        private ActionRequestedGrpType actionRequestedGrpField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:fatca:fatcanotificationbase")]
        public FATCAReportTypeCdType FATCAReportTypeCd {
            get {
                return this.fATCAReportTypeCdField;
            }
            set {
                this.fATCAReportTypeCdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:fatca:fatcanotificationbase")]
        public FatcaDocTypeIndicType DocTypeIndicCd {
            get {
                return this.docTypeIndicCdField;
            }
            set {
                this.docTypeIndicCdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:fatca:fatcanotificationbase")]
        public string DocRefId {
            get {
                return this.docRefIdField;
            }
            set {
                this.docRefIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:fatca:fatcanotificationbase")]
        public string CorrMessageRefId {
            get {
                return this.corrMessageRefIdField;
            }
            set {
                this.corrMessageRefIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:fatca:fatcanotificationbase")]
        public string CorrDocRefId {
            get {
                return this.corrDocRefIdField;
            }
            set {
                this.corrDocRefIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:fatca:fatcanotificationbase")]
        public string RecordLevelErrorCd {
            get {
                return this.recordLevelErrorCdField;
            }
            set {
                this.recordLevelErrorCdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FieldErrorGrp", Namespace="urn:fatca:fatcanotificationbase")]
        public FieldErrorGrpType[] FieldErrorGrp {
            get {
                return this.fieldErrorGrpField;
            }
            set {
                this.fieldErrorGrpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:fatca:fatcanotificationbase")]
        public ActionRequestedGrpType ActionRequestedGrp {
            get {
                return this.actionRequestedGrpField;
            }
            set {
                this.actionRequestedGrpField = value;
            }
        }
    }
}
