/*
 * Checks the local storage layer: the encrypted SQLite database that StartUp creates and reopens,
 * the update scripts WMStartUp picks from keys in UserDefaults, and the preferences file. It also
 * covers the ORM's create, read, update and remove paths, its state after failed writes, and the
 * FenreLix SQLite wrapper. Most tests start from ProgramFolder.ClearDataBase followed by
 * StartUp.CheckUpdateAndBootOrm, then work through the singleton OrmController from DataAccess.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using BrineLio;
using Com.Talvivia.Util;
using SolvaNor;
using SolvaNor.Attributes;
using Xunit;
using DataAccess = SolvaNor.DataAccess.Util;

namespace Talvivia.Tests
{
    public class DataLayerTests
    {
        /// <summary>
        /// The three update-script keys, in the order their scripts are expected back from
        /// CheckUpdate.
        /// </summary>
        private static readonly string[] UpdateKeys = {
            GlobalApplicationConstants.NSUserDefaultsKey_IsToRunUpdateSqlScriptv111,
            GlobalApplicationConstants.NSUserDefaultsKey_IsToRunUpdateSqlScriptv120,
            GlobalApplicationConstants.NSUserDefaultsKey_IsToRunUpdateSqlScriptv130
        };

        [Fact]
        public void StartUpCreatesTheEncryptedDatabaseOnceAndReopensIt()
        {
            ProgramFolder.ClearDataBase();

            // A newly created database does not ask for a full synchronization.
            Assert.False(StartUp.CheckUpdateAndBootOrm().IsToRunFullSyncronization);

            // The first 16 bytes of a plain SQLite file spell "SQLite format 3\0"; a different
            // header shows the file is not stored as plain SQLite.
            byte[] header = new byte[16];
            using (FileStream file = File.OpenRead(DataAccess.GetDBFullPath()))
                file.Read(header, 0, header.Length);
            Assert.NotEqual("SQLite format 3\0", Encoding.ASCII.GetString(header));
            OrmController db = DataAccess.GetSingletonDataBase();
            // Each query throws if its table is missing, so this checks that every listed table
            // was created.
            foreach (string table in new[] { "User", "Country", "Category", "Card", "CardDefinition", "FieldContent",
                "FieldDefinition", "Image", "NewLoyalty", "CardDefinitionCategory", "InformationMessage",
                "CardDefinitionFieldDefinition", "Message" })
                db.ExecuteNonQuery(new[] { "SELECT COUNT(*) FROM " + table });
            Assert.Equal(2, Country.GetSelectedCountryByDefault().countryId);

            // A change made before the reset must survive a second boot, showing the existing file
            // is reopened rather than rebuilt.
            db.ExecuteNonQuery(new[] { "UPDATE Country SET countryName = 'Kept' WHERE countryId = 2" });
            DataAccess.ResetDataBase();
            StartUp.CheckUpdateAndBootOrm();
            Assert.Equal("Kept", Country.GetSelectedCountryByDefault().countryName);
        }

        [Fact]
        public void ExistingDatabaseWithUnsetKeysGetsTheUpdateScriptsOnce()
        {
            ProgramFolder.ClearDataBase();
            StartUp.CheckUpdateAndBootOrm();
            UserDefaults defaults = new UserDefaults();
            // With all three keys set to false, CheckUpdate must return the three scripts in
            // version order and require a sync.
            foreach (string key in UpdateKeys)
                defaults.SetBoolForKey(false, key);

            WMStartUp startUp = new WMStartUp();
            List<string> scripts = startUp.CheckUpdate();
            Assert.Equal(new[] { DataAccess.UpdateScriptsSQLv111, DataAccess.UpdateScriptsSQLv120, DataAccess.UpdateScriptsSQLv130 }, scripts);
            Assert.True(startUp.AppUpdatedSyncRequired(scripts));

            // A second CheckUpdate returns no scripts, so the first call has recorded them, and no
            // sync is required for an empty list.
            Assert.Empty(startUp.CheckUpdate());
            Assert.False(startUp.AppUpdatedSyncRequired(startUp.CheckUpdate()));
        }

        [Fact]
        public void PreferencesSurviveANullStringAndASaveBeforeAnyRead()
        {
            UserDefaults defaults = new UserDefaults();
            defaults.SetIntForKey(5, "TestKeptInt");
            // A null string must not stop the save; the int key must then be written to
            // userprefs.card.
            defaults.SetString(null, "TestNullString");
            defaults.Synchronize();
            Assert.Contains("TestKeptInt", File.ReadAllText(Path.Combine(ProgramFolder.Path, "userprefs.card")));

            // A new start whose first call saves.
            typeof(WMUserDefaults).GetField("userDefaults", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The static userDefaults cache was just cleared by reflection, so this is a fresh
            // start whose first call saves; the stored int 5 must still read back.
            new UserDefaults().Synchronize();
            Assert.Equal(5, new UserDefaults().GetIntForKey("TestKeptInt"));
        }

        [Fact]
        public void CardWithFieldContentsRoundTripsThroughTheOrm()
        {
            ProgramFolder.ClearDataBase();
            StartUp.CheckUpdateAndBootOrm();
            Card card = new Card();
            // Negative ids are used for the card, its user and its field content; the content is
            // stored through Persist directly.
            card.cardId = -1;
            card.cardUserId = -1;
            card.cardNumber = "12345";
            Card.CreateCard(card);
            FieldContent content = new FieldContent();
            content.fieldcontentId = -1;
            content.fieldcontentCardId = card.cardId;
            content.fieldcontentFieldDefinitionId = 7;
            content.fieldcontentContentString = "Ana";
            DataAccess.GetSingletonDataBase().Persist(content);

            Card read = Card.GetCardById(-1);
            Assert.Equal("12345", read.cardNumber);
            read.cardNumber = "999";
            Card.UpdateCard(read, true);
            FieldContent readContent = FieldContent.GetFieldContentById(-1);
            readContent.fieldcontentContentString = "Rui";
            FieldContent.UpdateFieldContent(readContent);
            Assert.Equal("999", Card.GetCardById(-1).cardNumber);
            Assert.Equal("Rui", FieldContent.GetFieldContentById(-1).fieldcontentContentString);

            // Removing the card must also remove its field content.
            Card.RemoveCard(read);
            Assert.Null(Card.GetCardById(-1));
            Assert.Null(FieldContent.GetFieldContentById(-1));
        }

        /// <summary>
        /// A test-only entity with a primary key and one double column, used to check that numeric
        /// columns read back.
        /// </summary>
        public class Reading : IOrmEntity
        {
            [TableColumn(IsPrimaryKey = true)]
            public long readingId;
            [TableColumn]
            public double readingValue;
            public long Id { get { return readingId; } set { readingId = value; } }
        }

        [Fact]
        public void OrmReadsNumericFieldsAndStaysUsableAfterAFailedWrite()
        {
            ProgramFolder.ClearDataBase();
            StartUp.CheckUpdateAndBootOrm();
            OrmController db = DataAccess.GetSingletonDataBase();
            db.CreateTable(new Reading());
            Reading reading = new Reading();
            reading.readingValue = 2.5;
            db.Persist(reading);
            Assert.Equal(2.5, db.Query<Reading>("SELECT * FROM Reading")[0].readingValue);

            // Two categories with the same id in one Persist call throw; a batch whose second
            // statement is not SQL throws too, and its first UPDATE must not be kept.
            Assert.ThrowsAny<Exception>(() => db.Persist(new IOrmEntity[] { new Category(-5, "New"), new Category(-5, "Twice") }));
            Assert.ThrowsAny<Exception>(() => db.ExecuteNonQuery(new[] { "UPDATE Country SET countryName = 'Lost' WHERE countryId = 2", "NOT SQL" }));
            // After both failures the same controller still writes; only category -6 may exist, so
            // nothing of the failed Persist was stored.
            db.Persist(new Category(-6, "Kept"));
            Assert.Equal("Kept", Assert.Single(db.Query<Category>("SELECT * FROM Category WHERE categoryId < 0")).categoryName);
            Assert.NotEqual("Lost", Country.GetSelectedCountryByDefault().countryName);
        }

        [Fact]
        public void WrapperBindsQueryParametersAndReportsAFailedTransaction()
        {
            ProgramFolder.ClearDataBase();
            StartUp.CheckUpdateAndBootOrm();
            FenreLix.SQLiteConnection conn = new FenreLix.SQLiteConnection(DataAccess.GetDBFullPath());
            // BeginTransaction before Open throws SQLiteDBConnectionException.
            Assert.Throws<FenreLix.SQLiteDBConnectionException>(() => conn.BeginTransaction());
            conn.Open();
            FenreLix.SQLiteCommand command = conn.CreateCommand();
            command.CommandText = "SELECT * FROM Country WHERE countryId = @id";
            // @id is bound as Int64 with value 2, and the single row reads back as a Country.
            command.AddParameter(new FenreLix.SQLiteParameter("@id", FenreLix.TalviviaDbType.Int64, 2L));
            Assert.Equal(2, Assert.Single(command.ExecuteQuery<Country>()).countryId);
            command.CommandText = "SELECT COUNT(*) FROM Country WHERE countryId = @id";
            // ExecuteScalar returns COUNT(*) as a long, 1L, not an int.
            Assert.Equal(1L, command.ExecuteScalar());
            command.Dispose();
            conn.Dispose();
        }
    }
}
