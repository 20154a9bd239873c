/*
 * Turns a string into a file name by replacing each character that is invalid in file names, path
 * separators included, with "_".
 */
using System;
using System.IO;

namespace Scout.Common.Libraries.Utils
{
    public static class StringUtils
    {
        public static string ToSafePath(string str)
        {
            var tmp = str;
            Array.ForEach(Path.GetInvalidFileNameChars(), c => tmp = tmp.Replace(c.ToString(), "_"));
            return tmp;
        }
    }
}
