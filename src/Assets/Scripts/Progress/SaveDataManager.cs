/*
 * Lazily created singleton over PlayerPrefs. It stores ints, booleans as 0 or 1, and small string
 * maps kept in one key as field=value pairs joined by ';'. Missing keys read as 0, false or an
 * empty map. It also holds the SaveRules set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SaveDataManager {
    private static SaveDataManager _system;

    public SaveRules rules = new SaveRules();

    public static SaveDataManager getSystem() {
        if (_system == null)
            _system = new SaveDataManager();
        return _system;
    }

    public void setInt(string key, int value) {
        PlayerPrefs.SetInt(key, value);
    }

    public int getInt(string key) {
        return PlayerPrefs.GetInt(key, 0);
    }

    public void setBoolean(string key, bool value) {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public bool getBoolean(string key) {
        // Any stored value other than 1 reads as false.
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    public void delete(string key) {
        PlayerPrefs.DeleteKey(key);
    }

    public void setDictionaryValue(string key, string field, string value, bool save) {
        // Reads, changes and rewrites the whole map. The pairs are written in the Dictionary's
        // enumeration order.
        Dictionary<string, string> dict = getDictionary(key);
        dict[field] = value;
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<string, string> pair in dict)
            pairs.Add(pair.Key + "=" + pair.Value);
        PlayerPrefs.SetString(key, string.Join(";", pairs.ToArray()));
        // Writes to disk only when asked; otherwise PlayerPrefs saves on its own schedule, such as
        // on quit.
        if (save)
            PlayerPrefs.Save();
    }

    public Dictionary<string, string> getDictionary(string key) {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        // Example: "a=1;;b=x=2" gives a → 1 and b → x=2. Empty segments are skipped, and only the
        // first '=' splits a pair.
        foreach (string pair in PlayerPrefs.GetString(key, "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
            int i = pair.IndexOf('=');
            // A repeated field keeps its last value.
            dict[pair.Substring(0, i)] = pair.Substring(i + 1);
        }
        return dict;
    }
}
