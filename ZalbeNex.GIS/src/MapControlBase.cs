/*
 * Base user control for map controls that also acts as a GIS plugin, registering itself with
 * whatever host it is given.
 */
using System.Windows.Forms;
using Scout.Common.Libraries.Helpers;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Maps;

namespace ZalbeNex.GIS
{
    public class MapControlBase : UserControl, IGisPlugin
    {
        private IGisPluginHost _host;
        public string PluginName { get; set; }
        /// <summary>
        /// Every set calls Register and ignores its result; a null host throws
        /// NullReferenceException here.
        /// </summary>
        public IGisPluginHost Host 
        {
            get
            {
                return _host;
            }
            set
            {
                _host = value;
                _host.Register(this);
            }
        }

 
   
        /// <summary>
        /// Protected, so only subclasses create it; Name starts empty.
        /// </summary>
        protected MapControlBase()
        {
            Name = "";
        }

        /// <summary>
        /// Same registration as the Host setter but returns Register's result; setting Host and
        /// also calling Initialize calls Register twice.
        /// </summary>
        public bool Initialize(IGisPluginHost host)
        {
            _host = host;
            return _host.Register(this);
        }
    }
}
