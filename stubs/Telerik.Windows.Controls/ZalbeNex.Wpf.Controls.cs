// Stand-in for Telerik UI for WPF: the types and members that ZalbeNex.Wpf.Controls uses
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A numeric up-down box: a nullable value between Minimum and Maximum, shown as FormatDisplay gives it.
    /// </summary>
    public partial class RadNumericUpDown : RangeBase
    {
        public static new readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double?), typeof(RadNumericUpDown),
            new PropertyMetadata(null, OnValueChanged));

        public new double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Occurs when Value changes.
        /// </summary>
        public new event EventHandler<RadRangeBaseValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// The unit shown after the value.
        /// </summary>
        public string CustomUnit { get; set; }

        /// <summary>
        /// The text the box shows: FormatDisplay's, kept in step with Value.
        /// </summary>
        public string ContentText { get; private set; }

        /// <summary>
        /// The value's text while it is edited.
        /// </summary>
        public virtual string FormatEdit()
        {
            return Value.HasValue ? Value.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
        }

        /// <summary>
        /// The value's text as it is shown, with the unit.
        /// </summary>
        public virtual string FormatDisplay()
        {
            return Value.HasValue ? (Value.Value.ToString(CultureInfo.CurrentCulture) + " " + CustomUnit).TrimEnd() : string.Empty;
        }

        /// <summary>
        /// A value outside Minimum and Maximum is brought back inside them.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (RadNumericUpDown)d;
            var value = (double?)e.NewValue;
            if (value.HasValue && (value < box.Minimum || value > box.Maximum))
            {
                box.Value = Math.Min(box.Maximum, Math.Max(box.Minimum, value.Value));
                return;
            }
            box.ContentText = box.FormatDisplay();
            if (box.ValueChanged != null)
            {
                box.ValueChanged(box, new RadRangeBaseValueChangedEventArgs((double?)e.OldValue, value));
            }
        }
    }

    /// <summary>
    /// The arguments of RadNumericUpDown.ValueChanged.
    /// </summary>
    public partial class RadRangeBaseValueChangedEventArgs : RoutedEventArgs
    {
        public RadRangeBaseValueChangedEventArgs(double? oldValue, double? newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public double? OldValue { get; private set; }

        public double? NewValue { get; private set; }
    }

    /// <summary>
    /// The texts of the controls, by key; a derived manager overrides the ones it translates.
    /// </summary>
    public partial class LocalizationManager
    {
        /// <summary>
        /// The manager that the controls ask.
        /// </summary>
        public static LocalizationManager Manager { get; set; }

        /// <summary>
        /// The text of a key; null leaves the control's own.
        /// </summary>
        public virtual string GetStringOverride(string key)
        {
            return null;
        }
    }

    /// <summary>
    /// Helpers over the visual tree.
    /// </summary>
    public static partial class ChildrenOfTypeExtensions
    {
        /// <summary>
        /// The elements of type T under an element, depth first.
        /// </summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (var grandChild in child.ChildrenOfType<T>())
                {
                    yield return grandChild;
                }
            }
        }
    }

    public partial class RadTabControl : TabControl
    {
    }

    public partial class RadTabItem : TabItem
    {
    }

    /// <summary>
    /// A grid of the items of its ItemsSource.
    /// </summary>
    public partial class RadGridView : GridViewDataControl
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl : DataControl
    {
    }
}

namespace Telerik.Windows.Controls.TreeListView
{
    /// <summary>
    /// Holder of the namespace's documentation: the XAML namespace maps it, so the code generated for each page names it.
    /// </summary>
    internal static partial class NamespaceDoc
    {
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Holder of the namespace's documentation: the XAML namespace maps it, so the code generated for each page names it.
    /// </summary>
    internal static partial class NamespaceDoc
    {
    }
}
