namespace RENBERIO.Fatca.ErrorNotificationDefinition25 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:fatca:fatcanotificationbase")]
    [System.Xml.Serialization.XmlRootAttribute("FATCANotificationHeaderGrp", Namespace="urn:fatca:fatcanotificationbase", IsNullable=false)]
    public class FATCANotificationHeaderGrpType {
        
        private string fATCANotificationCreateTsField;
        
        private string fATCANotificationRefIdField;
        
        private FATCANotificationCdType fATCANotificationCdField;
        
        private string fATCAEntitySenderIdField;
        
        private string fATCAEntityReceiverIdField;
        
        private string copiedToFATCAEntityIdField;
        
        private string contactInformationTxtField;

        public string FATCANotificationCreateTs {
            get {
                return this.fATCANotificationCreateTsField;
            }
            set {
                this.fATCANotificationCreateTsField = value;
            }
        }
        
        public string FATCANotificationRefId {
            get {
                return this.fATCANotificationRefIdField;
            }
            set {
                this.fATCANotificationRefIdField = value;
            }
        }
        
        public FATCANotificationCdType FATCANotificationCd {
            get {
                return this.fATCANotificationCdField;
            }
            set {
                this.fATCANotificationCdField = value;
            }
        }
        
        public string FATCAEntitySenderId {
            get {
                return this.fATCAEntitySenderIdField;
            }
            set {
                this.fATCAEntitySenderIdField = value;
            }
        }
        
        public string FATCAEntityReceiverId {
            get {
                return this.fATCAEntityReceiverIdField;
            }
            set {
                this.fATCAEntityReceiverIdField = value;
            }
        }
        
        public string CopiedToFATCAEntityId {
            get {
                return this.copiedToFATCAEntityIdField;
            }
            set {
                this.copiedToFATCAEntityIdField = value;
            }
        }
        
        public string ContactInformationTxt {
            get {
                return this.contactInformationTxtField;
            }
            set {
                this.contactInformationTxtField = value;
            }
        }
    }
}
