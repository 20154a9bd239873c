/*
 * A plugin is handed its host and registers with it; Register's bool reports the outcome.
 */
using System.Windows.Forms;

namespace ZalbeNex.GIS.Interface
{
    public interface IGisPluginHost
    {
        bool Register(IGisPlugin plugin);
    }

    public interface IGisPlugin
    {
        string PluginName { get; set; }
        IGisPluginHost Host { get; set; }
        bool Initialize(IGisPluginHost host);
    }
}
