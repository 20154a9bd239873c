/*
 * A dialog for adding an event rule, built on the shared dialog-with-buttons base form. Its own
 * InitializeComponent adds no controls.
 */
using System.Windows.Forms;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.Events
{
   public class AddEventRuleForm : DialogWithButtonsBaseForm
   {
      public AddEventRuleForm()
      {
         InitializeComponent();
      }

      protected override void Dispose(bool disposing)
      {
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
      }
   }
}
