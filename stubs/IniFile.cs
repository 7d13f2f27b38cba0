/*
 * Stands in for the Ini.IniFile wrapper around the Windows profile API
 * (GetPrivateProfileString / WritePrivateProfileString), which is not on Linux: a small managed
 * reader and writer of the same INI format. Section and key names match without regard to case,
 * blanks around names and values are dropped, and writing keeps every other line of the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ini
{
    public class IniFile
    {
        string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// Sets Key in Section to Value, creating the file, the section or the key as needed.
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = new List<string>();
            if (File.Exists(path))
            {
                lines.AddRange(File.ReadAllLines(path));
            }

            string entry = Key + "=" + Value;
            int sectionLine = -1;
            int insertAt = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string name;
                if (IsSection(lines[i], out name))
                {
                    if (sectionLine >= 0)
                    {
                        break;
                    }
                    if (string.Equals(name, Section, StringComparison.OrdinalIgnoreCase))
                    {
                        sectionLine = i;
                        insertAt = i + 1;
                    }
                    continue;
                }
                if (sectionLine < 0)
                {
                    continue;
                }
                string key, value;
                if (IsEntry(lines[i], out key, out value))
                {
                    if (string.Equals(key, Key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = entry;
                        File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
                        return;
                    }
                }
                if (lines[i].Trim().Length > 0)
                {
                    insertAt = i + 1;
                }
            }

            if (sectionLine < 0)
            {
                if (lines.Count > 0 && lines[lines.Count - 1].Trim().Length > 0)
                {
                    lines.Add("");
                }
                lines.Add("[" + Section + "]");
                lines.Add(entry);
            }
            else
            {
                lines.Insert(insertAt, entry);
            }
            File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
        }

        /// <summary>
        /// The value of Key in Section, or "" when the file, section or key is absent.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(path))
            {
                return "";
            }
            bool inSection = false;
            foreach (string line in File.ReadAllLines(path))
            {
                string name;
                if (IsSection(line, out name))
                {
                    inSection = string.Equals(name, Section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                string key, value;
                if (inSection && IsEntry(line, out key, out value)
                    && string.Equals(key, Key, StringComparison.OrdinalIgnoreCase))
                {
                    // The profile API drops one pair of quotes around a value.
                    if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                    return value;
                }
            }
            return "";
        }

        static bool IsSection(string line, out string name)
        {
            string t = line.Trim();
            name = null;
            if (t.StartsWith("[") && t.IndexOf(']') > 0)
            {
                name = t.Substring(1, t.IndexOf(']') - 1).Trim();
                return true;
            }
            return false;
        }

        static bool IsEntry(string line, out string key, out string value)
        {
            string t = line.Trim();
            int eq = t.IndexOf('=');
            key = value = null;
            if (eq <= 0 || t.StartsWith(";"))
            {
                return false;
            }
            key = t.Substring(0, eq).Trim();
            value = t.Substring(eq + 1).Trim();
            return true;
        }
    }
}
