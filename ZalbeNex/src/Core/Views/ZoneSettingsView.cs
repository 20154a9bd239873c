/*
 * Builds two labelled drop-down lists in code, each bound to a list of enum keys with display
 * texts taken from the resources. The chosen values are read back through ZoneType and CargoType.
 * Either pair of label and list can be hidden with ShowZoneType or ShowCargoType.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeNex.Core.Properties;
using ZalbeNex.Reporting.Objects;

namespace ZalbeNex.Core.Views
{
    /// <summary>
    /// What a zone is for in a dumpers' report: loading, unloading or both, and the cargo loaded there.
    /// </summary>
    public class ZoneSettingsView : UserControl
    {
        private readonly Label zoneTypeLabel;
        private readonly ComboBox zoneTypeComboBox;
        private readonly Label cargoTypeLabel;
        private readonly ComboBox cargoTypeComboBox;

        public ZoneSettingsView()
        {
            zoneTypeLabel = new Label { Location = new System.Drawing.Point(3, 6), Size = new System.Drawing.Size(120, 18), Text = "Тип зоны:" };
            // ValueMember is Key and DisplayMember is Value, so the list shows the resource text
            // while SelectedValue gives the enum.
            zoneTypeComboBox = new ComboBox { Name = "zoneTypeComboBox", Location = new System.Drawing.Point(130, 3), Size = new System.Drawing.Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value", ValueMember = "Key" };
            cargoTypeLabel = new Label { Location = new System.Drawing.Point(3, 33), Size = new System.Drawing.Size(120, 18), Text = "Груз:" };
            cargoTypeComboBox = new ComboBox { Name = "cargoTypeComboBox", Location = new System.Drawing.Point(130, 30), Size = new System.Drawing.Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value", ValueMember = "Key" };
            // The undefined zone type shows the same resource text as the undefined cargo.
            zoneTypeComboBox.DataSource = new List<KeyValuePair<ZoneType, string>>
                {
                    new KeyValuePair<ZoneType, string>(ZoneType.Undefined, Resources.ZoneCargoType_Undefined),
                    new KeyValuePair<ZoneType, string>(ZoneType.Loading, Resources.ZoneType_Loading),
                    new KeyValuePair<ZoneType, string>(ZoneType.Unloading, Resources.ZoneType_Unloading),
                    new KeyValuePair<ZoneType, string>(ZoneType.LoadingAndUnloading, Resources.ZoneType_LoadingAndUnloading)
                };
            // The order here is the order the list shows: undefined, ballast, ore, capping.
            cargoTypeComboBox.DataSource = new List<KeyValuePair<Cargo, string>>
                {
                    new KeyValuePair<Cargo, string>(Cargo.Undefined, Resources.ZoneCargoType_Undefined),
                    new KeyValuePair<Cargo, string>(Cargo.Ballast, Resources.ZoneCargoType_Ballast),
                    new KeyValuePair<Cargo, string>(Cargo.Ore, Resources.ZoneCargoType_Ore),
                    new KeyValuePair<Cargo, string>(Cargo.Capping, Resources.ZoneCargoType_Capping)
                };
            Controls.AddRange(new Control[] { zoneTypeLabel, zoneTypeComboBox, cargoTypeLabel, cargoTypeComboBox });
            Size = new System.Drawing.Size(340, 58);
        }

        public ZoneType ZoneType
        {
            // When SelectedValue is not a ZoneType, for example with nothing selected, Undefined
            // is returned instead of a failed cast.
            get { return zoneTypeComboBox.SelectedValue is ZoneType ? (ZoneType)zoneTypeComboBox.SelectedValue : ZoneType.Undefined; }
        }

        public Cargo CargoType
        {
            // Same fallback as ZoneType: anything but a Cargo gives Cargo.Undefined.
            get { return cargoTypeComboBox.SelectedValue is Cargo ? (Cargo)cargoTypeComboBox.SelectedValue : Cargo.Undefined; }
        }

        public bool ShowZoneType
        {
            get { return zoneTypeComboBox.Visible; }
            // The label is hidden together with its list. The getter reads only the list's
            // Visible, which is also false while the view itself is hidden.
            set { zoneTypeComboBox.Visible = zoneTypeLabel.Visible = value; }
        }

        public bool ShowCargoType
        {
            get { return cargoTypeComboBox.Visible; }
            // Same pairing for the cargo label and list.
            set { cargoTypeComboBox.Visible = cargoTypeLabel.Visible = value; }
        }
    }
}
