// Stand-in for Stimulsoft Reports (Stimulsoft.Report): the report engine. It reads no report template (.mrt):
// rendering writes the values of the data objects registered with RegData as text, their collections as tables,
// and that text is what the viewer shows and what is exported.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Stimulsoft.Report
{
    public class StiReport
    {
        private readonly List<KeyValuePair<string, object>> _data = new List<KeyValuePair<string, object>>();
        private string _name = string.Empty;

        /// <summary>
        /// The rendered document.
        /// </summary>
        internal string RenderedText { get; private set; }

        /// <summary>
        /// Takes the template's name as the report's title.
        /// </summary>
        public void Load(string path)
        {
            _name = Path.GetFileNameWithoutExtension(path.Replace('\\', '/'));
        }

        public void RegData(string name, object value)
        {
            _data.Add(new KeyValuePair<string, object>(name, value));
        }

        public void Render(bool showProgress)
        {
            var text = new StringBuilder(_name).AppendLine();
            foreach (var data in _data)
            {
                text.AppendLine().AppendLine(data.Key);
                if (data.Value != null)
                {
                    WriteValue(text, data.Value, 0, 1);
                }
            }
            RenderedText = text.ToString();
        }

        public void ExportDocument(StiExportFormat format, string fileName)
        {
            File.WriteAllText(fileName, RenderedText ?? string.Empty);
        }

        /// <summary>
        /// Level is the indentation; depth counts the data sources from the registered one (1), as MaxLevel does.
        /// </summary>
        private static void WriteValue(StringBuilder text, object value, int level, int depth)
        {
            if (value is IEnumerable)
            {
                WriteTable(text, ((IEnumerable)value).Cast<object>().Where(o => o != null).ToList(), level, depth);
            }
            else
            {
                WriteObject(text, value, level, true, depth);
            }
        }

        /// <summary>
        /// The object's scalar values as "name: value" lines (unless they stand in a table row already), then its
        /// nested objects and collections, down to StiOptions' MaxLevel.
        /// </summary>
        private static void WriteObject(StringBuilder text, object value, int level, bool scalars, int depth)
        {
            string indent = new string(' ', 2 * level);
            foreach (PropertyInfo property in Properties(value.GetType()))
            {
                object item = Read(property, value);
                if (item == null)
                {
                    continue;
                }
                if (IsScalar(item.GetType()))
                {
                    if (scalars)
                        text.Append(indent).Append(property.Name).Append(": ").AppendLine(Format(item));
                }
                else if (depth < StiOptions.Dictionary.BusinessObjects.MaxLevel && IsNested(item.GetType()))
                {
                    text.Append(indent).AppendLine(property.Name);
                    WriteValue(text, item, level + 1, depth + 1);
                }
            }
        }

        /// <summary>
        /// One row an item, one column a scalar property, then each item's nested objects.
        /// </summary>
        private static void WriteTable(StringBuilder text, List<object> items, int level, int depth)
        {
            if (items.Count == 0)
            {
                return;
            }
            string indent = new string(' ', 2 * level);
            if (IsScalar(items[0].GetType()))
            {
                items.ForEach(item => text.Append(indent).AppendLine(Format(item)));
                return;
            }
            List<PropertyInfo> columns = Properties(items[0].GetType()).Where(p => IsScalar(p.PropertyType)).ToList();
            var rows = new List<string[]> { columns.Select(c => c.Name).ToArray() };
            rows.AddRange(items.Select(item => columns.Select(c => Format(Read(c, item))).ToArray()));
            int[] widths = columns.Select((c, i) => rows.Max(r => r[i].Length)).ToArray();
            foreach (string[] row in rows)
            {
                text.Append(indent).AppendLine(string.Join(" | ", row.Select((cell, i) => cell.PadRight(widths[i]))).TrimEnd());
            }
            if (depth < StiOptions.Dictionary.BusinessObjects.MaxLevel)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    var nested = new StringBuilder();
                    WriteObject(nested, items[i], level + 1, false, depth);
                    if (nested.Length > 0)
                    {
                        text.Append(indent).AppendLine("#" + (i + 1)).Append(nested);
                    }
                }
            }
        }

        private static IEnumerable<PropertyInfo> Properties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                       .Where(p => p.CanRead && p.GetIndexParameters().Length == 0);
        }

        private static object Read(PropertyInfo property, object value)
        {
            try
            {
                return property.GetValue(value, null);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static bool IsScalar(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                   || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        /// <summary>
        /// Collections, and objects of the report's own types (not the framework's, such as images).
        /// </summary>
        private static bool IsNested(Type type)
        {
            return typeof(IEnumerable).IsAssignableFrom(type)
                   || (type.Namespace != null && !type.Namespace.StartsWith("System") && !type.Namespace.StartsWith("Microsoft"));
        }

        private static string Format(object value)
        {
            return value == null ? string.Empty : Convert.ToString(value);
        }
    }
}
