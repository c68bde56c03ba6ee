using System;
using System.Collections.Generic;
using SolvaNor;
using FenreLix;
using SolvaNor.DataAccess;

namespace SolvaNor.DataAccess
{
    /// <summary>
    /// Utility class for managing a singleton of the object relational mapping database
    /// and the entities that will be placed in it.
    /// </summary>
    public class Util
    {
        public const String DataBaseName = "TalviviaDB.db";


        public const String UpdateScriptsSQLv111 = "Scripts/UpdateSQLScriptv111.sql";
        public const String UpdateScriptsSQLv120 = "Scripts/UpdateSQLScriptv120.sql";
        public const String UpdateScriptsSQLv130 = "Scripts/UpdateSQLScriptv130.sql";
        private const String ScriptsSQL = "Scripts/SQLScript.sql";
        public const String UpdateScriptsSQL = "Scripts/UpdateSQLScript.sql";

        /// <summary>
        /// Guards creation and reset of the shared controller, so only one OrmController exists at
        /// a time.
        /// </summary>
        private static object lockDatabase = new object(); // setting monitor object against lockers
        // Private database controller object used along
        // the project.
        private static OrmController database;

        // List of entities in the database of Talvivia.
        private static IOrmEntity[] entities =  
        {      new User(),
              new Country(),
                    new Category(),
                    new Card(),
                    new CardDefinition(),
                    
                    new FieldContent(),
                    new FieldDefinition(),
                    new Image(),
                    new NewLoyalty(),
                    new CardDefinitionCategory(),
                    new InformationMessage(),
                    new CardDefinitionFieldDefinition(),
                    new Message()
                
        };
        
        public static void InitializeOrmController()
        {
            lock(lockDatabase)
            {
                // Once created, the controller is reused. A failure leaves database null, so the
                // next call tries again.
                if (database == null)
                {
                    try
                    {
                        // The setup script path is resolved before the controller is built,
                        // because the script runs only when a new file is created.
                        String script = SolvaNor.DataAccess.AbstractUtil.SafeUtil.GetScriptPath(ScriptsSQL);
                        String fullPath = GetDBFullPath();
                        database = new OrmController(fullPath,
                                                     entities,
                                                     script);
                    }
                    catch(SQLiteDBConnectionException)
                    {
                        throw new Exception("error.General.STRING");
                    }
                    catch (Exception)
                    {
                        // The database wasn't created
                        throw new Exception("error.General.STRING");
                    }
                }
            }
        }

        /// <summary>
        /// This method returns a singleton instance of the 
        /// database of the Talvivia project.
        /// </summary>
        /// <returns>Returns the database controller instance.</returns>
        public static OrmController GetSingletonDataBase() 
        {
            OrmController dbToReturn = null;
            lock (lockDatabase)
            {
                // InitializeOrmController takes the same lock again. This works because Monitor
                // locks in .NET are reentrant.
                Util.InitializeOrmController();
                dbToReturn = database;
            }
            return dbToReturn;
        }

        /// <summary>
        /// This method resets the current database singleton.
        /// </summary>
        public static void ResetDataBase() 
        {
            lock (lockDatabase)
            {
                // Calling this before the controller exists throws, because database is null.
                database.Dispose();
                database = null;
            }
        }

        /// <summary>
        /// This method returns the full path to the database.
        /// </summary>
        /// <returns>Returns the database full path.</returns>
        public static String GetDBFullPath() 
        {
            return SolvaNor.DataAccess.AbstractUtil.SafeUtil.GetDBPath(Util.DataBaseName);
        }

        /// <summary>
        /// Returns the script path.
        /// </summary>
        /// <param name="updateScriptsSQLName">
        /// The relative script name to be ran.
        /// </param>
        /// <returns>Returns the script path.</returns>
        public static String GetScriptPath(String updateScriptsSQLName)
        {
            return SolvaNor.DataAccess.AbstractUtil.SafeUtil.GetScriptPath(updateScriptsSQLName);
        }
    }
}
