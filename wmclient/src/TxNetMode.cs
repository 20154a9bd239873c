namespace wmclient
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Plain values, not bits; they pick one way to connect, and zero means none.
    /// </summary>
    [Guid("86BDA465-63F6-4ADD-9E25-32CBE6F8E9B7")]
    public enum TxNetMode
    {
        nmNone = 0,
        nmLocal = 1,
        nmHTTP = 2,
        nmKeepAlive = 3,
        nmDCOM = 4,
        nmCOM = 5,
        nmSharedChannel = 6,
        nmDirect = 7,

        // The names that the map plug-in (nmNONE, nmOLE and nmMTX through a COM server, nmTTCP and nmRTMP to a map
        // server) and its settings view give the same modes
        nmNONE = nmNone,
        nmOLE = nmCOM,
        nmMTX = nmDCOM,
        nmTTCP = nmKeepAlive,
        nmRTMP = nmSharedChannel,
        COM = nmCOM,
        DCOM = nmDCOM,
        Direct = nmDirect,
        HTTP = nmHTTP,
        KeepAlive = nmKeepAlive,
        SharedChannel = nmSharedChannel
    }
}
