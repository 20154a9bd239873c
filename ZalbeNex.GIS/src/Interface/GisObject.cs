namespace ZalbeNex.GIS.Interface
{
    /// <summary>
    /// Values of a map object's (IGisObject) int flags.
    /// </summary>
    public static class GisObject
    {
        /// <summary>
        /// Values of IGisObject.Marked.
        /// </summary>
        public static class MarkState
        {
            /// <summary>
            /// The mark is taken off.
            /// </summary>
            public const int Resetting = 0;

            /// <summary>
            /// The object is marked as selected.
            /// </summary>
            public const int Selected = 1;
        }
    }
}
