namespace Com.Talvivia.WebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ShareCardService_v2Binding", Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class ShareCardService_v2 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public ShareCardService_v2() {
            this.Url = Com.Talvivia.Util.GlobalApplicationConstants.ServerUrl + "talvivia-ear-talvivia-ejb/ShareFacade_v2";
        }
        
        public event getCardShareListCompletedEventHandler getCardShareListCompleted;
        
        public event isShareCardAvailableCompletedEventHandler isShareCardAvailableCompleted;
        
        public event shareCardCompletedEventHandler shareCardCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("getCardShareListResponse", Namespace="http://v2.facade.webservices.talvivia.com/")]
        public getCardShareListResponse getCardShareList([System.Xml.Serialization.XmlElementAttribute("getCardShareList", Namespace="http://v2.facade.webservices.talvivia.com/")] getCardShareList getCardShareList1) {
            object[] results = this.Invoke("getCardShareList", new object[] {
                        getCardShareList1});
            return ((getCardShareListResponse)(results[0]));
        }
        
        public System.IAsyncResult BegingetCardShareList(getCardShareList getCardShareList1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getCardShareList", new object[] {
                        getCardShareList1}, callback, asyncState);
        }
        
        public getCardShareListResponse EndgetCardShareList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getCardShareListResponse)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("isShareCardAvailableResponse", Namespace="http://v2.facade.webservices.talvivia.com/")]
        public isShareCardAvailableResponse isShareCardAvailable([System.Xml.Serialization.XmlElementAttribute("isShareCardAvailable", Namespace="http://v2.facade.webservices.talvivia.com/")] isShareCardAvailable isShareCardAvailable1) {
            object[] results = this.Invoke("isShareCardAvailable", new object[] {
                        isShareCardAvailable1});
            return ((isShareCardAvailableResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginisShareCardAvailable(isShareCardAvailable isShareCardAvailable1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("isShareCardAvailable", new object[] {
                        isShareCardAvailable1}, callback, asyncState);
        }
        
        public isShareCardAvailableResponse EndisShareCardAvailable(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((isShareCardAvailableResponse)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("shareCardResponse", Namespace="http://v2.facade.webservices.talvivia.com/")]
        public shareCardResponse shareCard([System.Xml.Serialization.XmlElementAttribute("shareCard", Namespace="http://v2.facade.webservices.talvivia.com/")] shareCard shareCard1) {
            object[] results = this.Invoke("shareCard", new object[] {
                        shareCard1});
            return ((shareCardResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginshareCard(shareCard shareCard1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("shareCard", new object[] {
                        shareCard1}, callback, asyncState);
        }
        
        public shareCardResponse EndshareCard(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((shareCardResponse)(results[0]));
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class getCardShareList {
        
        private headerV2 headerField;
        
        private long cardField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public headerV2 header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class shareCardResult {
        
        private System.Nullable<bool>[] individualResultField;
        
        private string[] individualErrorMessageField;
        
        private resultCommon commonField;
        
        [System.Xml.Serialization.XmlElementAttribute("individualResult", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<bool>[] individualResult {
            get {
                return this.individualResultField;
            }
            set {
                this.individualResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("individualErrorMessage", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public string[] individualErrorMessage {
            get {
                return this.individualErrorMessageField;
            }
            set {
                this.individualErrorMessageField = value;
            }
        }
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class shareCardResponse {
        
        private shareCardResult resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public shareCardResult Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class shareCard {
        
        private headerV2 headerField;
        
        private long cardField;
        
        private string[] toShareField;
        
        private long[] toRemoveField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public headerV2 header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long card {
            get {
                return this.cardField;
            }
            set {
                this.cardField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("toShare", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] toShare {
            get {
                return this.toShareField;
            }
            set {
                this.toShareField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("toRemove", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] toRemove {
            get {
                return this.toRemoveField;
            }
            set {
                this.toRemoveField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class isShareCardPossibleResult {
        
        private cardShareInfo[] shareInfoField;
        
        private resultCommon commonField;
        
        [System.Xml.Serialization.XmlElementAttribute("shareInfo", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public cardShareInfo[] shareInfo {
            get {
                return this.shareInfoField;
            }
            set {
                this.shareInfoField = value;
            }
        }
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class cardShareInfo {
        
        private long cardIdField;
        
        private string shareNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long cardId {
            get {
                return this.cardIdField;
            }
            set {
                this.cardIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shareName {
            get {
                return this.shareNameField;
            }
            set {
                this.shareNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class isShareCardAvailableResponse {
        
        private isShareCardPossibleResult resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public isShareCardPossibleResult Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class isShareCardAvailable {
        
        private headerV2 headerField;
        
        private long cardField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public headerV2 header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class shareListResult {
        
        private cardShareInfo[] shareInfoField;
        
        private resultCommon commonField;
        
        [System.Xml.Serialization.XmlElementAttribute("shareInfo", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public cardShareInfo[] shareInfo {
            get {
                return this.shareInfoField;
            }
            set {
                this.shareInfoField = value;
            }
        }
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class getCardShareListResponse {
        
        private shareListResult resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public shareListResult Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
namespace Com.Talvivia.WebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SyncService_v2Binding", Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class SyncService_v2 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public SyncService_v2() {
            this.Url = Com.Talvivia.Util.GlobalApplicationConstants.ServerUrl + "talvivia-ear-talvivia-ejb/SyncServiceFacade_v" +
                "2";
        }
        
        public event runSyncronizationCompletedEventHandler runSyncronizationCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("runSyncronizationResponse", Namespace="http://v2.facade.webservices.talvivia.com/")]
        public runSyncronizationResponse runSyncronization([System.Xml.Serialization.XmlElementAttribute("runSyncronization", Namespace="http://v2.facade.webservices.talvivia.com/")] runSyncronization runSyncronization1) {
            object[] results = this.Invoke("runSyncronization", new object[] {
                        runSyncronization1});
            return ((runSyncronizationResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginrunSyncronization(runSyncronization runSyncronization1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("runSyncronization", new object[] {
                        runSyncronization1}, callback, asyncState);
        }
        
        public runSyncronizationResponse EndrunSyncronization(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((runSyncronizationResponse)(results[0]));
        }
    }
}
namespace Com.Talvivia.WebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class runSyncronization {
        
        private headerV2 headerField;
        
        private long[] countriesField;
        
        private long[] categoriesField;
        
        private long[] cardsDefinitionField;
        
        private long[] fieldsDefinitionField;
        
        private syncCardIn[] newCardsField;
        
        private syncFieldContent[] fieldContentsField;
        
        private long[] fieldContentIdsField;
        
        private syncCardIn[] updateCardsField;
        
        private long[] unchangedCardsIdField;
        
        private long[] cardsUnchangedNewLoyaltyIdField;
        
        private syncPrivateCardIn[] updatedCardsNewLoyaltyField;
        
        private long currentCountryField;
        
        private bool countryChangeField;
        
        private long[] deleteMessagesField;
        
        private long[] readMessagesField;
        
        private long[] otherMessagesField;
        
        private int dpiField;
        
        private int imageWidthField;
        
        private System.DateTime syncDateUTCField;
        
        private bool syncDateUTCFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public headerV2 header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("countries", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] countries {
            get {
                return this.countriesField;
            }
            set {
                this.countriesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("categories", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] categories {
            get {
                return this.categoriesField;
            }
            set {
                this.categoriesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cardsDefinition", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] cardsDefinition {
            get {
                return this.cardsDefinitionField;
            }
            set {
                this.cardsDefinitionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("fieldsDefinition", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] fieldsDefinition {
            get {
                return this.fieldsDefinitionField;
            }
            set {
                this.fieldsDefinitionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("newCards", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public syncCardIn[] newCards {
            get {
                return this.newCardsField;
            }
            set {
                this.newCardsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("fieldContents", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public syncFieldContent[] fieldContents {
            get {
                return this.fieldContentsField;
            }
            set {
                this.fieldContentsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("fieldContentIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] fieldContentIds {
            get {
                return this.fieldContentIdsField;
            }
            set {
                this.fieldContentIdsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("updateCards", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public syncCardIn[] updateCards {
            get {
                return this.updateCardsField;
            }
            set {
                this.updateCardsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("unchangedCardsId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] unchangedCardsId {
            get {
                return this.unchangedCardsIdField;
            }
            set {
                this.unchangedCardsIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cardsUnchangedNewLoyaltyId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] cardsUnchangedNewLoyaltyId {
            get {
                return this.cardsUnchangedNewLoyaltyIdField;
            }
            set {
                this.cardsUnchangedNewLoyaltyIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("updatedCardsNewLoyalty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public syncPrivateCardIn[] updatedCardsNewLoyalty {
            get {
                return this.updatedCardsNewLoyaltyField;
            }
            set {
                this.updatedCardsNewLoyaltyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long currentCountry {
            get {
                return this.currentCountryField;
            }
            set {
                this.currentCountryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool countryChange {
            get {
                return this.countryChangeField;
            }
            set {
                this.countryChangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("deleteMessages", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] deleteMessages {
            get {
                return this.deleteMessagesField;
            }
            set {
                this.deleteMessagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("readMessages", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] readMessages {
            get {
                return this.readMessagesField;
            }
            set {
                this.readMessagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("otherMessages", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long[] otherMessages {
            get {
                return this.otherMessagesField;
            }
            set {
                this.otherMessagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int dpi {
            get {
                return this.dpiField;
            }
            set {
                this.dpiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int imageWidth {
            get {
                return this.imageWidthField;
            }
            set {
                this.imageWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime syncDateUTC {
            get {
                return this.syncDateUTCField;
            }
            set {
                this.syncDateUTCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool syncDateUTCSpecified {
            get {
                return this.syncDateUTCFieldSpecified;
            }
            set {
                this.syncDateUTCFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public class syncMessage {
        
        private long idField;
        
        private long messageCardIdField;
        
        private string messageContentField;
        
        private System.DateTime messageExpirationDateField;
        
        private bool messageExpirationDateFieldSpecified;
        
        private bool messageReadField;
        
        private System.DateTime messageSentDateField;
        
        private bool messageSentDateFieldSpecified;
        
        private string messageSubjectField;
        
        private messageType messageTypeField;
        
        private bool messageTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long messageCardId {
            get {
                return this.messageCardIdField;
            }
            set {
                this.messageCardIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string messageContent {
            get {
                return this.messageContentField;
            }
            set {
                this.messageContentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime messageExpirationDate {
            get {
                return this.messageExpirationDateField;
            }
            set {
                this.messageExpirationDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool messageExpirationDateSpecified {
            get {
                return this.messageExpirationDateFieldSpecified;
            }
            set {
                this.messageExpirationDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool messageRead {
            get {
                return this.messageReadField;
            }
            set {
                this.messageReadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime messageSentDate {
            get {
                return this.messageSentDateField;
            }
            set {
                this.messageSentDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool messageSentDateSpecified {
            get {
                return this.messageSentDateFieldSpecified;
            }
            set {
                this.messageSentDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string messageSubject {
            get {
                return this.messageSubjectField;
            }
            set {
                this.messageSubjectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public messageType messageType {
            get {
                return this.messageTypeField;
            }
            set {
                this.messageTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool messageTypeSpecified {
            get {
                return this.messageTypeFieldSpecified;
            }
            set {
                this.messageTypeFieldSpecified = value;
            }
        }
    }
}
