namespace RENBERIO.Fatca.ErrorNotificationDefinition25 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:fatca:fatcanotificationbase")]
    [System.Xml.Serialization.XmlRootAttribute("OriginalFileMetadataGrp", Namespace="urn:fatca:fatcanotificationbase", IsNullable=false)]
    public class OriginalFileMetadataGrpType {
        
        private string iDESTransmissionIdField;
        
        private string iDESSendingTsField;
        
        private string senderFileIdField;
        
        private string uncompressedFileSizeKBQtyField;

        public string IDESTransmissionId {
            get {
                return this.iDESTransmissionIdField;
            }
            set {
                this.iDESTransmissionIdField = value;
            }
        }
        
        public string IDESSendingTs {
            get {
                return this.iDESSendingTsField;
            }
            set {
                this.iDESSendingTsField = value;
            }
        }
        
        public string SenderFileId {
            get {
                return this.senderFileIdField;
            }
            set {
                this.senderFileIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string UncompressedFileSizeKBQty {
            get {
                return this.uncompressedFileSizeKBQtyField;
            }
            set {
                this.uncompressedFileSizeKBQtyField = value;
            }
        }
    }
}
