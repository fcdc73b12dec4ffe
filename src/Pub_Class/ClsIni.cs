/*
 * Reads and writes key=value lines grouped under [section] headers in a UTF-8 text file, with no
 * native calls. Backslashes in the path are turned into the platform's separator first. Both
 * methods compare section names and keys exactly, after trimming whitespace around the line and
 * the key.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pub_Class
{
    /// <summary>
    /// INI 文件读写([节] 键=值)，托管实现
    /// </summary>
    public class ClsIni
    {
        private static string LocalPath(string sFile)
        {
            return sFile.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>读取键值，没有时返回"没有找到！"</summary>
        public static string ReadIni(string sSection, string sKey, string sFile)
        {
            sFile = LocalPath(sFile);
            if (!File.Exists(sFile)) return "没有找到！";
            string sCur = null;
            foreach (string sLine in File.ReadAllLines(sFile, Encoding.UTF8))
            {
                string s = sLine.Trim();
                // A header line sets the current section. The first matching key inside it wins,
                // and its value is everything after the first '=', so "a=b=c" read with key "a"
                // gives "b=c".
                if (s.StartsWith("[") && s.EndsWith("]")) sCur = s.Substring(1, s.Length - 2);
                else if (sCur == sSection && s.IndexOf('=') > 0 && s.Substring(0, s.IndexOf('=')).Trim() == sKey) return s.Substring(s.IndexOf('=') + 1);
            }
            return "没有找到！";
        }

        /// <summary>写入键值，文件或节不存在时新建</summary>
        public static void WriteIni(string sSection, string sKey, string sValue, string sFile)
        {
            sFile = LocalPath(sFile);
            List<string> oLines = File.Exists(sFile) ? new List<string>(File.ReadAllLines(sFile, Encoding.UTF8)) : new List<string>();
            string sCur = null;
            // iEnd is the insertion point: it starts on the line after the section header and
            // moves past each non-blank line of that section. A new key therefore lands after the
            // section's last entry, before any trailing blank lines; -1 means the section was
            // never found.
            int iEnd = -1;
            for (int i = 0; i < oLines.Count; i++)
            {
                string s = oLines[i].Trim();
                if (s.StartsWith("[") && s.EndsWith("]")) { sCur = s.Substring(1, s.Length - 2); if (sCur == sSection) iEnd = i + 1; continue; }
                if (sCur != sSection) continue;
                if (s.IndexOf('=') > 0 && s.Substring(0, s.IndexOf('=')).Trim() == sKey)
                {
                    oLines[i] = sKey + "=" + sValue;
                    File.WriteAllLines(sFile, oLines, Encoding.UTF8);
                    return;
                }
                if (s != "") iEnd = i + 1;
            }
            if (iEnd < 0) { oLines.Add("[" + sSection + "]"); iEnd = oLines.Count; }
            oLines.Insert(iEnd, sKey + "=" + sValue);
            File.WriteAllLines(sFile, oLines, Encoding.UTF8);
        }
    }
}
