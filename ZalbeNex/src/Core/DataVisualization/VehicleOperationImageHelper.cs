using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.GSM;

namespace ZalbeNex.Core.DataVisualization
{
    /// <summary>
    /// The images of a vehicle operation's state, one for each SMS status (SmsStatus) in its order;
    /// the images are blank placeholders.
    /// </summary>
    public class VehicleOperationImageHelper
    {
        private static readonly VehicleOperationImageHelper _instance = new VehicleOperationImageHelper();

        private VehicleOperationImageHelper()
        {
            VehicleOperationImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            foreach (var status in System.Enum.GetNames(typeof(SmsStatus)))
                VehicleOperationImageList.Images.Add(status, new Bitmap(16, 16));
        }

        public static VehicleOperationImageHelper Instance
        {
            get { return _instance; }
        }

        public ImageList VehicleOperationImageList { get; private set; }
    }
}
