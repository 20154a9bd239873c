/*
 * User control holding the database type, server and database name fields, which are declared as
 * public fields.
 */
using System;
using System.Windows.Forms;

namespace ZalbeNex.Sources
{
	public partial class DatabaseSettings : UserControl
	{
		public DatabaseSettings()
		{
			InitializeComponent();
		}

		private void serverTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		}
	}
}
