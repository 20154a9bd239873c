namespace ZalbeNex.Reporting.Objects
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using ZalbeNex.Data.Routes;

    /// <summary>
    /// состояние транспортного средства
    /// </summary>
    public class VehicleState
    {
        /// <summary>
        /// инициализирует экземпляр - по умолчанию
        /// </summary>
        public VehicleState()
        {
        }

        /// <summary>
        /// Gets or sets GosNumber - гос. номер
        /// </summary>
        public string GosNumber { get; set; }

        /// <summary>
        /// Gets or sets CurrentDate - текущее время
        /// </summary>
        public DateTime CurrentDate { get; set; }

        /// <summary>
        /// Gets or sets CurrentStateInfo - информация о текущем состоянии
        /// </summary>
        public string CurrentStateInfo { get; set; }

        /// <summary>
        /// Gets or sets CurrentStateAddress - адрес текущего состояния
        /// </summary>
        public string CurrentStateAddress { get; set; }

        /// <summary>
        /// Gets or sets CurrentStateBegin - начало текущего состояния
        /// </summary>
        public string CurrentStateBegin { get; set; }

        /// <summary>
        /// Gets or sets CurrentStateDuration - длительность текущего состояния
        /// </summary>
        public string CurrentStateDuration { get; set; }

        /// <summary>
        /// Gets or sets LastMoveStage - пробег на последнем переезде
        /// </summary>
        public string LastMoveStage { get; set; }

        /// <summary>
        /// Gets or sets LastMoveDuration - длительность последнего переезда
        /// </summary>
        public string LastMoveDuration { get; set; }

        /// <summary>
        /// Gets or sets LastMoveAvgSpeed - средняя скорость на последнем переезде
        /// </summary>
        public string LastMoveAvgSpeed { get; set; }

        /// <summary>
        /// Gets or sets PreviousStopAddress - адрес предыдущей стоянки
        /// </summary>
        public string PreviousStopAddress { get; set; }

        /// <summary>
        /// Gets or sets PreviousStopBegin - начало предыдущей стоянки
        /// </summary>
        public string PreviousStopBegin { get; set; }

        /// <summary>
        /// Gets or sets PreviousStopBeginDate.
        /// </summary>
        internal DateTime PreviousStopBeginDate { get; set; }

        /// <summary>
        /// Gets or sets PreviousStopDuration - длительность предыдущей стоянки
        /// </summary>
        public string PreviousStopDuration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsMoving - в движении?
        /// </summary>
        public bool IsMoving { get; set; }

        /// <summary>
        /// Gets or sets LastRoutePoint.
        /// </summary>
        internal RoutePoint LastRoutePoint { get; set; }

        /// <summary>
        /// Gets or sets a value indicating IsObsoleteData.
        /// </summary>
        public bool IsObsoleteData { get; set; }
    }

    /// <summary>
    /// Extension helpers used while filling VehicleState.
    /// </summary>
    internal static class VehicleStateUtil
    {
        /// <summary>
        /// Marks previous-stop and last-move fields as unknown with "?" so the template shows a
        /// sign rather than a blank; current-state fields are left untouched.
        /// </summary>
        internal static void WriteNoData(this VehicleState state)
        {
            state.PreviousStopAddress = "?";
            state.PreviousStopBegin = "?";
            state.PreviousStopDuration = "?";
            state.LastMoveAvgSpeed = "?";
            state.LastMoveDuration = "?";
            state.LastMoveStage = "?";
        }
    }
}
