/*
 * Keeps string entries in a dictionary, and alongside it a list of keys in the order they were
 * first added. Saving therefore writes the keys in that order, and replacing a value keeps its
 * place. The typed getters parse with the invariant culture and return the caller's default when a
 * key is missing or does not parse. The typed setters write matching text. LoadFromFile merges
 * lines into the existing entries without clearing them, so a later line for the same key replaces
 * the earlier value but keeps the earlier position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Timer
{
    /* CLASS_INIT
     * Flat key=value store behind Timer.ini, SavePath.ini, Installation.ini and the language files.
     * Each line is split at its first '='; keys and values are kept as they are.
     */

    public class ClassInit
    {
        private Dictionary<string, string> m_tEntries;
        /// <summary>
        /// EntryAddString and Clear are the only writers of the key list and the dictionary, and so
        /// they keep the two in step.
        /// </summary>
        private List<string> m_saKeys;
        private string m_sCharset;

        // bCaseSensitive: the program's own ini files match keys exactly, hand-written ones ignore case
        public ClassInit(bool bCaseSensitive, string sCharset)
        {
            // When case is ignored, "Key" and "key" are one entry. The dictionary and the key list
            // keep the spelling that came first, and that spelling is written on save.
            m_tEntries = new Dictionary<string, string>(bCaseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
            m_saKeys = new List<string>();
            m_sCharset = sCharset;
        }

        public void Clear()
        {
            m_tEntries.Clear();
            m_saKeys.Clear();
        }

        /* --- CLASS_INIT --- get entries --- */

        public string EntryGetString(string sKey, string sDefault)
        {
            string sValue;
            if (m_tEntries.TryGetValue(sKey, out sValue))
            {
                return sValue;
            }
            return sDefault;
        }

        public int EntryGetInt(string sKey, int iDefault)
        {
            int iValue;
            // Integer style allows a sign and surrounding white space: " 12" gives 12, while "1.5"
            // or "1,000" give iDefault.
            if (int.TryParse(EntryGetString(sKey, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue))
            {
                return iValue;
            }
            return iDefault;
        }

        public bool EntryGetBool(string sKey, bool bDefault)
        {
            string sValue = EntryGetString(sKey, "");
            // The comparison is exact apart from letter case: " 1" or "yes" match neither test and
            // give bDefault.
            if (sValue == "1" || sValue.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (sValue == "0" || sValue.Equals("false", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            return bDefault;
        }

        public float EntryGetFloat(string sKey, float fDefault)
        {
            float fValue;
            // Because of the invariant culture, "1.5" gives 1.5, while "1,5" fails and gives
            // fDefault.
            if (float.TryParse(EntryGetString(sKey, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out fValue))
            {
                return fValue;
            }
            return fDefault;
        }

        /* --- CLASS_INIT --- add or replace entries --- */

        public void EntryAddString(string sKey, string sValue)
        {
            if (m_tEntries.ContainsKey(sKey) == false)
            {
                m_saKeys.Add(sKey);
            }
            // A null value is stored as "", so lookups and SaveToFile never meet null.
            m_tEntries[sKey] = sValue ?? "";
        }

        public void EntryAddInt(string sKey, int iValue)
        {
            EntryAddString(sKey, iValue.ToString(CultureInfo.InvariantCulture));
        }

        public void EntryAddBool(string sKey, bool bValue)
        {
            EntryAddString(sKey, bValue ? "1" : "0");
        }

        public void EntryAddFloat(string sKey, float fValue)
        {
            // The "R" format round-trips, so EntryGetFloat reads back exactly the same float.
            EntryAddString(sKey, fValue.ToString("R", CultureInfo.InvariantCulture));
        }

        /* --- CLASS_INIT --- files --- */

        // bUseDefaultCharset as in ClassTable: true reads UTF-8 with byte order mark detection
        public bool LoadFromFile(string sFileName, bool bUseDefaultCharset)
        {
            string[] saLines;
            try
            {
                if (File.Exists(sFileName) == false)
                {
                    return false;
                }
                // An empty charset falls back to File's own default, like bUseDefaultCharset.
                if (bUseDefaultCharset || String.IsNullOrEmpty(m_sCharset))
                {
                    saLines = File.ReadAllLines(sFileName);
                }
                else
                {
                    saLines = File.ReadAllLines(sFileName, Encoding.GetEncoding(m_sCharset));
                }
            }
            catch (Exception)
            {
                return false;
            }

            foreach (string sLine in saLines)
            {
                // The split is at the first '=', so "a=b=c" gives key "a" and value "b=c". Lines
                // without '=', and lines whose key would be empty ("=x"), are skipped. Nothing is
                // trimmed: "a = b" gives key "a " and value " b".
                int iPos = sLine.IndexOf('=');
                if (iPos > 0)
                {
                    EntryAddString(sLine.Substring(0, iPos), sLine.Substring(iPos + 1));
                }
            }
            return true;
        }

        public bool SaveToFile(string sFileName, bool bUseDefaultCharset)
        {
            StringBuilder sbText = new StringBuilder();
            foreach (string sKey in m_saKeys)
            {
                // Entries are written in m_saKeys order, each followed by
                // ClassOptions.TIMER_LINEFEED.
                sbText.Append(sKey).Append('=').Append(m_tEntries[sKey]).Append(ClassOptions.TIMER_LINEFEED);
            }
            try
            {
                if (bUseDefaultCharset || String.IsNullOrEmpty(m_sCharset))
                {
                    // Without an encoding argument, File.WriteAllText writes UTF-8 without a byte
                    // order mark.
                    File.WriteAllText(sFileName, sbText.ToString());
                }
                else
                {
                    File.WriteAllText(sFileName, sbText.ToString(), Encoding.GetEncoding(m_sCharset));
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
