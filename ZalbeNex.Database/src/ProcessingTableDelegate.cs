/*
 * Callback signature for reporting a table operation's stage, with an exception passed alongside.
 */
using System;

namespace ZalbeNex.Database
{
    public delegate void ProcessingTableDelegate(string asTableName, string asOperation, ProcessingStage aeStage, Exception aoException);
}
