namespace Scout.SystemTables.BusinessObjects
{
    /// <summary>
    /// Explicit byte codes start at 1, so a zero value is not a named state.
    /// </summary>
    public enum TaskState : byte
    {
        ///<summary>Успешно закрыто</summary>
        CompletedOK = 1,
        ///<summary>Закрыто со сбоем</summary>
        FaultCompleted = 2,
        ///<summary>Не выполнялось</summary>
        Incompleted = 3,
        ///<summary>Выполняется</summary>
        InProgress = 4,
        ///<summary>Запланировано</summary>
        Planned = 5
    }
}
