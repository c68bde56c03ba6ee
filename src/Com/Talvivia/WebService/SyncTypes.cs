namespace Com.Talvivia.WebService {
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public enum messageType {
        
        /// <remarks/>
        DISCOUNT,
        
        /// <remarks/>
        INFO,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public enum detachOption {
        
        /// <remarks/>
        NONE,
        
        /// <remarks/>
        OTHER_NAME,
        
        /// <remarks/>
        SOMEONE_ELSE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public enum fieldTypeSync {
        
        /// <remarks/>
        DATE,
        
        /// <remarks/>
        STRING,
        
        /// <remarks/>
        INT,
        
        /// <remarks/>
        LONG,
        
        /// <remarks/>
        ENUM_SINGLE,
        
        /// <remarks/>
        BOOLEAN,
        
        /// <remarks/>
        DOUBLE,
        
        /// <remarks/>
        ENUM_MULTIPLE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class syncFieldContent {
        
        private long idField;
        
        private string contentField;
        
        private long fieldDefinitionIdField;
        
        private long cardIdField;
        
        private bool cardIdFieldSpecified;
        
        private long syncHashField;
        
        private bool syncHashFieldSpecified;
        
        private System.DateTime updateDateField;
        
        private bool updateDateFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long fieldDefinitionId {
            get {
                return this.fieldDefinitionIdField;
            }
            set {
                this.fieldDefinitionIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long cardId {
            get {
                return this.cardIdField;
            }
            set {
                this.cardIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cardIdSpecified {
            get {
                return this.cardIdFieldSpecified;
            }
            set {
                this.cardIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long syncHash {
            get {
                return this.syncHashField;
            }
            set {
                this.syncHashField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool syncHashSpecified {
            get {
                return this.syncHashFieldSpecified;
            }
            set {
                this.syncHashFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime updateDate {
            get {
                return this.updateDateField;
            }
            set {
                this.updateDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool updateDateSpecified {
            get {
                return this.updateDateFieldSpecified;
            }
            set {
                this.updateDateFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class syncCard {
        
        private long idField;
        
        private long cardDefinitionIdField;
        
        private string cardNumberField;
        
        private string barcodeNumberField;
        
        private System.DateTime expirationDateField;
        
        private bool expirationDateFieldSpecified;
        
        private long userIdField;
        
        private bool hasBarcodeNumberField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long cardDefinitionId {
            get {
                return this.cardDefinitionIdField;
            }
            set {
                this.cardDefinitionIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cardNumber {
            get {
                return this.cardNumberField;
            }
            set {
                this.cardNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string barcodeNumber {
            get {
                return this.barcodeNumberField;
            }
            set {
                this.barcodeNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime expirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool expirationDateSpecified {
            get {
                return this.expirationDateFieldSpecified;
            }
            set {
                this.expirationDateFieldSpecified = value;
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
        public bool hasBarcodeNumber {
            get {
                return this.hasBarcodeNumberField;
            }
            set {
                this.hasBarcodeNumberField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class syncCardOut {
        
        private syncCard syncCardField;
        
        private long originalIdField;
        
        private string errorMessageField;
        
        private string urlBarCodeImageField;
        
        private string cardSecondNameField;
        
        private bool readOnlyField;
        
        private bool sharedCardField;
        
        private bool sharingCardField;
        
        private bool isDetachedField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public syncCard syncCard {
            get {
                return this.syncCardField;
            }
            set {
                this.syncCardField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long originalId {
            get {
                return this.originalIdField;
            }
            set {
                this.originalIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string errorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string urlBarCodeImage {
            get {
                return this.urlBarCodeImageField;
            }
            set {
                this.urlBarCodeImageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cardSecondName {
            get {
                return this.cardSecondNameField;
            }
            set {
                this.cardSecondNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool readOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool sharedCard {
            get {
                return this.sharedCardField;
            }
            set {
                this.sharedCardField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool sharingCard {
            get {
                return this.sharingCardField;
            }
            set {
                this.sharingCardField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isDetached {
            get {
                return this.isDetachedField;
            }
            set {
                this.isDetachedField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class syncPrivateCardOut {
        
        private long cardIdField;
        
        private long newLoyaltyIdField;
        
        private string errorMessageField;
        
        private string urlBarCodeImageField;
        
        private string imageUrlField;
        
        private string cardNumberField;
        
        private string barcodeNumberField;
        
        private string descriptionField;
        
        private string merchantNameField;
        
        private string programNameField;
        
        private long userdIdField;
        
        private bool hasBarcodeNumberField;
        
        private long countryidField;
        
        private bool countryidFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long cardId {
            get {
                return this.cardIdField;
            }
            set {
                this.cardIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long newLoyaltyId {
            get {
                return this.newLoyaltyIdField;
            }
            set {
                this.newLoyaltyIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string errorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string urlBarCodeImage {
            get {
                return this.urlBarCodeImageField;
            }
            set {
                this.urlBarCodeImageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imageUrl {
            get {
                return this.imageUrlField;
            }
            set {
                this.imageUrlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cardNumber {
            get {
                return this.cardNumberField;
            }
            set {
                this.cardNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string barcodeNumber {
            get {
                return this.barcodeNumberField;
            }
            set {
                this.barcodeNumberField = value;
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
        public string merchantName {
            get {
                return this.merchantNameField;
            }
            set {
                this.merchantNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string programName {
            get {
                return this.programNameField;
            }
            set {
                this.programNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long userdId {
            get {
                return this.userdIdField;
            }
            set {
                this.userdIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool hasBarcodeNumber {
            get {
                return this.hasBarcodeNumberField;
            }
            set {
                this.hasBarcodeNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long countryid {
            get {
                return this.countryidField;
            }
            set {
                this.countryidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool countryidSpecified {
            get {
                return this.countryidFieldSpecified;
            }
            set {
                this.countryidFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class cardSync {
        
        private System.Nullable<long>[] serverRemoveCardsField;
        
        private syncCardOut[] responseUpdateCardsField;
        
        private syncCardOut[] responseNewCardsField;
        
        private syncCardOut[] serverUpdateCardsField;
        
        private syncCardOut[] serverNewCardsField;
        
        private syncFieldContent[] fieldContentsField;
        
        private System.Nullable<long>[] serverRemoveNewLoyaltyCardField;
        
        private syncPrivateCardOut[] responseUpdateNewLoyaltyCardField;
        
        private syncPrivateCardOut[] serverUpdateNewLoyaltyCardField;
        
        private syncPrivateCardOut[] serverNewNewLoyaltyCardField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("serverRemoveCards", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<long>[] serverRemoveCards {
            get {
                return this.serverRemoveCardsField;
            }
            set {
                this.serverRemoveCardsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("responseUpdateCards", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncCardOut[] responseUpdateCards {
            get {
                return this.responseUpdateCardsField;
            }
            set {
                this.responseUpdateCardsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("responseNewCards", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncCardOut[] responseNewCards {
            get {
                return this.responseNewCardsField;
            }
            set {
                this.responseNewCardsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("serverUpdateCards", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncCardOut[] serverUpdateCards {
            get {
                return this.serverUpdateCardsField;
            }
            set {
                this.serverUpdateCardsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("serverNewCards", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncCardOut[] serverNewCards {
            get {
                return this.serverNewCardsField;
            }
            set {
                this.serverNewCardsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fieldContents", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncFieldContent[] fieldContents {
            get {
                return this.fieldContentsField;
            }
            set {
                this.fieldContentsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("serverRemoveNewLoyaltyCard", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<long>[] serverRemoveNewLoyaltyCard {
            get {
                return this.serverRemoveNewLoyaltyCardField;
            }
            set {
                this.serverRemoveNewLoyaltyCardField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("responseUpdateNewLoyaltyCard", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncPrivateCardOut[] responseUpdateNewLoyaltyCard {
            get {
                return this.responseUpdateNewLoyaltyCardField;
            }
            set {
                this.responseUpdateNewLoyaltyCardField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("serverUpdateNewLoyaltyCard", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncPrivateCardOut[] serverUpdateNewLoyaltyCard {
            get {
                return this.serverUpdateNewLoyaltyCardField;
            }
            set {
                this.serverUpdateNewLoyaltyCardField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("serverNewNewLoyaltyCard", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncPrivateCardOut[] serverNewNewLoyaltyCard {
            get {
                return this.serverNewNewLoyaltyCardField;
            }
            set {
                this.serverNewNewLoyaltyCardField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class messageSync {
        
        private syncMessage[] newMessagesField;
        
        private System.Nullable<long>[] deletedMessagesField;
        
        private System.Nullable<long>[] readMessagesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("newMessages", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncMessage[] newMessages {
            get {
                return this.newMessagesField;
            }
            set {
                this.newMessagesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("deletedMessages", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<long>[] deletedMessages {
            get {
                return this.deletedMessagesField;
            }
            set {
                this.deletedMessagesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("readMessages", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<long>[] readMessages {
            get {
                return this.readMessagesField;
            }
            set {
                this.readMessagesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class categoriesSync {
        
        private syncCategories[] newCategoriesField;
        
        private syncCategories[] updateCategoriesField;
        
        private System.Nullable<long>[] removeCategoriesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("newCategories", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncCategories[] newCategories {
            get {
                return this.newCategoriesField;
            }
            set {
                this.newCategoriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("updateCategories", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncCategories[] updateCategories {
            get {
                return this.updateCategoriesField;
            }
            set {
                this.updateCategoriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("removeCategories", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<long>[] removeCategories {
            get {
                return this.removeCategoriesField;
            }
            set {
                this.removeCategoriesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class syncCategories {
        
        private long idField;
        
        private string nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class fieldDefinitionSync {
        
        private syncFieldDefinition[] createFieldDefinitionField;
        
        private syncFieldDefinition[] updateFieldDefinitionField;
        
        private System.Nullable<long>[] removeFieldDefinitionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("createFieldDefinition", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncFieldDefinition[] createFieldDefinition {
            get {
                return this.createFieldDefinitionField;
            }
            set {
                this.createFieldDefinitionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("updateFieldDefinition", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncFieldDefinition[] updateFieldDefinition {
            get {
                return this.updateFieldDefinitionField;
            }
            set {
                this.updateFieldDefinitionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("removeFieldDefinition", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<long>[] removeFieldDefinition {
            get {
                return this.removeFieldDefinitionField;
            }
            set {
                this.removeFieldDefinitionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class syncFieldDefinition {
        
        private long idField;
        
        private string nameField;
        
        private fieldTypeSync fieldTypeField;
        
        private bool fieldTypeFieldSpecified;
        
        private string[] optionsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public fieldTypeSync fieldType {
            get {
                return this.fieldTypeField;
            }
            set {
                this.fieldTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fieldTypeSpecified {
            get {
                return this.fieldTypeFieldSpecified;
            }
            set {
                this.fieldTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("options", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public string[] options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class cardDefinitionSync {
        
        private syncCardDefinition[] newCardDefinitionField;
        
        private syncCardDefinition[] updateCardDefinitionField;
        
        private System.Nullable<long>[] removeCardDefinitionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("newCardDefinition", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncCardDefinition[] newCardDefinition {
            get {
                return this.newCardDefinitionField;
            }
            set {
                this.newCardDefinitionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("updateCardDefinition", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncCardDefinition[] updateCardDefinition {
            get {
                return this.updateCardDefinitionField;
            }
            set {
                this.updateCardDefinitionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("removeCardDefinition", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<long>[] removeCardDefinition {
            get {
                return this.removeCardDefinitionField;
            }
            set {
                this.removeCardDefinitionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class syncCardDefinition {
        
        private long idField;
        
        private string programNameField;
        
        private string descriptionField;
        
        private string descriptionLinkField;
        
        private string merchantNameField;
        
        private string extraInfoField;
        
        private string keywordsField;
        
        private string imageUrlField;
        
        private long countryIdField;
        
        private bool talviviaField;
        
        private bool hideNumberField;
        
        private bool hideExpirationDateField;
        
        private bool hiddenField;
        
        private bool hasBarcodeNumberField;
        
        private int rankingField;
        
        private System.Nullable<long>[] categoriesField;
        
        private System.Nullable<long>[] fieldDefinitionIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string programName {
            get {
                return this.programNameField;
            }
            set {
                this.programNameField = value;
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
        public string descriptionLink {
            get {
                return this.descriptionLinkField;
            }
            set {
                this.descriptionLinkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string merchantName {
            get {
                return this.merchantNameField;
            }
            set {
                this.merchantNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string extraInfo {
            get {
                return this.extraInfoField;
            }
            set {
                this.extraInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string keywords {
            get {
                return this.keywordsField;
            }
            set {
                this.keywordsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imageUrl {
            get {
                return this.imageUrlField;
            }
            set {
                this.imageUrlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long countryId {
            get {
                return this.countryIdField;
            }
            set {
                this.countryIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool talvivia {
            get {
                return this.talviviaField;
            }
            set {
                this.talviviaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool hideNumber {
            get {
                return this.hideNumberField;
            }
            set {
                this.hideNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool hideExpirationDate {
            get {
                return this.hideExpirationDateField;
            }
            set {
                this.hideExpirationDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool hidden {
            get {
                return this.hiddenField;
            }
            set {
                this.hiddenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool hasBarcodeNumber {
            get {
                return this.hasBarcodeNumberField;
            }
            set {
                this.hasBarcodeNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ranking {
            get {
                return this.rankingField;
            }
            set {
                this.rankingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("categories", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<long>[] categories {
            get {
                return this.categoriesField;
            }
            set {
                this.categoriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fieldDefinitionId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<long>[] fieldDefinitionId {
            get {
                return this.fieldDefinitionIdField;
            }
            set {
                this.fieldDefinitionIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    public partial class generateResponse {
        
        private generateBarcodeResponse ResultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public generateBarcodeResponse Result {
            get {
                return this.ResultField;
            }
            set {
                this.ResultField = value;
            }
        }
    }
}
