/*
 * Keeps string, bool and int preferences in three dictionaries backed by an XML file next to the
 * executing assembly. Each getter and setter with a usable key first calls LoadData, which reads
 * the file once per instance. If the file is missing or unreadable, LoadData starts with empty
 * dictionaries. Setters change only memory, and Synchronize rewrites the whole file from the
 * dictionaries. Bools are held as bytes, and setters with a null or empty key return before
 * anything is loaded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
namespace Com.Talvivia.Util {
    internal class WMUserDefaultsImplementation {
        /// <summary>
        /// Set after the first LoadData attempt whether it worked or not, so the file is read at
        /// most once per instance, and later changes to the file are not seen.
        /// </summary>
        private bool loaded;
        private string filePath;
        private Dictionary<string, string> strings;
        /// <summary>
        /// Holds one nullable byte per key. GetBool treats any value above 0 as true.
        /// </summary>
        private Dictionary<string, byte?> bools;
        private Dictionary<string, int> integers;
        
        public WMUserDefaultsImplementation() {
        }
        
        private String GetFilePath() {
            if ((this.filePath == null)) {
                // The path is built once from the executing assembly's directory and then cached for
                // every later load and save.
                this.filePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"/userprefs.card";
            }
            return this.filePath;
        }
        
        public String GetString(String key) {
            this.LoadData();
            // Null, empty and unknown keys all give null, so a stored null looks the same as a
            // missing key.
            if ((String.IsNullOrEmpty(key) || !(this.strings.ContainsKey(key)))) {
                return null;
            }
            return this.strings[key];
        }
        
        public void SetString(String key, String value) {
            // An empty key is ignored before loading, so such a call never touches the file.
            if (String.IsNullOrEmpty(key)) {
                return;
            }
            this.LoadData();
            this.strings[key] = value;
        }
        
        public bool GetBool(String key) {
            this.LoadData();
            if ((String.IsNullOrEmpty(key) || !(this.bools.ContainsKey(key)))) {
                return false;
            }
            byte? val = this.bools[key];
            // A comparison on a null byte? gives false. SetBool stores only 0 or 1, but a loaded
            // file may hold any byte, so for example a stored 7 reads as true.
            return val > 0;
        }
        
        public void SetBool(String key, bool value) {
            if (String.IsNullOrEmpty(key)) {
                return;
            }
            this.LoadData();
            if (value) {
                this.bools[key] = ((byte)(1));
            }
            else {
                this.bools[key] = ((byte)(0));
            }
        }
        
        public int GetInt(String key) {
            this.LoadData();
            if ((String.IsNullOrEmpty(key) || !(this.integers.ContainsKey(key)))) {
                // An unknown key gives 0, which looks the same as a stored 0.
                return 0;
            }
            return this.integers[key];
        }
        
        public void SetInt(String key, int value) {
            if (String.IsNullOrEmpty(key)) {
                return;
            }
            this.LoadData();
            this.integers[key] = value;
        }
        
        public Object[] GetArrayForKey(String key) {
            // Always throws, so arrays cannot be stored with this class.
            throw new NotSupportedException();
        }
        
        public void SetArrayForKey(String key, Object[] value) {
            throw new NotSupportedException();
        }
        
        private void LoadData() {
            if (!(this.loaded)) {
                Stream stream = null;
                try {
                    // A missing file is not an error; the preferences just start empty.
                    if (File.Exists(GetFilePath())) {
                        stream = File.Open(GetFilePath(), FileMode.Open);
                        XmlDocument doc = new XmlDocument();
                        doc.Load(stream);
                        this.LoadStringDictionary(doc);
                        this.LoadBoolDictionary(doc);
                        this.LoadIntegerDictionary(doc);
                    }
                    else {
                        this.InitiateEmptyDictionaries();
                    }
                }
                catch (Exception e) {
                    // Any failure while opening or parsing resets all three dictionaries to empty.
                    // Sections that had already loaded are thrown away too.
                    this.InitiateEmptyDictionaries();
                }
                finally {
                    if (!(stream == null)) {
                        stream.Close();
                        stream.Dispose();
                        stream = null;
                    }
                }
                // Reached on success and on failure alike, so a failed load is not retried.
                this.loaded = true;
            }
        }
        
        private void InitiateEmptyDictionaries() {
            this.integers = new Dictionary<string, int>();
            this.bools = new Dictionary<string, byte?>();
            this.strings = new Dictionary<string, string>();
        }
        
        private void LoadStringDictionary(XmlDocument document) {
            // Keys and values are read as two separate node lists and paired by position, so the
            // i-th key goes with the i-th value.
            XmlNodeList keyNodes = document.SelectNodes("//prefs//strings//item//key");
            this.strings = new Dictionary<string, string>();
            if (((keyNodes != null) && (keyNodes.Count > 0))) {
                this.strings = new Dictionary<string, string>();
                XmlNodeList valueNodes = document.SelectNodes("//prefs//strings//item//value");
                for (int i = 0; (i < keyNodes.Count); i++) {
                    String key = keyNodes.Item(i).InnerText;
                    String value = valueNodes.Item(i).InnerText;
                    // Entries with an empty key or value are skipped, and the first of any
                    // duplicate key wins. An empty string that was saved is therefore missing
                    // after a reload.
                    if (((!(String.IsNullOrEmpty(key)) && !(String.IsNullOrEmpty(value))) && !(this.strings.ContainsKey(key)))) {
                        this.strings[key] = value;
                    }
                }
            }
        }
        
        private void LoadIntegerDictionary(XmlDocument document) {
            XmlNodeList keyNodes = document.SelectNodes("//prefs//integers//item//key");
            this.integers = new Dictionary<string, int>();
            if (((keyNodes == null) 
                        || (keyNodes.Count == 0))) {
                return;
            }
            XmlNodeList valueNodes = document.SelectNodes("//prefs//integers//item//value");
            for (int i = 0; (i < keyNodes.Count); i++) {
                String key = keyNodes.Item(i).InnerText;
                String value = valueNodes.Item(i).InnerText;
                if (((!(String.IsNullOrEmpty(key)) && !(this.integers.ContainsKey(key))) 
                            && !(String.IsNullOrEmpty(value)))) {
                    try {
                        // Values that do not parse as a 32-bit int, such as "abc" or "3000000000",
                        // are dropped without error. The key stays absent and GetInt returns 0.
                        int intVal = Convert.ToInt32(value);
                        this.integers[key] = intVal;
                    }
                    catch (Exception e) {
                    }
                }
            }
        }
        
        private void LoadBoolDictionary(XmlDocument document) {
            XmlNodeList keyNodes = document.SelectNodes("//prefs//bools//item//key");
            this.bools = new Dictionary<string, byte?>();
            if (((keyNodes == null) 
                        || (keyNodes.Count == 0))) {
                return;
            }
            XmlNodeList valueNodes = document.SelectNodes("//prefs//bools//item//value");
            for (int i = 0; (i < keyNodes.Count); i++) {
                String key = keyNodes.Item(i).InnerText;
                String value = valueNodes.Item(i).InnerText;
                if (((!(String.IsNullOrEmpty(key)) && !(this.bools.ContainsKey(key))) 
                            && !(String.IsNullOrEmpty(value)))) {
                    byte? byteVal = null;
                    try {
                        // Byte.Parse accepts only 0 to 255, so "256" or "true" leaves byteVal null
                        // and the key is not stored.
                        byteVal = System.Byte.Parse(value);
                    }
                    catch (Exception e) {
                        byteVal = null;
                    }
                    if (byteVal.HasValue) {
                        this.bools[key] = byteVal;
                    }
                }
            }
        }
        /// <summary>
        /// Store the current data to the userprefs file.
        /// </summary>
        
        public void Synchronize() {
            Stream stream = null;
            XmlTextWriter writer = null;
            // Loads the file first, so a save before any get or set keeps the stored preferences.
            this.LoadData();
            try {
                // FileMode.Create empties any existing file, so every call writes the whole file
                // again from the current dictionaries.
                stream = File.Open(GetFilePath(), FileMode.Create);
                writer = new XmlTextWriter(stream, Encoding.UTF8);
                writer.WriteStartDocument();
                writer.WriteComment("Talvivia Preferences - Don't edit this file manually");
                writer.WriteStartElement("prefs");
                // Sections are written as bools, then strings, then integers. Loading finds each
                // one by XPath, so their order does not matter.
                this.SaveBoolDictionary(writer);
                this.SaveStringDictionary(writer);
                this.SaveIntDictionary(writer);
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            catch (Exception e) {
            }
            finally {
                // The writer is closed before the stream. Errors caught above are not reported, so
                // the caller gets no sign that the save failed.
                if (!(writer == null)) {
                    writer.Close();
                }
                if (!(stream == null)) {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }
        
        private void SaveBoolDictionary(XmlTextWriter tw) {
            // An empty dictionary writes no section at all, and that loads back as an empty
            // dictionary.
            if (((this.bools != null) 
                        && (this.bools.Count > 0))) {
                tw.WriteStartElement("bools");
                ICollection<String> keys = this.bools.Keys;
                foreach (String key in keys) {
                    this.SaveItem(tw, key, this.bools[key]);
                }
                tw.WriteEndElement();
            }
        }
        
        private void SaveStringDictionary(XmlTextWriter tw) {
            if (((this.strings != null) 
                        && (this.strings.Count > 0))) {
                tw.WriteStartElement("strings");
                ICollection<String> keys = this.strings.Keys;
                foreach (String key in keys) {
                    this.SaveItem(tw, key, this.strings[key]);
                }
                tw.WriteEndElement();
            }
        }
        
        private void SaveIntDictionary(XmlTextWriter tw) {
            if (((this.integers != null) 
                        && (this.integers.Count > 0))) {
                tw.WriteStartElement("integers");
                ICollection<String> keys = this.integers.Keys;
                foreach (String key in keys) {
                    this.SaveItem(tw, key, this.integers[key]);
                }
                tw.WriteEndElement();
            }
        }
        
        /// <summary>
        /// Writes one item with a key element and a value element, the shape the LoadData XPath
        /// queries look for.
        /// </summary>
        private XmlTextWriter SaveItem(XmlTextWriter tw, String key, Object value) {
            tw.WriteStartElement("item");
            tw.WriteStartElement("key");
            tw.WriteString(key);
            tw.WriteEndElement();
            tw.WriteStartElement("value");
            // Bools are written as 0 or 1, the same numbers LoadBoolDictionary parses back. A null
            // string is written empty, which loads back as missing (null).
            tw.WriteString(Convert.ToString(value));
            tw.WriteEndElement();
            tw.WriteEndElement();
            return tw;
        }
    }
}
