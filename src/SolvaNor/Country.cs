/*
 * Maps the Country table to objects through the ORM and wraps its reads and writes as static
 * methods. Inserts go through the controller's Persist. Updates, deletes and selects are SQL
 * strings run through the private QueryEntity, which turns any failure into an Exception carrying
 * the error.General.STRING key. Booleans are written as 0 or 1, and the list queries put
 * international rows first, then sort by name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FenreLix;
using SolvaNor.Attributes;
using SolvaNor.DataAccess;

namespace SolvaNor {
public class Country: IOrmEntity {
	/// <summary>
	/// countryId is the key named in the WHERE clauses of the update, delete and by-id queries
	/// below.
	/// </summary>
	[TableColumn(IsPrimaryKey = true)]
	public long countryId;
	[TableColumn]
	public string countryName;
	[TableColumn]
	public bool countryInternational;
    [TableColumn]
    public bool countrySelected;
    [TableColumn]
    public bool countryHasCards;
 
	
	/// <summary>
	/// Default row: id 0, an empty name and all flags false.
	/// </summary>
	public Country() : this(0, "", false, false, false)
	{ }
	
	public Country(string countryName, bool countryInternational, bool countrySelected, bool countryHasCards) : this(0, countryName, countryInternational, countrySelected, countryHasCards)
	{ }

    /// <summary>
    /// Leaves countrySelected false; the overload above instead keeps id 0 and takes
    /// countrySelected.
    /// </summary>
    public Country(long id, string countryName, bool countryInternational, bool countryHasCards) : this(id, countryName, countryInternational, false, countryHasCards)
	{ }

    private Country(long id, string countryName, bool countryInternational, bool countrySelected,bool countryHasCards)
    {
        this.countryId = id;
        this.countryName = countryName;
        this.countryInternational = countryInternational;
        this.countrySelected = countrySelected;
        this.countryHasCards = countryHasCards;
    }
    
    /// <summary>
    /// Doubles single quotes so a name stays inside its quoted literal; null stays null.
    /// </summary>
    private static string EscapeSqlText(string text) {
		return text == null ? null : text.Replace("'", "''");
	}
    
    /// <summary>
    /// Any failure, connection errors included, is rethrown as a plain Exception with the
    /// error.General.STRING key.
    /// </summary>
    private static List<Country> QueryEntity (string sql) {
		try	{
			OrmController ormController = Util.GetSingletonDataBase();
			return ormController.Query<Country>(sql);
		}
		catch (SQLiteDBConnectionException e) {
			throw new Exception("error.General.STRING");
		}
		catch (Exception e) {
			throw new Exception("error.General.STRING");
		}
	}
	
	/// <summary>
	/// Stores the given id as the key and always stores countrySelected as false.
	/// </summary>
	public static void CreateCountry(long id, string countryName, bool countryInternational, bool countryHasCards) {
		try {
			OrmController ormController = Util.GetSingletonDataBase();
			Country countryToBeCreated = new Country(id, countryName, countryInternational, false, countryHasCards);
			ormController.Persist(countryToBeCreated);			
		}
		catch (SQLiteDBConnectionException e) {
			throw new Exception("error.General.STRING");
		}
		catch (Exception e) {
			throw new Exception("error.General.STRING");
		}
	}
	
	/// <summary>
	/// The whole array is handed to Persist in a single call; any failure becomes the same generic
	/// Exception.
	/// </summary>
	public static void CreateCountries(Country[] countries) {
		try	{
			OrmController ormController = Util.GetSingletonDataBase();
			ormController.Persist(countries);
		
		}
		catch (SQLiteDBConnectionException e) {
			throw new Exception("error.General.STRING");
		}
		catch (Exception e)	{
			throw new Exception("error.General.STRING");
		}	
			
	}

	/// <summary>
	/// Runs the UPDATE through the select helper and discards any rows it returns. Example: (4,
	/// "it's", true, false) sets countryName = 'it''s', countryInternational = 1 and
	/// countryHasCards = 0 WHERE countryId = 4.
	/// </summary>
	public static void UpdateCountry(long countryId, string countryName, bool countryInternational, bool countryHasCards) {
		int countryInternationaltemp = 0;
		if (countryInternational) {
			countryInternationaltemp = 1;
		}
		int countryHasCardstemp = 0;
		if (countryHasCards) {
			countryHasCardstemp = 1;
		}
		QueryEntity("UPDATE Country SET countryName = '"+ EscapeSqlText(countryName) + "', countryInternational = " + countryInternationaltemp.ToString() +", countryHasCards = " + countryHasCardstemp.ToString()+" WHERE countryId = " + countryId);
	}

	/// <summary>
	/// Builds the same UPDATE text as UpdateCountry but returns it instead of running it.
	/// </summary>
	public static string UpdateCountrySQL(long countryId, string countryName, bool countryInternational, bool countryHasCards){
		int countryInternationaltemp = 0;
		if (countryInternational) {
			countryInternationaltemp = 1;
		}
		int countryHasCardstemp = 0;
		if (countryHasCards) {
			countryHasCardstemp = 1;
		}
		return "UPDATE Country SET countryName = '"+ EscapeSqlText(countryName) + "', countryInternational = " + countryInternationaltemp.ToString() +", countryHasCards = " + countryHasCardstemp.ToString()+" WHERE countryId = " + countryId;
	}

	/// <summary>
	/// Joins each non-null id into one OR chain, so [3, null, 9] gives DELETE FROM Country WHERE
	/// countryId = 3 OR  countryId = 9. A null or empty array sends nothing.
	/// </summary>
	public static void RemoveCountries(long?[] removeCountries)
	{
		if (removeCountries != null && removeCountries.Length > 0) {
			string deleteQuery = "DELETE FROM Country WHERE ";
			StringBuilder strBuildQuery = new StringBuilder(deleteQuery);
			for (int i = 0; i < removeCountries.Length; i++) {
				long? countryId = removeCountries[i];
				if (countryId != null) {
					string condition = " countryId = " + countryId.Value;
					// The builder holds only the prefix until the first condition is added, so
					// that condition goes in without OR.
					if (strBuildQuery.Length == deleteQuery.Length) {
						strBuildQuery.Append(condition);
					}
					else {
						strBuildQuery.Append(" OR " + condition);
					}
				}
			}
			// If every entry is null, no statement is sent.
			bool hasCountryIds = strBuildQuery.Length > deleteQuery.Length;
			deleteQuery = strBuildQuery.ToString();
			if (hasCountryIds) {
				QueryEntity(deleteQuery);
			}
		}
	}

    public static List<Country> GetAllCountriesAndInternational()
    {
		return QueryEntity("SELECT * FROM Country ORDER BY countryInternational DESC, countryName ASC");
    }
    
    public static List<Country> GetAllCountriesContainingAssociatedCardsAndInternational() {
    	// Keeps countries flagged as having cards plus the international ones.
    	return QueryEntity("SELECT * FROM Country WHERE (countryHasCards = 1 OR countryInternational = 1) ORDER BY countryInternational DESC, countryName ASC");
    }
    
    /// <summary>
    /// The array length equals the row count; a null row leaves 0 in its slot, and a null query
    /// result returns null.
    /// </summary>
    public static long[] GetAllCountriesRecordsIDs()
    {
		List<Country> countries = QueryEntity("SELECT countryId FROM Country");
        if (countries != null) {
			long[] idsCountries = new long[countries.Count];
			for (int i = 0; i < countries.Count; i++) {
				Country country = countries[i];
				if (country != null) {
					idsCountries[i] = country.countryId;
				}
			}
			return idsCountries;			
		}
		return null;
     }
    
    public static List<Country> GetAllCountries()
    {
		return QueryEntity("SELECT * FROM Country WHERE countryInternational = 0 ORDER BY countryName ASC");
    }

	public static List<Country> GetAllCountriesNameId()
	{
		return QueryEntity("SELECT countryId, countryName FROM Country WHERE countryInternational = 0 ORDER BY countryName ASC");
	}

	public static Country GetCountryById(long countryID)
	{
		List<Country> countries = QueryEntity("SELECT * FROM Country WHERE countryId = " + countryID);
        if (countries != null && countries.Count > 0) {
            return countries[0];
        }
        return null;
	}

    /// <summary>
    /// There is no ORDER BY, so if several rows are flagged as selected, the database decides which
    /// comes first; returns null when none is flagged.
    /// </summary>
    public static Country GetSelectedCountryByDefault()
    {
        List<Country> countries = QueryEntity("SELECT * FROM Country WHERE countrySelected = 1");
        if (countries != null && countries.Count > 0) {
            return countries[0];
        }
        return null;
    }
    
	/// <summary>
	/// Exposes countryId as a read-write Id, and Label below exposes the name as read-only.
	/// </summary>
	public long Id {
		get {
			return this.countryId;
		}
		set {
			this.countryId = value;
		}
	}

	public string Label {
		get {
			return this.countryName;
		}
	}

	
    }
}
