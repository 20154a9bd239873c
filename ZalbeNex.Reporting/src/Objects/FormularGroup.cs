namespace ZalbeNex.Reporting.Objects
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// группа формуляров Стоянок, Движений и типа "разрыв"
    /// </summary>
    public class FormularGroup
    {
        /// <summary>
        /// Gets or sets Date.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets Formulars.
        /// </summary>
        public List<PeriodFormular> Formulars { get; set; }
    }
}
