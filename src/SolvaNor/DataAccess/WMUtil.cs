/*
 * Resolves script and database file paths against the folder of the executing assembly, as the
 * AbstractUtil for this platform. The database path is worked out once and then kept.
 */
using System;
using SolvaNor.DataAccess;
using System.IO;
using System.Reflection;

namespace SolvaNor.DataAccess
{
    class WMUtil: AbstractUtil
    {
        #region Scripts
        // The path to the given script
        public override string GetScriptPath(string scriptName)
        {
            String basePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return Path.Combine(basePath, scriptName);
        }
        #endregion

        #region DBPath
        private string dbPath;
        public override string GetDBPath(string dbName)
        {
            // Once dbPath is set, later calls return it even when dbName differs.
            if(String.IsNullOrEmpty(dbPath)){
                String basePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                dbPath = Path.Combine(basePath, dbName);
            }
            
            return dbPath;
        }
        #endregion
    }
}
