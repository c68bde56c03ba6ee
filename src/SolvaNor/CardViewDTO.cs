/*
 * Holds one row of a card listing read from the database: card and card definition ids, display
 * names, an image id and a ranking, plus two message flags that are not table columns. Its Id
 * falls back from the card id to the definition id, and its ordering sorts by program name, then
 * by ranking.
 */
using System;

using SolvaNor.Attributes;

namespace SolvaNor
{
    public class CardViewDTO : IOrmEntity, IComparable
    {
        //-------------------------------------------------------------------------
        // INSTANCE VARIABLES
        //-------------------------------------------------------------------------
        /**
         * The id of this card
         */
        [TableColumn]
        public long cardId;

        /**
         * The id of this sys mobile CardDefinition
         */
        [TableColumn]
        public long carddefinitionabstractId;

        /**
        * The card second name
        */
        [TableColumn]
        public String cardSecondName;

        /**
         * The id of the image (FieldContentImage) used for the card
         */
        [TableColumn]
        public long? carddefinitionabstractImage;
        [TableColumn]
        public String carddefinitionabstractProgramName;
        [TableColumn]
        public int carddefinitionRanking;

        /// <summary>
        /// These two flags have no TableColumn attribute, so they start false and are only set in
        /// memory after loading.
        /// </summary>
        public bool hasMessageUnreadInfo;
        public bool hasMessageDiscount;
        //-------------------------------------------------------------------------
        public CardViewDTO()
        {
            this.cardId = 0;
            this.carddefinitionabstractId = 0;
            this.cardSecondName = null;
            this.carddefinitionabstractImage = null;
            this.carddefinitionabstractProgramName = null;
            this.carddefinitionRanking = 0;

            this.hasMessageUnreadInfo = false;
            this.hasMessageDiscount = false;

        }

        /// <summary>
        /// Returns cardId when it is non-zero, else carddefinitionabstractId, else 0. For example,
        /// cardId 0 with definition id 12 gives 12.
        /// </summary>
        public long Id
        {
            get
            {
                if (cardId != 0)
                {
                    return cardId;
                }
                else
                {
                    if (carddefinitionabstractId != 0)
                    {
                        return carddefinitionabstractId;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            // Writes only to ids that are already non-zero. When both are set, both take the
            // value; when both are 0, the assignment changes nothing.
            set
            {
                if (cardId != 0)
                {
                    cardId = value;
                }

                if (carddefinitionabstractId != 0)
                {
                    carddefinitionabstractId = value;
                }
            }
        }


        /// <summary>
        /// Orders by program name using string CompareTo, then by ranking when the names tie.
        /// Expects obj to be a CardViewDTO and this object's program name to be non-null.
        /// </summary>
        public int CompareTo(Object obj)
        {
            int comparisonResult = 0;
            CardViewDTO card = obj as CardViewDTO;
            comparisonResult = this.carddefinitionabstractProgramName.CompareTo(card.carddefinitionabstractProgramName);
            if (comparisonResult == 0)
            {
                comparisonResult = this.carddefinitionRanking.CompareTo(card.carddefinitionRanking);
            }
            return comparisonResult;

        }

    }
}
