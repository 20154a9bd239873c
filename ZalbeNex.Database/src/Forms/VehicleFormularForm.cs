/*
 * Binds car-record fields through m_bsCars to its CARS member, and its navigator moves between,
 * adds, deletes and saves rows.
 */
using System;
using System.Windows.Forms;

namespace ZalbeNex.Database.Forms
{
    public partial class VehicleFormularForm : Form
    {
        public VehicleFormularForm(String connectionString)
        {
            InitializeComponent();
        }

        private void cARSBindingNavigatorSaveItem_Click(object sender, EventArgs e)
        {
            // Validate pushes the focused box's text into the row so EndEdit can commit it.
            this.Validate();
            this.m_bsCars.EndEdit();
        }

        private void VehicleFormularForm_Load(object sender, EventArgs e)
        {

        }
    }
}
