/*
 * Plain holder for an object's name, its begin and end tag names, and a list of string key/value
 * parameter dictionaries.
 */
using System.Collections.Generic;

namespace PolishFormat
{
    internal class PolishObject
    {
        public string ObjectName;
        public List<Dictionary<string, string>> ParamCollection = new List<Dictionary<string, string>>();
        public string TagBeginName;
        public string TagEndName;
    }
}
