/*
 * Implements IUserDefaults for Windows Mobile by forwarding to one WMUserDefaultsImplementation
 * shared by all instances. The first constructor call creates it under lockObject. Every getter,
 * setter and Synchronize takes the same lock, so calls from different threads run one at a time.
 * Array values are not supported and throw NotSupportedException.
 */
using System;
using System.Text;

namespace Com.Talvivia.Util {
    public class WMUserDefaults : IUserDefaults {

        /// <summary>
        /// Static, so every WMUserDefaults and UserDefaults instance reads and writes the same
        /// store.
        /// </summary>
        private static WMUserDefaultsImplementation userDefaults;
        private static object lockObject = new object();

        public WMUserDefaults () {
            lock (lockObject) {
                // Checked inside the lock, so two threads constructing at the same moment still
                // create only one implementation.
                if (WMUserDefaults.userDefaults == null) {
                    WMUserDefaults.userDefaults = new WMUserDefaultsImplementation();
                }
            }
        }

        public object[] GetArrayForKey (string key) {
            throw new NotSupportedException("Not on Windows Mobile sorry");
        }

        public void SetArrayForKey (string key, object[] value) {
            throw new NotSupportedException("Not on Windows Mobile sorry");
        }

        public string GetStringForKey (string key) {
            string value;

            lock (lockObject) {
                value = WMUserDefaults.userDefaults.GetString(key);
            }

            return value;
        }

        public void SetString (string stringValue, string key) {
            lock (lockObject) {
                // The interface takes the value first and the key second, while the implementation
                // takes the key first, so the order is swapped here.
                WMUserDefaults.userDefaults.SetString(key, stringValue);
            }
        }

        public bool GetBoolForKey (string key) {
            bool boolValue;

            lock (lockObject) {
                boolValue = WMUserDefaults.userDefaults.GetBool(key);
            }

            return boolValue;
        }

        public void SetBoolForKey (bool boolValue, string key) {
            lock (lockObject) {
                WMUserDefaults.userDefaults.SetBool(key, boolValue);
            }
        }


        public Int32 GetIntForKey (string key) {
            int intValue;

            lock (lockObject) {
                intValue = WMUserDefaults.userDefaults.GetInt(key);
            }

            return intValue;
        }

        public void SetIntForKey (int intValue, string key) {
            lock (lockObject) {
                WMUserDefaults.userDefaults.SetInt(key, intValue);
            }
        }

        public void Synchronize () {
            lock (lockObject) {
                WMUserDefaults.userDefaults.Synchronize();
            }
        }
    }

    /// <summary>
    /// The name the callers use for the user defaults of this platform.
    /// </summary>
    public class UserDefaults : WMUserDefaults {
    }
}
