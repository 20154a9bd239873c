/*
 * Base for the profile repairers: Repair performs the fix, and ReplaceInFile rewrites a whole file
 * with a regular-expression substitution.
 */
using System.IO;
using System.Text.RegularExpressions;

namespace Scout.Common.ProfileRepairer
{
    public abstract class Repairer
    {
        public abstract string Repair();

        public static void ReplaceInFile(string filePath, string searchText, string replaceText)
        {
            var reader = new StreamReader(filePath);
            var content = reader.ReadToEnd();
            reader.Close();

            // searchText is a regex pattern, so characters such as '.' or '(' need escaping for a
            // literal match.
            content = Regex.Replace(content, searchText, replaceText);

            var writer = new StreamWriter(filePath);
            writer.Write(content);
            writer.Close();
        }
    }
}
