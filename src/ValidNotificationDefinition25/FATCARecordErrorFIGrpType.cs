namespace RENBERIO.Fatca.ValidNotificationDefinition25 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:fatca:fatcavalidfilenotification")]
    [System.Xml.Serialization.XmlRootAttribute("FATCARecordErrorFIGrp", Namespace="urn:fatca:fatcavalidfilenotification", IsNullable=false)]
    public class FATCARecordErrorFIGrpType {
        
        private string sponsorGIINField;
        
        private string sponsorNmField;
        
        private string reportingFIGIINField;
        
        private string reportingFINmField;
        
        private FATCARecordErrorDetailGrpType[] fATCARecordErrorDetailGrpField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:fatca:fatcanotificationbase")]
        public string SponsorGIIN {
            get {
                return this.sponsorGIINField;
            }
            set {
                this.sponsorGIINField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:fatca:fatcanotificationbase")]
        public string SponsorNm {
            get {
                return this.sponsorNmField;
            }
            set {
                this.sponsorNmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:fatca:fatcanotificationbase")]
        public string ReportingFIGIIN {
            get {
                return this.reportingFIGIINField;
            }
            set {
                this.reportingFIGIINField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:fatca:fatcanotificationbase")]
        public string ReportingFINm {
            get {
                return this.reportingFINmField;
            }
            set {
                this.reportingFINmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FATCARecordErrorDetailGrp")]
        public FATCARecordErrorDetailGrpType[] FATCARecordErrorDetailGrp {
            get {
                return this.fATCARecordErrorDetailGrpField;
            }
            set {
                this.fATCARecordErrorDetailGrpField = value;
            }
        }
    }
}
