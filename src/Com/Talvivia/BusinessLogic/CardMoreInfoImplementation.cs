using System;
using System.Collections.Generic;
using Com.Talvivia.SQLiteORM;
using SolvaNor;
using Com.Talvivia.Localization;

namespace Com.Talvivia.BusinessLogic
{
    /// <summary>
    /// Splits a card definition's ExtraInfo text into parallel label and content lists for the
    /// more-info view.
    /// </summary>
    public class CardMoreInfoImplementation
    {
        #region CONSTANTS

        /// <summary>
        /// Marker that separates rows in ExtraInfo. Within a row, the text before
        /// SPLIT_BEGIN_CONTENT_STRING is the label and the text after it is the content.
        /// </summary>
        private const string SPLIT_END_ROW_STRING = "#ENDROW";
        private const string SPLIT_BEGIN_CONTENT_STRING = "#BEGINCONTENT";

        #endregion

        #region Private Members Variables

        private CardDefinitionAbstract currentCardDefinition;
        private List<string> extraInfoLabelsList;
        private List<string> extraInfoContentsList;

        #endregion


        /// <summary>
        /// Constructor for business logic implementation of current CardMoreInfo Information
        /// </summary>
        /// <param name="currentCardDefinition">reference to the current CardDefinition</param>
        public CardMoreInfoImplementation(CardDefinitionAbstract currentCardDefinition)
        {
            this.currentCardDefinition = currentCardDefinition;
        }

        /// <summary>
        /// Initialize the cards more info - labels and content lists starting from extra information string
        /// </summary>
        public void InitializeCardsMoreInfoList()
        {
            // Expects a non-null card definition. The null check further down comes after it has
            // already been dereferenced here.
            List<string> labelsContentsList = GetExtraInfoContent(currentCardDefinition.ExtraInfo);
            extraInfoLabelsList = GetExtraInfoLabelsList(labelsContentsList, currentCardDefinition.DescriptionLink);
            extraInfoContentsList = GetExtraInfoContentsList(labelsContentsList, currentCardDefinition.DescriptionLink);

			if (currentCardDefinition != null && !string.IsNullOrEmpty(currentCardDefinition.carddefinitionabstractMerchantName))
			{
                // The merchant name row is inserted at index 0 of both lists, so labels and
                // contents stay aligned by index.
                extraInfoLabelsList.Insert(0, Localize.LocalizeString("com.talvivia.Merchant.STRING"));
				extraInfoContentsList.Insert(0, currentCardDefinition.carddefinitionabstractMerchantName);
			}
        }

        /// <summary>
        /// List containing all the labels required for a specified card definition
        /// </summary>
        public List<string> LabelsList
        {
            get
            {
                return extraInfoLabelsList;
            }
        }

        /// <summary>
        /// List containing all the contents required for a specified card definition
        /// </summary>
        public List<string> ContentsList
        {
            get
            {
                return extraInfoContentsList;
            }
        }

        /// <summary>
        /// Compute the items list for the list view containing labels for the specified CardDefinition
        /// - even elements in the labelsContentsList
        /// </summary>
        /// <param name="labelsContentsList">array of strings containing labels and contents</param>
        /// <param name="descriptionLink">link to the description page (web url) of this card, stop the odd/even
        /// positioning - we want to always calculate correct labels for all options</param>
        /// <returns>the new items list for the list view corresponding to the labels</returns>
        public static List<string> GetExtraInfoLabelsList(List<string> labelsContentsList, string descriptionLink)
        {
            List<string> labelsList = new List<string>();
            if (labelsContentsList == null)
            {
                return labelsList;
            }
            // Takes the items at indexes 0, 2, 4 and so on. The description link label is appended
            // last, so it lines up with the link that GetExtraInfoContentsList appends.
            for (int i = 0; i < labelsContentsList.Count; i++, i++)
            {
                labelsList.Add(labelsContentsList[i]);
            }

            if (!string.IsNullOrEmpty(descriptionLink))
            {
                labelsList.Add(Localize.LocalizeString("com.talvivia.Card.ExtraInfo.DescriptionLink.STRING"));
            }
            return labelsList;
        }

        /// <summary>
        /// Compute the items list for the list view containing contents for the specified CardDefinition
        /// - odd elements in the labelsContentsList
        /// </summary>
        /// <param name="labelsContentsList">array of strings containing labels and contents</param>
        /// <param name="descriptionLink">link to the description page (web url) of this card, stop the odd/even
        /// positioning - we want to always calculate correct labels for all options</param>
        /// <returns>the new items list for the list view corresponding to the contents</returns>
        public static List<string> GetExtraInfoContentsList(List<string> labelsContentsList, string descriptionLink)
        {
            List<string> contentsList = new List<string>();
            if (labelsContentsList == null)
            {
                return contentsList;
            }
            // Takes the items at indexes 1, 3, 5 and so on. For an odd count there is no content
            // for the last label, so this list ends up one shorter.
            for (int i = 0; i < labelsContentsList.Count; i++)
            {
                i++;
                if (i < labelsContentsList.Count)
                {
                    contentsList.Add(labelsContentsList[i]);
                }
            }

            if (!string.IsNullOrEmpty(descriptionLink))
            {
                contentsList.Add(descriptionLink);
            }
            return contentsList;
        }

        /// <summary>
        /// Returns a list of strings containing all the labels and content of all the entries in ExtraInfo field of a specified field
        /// </summary>
        /// <param name="extraInfoString">string which must be interpreted in order to be added to the labelsContentsArray</param>
        /// <returns>a list of strings which represents the label and content from the extraInfoString</returns>
        public static List<string> GetExtraInfoContent(string extraInfoString)
        {
            List<string> resultingList = new List<string>();

            // Null or empty text gives an empty list, not null.
            if (string.IsNullOrEmpty(extraInfoString))
            {
                return resultingList;
            }

            string [] stringsSplitByRow = StringUtils.SplitByString(extraInfoString, SPLIT_END_ROW_STRING);
            foreach (string iteratedString in stringsSplitByRow)
            {
                // A row with more than one content marker throws, and this exception is not caught
                // here. Each accepted row adds exactly two entries, label then content, with ""
                // for the missing part.
                string[] stringSplitByLabelAndContent = StringUtils.SplitByString(iteratedString, SPLIT_BEGIN_CONTENT_STRING);
                if (stringSplitByLabelAndContent.Length > 2)
                {
                    throw new ArgumentException("Card Extra Info is malformed - can only have a label or a content or a pair label-content");
                }
                else
                {
                    // Empty rows, such as the one produced by a trailing row marker, add nothing.
                    if (stringSplitByLabelAndContent.Length == 1 && string.IsNullOrEmpty(stringSplitByLabelAndContent[0]))
                    {
                        continue;
                    }
                    if (stringSplitByLabelAndContent.Length == 1)
                    {
                        // The split drops the marker, so a content-only row is told by the row itself.
                        if (iteratedString.StartsWith(SPLIT_BEGIN_CONTENT_STRING))
                        {
                            resultingList.Add("");
                            resultingList.Add(stringSplitByLabelAndContent[0]);
                        }
                        else
                        {
                            resultingList.Add(stringSplitByLabelAndContent[0]);
                            resultingList.Add("");
                        }

                    }
                    else
                    {
                        // "#BEGINCONTENTx" gives the pair ("", "x"), and "a#BEGINCONTENT" gives
                        // ("a", "").
                        if( stringSplitByLabelAndContent[0].Equals("") )
                        {
                            resultingList.Add("");
                            resultingList.Add(stringSplitByLabelAndContent[1]);
                        }
                        else if( stringSplitByLabelAndContent[1].Equals("") )
                        {
                           resultingList.Add(stringSplitByLabelAndContent[0]);
                           resultingList.Add(""); 
                        } else {
                            resultingList.Add(stringSplitByLabelAndContent[0]);
                            resultingList.Add(stringSplitByLabelAndContent[1]);
                        }
                    }

                }
            }

            return resultingList;
        }
    }
}
