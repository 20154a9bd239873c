/*
 * Describes one report column as a tree node: a name, caption text, visibility and enabled flags,
 * and child columns for nested headers.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalbeNex.Reporting.Base
{
    [Serializable]
    public class ReportColumn
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public bool IsVisible { get; set; }

        public List<ReportColumn> ChildColumns { get; set; }
        public bool HasChildren
        {
            get
            {
                return ChildColumns.Count > 0;
            }
        }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// New columns start visible, enabled, with empty text and no children, so initializers set
        /// only what differs.
        /// </summary>
        public ReportColumn()
        {
            ChildColumns = new List<ReportColumn>();
            IsEnabled = true;
            IsVisible = true;
            Text = string.Empty;
        }
    }
}
