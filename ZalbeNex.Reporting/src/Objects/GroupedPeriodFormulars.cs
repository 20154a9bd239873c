namespace ZalbeNex.Reporting.Objects
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// суммарный формуляр
    /// </summary>
    public class GroupedPeriodFormulars
    {
        /// <summary>
        /// Gets or sets OverallTime.
        /// </summary>
        public TimeSpan OverallTime { get; set; }

        /// <summary>
        /// Gets or sets StopTime.
        /// </summary>
        public TimeSpan StopTime { get; set; }

        /// <summary>
        /// Gets or sets StopTimePers.
        /// </summary>
        public double StopTimePers { get; set; }

        /// <summary>
        /// Gets or sets MoveTime.
        /// </summary>
        public TimeSpan MoveTime { get; set; }
        
        /// <summary>
        /// Gets or sets MoveTimePers.
        /// </summary>
        public double MoveTimePers { get; set; }

        /// <summary>
        /// Gets or sets MotorIdleTime.
        /// </summary>
        public string MotorIdleTime { get; set; }
        
        /// <summary>
        /// Gets or sets MotorIdleTimePers.
        /// </summary>
        public double MotorIdleTimePers { get; set; }

        /// <summary>
        /// Gets or sets MotorWorkTime.
        /// </summary>
        public string MotorWorkTime { get; set; }

        /// <summary>
        /// Gets or sets FuelSpent.
        /// </summary>
        public double FuelSpent { get; set; }

        /// <summary>
        /// Gets or sets Distance.
        /// </summary>
        public double Distance { get; set; }

        /// <summary>
        /// Gets or sets AvgSpeed.
        /// </summary>
        public double AvgSpeed { get; set; }
        
        /// <summary>
        /// Gets or sets MaxSpeed.
        /// </summary>
        public double MaxSpeed { get; set; }

        /// <summary>
        /// Gets or sets MinTemperature.
        /// </summary>
        public double MinTemperature { get; set; }

        /// <summary>
        /// Gets or sets MaxTemperature.
        /// </summary>
        public double MaxTemperature { get; set; }

        /// <summary>
        /// Gets or sets MidTemperature.
        /// </summary>
        public double MidTemperature { get; set; }

        /// <summary>
        /// Gets or sets FuelSpentLabel.
        /// </summary>
        public string FuelSpentLabel { get; set; }

        /// <summary>
        /// Gets or sets GroupList.
        /// </summary>
        public List<FormularGroup> GroupList { get; set; }

        /// <summary>
        /// Добавление формуляра
        /// </summary>
        /// <param name="formular">формуляр</param>
        public void Add(PeriodFormular formular)
        {
            // GroupList is created lazily, so it stays null until the first formular is added.
            if (this.GroupList == null)
            {
                this.GroupList = new List<FormularGroup>();
            }

            // Groups are keyed by the calendar date of the period's start; a period crossing
            // midnight is filed under its start day.
            FormularGroup group = this.GroupList.Find(delegate(FormularGroup grp) { return grp.Date == formular.BeginDate.Date; });

            if (group == null)
            {
                group = new FormularGroup
                {
                    Date = formular.BeginDate.Date,
                    Formulars = new List<PeriodFormular>()
                };
            }
            
            group.Formulars.Add(formular);

            // Removing and re-adding moves the touched day to the end, so GroupList order follows
            // the most recently added day, not the calendar; for a new group nothing is removed.
            this.GroupList.RemoveAll(delegate(FormularGroup grp) { return grp.Date == group.Date; });
            this.GroupList.Add(group);
        }
    }
}
