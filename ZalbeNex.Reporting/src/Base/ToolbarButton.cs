using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeNex.Reporting.Base
{
	/// <summary>
	/// Describes a toolbar button for a report window; the window forwards its own click to
	/// OnClick.
	/// </summary>
	public class ToolbarButton
	{
		#region Events

		/// <summary>
		/// Событие нажатия кнопки
		/// </summary>
		public event EventHandler Click;

		#endregion

		#region Properties

		/// <summary>
		/// Текст кнопки
		/// </summary>
		public String Text { get; set; }

		/// <summary>
		/// Изображение для кнопки
		/// </summary>
		public Image Image { get; set; }

		/// <summary>
		/// Стиль кнопки
		/// </summary>
		public ToolbarButtonStyle ButtonStyle { get; set; }

		/// <summary>
		/// Свойство AutoCheckOnClick
		/// </summary>
		public Boolean AutoCheckOnClick { get; set; }

		/// <summary>
		/// Свойство BeginGroup
		/// </summary>
		public Boolean BeginGroup { get; set; }

		/// <summary>
		/// Результат
		/// </summary>
		public ReportBuilderResult Result { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Raises Click only when at least one handler is attached, so an unused button is
		/// harmless.
		/// </summary>
		public void OnClick(Object sender, EventArgs e)
		{
			if (Click != null)
			{
				Click(sender, e);
			}
		}

		#endregion
	}
}
