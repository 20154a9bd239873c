using System.Windows.Forms;

namespace ZalbeNex.Helpers
{
    using Common.Messages;

    /// <summary>
    /// This class has no members.
    /// </summary>
    public class MessageHelper
    {
        
    }
}
