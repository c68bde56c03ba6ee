using System;
using Com.Talvivia.Util;
using System.Globalization;

namespace SolvaNor
{
    /// <summary>
    /// Wraps one detail of a card. It is either backed by a FieldDefinition and FieldContent, or it
    /// is a special detail with no FieldContent whose value lives directly on the Card.
    /// </summary>
    public class CardDetail
    {
        /// <summary>
        /// Field definition id that marks the name field.
        /// </summary>
        private const long NAME_FIELD_DEFINITION_ID = 494950L;

        private String detailName;
        private String detailValue;
        private String[] detailOptions;
        private int? detailEnumIndex;
        private bool isAttachedNameField;
        private bool isDetailUpdated;

        private DetailTypes detailType;
        private SpecialDetailType specialDetailType;

        private FieldContent fieldContent;
        private FieldDefinition fieldDefinition;
        private Card card;
        private CardDefinitionAbstract cardDefinition;

        public enum DetailTypes { DATE, STRING, NUMERIC, ENUM_SINGLE, BOOLEAN, ENUM_MULTIPLE };
        public enum SpecialDetailType
        { 
            CARD_NUMBER, //Is to store follow( CARD_NUMBER ) number as [001234]. Leading zeros are taking into account. digits only
            BARCODE_NUMBER, //It is a code like [afjk2fds] Any symbols
            EXPIRATION_DATE 
        };

        /// <summary>
        /// Builds a special detail: the FieldContent stays null, so edits go to the card's own
        /// number, barcode or expiry fields.
        /// </summary>
        public CardDetail( String detailName, String detailValue, DetailTypes detailType, Card card, CardDefinitionAbstract cardDefinition, SpecialDetailType specialDetailType ) {
            this.detailName = detailName;
            this.detailValue = detailValue;
            this.detailType = detailType;
            this.detailOptions = null;
            this.detailEnumIndex = -1;
            this.isAttachedNameField = false;
            this.specialDetailType = specialDetailType;
            this.isDetailUpdated = false;

            this.fieldContent = null;
            this.fieldDefinition = null;
            this.card = card;
            this.cardDefinition = cardDefinition;
        }

        public CardDetail(FieldDefinition fieldDefinition, FieldContent fieldContent, Card card) : this(fieldDefinition, fieldContent, card, false){
        }

        public CardDetail( FieldDefinition fieldDefinition, FieldContent fieldContent, Card card, bool isDetailToBeMarkedAsUpdated) {
            this.fieldContent = fieldContent;
            this.fieldDefinition = fieldDefinition;

            // The name field counts as attached only while its content has no card id.
            if ( ( fieldDefinition.fielddefinitionId == NAME_FIELD_DEFINITION_ID ) && !fieldContent.fieldcontentCardId.HasValue ) {
                this.isAttachedNameField = true;
            }
            else {
                this.isAttachedNameField = false;
            }

            this.isDetailUpdated = isDetailToBeMarkedAsUpdated;

            this.detailName = fieldDefinition.fielddefinitionName;
            this.detailValue = fieldContent.GetContent(fieldDefinition);
            this.detailOptions = fieldDefinition.GetOptions();
            this.detailEnumIndex = ( fieldContent.GetIndex(fieldDefinition) );
            // Unknown type codes fall back to STRING.
            this.detailType = Convert( fieldDefinition.fielddefinitionType );

            this.card = card;
            this.cardDefinition = null;
        }

        /// <summary>
        /// When deleting the detail from the card
        /// </summary>
        public void RemoveFromCard() {
            // On ENUM_SINGLE the index setter saves to the database at once, so removal is
            // persisted without PersistDetail.
            this.DetailValue = "";
            this.EnumIndex = null;
        }

        /// <summary>
        /// Tells if the content shouldn't be displayed to the user as handled
        /// </summary>
        /// <returns></returns>
        public bool isHiddenNumber() {
            //If it is special type item like card-number or barcode-number
            if ( fieldContent==null && detailType == DetailTypes.NUMERIC && cardDefinition.HideNumber ){
                return true;
            }

            return false;
        }

        /// <summary>
        /// Once detached it gets a new FieldContent detached from the card and the oldone can be dismissed.
        /// It is used by the edit mode to get a copy of the field content related to the card and detach the oldone to manage it separatly
        /// </summary>
        /// <returns></returns>
        public CardDetail Detach() {
           
            // Only content with no card id is copied, otherwise null is returned. The same detail
            // is returned, now pointing at the copy, and the old FieldContent is left unchanged.
            if (this.fieldContent != null && !fieldContent.fieldcontentCardId.HasValue ) {
                FieldContent newFieldContent = new FieldContent();
                
                newFieldContent.fieldcontentId = NegativeIndexCounter.CurrentIndex();
                newFieldContent.fieldcontentContentString = fieldContent.fieldcontentContentString;
                newFieldContent.fieldcontentFieldDefinitionId = fieldContent.fieldcontentFieldDefinitionId;
                newFieldContent.fieldcontentUpdate = fieldContent.fieldcontentUpdate;
                newFieldContent.fieldcontentUpdateDate = fieldContent.fieldcontentUpdateDate;
                newFieldContent.fieldcontentUserId = fieldContent.fieldcontentUserId;

                // Binding the copy to this card makes a second Detach return null.
                newFieldContent.fieldcontentCardId = this.card.cardId;
                fieldContent = newFieldContent;

                return this;
            }

            return null;
        }

        /// <summary>
        /// Codes 2, 3 and 6 all give NUMERIC. Code 1 and any unlisted code give STRING.
        /// </summary>
        private DetailTypes Convert( int type ) {
            switch ( type ) {
                case (int)FieldDefinition.FieldTypes.DATE:
                return DetailTypes.DATE;

                case (int)FieldDefinition.FieldTypes.INT:
                case (int)FieldDefinition.FieldTypes.LONG:
                case (int)FieldDefinition.FieldTypes.DOUBLE:
                return DetailTypes.NUMERIC;

                case (int)FieldDefinition.FieldTypes.ENUM_SINGLE:
                return DetailTypes.ENUM_SINGLE;

                case (int)FieldDefinition.FieldTypes.BOOLEAN:
                return DetailTypes.BOOLEAN;

                case (int)FieldDefinition.FieldTypes.ENUM_MULTIPLE:
                return DetailTypes.ENUM_MULTIPLE;
            }

            return DetailTypes.STRING;
        }

        private void UpdateDBCard( bool isToSaveUpdateDate){
            Card.UpdateCard(card, isToSaveUpdateDate);
        }

        private void UpdateDBFieldContent() {
            // The card is saved after its field content, with its update date.
            FieldContent.UpdateFieldContent(this.fieldContent);
            UpdateDBCard(true);
        }

        public void PersistDetail() {
            //If it is a field content related to the card. Otherwise it is a card number or barcode number
            if ( fieldContent!=null){
                UpdateDBFieldContent();
            }
            else{
                UpdateDBCard(true);
            }

            // Cleared only after the writes return, so a throwing save leaves the detail marked as
            // updated.
            isDetailUpdated = false;
        }

        #region public

        public String DetailName {
            get {
                return detailName;
            }
        }

        public String DetailValue {
            get {
                return detailValue;
            }
            set {
                String val = value;

                // ENUM_SINGLE values are set through EnumIndex. Here only clearing takes effect,
                // but the detail is still marked updated.
                if ( this.detailType == DetailTypes.ENUM_SINGLE ) {
                    if (string.IsNullOrEmpty(val)) {
                        detailValue = ""; //Remove the value
                    }
                }
                else {

                    if ( fieldContent != null ) {
                        fieldContent.fieldcontentContentString = val;
                        fieldContent.fieldcontentUpdate = true;
                    }
                    else {
                        switch ( this.specialDetailType ) {
                            case SpecialDetailType.CARD_NUMBER:
                                // "0012 34" is stored as "001234". It is kept as text, so leading
                                // zeros survive.
                                val = val.Replace(" ", "");//Remove all spaces
                                card.cardNumber = val;
                                break;

                            case SpecialDetailType.EXPIRATION_DATE:
                                try {
                                    if (!string.IsNullOrEmpty(val)) {
                                        // The invariant culture keeps the month-day-year order
                                        // independent of the device locale.
                                        card.cardExpirationDate = DateTime.ParseExact(val, GlobalApplicationConstants.DateFormat, CultureInfo.InvariantCulture);
                                    } else {
                                        card.cardExpirationDate = null;
                                    }
                                }
                                catch (Exception) {
                                    // An unparsable value clears the stored date instead of
                                    // keeping the previous one.
                                    card.cardExpirationDate = null; /// It is wrong formated or out of range date. We accept only valida dates.
                                }
                                break;

                            case SpecialDetailType.BARCODE_NUMBER:
                                val = val.Replace(" ", "");//Remove all spaces
                                card.cardBarcodeNumber = val;
                                break;
                        }
                    }

                    if ( this.detailType == DetailTypes.ENUM_MULTIPLE ) {
                        // The shown value is read back from the stored content, not taken from the
                        // raw input.
                        this.detailValue = this.fieldContent.GetContent();
                    }
                    else {
                        this.detailValue = val;
                    }
                }

                this.isDetailUpdated = true;
            }
        }

        public int? EnumIndex {
            get {
                return detailEnumIndex;
            }
            set {
                if ( this.detailType == DetailTypes.ENUM_SINGLE ) {
                    // The index is stored as its decimal text, and the shown value is recomputed
                    // from it.
                    fieldContent.fieldcontentContentString = value.ToString();
                    detailEnumIndex = value;
                    detailValue = fieldContent.GetContent();
                    // Saved at once, unlike DetailValue edits, which wait for PersistDetail.
                    UpdateDBFieldContent();
                }

                this.isDetailUpdated = true;
            }
        }

        /// <summary>
        /// It is called when the the card number is of type BARCODE_NUMBER (SpecialDetailType)
        /// or
        /// It is called when the the card number is of type CARD_NUMBER and there is not a BARCODE_NUMBER for the card
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsBarcodeNumber() {
            //It is a card number of regular type
            if (this.fieldContent != null) {
                // Field-backed details are never treated as barcode numbers.
                return false;
            }

            //It is a card number type
            if ( ( this.specialDetailType ).Equals(SpecialDetailType.CARD_NUMBER) ) {

                //if there is a barcode number field definition
                if (cardDefinition.carddefinitionabstractHasBarcodeNumber) {
                    // The card number serves as the barcode only when the card has no barcode
                    // number, neither by definition nor stored.
                    return false;
                }

                //if there is already a barcode number stored with the card
                if (card.cardHasBarcodeNumber) {
                    return false;
                }

                return true;
            }
            else {
                //it is a bar code number type
                if (this.specialDetailType.Equals(SpecialDetailType.BARCODE_NUMBER)) {
                    if (cardDefinition.carddefinitionabstractHasBarcodeNumber) {
                        return true;
                    }

                    if (card.cardHasBarcodeNumber) {
                        return true;
                    }

                    return false;
                }
            }

            return false;
        }

        public bool IsCardNumberOrBarcodeNumber() {
            return ( fieldContent == null &&
                (  specialDetailType == SpecialDetailType.CARD_NUMBER ||
                specialDetailType == SpecialDetailType.BARCODE_NUMBER ) );
        }

        public DetailTypes DetailType {
            get {
                return detailType;
            }
        }

        public String[] DetailOptions {
            get {
                return detailOptions;
            }
        }

        public bool IsAttachedNameField {
            get {
                return isAttachedNameField;
            }
        }

        public bool IsDetailUpdated {
            get {
                // An update counts only if the value is non-empty, except for card and barcode
                // numbers, where clearing also counts.
                return ( ( this.isDetailUpdated ) &&
                    ( this.IsCardNumberOrBarcodeNumber() || !string.IsNullOrEmpty(this.detailValue) )
                    );
            }
        }

        #endregion public
    }
}
