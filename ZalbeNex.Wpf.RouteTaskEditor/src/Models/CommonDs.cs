/*
 * Shared static base for the data-source classes: on first use of any of its statics it resolves
 * the database manager and plugin host from the IoC container, then caches the host's terminal
 * collection reference.
 */
using NLog;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Terminals;
using Scout.Common.Libraries.MicrosoftUnity;

namespace ZalbeNex.Wpf.RouteTaskEditor.Models
{
    public abstract class CommonDs
    {
        protected readonly static Logger Logger;

        public static IPluginHost Host { get; set; }
        public static IDatabaseManager DbManager { get; set; }
        public static TerminalCollection Terminals { get; set; }

        static CommonDs()
        {
            Logger = LogManager.GetCurrentClassLogger();
            DbManager = IoC.Container.Resolve<IDatabaseManager>();
            Host = IoC.Container.Resolve<IPluginHost>();
            Terminals = Host.Terminals;
        }
    }
}
