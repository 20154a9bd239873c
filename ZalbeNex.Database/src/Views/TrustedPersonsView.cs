/*
 * User control with one box bound to TrustPerson1 of the CARS member through cARSBindingSource.
 */
using System;
using System.Windows.Forms;

namespace ZalbeNex.Database.Views {
    public partial class TrustedPersonsView : UserControl {
        public TrustedPersonsView() {
            InitializeComponent();
        }

        private void cARSBindingNavigatorSaveItem_Click(object sender, EventArgs e) {
            // Validate first moves pending text into cARSBindingSource so EndEdit commits the
            // current row.
            Validate();
            cARSBindingSource.EndEdit();
        }
    }
}
