using System.Windows;
using System.Windows.Media;

namespace MyLib.Helpers.UI
{
    /// <summary>
    /// Stacks render transforms on an element.
    /// </summary>
    public static class TransformsHelper
    {
        /// <summary>
        /// Appends the transform to the element's render transforms, after those it already has.
        /// </summary>
        public static void AddTransformToElement(UIElement element, Transform transform)
        {
            var group = element.RenderTransform as TransformGroup;
            if (group == null)
            {
                group = new TransformGroup();
                if (element.RenderTransform != null && element.RenderTransform != Transform.Identity)
                {
                    group.Children.Add(element.RenderTransform);
                }
                element.RenderTransform = group;
            }
            group.Children.Add(transform);
        }
    }
}
