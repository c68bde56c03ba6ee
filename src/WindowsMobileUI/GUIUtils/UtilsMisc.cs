/*
 * Small UI helpers: the directory of the running assembly, computed once and cached, and switching
 * an AdvancedList and all its data rows to one template index.
 */
using System;
using System.IO;
using System.Reflection;
using Resco.Controls.AdvancedList;
using Microsoft.Win32;

namespace WindowsMobileUI.GUIUtils
{
    public static class UtilsMisc
    {
        private static String appPath;

        public static String GetAppPath()
        {
            if (appPath == null) appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return appPath;
        }

        public static void UpdateAdvancedListRowsTemplates(AdvancedList list, int templateIndex)
        {
            // A null list is ignored.
            if (list != null)
            {
                list.TemplateIndex = templateIndex;
                foreach (Row item in list.DataRows)
                {
                    item.TemplateIndex = templateIndex;
                }
            }
        }
    }
}
