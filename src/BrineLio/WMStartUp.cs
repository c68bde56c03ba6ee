using System;
using System.Collections.Generic;
using Com.Talvivia.Util;
using DataAccess = SolvaNor.DataAccess.Util;
using SolvaNor.DataAccess;

namespace BrineLio {
    /// <summary>
    /// Windows Mobile start-up: the update scripts not yet run on this installation are
    /// remembered in the user defaults. A database that does not exist yet is created at the
    /// current schema, so it needs none of them.
    /// </summary>
    public class WMStartUp : AbstractStartUp {
        private static readonly string[,] updateScripts = {
            { DataAccess.UpdateScriptsSQLv111, GlobalApplicationConstants.NSUserDefaultsKey_IsToRunUpdateSqlScriptv111 },
            { DataAccess.UpdateScriptsSQLv120, GlobalApplicationConstants.NSUserDefaultsKey_IsToRunUpdateSqlScriptv120 },
            { DataAccess.UpdateScriptsSQLv130, GlobalApplicationConstants.NSUserDefaultsKey_IsToRunUpdateSqlScriptv130 }
        };

        public override List<String> CheckUpdate() {
            UserDefaults defaults = new UserDefaults();
            bool newDataBase = !TalviviaFileServiceAbstract.GetFileSystem().Exists(DataAccess.GetDBFullPath());
            List<String> scripts = new List<String>();

            for (int i = 0; i < updateScripts.GetLength(0); i++) {
                if (defaults.GetBoolForKey(updateScripts[i, 1]))
                    continue;

                if (!newDataBase)
                    scripts.Add(updateScripts[i, 0]);
                defaults.SetBoolForKey(true, updateScripts[i, 1]);
            }
            defaults.Synchronize();

            return scripts;
        }

        public override bool AppUpdatedSyncRequired(List<String> updateScripts) {
            return updateScripts != null && updateScripts.Count > 0;
        }
    }
}
