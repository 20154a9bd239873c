/*
 * Closure modes numbered from one: by dispatcher, by condition, or by condition with confirmation.
 */
namespace Scout.SystemTables.BusinessObjects
{
    public enum WayBillClosureType
    {
        ByDispatcher = 1,
        ByCondition = 2,
        ByConditionWithConfirmation = 3
    }
}
