using System;

namespace ScoutServer.Data.Common
{
    /// <summary>
    /// Raised with the item index and value when the collection changes.
    /// </summary>
    public delegate void CollectionChange(Int32 index, Object value);

    /// <summary>
    /// A delegate type for notifying about data change
    /// </summary>
    /// <param name="sender"></param>
    public delegate void CollectionItemDataChange(object sender);

    /// <summary>
    /// A delegate type for hooking up change notifications.
    /// </summary>
    public delegate void CollectionClear();

}
