/*
 * User control that shows owner fields from bsOwners and car fields from bsCars, as bound in
 * InitializeComponent.
 */
using System;
using System.Windows.Forms;

namespace ZalbeNex.Database.Views {
    public partial class OwnerView : UserControl {
        public OwnerView() {
            InitializeComponent();
        }

        private void ownersBindingNavigatorSaveItem_Click(object sender, EventArgs e) {
            // Validate first pushes the focused box's text into its binding so EndEdit commits it.
            Validate();
            bsOwners.EndEdit();
        }
    }
}
