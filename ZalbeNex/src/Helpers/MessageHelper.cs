/*
 * Declares a public class with no members, so it adds no behavior.
 */
using System.Windows.Forms;

namespace ZalbeNex.Helpers
{
    public class MessageHelper
    {
        
    }
}
