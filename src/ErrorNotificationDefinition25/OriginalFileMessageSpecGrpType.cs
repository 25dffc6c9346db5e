namespace RENBERIO.Fatca.ErrorNotificationDefinition25 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:fatca:fatcanotificationbase")]
    [System.Xml.Serialization.XmlRootAttribute("OriginalFileMessageSpecGrp", Namespace="urn:fatca:fatcanotificationbase", IsNullable=false)]
    public class OriginalFileMessageSpecGrpType {
        
        private string messageRefIdField;
        
        private string corrMessageRefIdField;
        
        private string sendingCompanyGIINField;
        
        private ISO3166Alpha2CountryCodeType transmittingCountryCdField;
        
        private ISO3166Alpha2CountryCodeType receivingCountryCdField;
        
        private MessageTypeType messageTypeCdField;
        
        private System.DateTime reportingPeriodDtField;

        public string MessageRefId {
            get {
                return this.messageRefIdField;
            }
            set {
                this.messageRefIdField = value;
            }
        }
        
        public string CorrMessageRefId {
            get {
                return this.corrMessageRefIdField;
            }
            set {
                this.corrMessageRefIdField = value;
            }
        }
        
        public string SendingCompanyGIIN {
            get {
                return this.sendingCompanyGIINField;
            }
            set {
                this.sendingCompanyGIINField = value;
            }
        }
        
        public ISO3166Alpha2CountryCodeType TransmittingCountryCd {
            get {
                return this.transmittingCountryCdField;
            }
            set {
                this.transmittingCountryCdField = value;
            }
        }
        
        public ISO3166Alpha2CountryCodeType ReceivingCountryCd {
            get {
                return this.receivingCountryCdField;
            }
            set {
                this.receivingCountryCdField = value;
            }
        }
        
        public MessageTypeType MessageTypeCd {
            get {
                return this.messageTypeCdField;
            }
            set {
                this.messageTypeCdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ReportingPeriodDt {
            get {
                return this.reportingPeriodDtField;
            }
            set {
                this.reportingPeriodDtField = value;
            }
        }
    }
}
