using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Talvivia.WebService {
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://v2.facade.webservices.talvivia.com/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class syncCardIn {
        
        private syncCard syncCardField;
        
        private System.DateTime updateDateField;
        
        private bool updateDateFieldSpecified;
        
        private detachOption detachField;
        
        private bool detachFieldSpecified;
        
        private long syncHashField;
        
        private bool syncHashFieldSpecified;
        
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public detachOption detach {
            get {
                return this.detachField;
            }
            set {
                this.detachField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool detachSpecified {
            get {
                return this.detachFieldSpecified;
            }
            set {
                this.detachFieldSpecified = value;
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
    }
}
