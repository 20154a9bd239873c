/*
 * Builds and caches view models for the host's terminals. The cache is filled when the class is
 * first initialized and replaced by RefreshModel; building it marshals GetTerminals through the
 * plugin owner form's Invoke and casts the result back to a list.
 */
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.Terminals;
using ZalbeNex.RouteMonitorService;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;
using ZalbeNex.Wpf.RouteTaskEditor.ViewModels;
using Terminal = ZalbeNex.RouteMonitorService.RouteMonitorReference.Terminal;

namespace ZalbeNex.Wpf.RouteTaskEditor.Models
{
    public class TerminalsDs : CommonDs
    {
        public delegate List<TerminalVm> GetTerminalsDelegate();

        private static List<TerminalVm> _terminals = CreateViewModels();
        public static List<TerminalVm> Model
        {
            // If the cache is null, a fresh list is built on each read without being stored.
            get { return _terminals ?? CreateViewModels(); }
        }

        public static List<TerminalVm> CreateViewModels()
        {
            var gt = new GetTerminalsDelegate(GetTerminals);
            var terminals = (List<TerminalVm>)Host.PluginOwnerForm.Invoke(gt);
            return terminals;
        }

        private static List<TerminalVm> GetTerminals()
        {
            // Each terminal becomes a view model wrapping an empty service Terminal, with SerialNo
            // copied and GosNo taken from the vehicle; a terminal with no vehicle gets a null
            // GosNo.
            return Terminals.Select(terminal => 
                new TerminalVm(new Terminal())
                    {
                        SerialId = terminal.SerialNo,
                        GosNo = terminal.Vehicle == null ? null : terminal.Vehicle.GosNumber,
                    })
                    .ToList();
        }

        public static void RefreshModel()
        {
            _terminals = CreateViewModels();
        }

        private static IEnumerable<Terminal> DownloadTerminals()
        {
            try
            {
                using (var service = new RouteMonitorService.RouteMonitorService())
                {
                    var terminals = service.GetTerminals();
                    return terminals;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error("Ошибка RouteMonitorService.DownloadTerminals: {0}", ex.Message);
                throw;
            }
        }

    }
}
