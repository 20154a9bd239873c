using System;
using System.IO.Compression;

namespace Scout.Common.Data
{
    /// <summary>
    /// A monitored vehicle or object as registered in the database.
    /// </summary>
    public class MonitoringObject
    {
        /// <summary>
        /// Государственный номер объекта мониторинга
        /// </summary>
        public string GosNo { get; set; }
        /// <summary>
        /// Группа, к которой относится объект мониторинга
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// Серийный номер объекта мониторинга
        /// </summary>
        public string Serial { get; set; }
        /// <summary>
        /// Сим номер объктка мониторинга
        /// </summary>
        public string SimNo { get; set; }
        /// <summary>
        /// Дата/время регистрации объекта мониторигна в базе данных
        /// </summary>
        public DateTime RegistrationDate { get; set; }
        /// <summary>
        /// Идентификатор протокола обмена
        /// </summary>
        public int ProtocolId { get; set; }
    }
}
