using System;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Web.Services;

namespace Com.Talvivia.WebService {
        
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="InviteService_v2Binding", Namespace="http://v2.facade.webservices.talvivia.example/")]
    public partial class InviteService_v2 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event inviteFriendsCompletedEventHandler inviteFriendsCompleted;
        
        /// <remarks/>
        public InviteService_v2() {
            this.Url = Com.Talvivia.Util.GlobalApplicationConstants.ServerUrl + "talvivia-ear-talvivia-ejb/InviteFacade_v2";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("inviteFriendsResponse", Namespace="http://v2.facade.webservices.talvivia.example/")]
        public inviteFriendsResponse inviteFriends([System.Xml.Serialization.XmlElementAttribute("inviteFriends", Namespace="http://v2.facade.webservices.talvivia.example/")] inviteFriends inviteFriends1) {
            object[] results = this.Invoke("inviteFriends", new object[] {
                        inviteFriends1});
            return ((inviteFriendsResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegininviteFriends(inviteFriends inviteFriends1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("inviteFriends", new object[] {
                        inviteFriends1}, callback, asyncState);
        }
        
        /// <remarks/>
        public inviteFriendsResponse EndinviteFriends(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((inviteFriendsResponse)(results[0]));
        }
    }
}
