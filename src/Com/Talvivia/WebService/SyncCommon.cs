using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Talvivia.WebService {
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class syncCountry {
        
        private bool countryHasCardsField;
        
        private long idField;
        
        private bool internationalField;
        
        private string nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool countryHasCards {
            get {
                return this.countryHasCardsField;
            }
            set {
                this.countryHasCardsField = value;
            }
        }
        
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
        public bool international {
            get {
                return this.internationalField;
            }
            set {
                this.internationalField = value;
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
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class syncResult {
        
        private countrySync countriesField;
        
        private categoriesSync categoriesField;
        
        private cardDefinitionSync cardsDefinitionField;
        
        private fieldDefinitionSync fieldsDefinitionField;
        
        private cardSync cardsField;
        
        private messageSync messagesField;
        
        private System.DateTime syncDateUTCField;
        
        private bool syncDateUTCFieldSpecified;
        
        private resultCommon commonField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public countrySync countries {
            get {
                return this.countriesField;
            }
            set {
                this.countriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public categoriesSync categories {
            get {
                return this.categoriesField;
            }
            set {
                this.categoriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public cardDefinitionSync cardsDefinition {
            get {
                return this.cardsDefinitionField;
            }
            set {
                this.cardsDefinitionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public fieldDefinitionSync fieldsDefinition {
            get {
                return this.fieldsDefinitionField;
            }
            set {
                this.fieldsDefinitionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public cardSync cards {
            get {
                return this.cardsField;
            }
            set {
                this.cardsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public messageSync messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime syncDateUTC {
            get {
                return this.syncDateUTCField;
            }
            set {
                this.syncDateUTCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool syncDateUTCSpecified {
            get {
                return this.syncDateUTCFieldSpecified;
            }
            set {
                this.syncDateUTCFieldSpecified = value;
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
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class countrySync {
        
        private syncCountry[] updateCountriesField;
        
        private syncCountry[] createCountriesField;
        
        private System.Nullable<long>[] removeCountriesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("updateCountries", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncCountry[] updateCountries {
            get {
                return this.updateCountriesField;
            }
            set {
                this.updateCountriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("createCountries", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public syncCountry[] createCountries {
            get {
                return this.createCountriesField;
            }
            set {
                this.createCountriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("removeCountries", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<long>[] removeCountries {
            get {
                return this.removeCountriesField;
            }
            set {
                this.removeCountriesField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class runSyncronizationResponse {
        
        private syncResult resultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public syncResult Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
