using System.Windows;
using System.Windows.Controls;
using ZalbeNex.Data.ClientMessages;

namespace ZalbeNex.Wpf.MessageClient
{
    /// <summary>
    /// Picks the row style for a chat message from its read status. Items that are not
    /// MessageViewInfo get null, which leaves the container's default style.
    /// </summary>
    public class NewChatMessagesStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is MessageViewInfo)
            {
                var task = item as MessageViewInfo;
               // Any status other than Readed counts as unread.
               if (task.Status != MessageStatus.Readed)
                {
                    return NotReadedTaskStyle;
                }

               return ReadedTaskStyle;
            }

            return null;
        } 
 
        public Style ReadedTaskStyle { get; set; }
        public Style NotReadedTaskStyle { get; set; } 

    } 
}
