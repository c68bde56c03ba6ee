/*
 * Declares typed get and set pairs for arrays, strings, bools and ints, all keyed by string, plus
 * Synchronize, which WMStartUp calls after setting its update-script flags.
 */
using System;

namespace Com.Talvivia.Util {
    /// <summary>
    /// Persistent key/value preferences of the application.
    /// </summary>
    public interface IUserDefaults {
        object[] GetArrayForKey (string key);
        /// <summary>
        /// Unlike the other setters, this one takes the key before the value.
        /// </summary>
        void SetArrayForKey (string key, object[] value);
        string GetStringForKey (string key);
        void SetString (string stringValue, string key);
        bool GetBoolForKey (string key);
        void SetBoolForKey (bool boolValue, string key);
        Int32 GetIntForKey (string key);
        void SetIntForKey (int intValue, string key);
        void Synchronize ();
    }
}
