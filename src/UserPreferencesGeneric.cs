/*
 * Keeps string key and value pairs in a dictionary. Loading merges a file's entries into the
 * dictionary, and saving writes every pair back as one XML file.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace ZalleDor
{
    /// <summary>
    /// Key and value pairs kept in memory and saved as one XML file:
    /// &lt;Preferences&gt;&lt;Preference Key="..." Value="..." /&gt;...&lt;/Preferences&gt;.
    /// </summary>
    public class UserPreferencesGeneric
    {
        private readonly Dictionary<string, string> preferences = new Dictionary<string, string>();

        public void UpdateUserPreferences(string key, string value)
        {
            // A null value is stored as empty, because XAttribute rejects a null value when the
            // file is saved.
            preferences[key] = value ?? "";
        }

        public string GetUserPerferences(string key, string defaultValue)
        {
            string value;
            // The default applies only when the key is absent; a stored empty string is returned
            // as it is.
            return preferences.TryGetValue(key, out value) ? value : defaultValue;
        }

        public void LoadSettingsFile(string path)
        {
            // A missing file leaves the values already held unchanged.
            if (!File.Exists(path))
            {
                return;
            }
            foreach (XElement element in XDocument.Load(path).Root.Elements("Preference"))
            {
                // Loaded entries overwrite matching keys and leave the others in place; within one
                // file, a later duplicate key wins.
                preferences[(string)element.Attribute("Key")] = (string)element.Attribute("Value");
            }
        }

        public void SaveSettingsFile(string path)
        {
            // Creates the folder first, so saving into a new settings folder works.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            XElement root = new XElement("Preferences");
            foreach (KeyValuePair<string, string> pair in preferences)
            {
                root.Add(new XElement("Preference", new XAttribute("Key", pair.Key), new XAttribute("Value", pair.Value)));
            }
            new XDocument(root).Save(path);
        }
    }
}
