namespace wmclient
{
    using System;

    /// <summary>
    /// What IWMClientX.InvalidateMap redraws: the whole map, its layers, or only the user's drawing over it
    /// (OnUserDraw). Bits, so they may be combined.
    /// </summary>
    [Flags]
    public enum TxInvalidateFlags
    {
        ifUser = 1,
        ifLayer = 2,
        ifMap = 4
    }
}
