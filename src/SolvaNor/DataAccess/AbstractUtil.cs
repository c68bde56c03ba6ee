/*
 * Lazily creates one shared AbstractUtil, a WMUtil, on the first read of SafeUtil and returns that
 * same instance on every later read; subclasses supply script and database path lookups.
 */
using System;

namespace SolvaNor.DataAccess
{
    public abstract class AbstractUtil
    {

        protected static AbstractUtil util;
        public abstract String GetScriptPath(String scriptName);
        public abstract String GetDBPath(String dbName);

        public static AbstractUtil SafeUtil
        {
            get
            {
                if( util == null )
                {
                    util = InitializeUtil();
                }

                return util;
            }
        }

        private static AbstractUtil InitializeUtil()
        {
            return new WMUtil();
        }
    }
}
