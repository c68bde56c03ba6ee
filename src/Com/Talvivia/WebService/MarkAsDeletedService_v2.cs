namespace Com.Talvivia.WebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MarkAsDeletedService_v2Binding", Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class MarkAsDeletedService_v2 : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public MarkAsDeletedService_v2() {
            this.Url = Com.Talvivia.Util.GlobalApplicationConstants.ServerUrl + "talvivia-ear-talvivia-ejb/MarkAsDeletedFacade_v2" +
                "";
        }

        /// <remarks/>
        public event markAsDeletedCompletedEventHandler markAsDeletedCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("markAsDeletedResponse", Namespace="http://v2.facade.webservices.talvivia.example/")]
        public markAsDeletedResponse markAsDeleted([System.Xml.Serialization.XmlElementAttribute("markAsDeleted", Namespace="http://v2.facade.webservices.talvivia.example/")] markAsDeleted markAsDeleted1) {
            object[] results = this.Invoke("markAsDeleted", new object[] {
                        markAsDeleted1});
            return ((markAsDeletedResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginmarkAsDeleted(markAsDeleted markAsDeleted1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("markAsDeleted", new object[] {
                        markAsDeleted1}, callback, asyncState);
        }

        /// <remarks/>
        public markAsDeletedResponse EndmarkAsDeleted(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((markAsDeletedResponse)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class markAsDeleted {
        
        private headerV2 headerField;
        
        private long messageIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public headerV2 header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long messageId {
            get {
                return this.messageIdField;
            }
            set {
                this.messageIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class markAsDeletedResult {
        
        private bool markDeletedSucessField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool markDeletedSucess {
            get {
                return this.markDeletedSucessField;
            }
            set {
                this.markDeletedSucessField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class markAsDeletedResponse {
        
        private markAsDeletedResult resultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public markAsDeletedResult Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
