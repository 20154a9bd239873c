using System;
using System.Xml.Serialization;
using Stimulsoft.Report;

namespace ZalbeNex.Reporting.Base
{
	/// <summary>
	/// базовый объект для отчета
	/// </summary>
	public abstract class ReportBaseObject
	{

		/// <summary>
		/// имя объекта отчета
		/// </summary>
		[XmlAttribute]
		public String Name { get; set; }

		
		/// <summary>
		/// дата начала
		/// </summary>
		[XmlAttribute]
		public DateTime BeginDateTime { get; set; }

		/// <summary>
		/// дата окончания
		/// </summary>
		[XmlAttribute]
		public DateTime EndDateTime { get; set; }

		/// <summary>
		/// текст вкладки
		/// </summary>
		[XmlAttribute]
		public String TabText { get; set; }

        /// <summary>
        /// ID ViewId объекта отчета
        /// </summary>
        [XmlAttribute]
        public Int32 ViewId { get; set; }

        /// <summary>
        /// признак экспорта в файл
        /// </summary>
        [XmlAttribute]
        internal Boolean IsExportInFile { get; set; }

        /// <summary>
        /// признак экспорта событий
        /// </summary>
        [XmlAttribute]
        internal Boolean IsExportEvents { get; set; }

        /// <summary>
        /// путь для экспорта файла
        /// </summary>
        [XmlAttribute]
        internal String PathExportFile { get; set; }

        /// <summary>
        /// формат экспорта файла
        /// </summary>
        [XmlAttribute]
        internal StiExportFormat FormatExportFile { get; set; }

        /// <summary>
        /// No XML meaning is given to FileName beyond the attribute; it is appended to
        /// PathExportFile when exporting.
        /// </summary>
        [XmlAttribute]
        internal String FileName { get; set; }
        /// <summary>
        /// Fixed placeholder text used by templates for missing values; it has no setter, so
        /// XmlSerializer does not write it.
        /// </summary>
        [XmlAttribute]
        public string NoInfoString
        {
            get { return "-----"; }
        }
	}
}
