using System;
using System.Collections.Generic;
using SolvaNor;
using SolvaNor.Attributes;
using FenreLix;

namespace SolvaNor
{
    /// <summary>
    /// A card definition that carries every optional field. Its four extra columns are added to
    /// those of the base class.
    /// </summary>
    public class CardDefinitionFull : CardDefinitionAbstract
    {

        #region CardDefinitionFull Fields


        [TableColumn]
        public String carddefinitionfullExtraInfo;

        [TableColumn]
        public String carddefinitionfullDescriptionLink;

        [TableColumn]
        public Boolean carddefinitionfullHideNumber;

        [TableColumn]
        public Boolean carddefinitionfullHideExpirationDate;

        #endregion

        #region Constructors

        /// <summary>
        /// CardDefinitionFull default constructor.
        /// </summary>
        public CardDefinitionFull() : base() 
        {
            this.carddefinitionfullExtraInfo = null;
            this.carddefinitionfullDescriptionLink = null;
            this.carddefinitionfullHideNumber = false;
            this.carddefinitionfullHideExpirationDate = false;
        }

        /// <summary>
        /// CardDefinitionFull constructor for foreign keys.
        /// </summary>
        /// <param name="countryId">The country id for this card definition.</param>
        /// <param name="imageId">The image id for this card definition.</param>
        /// <param name="extraInfo">extraInfo field.</param>
        /// <param name="descriptionLink">descriptionLink field.</param>
        /// <param name="hideNumber">hideNumber field.</param>
        /// <param name="hideExpirationDate">hideExpirationDate field.</param>
        public CardDefinitionFull(long? countryId, long? imageId, String extraInfo, 
            String descriptionLink, Boolean hideNumber, Boolean hideExpirationDate, 
            String programName, String description, String merchantName, Boolean hasBarcodeNumber) 
            : this (0,programName, description, countryId, imageId, extraInfo, 
            descriptionLink, hideNumber, hideExpirationDate, merchantName, hasBarcodeNumber) {}

        /// <summary>
        /// CardDefinitionFull constructor.
        /// </summary>
        /// <param name="id">absId field.</param>
        /// <param name="countryId">The country id for this card definition.</param>
        /// <param name="imageId">The image id for this card definition.</param>
        /// <param name="extraInfo">extraInfo field.</param>
        /// <param name="descriptionLink">descriptionLink field.</param>
        /// <param name="hideNumber">hideNumber field.</param>
        /// <param name="hideExpirationDate">hideExpirationDate field.</param>
        public CardDefinitionFull(long id, String programName, String description, 
            long? countryId, long? imageId, String extraInfo, String descriptionLink, 
            Boolean hideNumber, Boolean hideExpirationDate, String merchantName, 
            Boolean hasBarcodeNumber)
                : base(id, programName, description, countryId, imageId, merchantName, hasBarcodeNumber)
        {
            this.carddefinitionfullExtraInfo = extraInfo;
            this.carddefinitionfullDescriptionLink = descriptionLink;
            this.carddefinitionfullHideNumber = hideNumber;
            this.carddefinitionfullHideExpirationDate = hideExpirationDate;
        }

        #endregion

        /// <summary>
        /// This method sets this CardDefinitionFull object to be like 
        /// the same like the given other object.
        /// </summary>
        /// <param name="cardDefinitionFull">
        /// The object to copy the attributes from.
        /// </param>
        public void SetValue(CardDefinitionFull cardDefinitionFull)
        {
            // Copies the id as well, so a later Update through INSERT OR REPLACE overwrites the
            // row of the source object.
            this.carddefinitionabstractId = cardDefinitionFull.Id;
            modifyAbstractCardDefinitionFields(cardDefinitionFull);

            modifyNonAbstractCardDefinitionFields(cardDefinitionFull);
        }

        #region CardDefinitionAbstract and IOrmEntity methods overridden

        public override List<FieldDefinition> GetCardDefinitionFieldDefinitions()
        {
            // The lookup uses this object's id, so an unsaved definition with id 0 is queried with
            // 0.
            return FieldDefinition.GetFieldDefinitionsFromCardDefinition(this.Id);
        }

        #region Generic Fields Overridden
        /// <summary>
        /// Gets or sets the full extra info to be sent in the card definition.
        /// When this value is sent in a card definition, it is very likely
        /// to have more than one extra information string with regarding
        /// action types to be taken. 
        /// </summary>
        public override String ExtraInfo
        {
            get { return this.carddefinitionfullExtraInfo; }
            set { this.carddefinitionfullExtraInfo = value; }
        }

        public override String DescriptionLink
        {
            get { return this.carddefinitionfullDescriptionLink; }
            set { this.carddefinitionfullDescriptionLink = value; }
        }

        public override Boolean HideNumber
        {
            get { return this.carddefinitionfullHideNumber; }
            set { this.carddefinitionfullHideNumber = value; }
        }

        public override Boolean HideExpirationDate
        {
            get { return this.carddefinitionfullHideExpirationDate; }
            set { this.carddefinitionfullHideExpirationDate = value; }
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Modifies the CardDefinitionAbstract fields with a given
        /// CardDefinitionFull object.
        /// </summary>
        /// <param name="cardDefinitionFull">
        /// The cardDefinitionFull object.
        /// </param>
        private void modifyAbstractCardDefinitionFields(CardDefinitionFull cardDefinitionFull)
        {
            this.carddefinitionabstractProgramName = cardDefinitionFull.carddefinitionabstractProgramName;
            this.carddefinitionabstractDescription = cardDefinitionFull.carddefinitionabstractDescription;
            this.carddefinitionabstractCountryId = cardDefinitionFull.carddefinitionabstractCountryId;
            // Only the image id is copied. Both objects then refer to the same Image record.
            this.carddefinitionabstractImage = cardDefinitionFull.carddefinitionabstractImage;
            this.carddefinitionabstractMerchantName = cardDefinitionFull.carddefinitionabstractMerchantName;
            this.carddefinitionabstractHasBarcodeNumber = cardDefinitionFull.carddefinitionabstractHasBarcodeNumber;
        }

        /// <summary>
        /// Modifies the CardDefinitionFull fields with a given
        /// CardDefinitionFull object.
        /// </summary>
        /// <param name="cardDefinitionFull">
        /// The cardDefinitionFull object.
        /// </param>
        private void modifyNonAbstractCardDefinitionFields(CardDefinitionFull cardDefinitionFull)
        {
            this.carddefinitionfullExtraInfo = cardDefinitionFull.carddefinitionfullExtraInfo;
            this.carddefinitionfullDescriptionLink = cardDefinitionFull.carddefinitionfullDescriptionLink;
            this.carddefinitionfullHideNumber = cardDefinitionFull.carddefinitionfullHideNumber;
            this.carddefinitionfullHideExpirationDate = cardDefinitionFull.carddefinitionfullHideExpirationDate;
        }

        #endregion

    }
}
