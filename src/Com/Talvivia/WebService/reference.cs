namespace Com.Talvivia.WebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class loginUserResponse {
        
        private loginUserResult resultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public loginUserResult Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    public class loginUserResult {
        
        private string mobileSessionField;
        
        private long userIdField;
        
        private string internalSessionPasswordField;
        
        private long userCountryIdField;
        
        private bool userCountryIdFieldSpecified;
        
        private resultCommon commonField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mobileSession {
            get {
                return this.mobileSessionField;
            }
            set {
                this.mobileSessionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string internalSessionPassword {
            get {
                return this.internalSessionPasswordField;
            }
            set {
                this.internalSessionPasswordField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long userCountryId {
            get {
                return this.userCountryIdField;
            }
            set {
                this.userCountryIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool userCountryIdSpecified {
            get {
                return this.userCountryIdFieldSpecified;
            }
            set {
                this.userCountryIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public resultCommon common {
            get {
                return this.commonField;
            }
            set {
                this.commonField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    public class resultCommon {
        
        private bool operationResultField;
        
        private string titleField;
        
        private string descriptionField;
        
        private bool updateRequiredField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool operationResult {
            get {
                return this.operationResultField;
            }
            set {
                this.operationResultField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool updateRequired {
            get {
                return this.updateRequiredField;
            }
            set {
                this.updateRequiredField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BarcodeGenerator_v2Binding", Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class BarcodeGenerator_v2 : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public BarcodeGenerator_v2() {
            this.Url = Com.Talvivia.Util.GlobalApplicationConstants.ServerUrl + "talvivia-ear-talvivia-ejb/BarcodeGeneratorFacade_v2";
        }

        /// <remarks/>
        public event generateCompletedEventHandler generateCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("generateResponse", Namespace="http://v2.facade.webservices.talvivia.com/")]
        public generateResponse generate([System.Xml.Serialization.XmlElementAttribute("generate", Namespace="http://v2.facade.webservices.talvivia.com/")] generate generate1) {
            object[] results = this.Invoke("generate", new object[] {
                        generate1});
            return ((generateResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult Begingenerate(generate generate1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("generate", new object[] {
                        generate1}, callback, asyncState);
        }
        
        /// <remarks/>
        public generateResponse Endgenerate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((generateResponse)(results[0]));
        }
    }

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class generate {
        
        private long[] cardIdField;
        
        private long[] cardDefinitionField;
        
        private string[] numberField;
        
        private int dpiField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cardId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] cardId {
            get {
                return this.cardIdField;
            }
            set {
                this.cardIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cardDefinition", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] cardDefinition {
            get {
                return this.cardDefinitionField;
            }
            set {
                this.cardDefinitionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int dpi {
            get {
                return this.dpiField;
            }
            set {
                this.dpiField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class generateBarcodeResponse {
        
        private System.Nullable<long>[] cardIdField;
        
        private string[] imageUrlField;
        
        private System.Nullable<bool>[] hasBarcodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cardId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<long>[] cardId {
            get {
                return this.cardIdField;
            }
            set {
                this.cardIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("imageUrl", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public string[] imageUrl {
            get {
                return this.imageUrlField;
            }
            set {
                this.imageUrlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hasBarcode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<bool>[] hasBarcode {
            get {
                return this.hasBarcodeField;
            }
            set {
                this.hasBarcodeField = value;
            }
        }
    }
}
