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
    [System.Web.Services.WebServiceBindingAttribute(Name="MarkAsReadService_v2Binding", Namespace="http://v2.facade.webservices.talvivia.example/")]
    public class MarkAsReadService_v2 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public MarkAsReadService_v2() {
            this.Url = Com.Talvivia.Util.GlobalApplicationConstants.ServerUrl + "talvivia-ear-talvivia-ejb/MarkAsReadFacade_v2";
        }

		/// <remarks/>
		public event markAsReadCompletedEventHandler markAsReadCompleted;

		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
		[return: System.Xml.Serialization.XmlElementAttribute("markAsReadResponse", Namespace="http://v2.facade.webservices.talvivia.example/")]
		public markAsReadResponse markAsRead([System.Xml.Serialization.XmlElementAttribute("markAsRead", Namespace="http://v2.facade.webservices.talvivia.example/")] markAsRead markAsRead1) {
			object[] results = this.Invoke("markAsRead", new object[] {
						markAsRead1});
			return ((markAsReadResponse)(results[0]));
		}

        /// <remarks/>
        public System.IAsyncResult BeginmarkAsRead(markAsRead markAsRead1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("markAsRead", new object[] {
                        markAsRead1}, callback, asyncState);
        }
        
        /// <remarks/>
        public markAsReadResponse EndmarkAsRead(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((markAsReadResponse)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.example/")]
	public class markAsRead {
        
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
	public class markAsReadResult {
        
        private bool readMarkSucessField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool readMarkSucess {
            get {
                return this.readMarkSucessField;
            }
            set {
                this.readMarkSucessField = value;
            }
        }
    }
    
    /// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.example/")]
	public class markAsReadResponse {
        
        private markAsReadResult resultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public markAsReadResult Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
