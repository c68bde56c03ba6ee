/*
 * Builds the card-definition query used when adding a card, and plugs into the CardsSearch search
 * stages. Each fragment those stages pass is combined with a not-hidden condition, an optional
 * category join and an optional country filter, then ordered by program name and ranking. The
 * chosen category and country are static, so every instance and thread shares them, and each is
 * guarded by its own lock. The country is filled from User on the first read while it is empty,
 * and ClearSelectedFiltersFromCache empties both.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SolvaNor.DataAccess;

namespace SolvaNor {
public class AddCardSearch : CardsSearch {

	#region Fields ---------------------------------------------------------

	const string QueryGetAllCardDefinitions = "SELECT carddefinitionabstractId, carddefinitionabstractImage, carddefinitionabstractProgramName FROM CardDefinition ";
	const string QueryShowOnlyCardsNotHidden = " carddefinitionIsHidden = 0 ";
	/// <summary>
	/// Rows with country id 1 always pass alongside the selected country; FilterQuery appends the
	/// selected id and the closing parenthesis.
	/// </summary>
	const string QueryForCountryFilter = " (carddefinitionabstractCountryId = 1 OR carddefinitionabstractCountryId = ";
	/// <summary>
	/// Starts with a comma so it extends the FROM list into a join and opens the WHERE clause
	/// itself, which is why FilterQuery follows it with AND rather than WHERE.
	/// </summary>
	const string QueryForCategoryFilter = " , CardDefinitionCategory WHERE carddefinitionabstractID = carddefinitioncategoryCardDefinitionID AND carddefinitioncategoryCategoryId = ";	
	const string PrimaryKeyFieldName = " carddefinitionabstractId ";
	/// <summary>
	/// Shared by all instances; null means no category join is added.
	/// </summary>
	static Category selectedCategory = null;

	static Country selectedCountry = null;
	
	#endregion
	
	#region Public methods -------------------------------------------------
	
	public AddCardSearch() : base(false)
	{}
	
	/// <summary>
	/// Example with category 7, country 5 and fragment F: FROM CardDefinition ,
	/// CardDefinitionCategory WHERE ... categoryId = 7 AND carddefinitionIsHidden = 0 AND (... = 1
	/// OR ... = 5 ) AND F, then the ordering. With neither filter and an empty fragment, only WHERE
	/// carddefinitionIsHidden = 0 and the ordering remain.
	/// </summary>
	protected override List<CardViewDTO> FilterQuery(string searchStringQuery,bool isPrivateCard) {
		StringBuilder sbQueryCardDefinition = new StringBuilder(QueryGetAllCardDefinitions);
		
		Category category = GetSelectedCategory();
		if (category != null) {
			sbQueryCardDefinition.Append(QueryForCategoryFilter);
			sbQueryCardDefinition.Append(category.categoryId);
			sbQueryCardDefinition.Append(CardsSearch.SqlAndString);
		} else {
			sbQueryCardDefinition.Append(CardsSearch.SqlWhereString);
		}
		
		sbQueryCardDefinition.Append(AddCardSearch.QueryShowOnlyCardsNotHidden);
		
		Country country = GetSelectedCountry();
		// This AND joins the hidden-card condition to whatever follows; a second AND is added
		// below only when both a country and a fragment are present.
		if (!String.IsNullOrEmpty(searchStringQuery) || (country != null)) {
			sbQueryCardDefinition.Append(CardsSearch.SqlAndString);
		}
		
		if (country != null) {
			sbQueryCardDefinition.Append(QueryForCountryFilter);
			sbQueryCardDefinition.Append(country.countryId);
			sbQueryCardDefinition.Append(" ) ");
			if (!String.IsNullOrEmpty(searchStringQuery)) {
				sbQueryCardDefinition.Append(CardsSearch.SqlAndString);
			}
		}
		
		if (!String.IsNullOrEmpty(searchStringQuery)) {
			sbQueryCardDefinition.Append(searchStringQuery);
		}
		
		sbQueryCardDefinition.Append(CardsSearch.OrderCardDefinitionString);
		return QueryEntity<CardViewDTO>(sbQueryCardDefinition.ToString(), new CardViewDTO());
    }
    
    protected override string GetPrimaryKeyFieldName() {
    	return PrimaryKeyFieldName;
    }
	
	public static void UpdateSelectedCategory(Category category)
	{
		lock (lockCategory)
		{
			selectedCategory = category;
		}
	}
	
	public static void UpdateSelectedCountry(Country country)
	{
		lock (lockCountry)
		{
			selectedCountry = country;
		}
		
		// The user record is updated after the lock is released, so other threads may see the new
		// country first.
		User.UpdatesActiveUserCountry(country);
	}

	public static Country GetSelectedCountry()
	{
		Country country;
		
		lock (lockCountry) {
			// A null result from User is not kept, so the lookup repeats on every call until it
			// returns a country.
			if (selectedCountry == null) {
				selectedCountry = User.GetSelectedCountry();
			}
			country = selectedCountry;
		}
			
		return country;
	}
	
	public static Category GetSelectedCategory()
	{
		Category category;
		
		lock (lockCategory)
		{
			category = selectedCategory;
		}
		
		return category;
	}
	
	#endregion
	
	#region Public Methods
	
	/// <summary>
	/// After this call, the next GetSelectedCountry reloads the country from User, while the
	/// category stays null until it is set again.
	/// </summary>
	public static void ClearSelectedFiltersFromCache() {
		lock (lockCategory) {
			selectedCategory = null;
		}
		
		lock (lockCountry) {
			selectedCountry = null;
		}
	}

	#endregion
	
	#region Private fields

	private static object lockCategory = new object();
	private static object lockCountry = new object();
	
	#endregion
}
}
