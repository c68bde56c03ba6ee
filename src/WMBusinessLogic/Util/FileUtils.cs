/*
 * Finds the directory of the executing assembly on the first call, then returns that cached path.
 */
using System;
using System.Reflection;
using System.IO;

namespace WMBusinessLogic.Util
{
    public abstract class FileUtils
    {
        private static string AppPath = null;

        public static String GetAppPath()
        {
            if (AppPath == null)
                AppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            return AppPath;
        }
    }
}
