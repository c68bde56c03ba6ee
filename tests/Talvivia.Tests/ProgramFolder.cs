using System.IO;
using System.Reflection;
using DataAccess = SolvaNor.DataAccess.Util;

namespace Talvivia.Tests
{
    /// <summary>
    /// The program keeps its database beside Talvivia.exe; this gives a test a program folder
    /// whose database does not exist yet, and no active user.
    /// </summary>
    public static class ProgramFolder
    {
        public static string Path
        {
            get { return System.IO.Path.GetDirectoryName(typeof(DataAccess).Assembly.Location); }
        }

        public static void ClearDataBase()
        {
            // A sync still running from the test before would read the database being cleared.
            for (int wait = 0; wait < 3000 && Com.Talvivia.BusinessLogic.SyncApplicationImplementation.SyncIsRunning; wait++)
                System.Threading.Thread.Sleep(10);
            FieldInfo database = typeof(DataAccess).GetField("database", BindingFlags.NonPublic | BindingFlags.Static);
            // Held across the reset and the delete, so a thread left from the test before cannot
            // open the old file in between and keep a controller whose file is then gone.
            lock (typeof(DataAccess).GetField("lockDatabase", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
            {
                if (database.GetValue(null) != null)
                    DataAccess.ResetDataBase();
                File.Delete(DataAccess.GetDBFullPath());
            }
            SolvaNor.User.ClearActiveUser();
        }
    }
}
