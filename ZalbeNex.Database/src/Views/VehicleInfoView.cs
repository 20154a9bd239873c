/*
 * Vehicle and insurance editors bound to one binding source, with a handler that commits pending
 * edits.
 */
using System;
using System.Windows.Forms;

namespace ZalbeNex.Database.Views
{
    public partial class VehicleInfoView : UserControl
    {
        public VehicleInfoView()
        {
            InitializeComponent();
        }

        private void cARSBindingNavigatorSaveItem_Click(object sender, EventArgs e)
        {
            // Validating first pushes the focused control's value before EndEdit commits.
            this.Validate();
            this.cARSBindingSource.EndEdit();
        }
    }
}
