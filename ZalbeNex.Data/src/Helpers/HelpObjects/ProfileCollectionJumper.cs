/*
 * Holds two string-keyed dictionaries of AinChannelInfo lists, main and additional. The
 * constructor creates both empty, so neither is null unless a caller assigns null.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Reports;

namespace ZalbeNex.Data.Helpers.HelpObjects
{
    public class ProfileCollectionJumper
    {
        public Dictionary<string, List<AinChannelInfo>> MainAinCollection { get; set; }
        public Dictionary<string, List<AinChannelInfo>> AdditionalAinCollection { get; set; }

        public ProfileCollectionJumper()
        {
            MainAinCollection = new Dictionary<string, List<AinChannelInfo>>();
            AdditionalAinCollection = new Dictionary<string, List<AinChannelInfo>>();
        }
    }
}
