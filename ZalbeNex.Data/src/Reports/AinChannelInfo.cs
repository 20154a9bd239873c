/*
 * Pairs an Ain flag with an AinChannel number.
 */
namespace ZalbeNex.Data.Reports
{
    public class AinChannelInfo
    {
        public bool Ain { get; set; }
        public int AinChannel { get; set; }
    }
}
