namespace RENBERIO.Fatca.ErrorNotificationDefinition25 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:fatca:fatcanotificationbase")]
    [System.Xml.Serialization.XmlRootAttribute("OriginalPaperRecordMetadataGrp", Namespace="urn:fatca:fatcanotificationbase", IsNullable=false)]
    public class OriginalPaperRecordMetadataGrpType {
        
        private string paperRecordRefIdField;
        
        private PaperRecordDocumentTypeCdType paperRecordDocumentTypeCdField;
        
        private FATCAReportTypeCdType fATCAReportTypeCdField;
        
        private string[] paperPoolReportTypeCdField;

        public string PaperRecordRefId {
            get {
                return this.paperRecordRefIdField;
            }
            set {
                this.paperRecordRefIdField = value;
            }
        }
        
        public PaperRecordDocumentTypeCdType PaperRecordDocumentTypeCd {
            get {
                return this.paperRecordDocumentTypeCdField;
            }
            set {
                this.paperRecordDocumentTypeCdField = value;
            }
        }
        
        public FATCAReportTypeCdType FATCAReportTypeCd {
            get {
                return this.fATCAReportTypeCdField;
            }
            set {
                this.fATCAReportTypeCdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PaperPoolReportTypeCd")]
        public string[] PaperPoolReportTypeCd {
            get {
                return this.paperPoolReportTypeCdField;
            }
            set {
                this.paperPoolReportTypeCdField = value;
            }
        }
    }
}
