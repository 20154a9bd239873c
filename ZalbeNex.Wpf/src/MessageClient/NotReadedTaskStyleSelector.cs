using System.Windows;
using System.Windows.Controls;
using ZalbeNex.Data.ClientMessages;

namespace ZalbeNex.Wpf.MessageClient
{
    /// <summary>
    /// Picks the row style for a task from its State. Items that are not TaskViewInfo get null,
    /// which leaves the default style.
    /// </summary>
    public class NotReadedTaskStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is TaskViewInfo)
            {
                var task = item as TaskViewInfo;
               if (task.State != TaskState.Readed)
                {
                    return  NotReadedTaskStyle;
                }

               return ReadedTaskStyle;
            }

            return null;
        } 
 
        public Style ReadedTaskStyle { get; set; }
        public Style NotReadedTaskStyle { get; set; } 

    } 
}
