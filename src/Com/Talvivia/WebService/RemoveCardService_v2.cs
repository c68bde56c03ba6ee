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
    [System.Web.Services.WebServiceBindingAttribute(Name="RemoveCardService_v2Binding", Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class RemoveCardService_v2 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public RemoveCardService_v2() {
            this.Url = Com.Talvivia.Util.GlobalApplicationConstants.ServerUrl + "talvivia-ear-talvivia-ejb/RemoveCardFacade_v2";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("removeCardResponse", Namespace="http://v2.facade.webservices.talvivia.example/")]
        public removeCardResponse removeCard([System.Xml.Serialization.XmlElementAttribute("removeCard", Namespace="http://v2.facade.webservices.talvivia.example/")] removeCard removeCard1) {
            object[] results = this.Invoke("removeCard", new object[] {
                        removeCard1});
            return ((removeCardResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginremoveCard(removeCard removeCard1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("removeCard", new object[] {
                        removeCard1}, callback, asyncState);
        }
        
        /// <remarks/>
        public removeCardResponse EndremoveCard(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((removeCardResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("removeSharesAndCardResponse", Namespace="http://v2.facade.webservices.talvivia.example/")]
        public removeSharesAndCardResponse removeSharesAndCard([System.Xml.Serialization.XmlElementAttribute("removeSharesAndCard", Namespace="http://v2.facade.webservices.talvivia.example/")] removeSharesAndCard removeSharesAndCard1) {
            object[] results = this.Invoke("removeSharesAndCard", new object[] {
                        removeSharesAndCard1});
            return ((removeSharesAndCardResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginremoveSharesAndCard(removeSharesAndCard removeSharesAndCard1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("removeSharesAndCard", new object[] {
                        removeSharesAndCard1}, callback, asyncState);
        }
        
        /// <remarks/>
        public removeSharesAndCardResponse EndremoveSharesAndCard(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((removeSharesAndCardResponse)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class removeCard {
        
        private headerV2 headerField;
        
        private long cardField;
        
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
        public long card {
            get {
                return this.cardField;
            }
            set {
                this.cardField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class removeCardResult {
        
        private bool cardSharedField;
        
        private resultCommon commonField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool cardShared {
            get {
                return this.cardSharedField;
            }
            set {
                this.cardSharedField = value;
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class removeCardResponse {
        
        private removeCardResult ResultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public removeCardResult Result {
            get {
                return this.ResultField;
            }
            set {
                this.ResultField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class removeSharesAndCard {
        
        private headerV2 headerField;
        
        private long cardField;
        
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
        public long card {
            get {
                return this.cardField;
            }
            set {
                this.cardField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class removeSharesAndCardResult {
        
        private resultCommon commonField;
        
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class removeSharesAndCardResponse {
        
        private removeSharesAndCardResult ResultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public removeSharesAndCardResult Result {
            get {
                return this.ResultField;
            }
            set {
                this.ResultField = value;
            }
        }
    }
}
