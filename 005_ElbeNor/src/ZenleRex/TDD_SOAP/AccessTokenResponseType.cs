namespace ZenleRex.TDD_SOAP
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0")]
    [System.Xml.Serialization.XmlRootAttribute("RefreshTokenResponse", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0", IsNullable=false)]
    public class AccessTokenResponseType {
        
        private int returnCodeField;
        
        private string dataAccessTokenIdentifierField;
        
        private RefreshTokenType refreshTokenField;

        
        public int ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }

        
        public string DataAccessTokenIdentifier {
            get {
                return this.dataAccessTokenIdentifierField;
            }
            set {
                this.dataAccessTokenIdentifierField = value;
            }
        }

        
        public RefreshTokenType RefreshToken {
            get {
                return this.refreshTokenField;
            }
            set {
                this.refreshTokenField = value;
            }
        }
    }
}
