namespace ZalbeNex.Reporting.Objects
{
    using System;

    /// <summary>
    /// формуляр по периоду
    /// </summary>
    public class PeriodFormular
    {
        /// <summary>
        /// Gets or sets PeriodName.
        /// </summary>
        public string PeriodName { get; set; }

        /// <summary>
        /// Gets or sets BeginDate.
        /// </summary>
        public DateTime BeginDate { get; set; }

        /// <summary>
        /// Gets or sets EndDate.
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets Duration.
        /// </summary>
        public TimeSpan Duration { get; set; }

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
        /// Gets or sets MinTemperatureLon.
        /// </summary>
        public float MinTemperatureLon { get; set; }

        /// <summary>
        /// Gets or sets MinTemperatureLat.
        /// </summary>
        public float MinTemperatureLat { get; set; }

        /// <summary>
        /// Gets or sets MaxTemperatureLon.
        /// </summary>
        public float MaxTemperatureLon { get; set; }

        /// <summary>
        /// Gets or sets MaxTemperatureLat.
        /// </summary>
        public float MaxTemperatureLat { get; set; }

        /// <summary>
        /// Gets or sets MaxTPointDateTime.
        /// </summary>
        public DateTime MaxTPointDateTime { get; set; }

        /// <summary>
        /// Gets or sets MinTPointDateTime.
        /// </summary>
        public DateTime MinTPointDateTime { get; set; }

        /// <summary>
        /// Gets or sets AdditionalInfo.
        /// </summary>
        public string AdditionalInfo { get; set; }
    }
}
