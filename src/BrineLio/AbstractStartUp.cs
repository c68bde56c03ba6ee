/*
 * Abstract startup contract: CheckUpdate returns update script strings, which
 * AppUpdatedSyncRequired takes to decide whether a sync is required.
 */
using System;
using System.Collections.Generic;
using SolvaNor;
using SolvaNor.DataAccess;
using Com.Talvivia.BusinessLogic;

namespace BrineLio {
    public abstract class AbstractStartUp {
        protected AbstractStartUp() { }

        public abstract List<String> CheckUpdate();
        public abstract bool AppUpdatedSyncRequired(List<String> updateScripts);
    }
}
