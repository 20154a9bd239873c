/*
 * Checks MapSelectForm with a Map2011 map control whose maps folder holds one map file. The form
 * must list that file and return it as a selected map with the control's type and the file's full
 * path. The control is a RealProxy over IMapControl that answers three members and returns null
 * for every other call.
 */
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Xunit;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Controls.Forms;
using ZalbeNex.GIS.Interface;

namespace GIS.Tests
{
    public class MapSelectFormTests
    {
        private class Config : MapControlConfigBase
        {
        }

        // A map control of the given type whose maps lie in the given folder; it names a map by its path.
        private class MapControl : RealProxy
        {
            private readonly MapType _type;
            private readonly IMapControlConfig _config;

            public MapControl(MapType type, string folder) : base(typeof(IMapControl))
            {
                _type = type;
                _config = new Config { MapsDirectory = folder };
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                // Property reads arrive as get_ methods. GetMapName returns its first argument, so
                // a map's name is its path. Any other call returns null with no out arguments.
                if (call.MethodName == "get_MapType") result = _type;
                else if (call.MethodName == "get_MapControlConfig") result = _config;
                else if (call.MethodName == "GetMapName") result = call.InArgs[0];
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void MapsListedForAMap2011ControlAreOfItsType()
        {
            var folder = Path.Combine(Path.GetTempPath(), "MapSelectFormTests");
            Directory.CreateDirectory(folder);
            // An empty file with the dcm extension is the only map in the folder.
            File.WriteAllText(Path.Combine(folder, "city.dcm"), "");
            var control = (IMapControl)new MapControl(MapType.Map2011, folder).GetTransparentProxy();

            using (var form = new MapSelectForm("", control))
            {
                var list = (CheckedListBox)form.Controls.Find("lbxMaps", true).Single();
                // Checking the first item of the form's lbxMaps list is what puts that map into
                // SelectedMaps.
                list.SetItemChecked(0, true);

                var map = form.SelectedMaps.Single();
                Assert.Equal(MapType.Map2011, map.MapType);
                Assert.Equal(Path.Combine(folder, "city.dcm"), map.Path);
            }
        }
    }
}
