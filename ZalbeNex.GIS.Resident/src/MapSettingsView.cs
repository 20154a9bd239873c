/*
 * Edits a ResidentMapsConfig object. Assigning Config rebinds the designer's binding source, which
 * feeds the host, port and proxy text boxes, and fills the mode drop-down from a fixed table of
 * modes and names. Choosing a mode enables only the fields that mode uses. Once loading has
 * finished, the choice is also written back to the config. The _isInited flag tells selection
 * events raised while a config loads apart from those the user makes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using wmclient;

namespace ZalbeNex.GIS.Resident
{
    public partial class MapSettingsView : UserControl
    {
        /// <summary>
        /// The instance being edited; the text boxes are bound to this same object through
        /// residentMapsConfigBindingSource.
        /// </summary>
        private ResidentMapsConfig _config;
        /// <summary>
        /// False while the Config setter is loading; ModeSelectedValueChanged checks it so that
        /// selection events raised during loading do not write into the config.
        /// </summary>
        private bool _isInited;
        [Browsable(false)]
        public ResidentMapsConfig Config
        {
            get
            {
                return _config;
            }
            set
            {
                // This is a reference comparison, so assigning the same instance again neither
                // rebuilds the list nor rebinds.
                if (_config != value)
                {
                    _config = value;
                    _isInited = false;
                    residentMapsConfigBindingSource.DataSource = value;
                    var modesDictionary = new Dictionary<TxNetMode, string>
                                                 {
                                                     {TxNetMode.COM, "COM"},
                                                     {TxNetMode.DCOM, "DCOM"},
                                                     {TxNetMode.Direct, "Direct"},
                                                     {TxNetMode.HTTP, "HTTP"},
                                                     {TxNetMode.KeepAlive, "KeepAlive"},
                                                     {TxNetMode.SharedChannel, "SharedChannel"},
                                                 };
                    // No ValueMember is set, so SelectedValue is the whole KeyValuePair item,
                    // which is why ModeSelectedValueChanged casts it back to that type.
                    dropDownListMode.DataSource = new BindingSource(modesDictionary, null);
                    dropDownListMode.DisplayMember = "Value";
                    // Selects the entry whose key matches the config's mode; if none matches,
                    // FirstOrDefault yields the default pair.
                    dropDownListMode.SelectedValue =
                        modesDictionary.Where(o => o.Key == _config.TxNetMode).FirstOrDefault();
                    // Only from here on do selection changes update _config.TxNetMode.
                    _isInited = true;
                }
            }
        }

        public MapSettingsView()
        {
            InitializeComponent();
        }

        private void ModeSelectedValueChanged(object sender, EventArgs e)
        {
            var item = (KeyValuePair<TxNetMode, string>) dropDownListMode.SelectedValue;
            // Enabling runs even during loading, so the enabled fields always match the mode
            // shown.
            SetItems(item.Key);
            if (_isInited)
                _config.TxNetMode = item.Key;
        }
        
        /// <summary>
        /// HTTP and KeepAlive enable host, port and proxy; SharedChannel enables only the port;
        /// DCOM enables only the host.
        /// </summary>
        private void SetItems(TxNetMode key)
        {
            switch (key)
            {
                case TxNetMode.SharedChannel:
                    {
                        lblMode.Enabled = true;
                        dropDownListMode.Enabled = true;
                        lblPort.Enabled = true;
                        txtBoxPort.Enabled = true;

                        txtBoxHost.Enabled = false;
                        lblHost.Enabled = false;

                        gbProxyServer.Enabled = false;
                    }
                    break;
                case TxNetMode.HTTP:
                    {
                        lblMode.Enabled = true;
                        dropDownListMode.Enabled = true;
                        lblPort.Enabled = true;
                        txtBoxPort.Enabled = true;
                        
                        txtBoxHost.Enabled = true;
                        lblHost.Enabled = true;
                        gbProxyServer.Enabled = true;

                    }
                    break;
                case TxNetMode.KeepAlive:
                    {
                        lblMode.Enabled = true;
                        dropDownListMode.Enabled = true;
                        lblPort.Enabled = true;
                        txtBoxPort.Enabled = true;

                        txtBoxHost.Enabled = true;
                        lblHost.Enabled = true;
                        gbProxyServer.Enabled = true;
                    }
                    break;
                case TxNetMode.DCOM:
                    {
                        lblMode.Enabled = true;
                        dropDownListMode.Enabled = true;

                        txtBoxHost.Enabled = true;
                        lblHost.Enabled = true;

                        lblPort.Enabled = false;
                        txtBoxPort.Enabled = false;
                        
                        gbProxyServer.Enabled = false;
                    }
                    break;
                // Covers COM, Direct and any other value: host, port and proxy are disabled, while
                // the mode label and list keep whatever state they had.
                default:
                    {
                        txtBoxHost.Enabled = false;
                        lblHost.Enabled = false;

                        lblPort.Enabled = false;
                        txtBoxPort.Enabled = false;
                        
                        gbProxyServer.Enabled = false;
                    }
                    break;
            }
        }
    }
}
