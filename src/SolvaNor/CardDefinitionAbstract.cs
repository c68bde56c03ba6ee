/*
 * An abstract ORM entity that holds the columns every card definition shares: id, program name,
 * description, country id, image id, merchant name and a barcode flag. Subclasses supply the field
 * definitions and back the four abstract generic properties. The Id property maps the primary-key
 * column, so the ORM can read and write it. Two static helpers take a definition's current image
 * id and a new URL. A non-empty URL updates the existing Image record or creates a new one; the
 * first helper returns the resulting id and the second returns the Image object.
 */
using System;
using System.Collections.Generic;
using SolvaNor;
using SolvaNor.Attributes;
using FenreLix;

namespace SolvaNor
{
    /// <summary>
    /// Each field marked TableColumn becomes a column of this entity's table, and IsIndexed fields
    /// also get an ascending index when the table is created.
    /// </summary>
    public abstract class CardDefinitionAbstract : IOrmEntity
    {
        /// <summary>
        /// A value of 0 means the row is not stored yet: on persist, a primary key of 0 is sent as
        /// NULL so SQLite assigns a new rowid.
        /// </summary>
        [TableColumn(IsPrimaryKey = true)]
        public long carddefinitionabstractId;

        [TableColumn(IsIndexed = true)]
        public String carddefinitionabstractProgramName;

        [TableColumn]
        public String carddefinitionabstractDescription;

        [TableColumn]
        public long? carddefinitionabstractCountryId;
       
        /// <summary>
        /// Holds the id of an Image record, or null when the definition has no image.
        /// </summary>
        [TableColumn]
        public long? carddefinitionabstractImage;

        [TableColumn(IsIndexed = true)]
        public String carddefinitionabstractMerchantName;

        [TableColumn]
        public Boolean carddefinitionabstractHasBarcodeNumber;

        /// <summary>
        /// Sets id 0 and every reference field to null; the ORM's Query&lt;T&gt; needs a
        /// parameterless constructor to build each row.
        /// </summary>
        public CardDefinitionAbstract() 
        {
            this.carddefinitionabstractId = 0;
            this.carddefinitionabstractProgramName = null;
            this.carddefinitionabstractDescription = null;
            this.carddefinitionabstractCountryId = null;
            this.carddefinitionabstractImage = null;
            this.carddefinitionabstractMerchantName = null;
            this.carddefinitionabstractHasBarcodeNumber = false;
        }
        public CardDefinitionAbstract(long id, String programName, String description, long? countryId, long? imageId, String merchantName, Boolean hasBarcodeNumber) 
        {
            this.carddefinitionabstractId = id;
            this.carddefinitionabstractProgramName = programName;
            this.carddefinitionabstractDescription = description;
            this.carddefinitionabstractCountryId = countryId;
            this.carddefinitionabstractImage = imageId;
            this.carddefinitionabstractMerchantName = merchantName;
            this.carddefinitionabstractHasBarcodeNumber = hasBarcodeNumber;
        }

        #region Public Methods

        /// <summary>
        /// Returns the image id from the database
        /// after updating or creating it.
        /// </summary>
        /// <param name="cardDefinitionAbstract">
        /// The card definition whose image is updated, or created
        /// if it doesn't have any image already.
        /// </param>
        /// <param name="imageUrl">The new image url</param>
        /// <returns>
        /// Returns the image id from the database after updating or creating it.
        /// </returns>
        public static long? UpdateOrCreateCardDefinitionAbstractImage(CardDefinitionAbstract cardDefinitionAbstract, String imageUrl)
        {
            // Starts from the definition's current image id, so a null or empty URL returns that
            // id unchanged.
            long? cardDefinitionAbstractImageId = cardDefinitionAbstract.carddefinitionabstractImage;
            if(!String.IsNullOrEmpty(imageUrl))
            {
                // With an existing image, only its URL changes and the returned id stays the same;
                // the blob is not loaded.
                if (cardDefinitionAbstractImageId != null)
                {
                    Image image = Image.GetImageByIdWithoutBlob((long)cardDefinitionAbstractImageId);
                    image.imageUrl = imageUrl;
                    Image.UpdateImageAfterSync(image);
                }
                else
                {
                    // The new id is only returned, not stored on the definition, so the caller
                    // must assign it to carddefinitionabstractImage. If creation returns null, the
                    // result stays null.
                    Image image = Image.CreateImage(imageUrl);
                    if (image != null)
                    {
                        cardDefinitionAbstractImageId = image.Id;
                    }
                }
            }
            return cardDefinitionAbstractImageId;
        }

        /// <summary>
        /// Same branching as the persisting variant, but it returns the Image object and returns
        /// null when the URL is null or empty.
        /// </summary>
        public static Image UpdateOrCreateCardDefinitionAbstractImageNonPersist(CardDefinitionAbstract cardDefinitionAbstract, String imageUrl)
        {
            long? cardDefinitionAbstractImageId = cardDefinitionAbstract.carddefinitionabstractImage;
            if (!String.IsNullOrEmpty(imageUrl))
            {
                if (cardDefinitionAbstractImageId != null)
                {
                    Image image = Image.GetImageByIdWithoutBlob((long)cardDefinitionAbstractImageId);
                    image.imageUrl = imageUrl;
                    return Image.UpdateImageAfterSyncNonPersist(image);
                }
                else
                {
                    Image image = Image.CreateImageNonPersist(imageUrl);
                    if (image != null)
                    {
                        cardDefinitionAbstractImageId = image.Id;
                    }
                    
                    // May be null when CreateImageNonPersist returns null.
                    return image;
                }
            }
            return null;
        }

        /// <summary>
        /// This method is bound to the CardDefinitionAbstract
        /// subclasses.
        /// </summary>
        /// <returns>
        /// A list of field definitions for this card definition
        /// subclass.
        /// </returns>
        public abstract List<FieldDefinition> GetCardDefinitionFieldDefinitions();
        #endregion

        #region Generic Fields

        public abstract String ExtraInfo
        {
            get;
            set;
        }

        public abstract String DescriptionLink
        {
            get;
            set;
        }

        public abstract Boolean HideNumber
        {
            get;
            set;
        }

        public abstract Boolean HideExpirationDate
        {
            get;
            set;
        }
        #endregion
         
        #region IOrmEntity implementation

        /// <summary>
        /// After an insert, the ORM writes last_insert_rowid back through this setter, which gives
        /// a new definition its database id.
        /// </summary>
        public long Id 
        {
            get 
            { 
                return this.carddefinitionabstractId;  
            }

            set 
            {  
                this.carddefinitionabstractId = value; 
            }
        }

        #endregion
    }
}
