using System;
using System.Collections.Generic;
using System.Text;
using FenreLix;
using System.IO;
using SolvaNor.Attributes;
using SolvaNor;

namespace SolvaNor
{
    /// <summary>
    /// Controller for Object Relational mapping for a SQLite database.
    /// This class also provides the capability to persist the objects
    /// in the database and return them whether they belong or not to
    /// a specific entity.
    /// </summary>
    public class OrmController
    {
        /// <summary>
        /// Every method that opens the connection, runs commands and closes it again takes this
        /// lock, so two threads never share the connection between its Open and Close.
        /// </summary>
        private object lockConn = new object(); // setting monitor object against lockers

        private const string sqliteIntegerTypeName  = "INTEGER";
        private const string sqliteTextTypeName     = "TEXT";
        private const string sqliteNumericTypeName  = "NUMERIC";
        private const string sqliteDateTypeName     = "DATETIME";
        private const string sqliteBlobTypeName     = "BLOB";

        private const string createTableString      = "CREATE TABLE ";
        private const string insertTableString      = "INSERT ";
        private const string intoString             = "INTO ";
        private const string valuesString           = "VALUES ";

        private const string foreignKeyString       = "FOREIGN KEY";
        private const string referencesString       = " REFERENCES ";

        private const string replaceString          = "OR REPLACE ";
        
        
        private SQLiteConnection conn;

        /// <summary>
        /// OrmController constructor.
        /// </summary>
        /// <param name="dbFullPath">The full path of the database.</param>
        /// <param name="entities">The entities that will be inserted in the new database.</param>
        /// <param name="scriptName">The script that will be ran in case the database doesn't exists.</param>
        public OrmController(String dbFullPath, IOrmEntity[] entities, String scriptName)
        {
            Initialize(dbFullPath, entities, scriptName);
        }

        /// <summary>
        /// OrmController constructor.
        /// </summary>
        /// <param name="dbFullPath">The full path of the database.</param>
        /// <param name="entities">The entities that will be inserted in the new database.</param>
        public OrmController(String dbFullPath, IOrmEntity[] entities)
        {
            Initialize(dbFullPath, entities, null);
        }

        /// <summary>
        /// OrmController private initializer.
        /// </summary>
        /// <param name="dbFullPath">The full path of the database.</param>
        /// <param name="entities">The entities that will be inserted in the new database.</param>
        /// <param name="scriptName">The script that will be ran in case the database doesn't exists.</param>
        private void Initialize(String dbFullPath, IOrmEntity[] entities, String scriptName)
        {

            // The existence check and the file creation happen under one lock, so a second caller
            // on this instance cannot see the file half made and skip building the tables.
            lock (this.lockConn)
            {
                if (SolvaNor.DataAccess.TalviviaFileServiceAbstract.GetFileSystem().Exists(dbFullPath) == false)
                {
                    // Tables and the setup script are built only when the database file is new. An
                    // existing file is opened as it stands, and its schema is not compared with
                    // the entities.
                    SQLiteConnection.CreateFile(dbFullPath);

                    conn = new SQLiteConnection(dbFullPath);

                    if (entities != null)
                    {
                        foreach (IOrmEntity entity in entities)
                        {
                            // Tables are created in array order. A table that references another
                            // through a foreign key should come after it in the entities array.
                            CreateTable(entity);
                        }
                    }

                    if (String.IsNullOrEmpty(scriptName) == false)
                    {
                        // The script runs after all the tables exist, so it can insert into or
                        // alter any of them.
                        RunSQLScript(scriptName);
                    }
                } else
                {
                    conn = new SQLiteConnection(dbFullPath);
                }
            }
           
        }

        /// <summary>
        /// Creates a table in the database representing a given entity.
        /// </summary>
        /// <param name="entity">
        /// Entity to represent with a table in the database. Requires 
        /// Fields labeled with the TableColumn attribute.
        /// </param>
        public void CreateTable(IOrmEntity entity)
        {
            // The column list comes from the entity's TableColumn fields, and the table name comes
            // from the entity.
            OrmEntityInfo entityInfo = new OrmEntityInfo(entity);
            String query = createTableString + entityInfo.Name + " (";
            String foreignKeys = "";

            bool isFirstTime = true;

            List<String> createIndexes = new List<String>();

            foreach (OrmFieldInfo ormFieldInfo in entityInfo.Fields)
            {
                // A field type with no mapping gives an empty string, so that column is declared
                // with no type at all.
                String sqliteType = ToSQLiteType(ormFieldInfo.TypeName);

                if (isFirstTime == false)
                {
                    query += ", ";
                }
                else
                {
                    isFirstTime = false;
                }

                query += ormFieldInfo.Name + " " + sqliteType;

                if (ormFieldInfo.IsPrimaryKey == true)
                {
                    query += " PRIMARY KEY";
                }

                if (ormFieldInfo.IsIndexed == true)
                {
                    // The index name joins the field name, the table name and "Idx". For example,
                    // field merchantName on table CardDefinition gives
                    // merchantNameCardDefinitionIdx.
                    createIndexes.Add("CREATE INDEX " + ormFieldInfo.Name + entityInfo.Name + "Idx ON " + entityInfo.Name + " (" + ormFieldInfo.Name + " ASC)");
                }

                if (ormFieldInfo.IsForeignKey == true)
                {
                    // Foreign key clauses are collected apart from the columns, because SQLite
                    // needs table constraints to come after every column definition.
                    foreignKeys += ", FOREIGN KEY(" + ormFieldInfo.Name + ") REFERENCES " + ormFieldInfo.ForeignTable + "("
                                + ormFieldInfo.ForeignField + ")";
                }

            }

            // If the entity has no fields, this builds "CREATE TABLE Name ()", which SQLite
            // rejects.
            query = query + foreignKeys + ")";

            #region Synchronisable code

            lock (this.lockConn)
            {
                this.conn.Open();
                FenreLix.TalviviaDbTransaction transaction = null;
                try
                {
                    // The table and its indexes are committed together, so each index is created only
                    // after its table exists.
                    transaction = conn.BeginTransaction();

                    ExecuteTextQuery(query);

                    foreach (String indexQuery in createIndexes)
                    {
                        ExecuteTextQuery(indexQuery);
                    }

                    transaction.Commit();
                }
                catch (Exception)
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                    throw;
                }
                finally
                {
                    this.conn.Close();
                }
                
            }

            #endregion

        }

        /// <summary>
        /// Updates a set of entities persisted in the database.
        /// </summary>
        /// <param name="entities">
        /// The entities to be persisted in the database.
        /// </param>
        /// <param name="isUpdate">
        /// A boolean indicating if the entity should only suffer
        /// an update or it should be persisted in the database.
        /// </param>
        private void PersistUpdate(IOrmEntity[] entities, bool isUpdate)
        {

            if (entities == null)
            {
                return;
            }

            #region Synchronisable code

            lock (this.lockConn)
            {
                this.conn.Open();
                FenreLix.TalviviaDbTransaction transaction = null;
                try
                {
                    transaction = conn.BeginTransaction();

                    foreach (IOrmEntity entity in entities)
                    {
                        // Null entries in the array are skipped without an error.
                        if (entity != null)
                        {
                            OrmEntityInfo entityInfo = new OrmEntityInfo(entity);

                            StringBuilder commandText = new StringBuilder(insertTableString);
                            if (isUpdate == true)
                            {
                                commandText.Append(replaceString);
                            }

                            commandText.Append(intoString);
                            commandText.Append(entityInfo.Name);
                            commandText.Append(" (");

                            StringBuilder commandParams = new StringBuilder("VALUES (");

                            SQLiteCommand command = new SQLiteCommand(transaction.Connection.CreateCommand());

                            bool isFirstTime = true;

                            foreach (OrmFieldInfo fieldInfo in entityInfo.Fields)
                            {
                                if (isFirstTime == false)
                                {
                                    commandText.Append(", ");
                                    commandParams.Append(", ");
                                }
                                else
                                {
                                    isFirstTime = false;
                                }

                                commandText.Append(fieldInfo.Name);
                                // A primary key of 0 or null is sent as NULL so that SQLite assigns a
                                // new rowid.
                                if ((fieldInfo.IsPrimaryKey == true && Convert.ToInt64(fieldInfo.FieldValue) == 0) || (fieldInfo.FieldValue == null))
                                {
                                    commandParams.Append("NULL");
                                }
                                else
                                {
                                    // Only non-null values are bound as parameters. Columns written as
                                    // the literal NULL get no parameter.
                                    commandParams.Append(fieldInfo.ParamName);

                                    SQLiteParameter param = new SQLiteParameter(fieldInfo.ParamName, fieldInfo.ParamType, fieldInfo.FieldValue);
                                    command.AddParameter(param);
                                }

                            }

                            commandText.Append(") ");
                            commandParams.Append(")");

                            commandText.Append(commandParams);

                            command.CommandText = commandText.ToString();
                            command.CommandType = FenreLix.TalviviaDbCommand.TalviviaCommandType.Text;
                            command.ExecuteNonQuery();
                            command.Dispose();
                            command = null;

                            command = new SQLiteCommand(transaction.Connection.CreateCommand());
                            // last_insert_rowid is read on the same connection inside the transaction,
                            // so it refers to the row just written.
                            command.CommandText = "SELECT last_insert_rowid();";
                            command.CommandType = FenreLix.TalviviaDbCommand.TalviviaCommandType.Text;

                            long? lastId = command.ExecuteScalar();
                            if (lastId != null)
                            {
                                // This overwrites the entity's id even when a caller-supplied key was
                                // used.
                                entity.Id = (long)lastId;
                            }
                            command.Dispose();
                            command = null;
                        }
                    }

                    transaction.Commit();
                }
                catch (Exception)
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                    throw;
                }
                finally
                {
                    this.conn.Close();
                }
            }

            #endregion
        }

        /// <summary>
        /// Updates an entity in the database.
        /// </summary>
        /// <param name="entity">The entity to be updated.</param>
        public void Update(IOrmEntity entity)
        {
            Update(new IOrmEntity[]{entity});
        }

        /// <summary>
        /// Updates a set of entities in the database.
        /// </summary>
        /// <param name="entities">The set of entities to be updated.</param>
        public void Update(IOrmEntity[] entities)
        {
            PersistUpdate(entities, true);
        }


        /// <summary>
        /// Persists an entity in the database.
        /// </summary>
        /// <param name="entity">The entity to be persisted.</param>
        public void Persist(IOrmEntity entity)
        {
            Persist(new IOrmEntity[] { entity });
        }

        /// <summary>
        /// Persists a set of entities in the database.
        /// </summary>
        /// <param name="entities">The set of entities to be persisted.</param>
        public void Persist(IOrmEntity[] entities)
        {
            PersistUpdate(entities, false);
        }

        /// <summary>
        /// This method returns a list of entities of the type T
        /// from the database.
        /// </summary>
        /// <typeparam name="T">
        /// Type of the objects that will be returned by the query.
        /// </typeparam>
        /// <param name="sql">SQL query.</param>
        /// <returns>
        /// Returns a list of T objects from the database.
        /// </returns>
        public List<T> Query<T>(String sql)
            where T : IOrmEntity, new()
        {
            List<T> entitiesToReturn = new List<T>();

            #region Synchronisable code

            // The connection stays open only for the length of this lock and is closed before
            // returning.
            lock (this.lockConn)
            {
                this.conn.Open();
                try
                {
                    SQLiteCommand command = this.conn.CreateCommand();

                    command.CommandText = sql;
                    command.CommandType = FenreLix.TalviviaDbCommand.TalviviaCommandType.Text;

                    entitiesToReturn = command.ExecuteQuery<T>();
                    command.Dispose();
                    command = null;
                }
                finally
                {
                    this.conn.Close();
                }
            }

            #endregion

            return entitiesToReturn;
        }

        /// <summary>
        /// This method returns a list of entities of the type T
        /// from the database.
        /// </summary>
        /// <typeparam name="T">
        /// Type of the objects that will be returned by the query.
        /// </typeparam>
        /// <param name="sql">SQL query.</param>
        /// <returns>
        /// Returns a list of T objects from the database.
        /// </returns>
        public List<T> QueryWithoutConnection<T>(String sql, IOrmEntity entity)
            where T : IOrmEntity, new()
        {
            List<T> entitiesToReturn = new List<T>();
            SQLiteCommand command = this.conn.CreateCommand();
           
            command.CommandText = sql;
            command.CommandType = FenreLix.TalviviaDbCommand.TalviviaCommandType.Text;
           
            entitiesToReturn = command.ExecuteQuery<T>();
            command.Dispose();
            command = null;
            return entitiesToReturn;
        }

        /// <summary>
        /// Runs a SQL Script specified in the file.
        /// </summary>
        /// <param name="scriptName">Full script path.</param>
        public Boolean RunSQLScript(String scriptName)
        {
            Boolean successful = false;

            #region Synchronisable code

            lock (this.lockConn)
            {
                // A missing script file makes this return false without touching the database.
                if (SolvaNor.DataAccess.TalviviaFileServiceAbstract.GetFileSystem().Exists(scriptName) == true)
                {
                    StreamReader streamReader = SolvaNor.DataAccess.TalviviaFileServiceAbstract.GetFileSystem().OpenText(scriptName);

                    this.conn.Open();

                    FenreLix.TalviviaDbTransaction transaction = conn.BeginTransaction();

                    try
                    {
                        String sqlTextLine = null;

                        // Each line of the file runs as one separate statement. A statement
                        // written across several lines will fail.
                        while ((sqlTextLine = streamReader.ReadLine()) != null)
                        {
                            SQLiteCommand command = new SQLiteCommand(transaction.Connection.CreateCommand());
                            command.CommandText = sqlTextLine;
                            command.CommandType = FenreLix.TalviviaDbCommand.TalviviaCommandType.Text;
                            command.ExecuteNonQuery();
                            command.Dispose();
                            command = null;
                        }

                        // This is set only if every line ran. The first failing line ends the
                        // loop, and the lines before it are still committed below.
                        successful = true;
                    } catch (Exception)
                    {
                        // This exception is just to protect contigual
                        // calls to sql statements that have been already
                        // ran.
                    }


                    streamReader.Close();
                    streamReader.Dispose();
                    streamReader = null;

                    // The commit runs whether or not a line failed, so a script that breaks
                    // partway leaves its earlier statements applied.
                    transaction.Commit();

                    this.conn.Close();
                }
            }

            #endregion

            return successful;
        }

        /// <summary>
        /// Executes a non-receiving operation with a SQL Database.
        /// </summary>
        /// <param name="sql">SQL string.</param>
        public void ExecuteNonQuery(String[] sql)
        {
            if (sql == null)
            {
                return;
            }

            #region Synchronisable code

            lock (this.lockConn)
            {
                this.conn.Open();
                FenreLix.TalviviaDbTransaction transaction = null;
                try
                {
                    transaction = conn.BeginTransaction();

                    // All statements share one transaction. An exception rolls it back and closes the
                    // connection.
                    foreach (String query in sql)
                    {
                        SQLiteCommand command = new SQLiteCommand(transaction.Connection.CreateCommand());

                        command.CommandText = query;
                        command.CommandType = FenreLix.TalviviaDbCommand.TalviviaCommandType.Text;

                        command.ExecuteNonQuery();
                        command.Dispose();

                        command = null;
                    }

                    transaction.Commit();
                }
                catch (Exception)
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                    throw;
                }
                finally
                {
                    this.conn.Close();
                }
            }

            #endregion
        }

        /// <summary>
        /// Open the database for working.
        /// </summary>
        public void Open()
        {
            this.conn.Open();
        }

        /// <summary>
        /// Closes the database from working.
        /// </summary>
        public void Close()
        {
            this.conn.Close();
        }

        /// <summary>
        /// Converts a C# object type to a supported SQLite type.
        /// </summary>
        /// <param name="fieldType">C# type to be converted.</param>
        /// <returns>Returns the SQLite type given the C# type.</returns>
        private string ToSQLiteType(String fieldType)
        {
            switch (fieldType)
            {
                case "Int32":
                case "Int64":
                    return sqliteIntegerTypeName;
                case "String":
                    return sqliteTextTypeName;
                case "Boolean":
                    // Booleans are stored with NUMERIC affinity, as 0 or 1.
                    return sqliteNumericTypeName;
                case "DateTime":
                    return sqliteDateTypeName;
                case "Byte[]":
                    return sqliteBlobTypeName;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Runs a query in the database.
        /// </summary>
        /// <param name="query">Query to be executed.</param>
        private void ExecuteTextQuery(String query)
        {
            SQLiteCommand command = conn.CreateCommand();
            command.CommandText = query;
            command.CommandType = FenreLix.TalviviaDbCommand.TalviviaCommandType.Text;
            command.ExecuteNonQuery();
            command.Dispose();
            command = null;
        }

        /// <summary>
        /// OrmController destructor
        /// </summary>
        public void Dispose()
        {
            // After Dispose the connection is null, so any later call on this instance throws.
            lock (this.lockConn)
            {
                if (this.conn != null)
                {
                    this.conn.Dispose();
                    this.conn = null;
                }
            }
        }
    }
}
