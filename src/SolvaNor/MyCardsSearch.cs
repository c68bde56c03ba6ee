/*
 * Runs the "my cards" search by building one SQL statement per call and passing it to the
 * inherited QueryEntity, which maps the rows to CardViewDTO objects. FilterQuery starts from one
 * of two fixed SELECTs, chosen by whether private cards are wanted. It then limits the rows to one
 * user, adds the caller's optional search condition, and appends the ordering that matches the
 * chosen query. GetPrimaryKeyFieldName gives the base class cardId as the key column.
 */
namespace SolvaNor
{
    using System.Collections.Generic;
    using System.Text;

    public class MyCardsSearch : CardsSearch
    {
        /// <summary>
        /// Both base queries already end in a WHERE condition, so every later condition can be
        /// appended after SqlAndString.
        /// </summary>
        private const string QueryGetCardDefinitionsFromCards = "SELECT carddefinitionabstractId, cardId, cardSecondName, carddefinitionabstractImage, carddefinitionabstractProgramName FROM CardDefinition, Card WHERE carddefinitionabstractId = cardCarddefinitionId ";

        /// <summary>
        /// Private cards come from NewLoyalty, matched on cardNewLoyaltyId, but select the same
        /// column names, so both queries map onto CardViewDTO alike.
        /// </summary>
        private const string QueryGetPrivateCardsFromCards = "SELECT carddefinitionabstractId, cardId, cardSecondName, carddefinitionabstractImage, carddefinitionabstractProgramName FROM NewLoyalty, Card " +
            "WHERE carddefinitionabstractId = cardNewLoyaltyId";


        /// <summary>
        /// Primary Key Field Name
        /// </summary>
        private const string PrimaryKeyFieldName = " cardId ";

        public MyCardsSearch() : base(true, true)
        {
            
        }

        protected override List<CardViewDTO> FilterQuery(string searchStringQuery, bool isPrivateCard)
        {
            StringBuilder queryBuilder = null;
            if (!isPrivateCard)
            {
                queryBuilder = new StringBuilder(QueryGetCardDefinitionsFromCards);
            }
            else
            {
                queryBuilder = new StringBuilder(QueryGetPrivateCardsFromCards);
            }

            // added user query
            User activeUser = User.GetActiveUser();
            queryBuilder.Append(SqlAndString);
            queryBuilder.Append(QueryForUser);
            // With no active user, the query is limited to the trial-version user id instead.
            if(activeUser != null){
                queryBuilder.Append(activeUser.userId);
            }
            else{
                queryBuilder.Append(User.UserIdTrialVersion);
            }

            // A null or empty search string adds no filter, so all of that user's cards are
            // returned.
            if (!string.IsNullOrEmpty(searchStringQuery))
            {
                queryBuilder.Append(SqlAndString);
                queryBuilder.Append(searchStringQuery);
            }
            if (!isPrivateCard)
            {
                queryBuilder.Append(OrderCardDefinitionString);
            }
            else
            {
                queryBuilder.Append(OrderPrivateCardString);
            }
            
            return QueryEntity<CardViewDTO>(queryBuilder.ToString(), new CardViewDTO());
        }

        protected override string GetPrimaryKeyFieldName()
        {
            return PrimaryKeyFieldName;
        }
    }
}
