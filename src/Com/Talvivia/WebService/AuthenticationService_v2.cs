using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;

namespace Com.Talvivia.WebService {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AuthenticationService_v2Binding", Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class AuthenticationService_v2 : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public AuthenticationService_v2() {
            this.Url = Com.Talvivia.Util.GlobalApplicationConstants.ServerUrl + "talvivia-ear-talvivia-ejb/AuthenticationFacade_v2";
        }

        /// <remarks/>
        public event loginUserCompletedEventHandler loginUserCompleted;

        /// <remarks/>
        public event registerCompletedEventHandler registerCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("loginUserResponse", Namespace="http://v2.facade.webservices.talvivia.com/")]
        public loginUserResponse loginUser([System.Xml.Serialization.XmlElementAttribute("loginUser", Namespace="http://v2.facade.webservices.talvivia.com/")] loginUser loginUser1) {
            object[] results = this.Invoke("loginUser", new object[] {
                        loginUser1});
            return ((loginUserResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginloginUser(loginUser loginUser1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("loginUser", new object[] {
                        loginUser1}, callback, asyncState);
        }

        /// <remarks/>
        public loginUserResponse EndloginUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((loginUserResponse)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("registerResponse", Namespace="http://v2.facade.webservices.talvivia.com/")]
        public registerResponse register([System.Xml.Serialization.XmlElementAttribute("register", Namespace="http://v2.facade.webservices.talvivia.com/")] register register1) {
            object[] results = this.Invoke("register", new object[] {
                        register1});
            return ((registerResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult Beginregister(register register1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("register", new object[] {
                        register1}, callback, asyncState);
        }

        /// <remarks/>
        public registerResponse Endregister(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((registerResponse)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class loginUser {
        
        private headerV2 headerField;
        
        private string usernameField;
        
        private string passwordMd5Field;
        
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
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string passwordMd5 {
            get {
                return this.passwordMd5Field;
            }
            set {
                this.passwordMd5Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class registerUserResult {
        private long userIdField;
        
        private string mobileSessionField;
        
        private string internalSessionPasswordField;
        
        private resultCommon commonField;
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class registerResponse {
         private registerUserResult resultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public registerUserResult Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class register {
        
        private headerV2 headerField;
        
        private string usernameField;
        
        private string passwordMd5Field;
        
        private long countryField;
        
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
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string passwordMd5 {
            get {
                return this.passwordMd5Field;
            }
            set {
                this.passwordMd5Field = value;
            }
        }
		
	    /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
    }
}
#pragma warning restore 1591
