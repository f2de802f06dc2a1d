namespace ZenleRex.T1013 {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("BatchRequest", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class BatchRequestType {
        
        private BatchDetailType batchDetailField;
        
        private T1013FormType[] batchFormsField;
        
        /// <remarks/>
        public BatchDetailType BatchDetail {
            get {
                return this.batchDetailField;
            }
            set {
                this.batchDetailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BatchForms")]
        public T1013FormType[] BatchForms {
            get {
                return this.batchFormsField;
            }
            set {
                this.batchFormsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("BatchDetail", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class BatchDetailType {
        
        private string formNumberField;
        
        private string batchFormCountField;
        
        private string formVersionField;
        
        private SoftwareVendorCodeReleaseDateType softwareVendorCodeReleaseDateField;
        
        /// <remarks/>
        public string FormNumber {
            get {
                return this.formNumberField;
            }
            set {
                this.formNumberField = value;
            }
        }
        
        /// <remarks/>
        public string BatchFormCount {
            get {
                return this.batchFormCountField;
            }
            set {
                this.batchFormCountField = value;
            }
        }
        
        /// <remarks/>
        public string FormVersion {
            get {
                return this.formVersionField;
            }
            set {
                this.formVersionField = value;
            }
        }
        
        /// <remarks/>
        public SoftwareVendorCodeReleaseDateType SoftwareVendorCodeReleaseDate {
            get {
                return this.softwareVendorCodeReleaseDateField;
            }
            set {
                this.softwareVendorCodeReleaseDateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("SoftwareVendorCodeReleaseDate", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class SoftwareVendorCodeReleaseDateType {
        
        private FormDateType releaseDateField;
        
        private string softwareVendorCodeField;
        
        /// <remarks/>
        public FormDateType ReleaseDate {
            get {
                return this.releaseDateField;
            }
            set {
                this.releaseDateField = value;
            }
        }
        
        /// <remarks/>
        public string SoftwareVendorCode {
            get {
                return this.softwareVendorCodeField;
            }
            set {
                this.softwareVendorCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("ReleaseDate", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class FormDateType {
        
        private string formDateYearField;
        
        private string formDateMonthField;
        
        private string formDateDayField;
        
        /// <remarks/>
        public string FormDateYear {
            get {
                return this.formDateYearField;
            }
            set {
                this.formDateYearField = value;
            }
        }
        
        /// <remarks/>
        public string FormDateMonth {
            get {
                return this.formDateMonthField;
            }
            set {
                this.formDateMonthField = value;
            }
        }
        
        /// <remarks/>
        public string FormDateDay {
            get {
                return this.formDateDayField;
            }
            set {
                this.formDateDayField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/sdt/2-0-0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonNameType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FirmNameType))]
    public partial class NameType {
        
        private string langField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
        public string lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("BatchForms", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class T1013FormType {
        
        private PreparerType preparerSectionField;
        
        private ClientType taxpayerSectionField;
        
        private AuthorizationRequestType authorizationSectionField;
        
        private CancelRequestType cancelSectionField;
        
        private SignatureDetailsType signatureSectionField;
        
        /// <remarks/>
        public PreparerType PreparerSection {
            get {
                return this.preparerSectionField;
            }
            set {
                this.preparerSectionField = value;
            }
        }
        
        /// <remarks/>
        public ClientType TaxpayerSection {
            get {
                return this.taxpayerSectionField;
            }
            set {
                this.taxpayerSectionField = value;
            }
        }
        
        /// <remarks/>
        public AuthorizationRequestType AuthorizationSection {
            get {
                return this.authorizationSectionField;
            }
            set {
                this.authorizationSectionField = value;
            }
        }
        
        /// <remarks/>
        public CancelRequestType CancelSection {
            get {
                return this.cancelSectionField;
            }
            set {
                this.cancelSectionField = value;
            }
        }
        
        /// <remarks/>
        public SignatureDetailsType SignatureSection {
            get {
                return this.signatureSectionField;
            }
            set {
                this.signatureSectionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("PreparerSection", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class PreparerType {
        
        private string preparerIDField;
        
        private string softwareVendorCodeField;
        
        private string uniqueDocumentNumberField;
        
        /// <remarks/>
        public string PreparerID {
            get {
                return this.preparerIDField;
            }
            set {
                this.preparerIDField = value;
            }
        }
        
        /// <remarks/>
        public string SoftwareVendorCode {
            get {
                return this.softwareVendorCodeField;
            }
            set {
                this.softwareVendorCodeField = value;
            }
        }
        
        /// <remarks/>
        public string UniqueDocumentNumber {
            get {
                return this.uniqueDocumentNumberField;
            }
            set {
                this.uniqueDocumentNumberField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("TaxpayerSection", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class ClientType {
        
        private string clientIDField;
        
        private IndividualNameType clientNameField;
        
        /// <remarks/>
        public string ClientID {
            get {
                return this.clientIDField;
            }
            set {
                this.clientIDField = value;
            }
        }
        
        /// <remarks/>
        public IndividualNameType ClientName {
            get {
                return this.clientNameField;
            }
            set {
                this.clientNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("ClientName", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class IndividualNameType {
        
        private PersonNameType givenNameField;
        
        private PersonNameType surnameField;
        
        /// <remarks/>
        public PersonNameType GivenName {
            get {
                return this.givenNameField;
            }
            set {
                this.givenNameField = value;
            }
        }
        
        /// <remarks/>
        public PersonNameType Surname {
            get {
                return this.surnameField;
            }
            set {
                this.surnameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("GivenName", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class PersonNameType : NameType {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("AuthorizationSection", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class AuthorizationRequestType {
        
        private RegisteredAuthorizationType registeredRepresentativeAuthorizationField;
        
        private FormDateType authorizationExpiryDateField;
        
        /// <remarks/>
        public RegisteredAuthorizationType RegisteredRepresentativeAuthorization {
            get {
                return this.registeredRepresentativeAuthorizationField;
            }
            set {
                this.registeredRepresentativeAuthorizationField = value;
            }
        }
        
        /// <remarks/>
        public FormDateType AuthorizationExpiryDate {
            get {
                return this.authorizationExpiryDateField;
            }
            set {
                this.authorizationExpiryDateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("RegisteredRepresentativeAuthorization", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class RegisteredAuthorizationType {
        
        private RegisteredRepresentativeType registeredRepresentativeField;
        
        private string authorizationLevelOfPermissionField;
        
        /// <remarks/>
        public RegisteredRepresentativeType RegisteredRepresentative {
            get {
                return this.registeredRepresentativeField;
            }
            set {
                this.registeredRepresentativeField = value;
            }
        }
        
        /// <remarks/>
        public string AuthorizationLevelOfPermission {
            get {
                return this.authorizationLevelOfPermissionField;
            }
            set {
                this.authorizationLevelOfPermissionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("RegisteredRepresentative", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class RegisteredRepresentativeType {
        
        private string representativeIDField;
        
        private string businessNumberField;
        
        private string groupIDField;
        
        /// <remarks/>
        public string RepresentativeID {
            get {
                return this.representativeIDField;
            }
            set {
                this.representativeIDField = value;
            }
        }
        
        /// <remarks/>
        public string BusinessNumber {
            get {
                return this.businessNumberField;
            }
            set {
                this.businessNumberField = value;
            }
        }
        
        /// <remarks/>
        public string GroupID {
            get {
                return this.groupIDField;
            }
            set {
                this.groupIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("CancelSection", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class CancelRequestType {
        
        private string cancelAllField;
        
        private CancelSpecificDetailsType cancelSpecificField;
        
        /// <remarks/>
        public string CancelAll {
            get {
                return this.cancelAllField;
            }
            set {
                this.cancelAllField = value;
            }
        }
        
        /// <remarks/>
        public CancelSpecificDetailsType CancelSpecific {
            get {
                return this.cancelSpecificField;
            }
            set {
                this.cancelSpecificField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("CancelSpecific", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class CancelSpecificDetailsType {
        
        private string cancelSpecificCheckField;
        
        private CancelRepresentativeNameType cancelRepresentativeNameField;
        
        private RegisteredRepresentativeType cancelRepresentativeField;
        
        /// <remarks/>
        public string CancelSpecificCheck {
            get {
                return this.cancelSpecificCheckField;
            }
            set {
                this.cancelSpecificCheckField = value;
            }
        }
        
        /// <remarks/>
        public CancelRepresentativeNameType CancelRepresentativeName {
            get {
                return this.cancelRepresentativeNameField;
            }
            set {
                this.cancelRepresentativeNameField = value;
            }
        }
        
        /// <remarks/>
        public RegisteredRepresentativeType CancelRepresentative {
            get {
                return this.cancelRepresentativeField;
            }
            set {
                this.cancelRepresentativeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("CancelRepresentativeName", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class CancelRepresentativeNameType {
        
        private IndividualNameType clientNameField;
        
        private FirmNameType businessNameField;
        
        /// <remarks/>
        public IndividualNameType ClientName {
            get {
                return this.clientNameField;
            }
            set {
                this.clientNameField = value;
            }
        }
        
        /// <remarks/>
        public FirmNameType BusinessName {
            get {
                return this.businessNameField;
            }
            set {
                this.businessNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("PrintedName", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class FirmNameType : NameType {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute("SignatureSection", Namespace="http://www.cra-arc.gc.ca/xmlns/tris/1-0-0", IsNullable=false)]
    public partial class SignatureDetailsType {
        
        private FirmNameType printedNameField;
        
        private string legalRepresentativeSignatureField;
        
        private FormDateType signatureDateField;
        
        /// <remarks/>
        public FirmNameType PrintedName {
            get {
                return this.printedNameField;
            }
            set {
                this.printedNameField = value;
            }
        }

        /// <remarks/>
        public string LegalRepresentativeSignature {
            get {
                return this.legalRepresentativeSignatureField;
            }
            set {
                this.legalRepresentativeSignatureField = value;
            }
        }
        
        /// <remarks/>
        public FormDateType SignatureDate {
            get {
                return this.signatureDateField;
            }
            set {
                this.signatureDateField = value;
            }
        }
    }
}
