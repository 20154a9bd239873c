using System;
using System.Linq;
using System.Windows.Forms;

using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

using ZalbeNex.Common;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Reporting.Options.Columns;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Options.Profiles;
using ZalbeNex.Reporting.Options.Validation;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Представляет вид настроек отчета о рейсах автомобилей-самосвалов
	/// </summary>
	public class DumpersVoyagesReportView : BaseReportView2
	{
    #region Поля

    /// <summary>
    /// Менеджер групп зон
    /// </summary>
    private MapZoneGroupCollection _mapZoneGroups;

		/// <summary>
		/// Дополнительные атрибуты отчета
		/// </summary>
		private DumpersVoyagesReportColumns _reportColumns;

		/// <summary>
		/// Профили параметров отчета
		/// </summary>
		private DumpersVoyagesReportProfiles _reportProfiles;

    /// <summary>
    /// Список зон
    /// </summary>
    private RadGridView _zonesGrid;

		/// <summary>
		/// Флаг указывающий, выполняется ли инициализация
		/// </summary>
		private bool _isInit;

    /// <summary>
    /// Контейнер компонентов
    /// </summary>
    private System.ComponentModel.IContainer components;

    private RadGroupBox settingsProfilesGroupBox;
    private RadButton saveProfileButton;
    private RadButton removeProfileButton;
    private RadLabel radLabel1;
    private RadDropDownList profilesList;
    private RadGroupBox reportTypeGroupBox;
    private RadCheckBox isTallySheetIncluded;
    private RadRadioButton totalsReportRadioButton;
    private RadRadioButton detailedReportRadioButton;
    private RadButton reportColumnsButton;
    private RadCheckBox isTippingsConsidered;
    private RadPageView zonesPagesView;
    private RadPageViewPage loadingZonesPage;
    private RadPageViewPage unloadingZonesPage;
    private RadGridView loadingZonesGrid;
    private RadGridView unloadingZonesGrid;
    private RadCheckBox useTimeBetweenVisits;
    private RadDateTimePicker timeBetweenVisits;
    public RadButton clearListButton;
    public RadButton removeZoneButton;
    public RadButton addZoneButton;

    #endregion

    #region Конструкторы

    /// <summary>
    /// Инициализирует новый экземпляр класса.
    /// </summary>
    public DumpersVoyagesReportView()
    {
      InitializeComponent();

      // While this flag is set, ProfilesListSelectedIndexChanged returns at once. This keeps
      // profile values from being pushed into the controls while they are still being set up.
      _isInit = true;

			Text = LocalizationManager.GetString("ReportDumpersVoyages");

      _reportColumns = new DumpersVoyagesReportColumns();
			_reportProfiles = new DumpersVoyagesReportProfiles(this.ReportManager.Report.CustomReportKeyName);


      #region Инициализация компонентов

      settingsProfilesGroupBox.Text = LocalizationManager.GetString("ReportProfile");
      reportTypeGroupBox.Text = LocalizationManager.GetString("ReportType");

      radLabel1.Text = LocalizationManager.GetString("Profiles");

      saveProfileButton.Text = LocalizationManager.GetString("Save");
      removeProfileButton.Text = LocalizationManager.GetString("Delete");

      detailedReportRadioButton.Text = LocalizationManager.GetString("ReportDumpersVoyages");
      totalsReportRadioButton.Text = LocalizationManager.GetString("ReportDumpersVoyageTotals");

      isTallySheetIncluded.Text = LocalizationManager.GetString("tallySheetIncluded");
      isTippingsConsidered.Text = LocalizationManager.GetString("ConsiderTippingOnly");
			useTimeBetweenVisits.Text = LocalizationManager.GetString("UseTimeBetweenVisits");
			reportColumnsButton.Text = LocalizationManager.GetString("Params");

      loadingZonesPage.Text = LocalizationManager.GetString("Loadings");
      unloadingZonesPage.Text = LocalizationManager.GetString("Unloadings");

      addZoneButton.Text = LocalizationManager.GetString("Add");
      addZoneButton.ToolTipText = LocalizationManager.GetString("AddExt");
      removeZoneButton.Text = LocalizationManager.GetString("Delete");
      clearListButton.Text = LocalizationManager.GetString("Clear");

      #endregion

      #region Инициализация

      settingsProfilesGroupBox.Text = LocalizationManager.GetString("ReportProfile");
      reportTypeGroupBox.Text = LocalizationManager.GetString("ReportType");

      // ValueMember and DisplayMember are set after DataSource, so the list binds to the profile
      // collection first and then picks the ID and Name properties.
      profilesList.DataSource = _reportProfiles;
      profilesList.ValueMember = "ID";
      profilesList.DisplayMember = "Name";

      // Centres the progress indicator inside groupSetupPanel. For example, a 400×300 panel and a
      // 100×20 indicator give a location of (150, 140).
      progressIndicator.Location = new System.Drawing.Point((groupSetupPanel.Width - progressIndicator.Width) / 2, (groupSetupPanel.Height - progressIndicator.Height) / 2);

      // Tipping is on by default. A profile loaded later through FillControls can still override
      // it.
      isTippingsConsidered.ToggleState = ToggleState.On;

      // The group collection starts empty. ValidateOptions rejects the report until zones are
      // added.
      _mapZoneGroups = new MapZoneGroupCollection();

      // From here on, the profile handler reacts to the user again.
      _isInit = false;
      #endregion

      #region Регистрация событий

			profilesList.SelectedIndexChanged += ProfilesListSelectedIndexChanged;

			detailedReportRadioButton.ToggleStateChanged += ReportTypeControlStateChanged;
			totalsReportRadioButton.ToggleStateChanged += ReportTypeControlStateChanged;

			useTimeBetweenVisits.ToggleStateChanged += ReportTypeControlStateChanged;
			timeBetweenVisits.ValueChanged += ReportTypeControlStateChanged;

			isTallySheetIncluded.ToggleStateChanged += ReportTypeControlStateChanged;
      isTippingsConsidered.ToggleStateChanged += ReportTypeControlStateChanged;

      zonesPagesView.SelectedPageChanged += ZonesPagesViewSelectedPageChanged;

      reportColumnsButton.Click += ReportColumnsButtonClick;

      saveProfileButton.Click += SaveProfileButtonClick;
      removeProfileButton.Click += RemoveProfileButtonClick;

      addZoneButton.Click += AddZoneButtonClick;
      removeZoneButton.Click += RemoveZoneButtonClick;
      clearListButton.Click += ClearListButtonClick;

			// These subscriptions are on BaseReportManager itself, not on this view's
			// ReportManager, so zone changes made anywhere reach this view.
			BaseReportManager.ZoneAdded += ReportManagerZoneAdded;
			BaseReportManager.ZoneChanged += ReportManagerZoneChanged;
			BaseReportManager.ZoneRemoved += ReportManagerZoneRemoved;

      #endregion
    }

    #endregion

    #region Обработчики событий

    /// <summary>
    /// Событие, возникающее при смене выбранного профиля отчета
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
    private void ProfilesListSelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
    {
      // Если происходит инициализация содержимого отчета
      if (_isInit)
      {
        // Покидаем процедуру
        return;
      }

      // Если выбран профиль не является настраиваиваемым
      if (!Convert.ToBoolean(profilesList.SelectedValue))
      {
        // Получаем стандартный профиль
        var profile = _reportProfiles.GetStandardProfileByID(Convert.ToInt32(profilesList.SelectedValue));

        // Заполняем контролы отчета значениями из данного профиля
        FillControls(profile);

        // Выходим из процедуры
        return;
      }

      // Если выбран настраиваемый профиль, получаем его и заполняем контролы отчета
      FillControls(_reportProfiles.GetCustomProfileByID(Convert.ToInt32(profilesList.SelectedValue)));

      // Устанавливаем флаг изменения отчета
      SetChangedFlag();
    }

    /// <summary>
    /// Событие, возникающее при выборе страницы с таблицей зон
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
    private void ZonesPagesViewSelectedPageChanged(object sender, EventArgs e)
    {
      // Получаем вид, содержащий список зон
      _zonesGrid = (RadGridView)zonesPagesView.SelectedPage.Controls[0];
    }

    #endregion

    #region Публичные методы

    /// <summary>
    /// Заполняет параметры отчета значениями, установленными в контролах вида настроек отчета
    /// </summary>
    public override void FillParams()
    {
      // The control values are written first. The zone groups and the input description are added
      // afterwards, so the description is built from fully filled params.
      FillParams(ReportManager.Report.Params);

      // Заполняем группы зон
      ReportManager.Report.Params.MapZoneGroups.Clear();
      // The target list is cleared before the groups are copied in, so groups removed in the view
      // do not remain from an earlier run.
      foreach (var group in _mapZoneGroups)
      {
        ReportManager.Report.Params.MapZoneGroups.Add(group);
      }

      // This must stay last: it describes the params as they stand after both steps above.
      ReportManager.Report.GenerateInputParamsDescription();
    }

    /// <summary>
    /// Заполняет указанные параметры отчета значениями, установленными в контролах
    /// </summary>
    /// <param name="options">Параметры отчета</param>
    private void FillParams(DumpersVoyagesReportParams options)
    {
      options.IsDetailed = detailedReportRadioButton.ToggleState == ToggleState.On;
      options.IsTallySheetIncluded = isTallySheetIncluded.ToggleState == ToggleState.On;
      options.IsTippingsConsidered = isTippingsConsidered.ToggleState == ToggleState.On;
      options.UseTimeBetweenVisits = useTimeBetweenVisits.ToggleState == ToggleState.On;
      // Only the time of day is kept, and the date part of the picker is dropped. For example, a
      // picker value of today 01:30 gives a TimeSpan of 01:30:00. The picker shows HH:mm, so
      // seconds come from the initial value, which is DateTime.Today.
      options.TimeBetweenVisits = timeBetweenVisits.Value.TimeOfDay;
    }

    /// <summary>
    /// Проверяет, соответствуют ли параметры отчета, заданные в контролах вида настроек отчета, 
    /// условиям для его генерации
    /// </summary>
    /// <returns>Результат проверки</returns>
    public override ZalbeNex.Reporting.Base.ValidationResult ValidateOptions()
    {
      // Подсчитываем общее количество зон во всех группах
      var zonesCount = 0;
      foreach (var group in _mapZoneGroups)
      {
        // Groups are counted by their zones, not by their own number. Three empty groups still add
        // up to 0.
        zonesCount += group.CalculateTotalZonesesCount();
      }

      // The report is refused both when there are no groups and when every group is empty.
      if (_mapZoneGroups.Count == 0 || zonesCount == 0)
      {
        return new BadReportZoneSettingsValidationResult();
      }

      return new GoodValidationResult();
    }

    #endregion

    #region Обработчики событий

    /// <summary>
    /// Событие, возникающее при нажатии на кнопку со стрелочкой
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
    private void ReportColumnsButtonClick(object sender, EventArgs e)
    {
			// Если окно с дополнительными настройками колонок уже открыто, выходим из процедуры
			if (_reportColumns.IsOpened)
      {
        // Only one columns dialog may be open at a time; a second click while it is open does
        // nothing.
        return;
      }

      // Показываем окно с дополнительными настрйоками
      _reportColumns.ShowOptionsDialog(this.ReportManager.Report.Params);
    }

    /// <summary>
    /// Событие, возникающее при нажатии на кнопку добавления профиля
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
    private void SaveProfileButtonClick(object sender, EventArgs e)
    {
      // The settings are built from a fresh params object, so only the values set in FillParams
      // carry over into the saved profile.
      var settings = GetSettings();

      // A profile is not saved unless both the start and the end of the period are set.
      if (settings.BaseParams.StartDateTime == null || settings.BaseParams.EndDateTime == null)
      {
        return;
      }

      // SelectedValue is cast directly to int, so a profile must be selected when this runs.
      _reportProfiles.InsertCustomProfile((int)profilesList.SelectedValue, settings);
    }

    /// <summary>
    /// Событие, возникающее при нажатии на кнопку удаления профиля
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
    private void RemoveProfileButtonClick(object sender, EventArgs e)
    {
      // SelectedValue is cast directly to int, so a profile must be selected when this runs.
      _reportProfiles.DeleteProfileByID((int)profilesList.SelectedValue);
    }

    /// <summary>
    /// Возвращает параметры отчета, установленные в контролах окна
    /// </summary>
    /// <returns>Параметры отчета</returns>
    private DumpersVoyagesReportParams GetSettings()
    {
      // Получаем генерируемые по умолчанию параметры
      var settings = new DumpersVoyagesReportParams();

			FillParams(settings);

      return settings;
    }

    /// <summary>
    /// Событие, возникающее при нажатии на кнопку добавления зоны(зон)
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
    private void AddZoneButtonClick(object sender, EventArgs e)
    {
      // Покидаем процедуру, если окно выбора зон уже открыто
      if (this.CurrentGIS != null && this.CurrentGIS.IsSelectMapZonesFormOpened)
      {
        // If the zone selection form is already open, no zone is added and no second dialog is
        // shown.
        return;
      }

      // Добавляем текущую зону, если такая существует
      if (this.SelectedZone != null)
      {
        // The zone currently selected on the map is added before the dialog opens, so it lands in
        // its default group even if the dialog is cancelled.
        AddZone(this.SelectedZone);
      }

      // Отображаем диалог выбора зон
      ShowSelectMapZonesDialog();
    }

    /// <summary>
    /// Добавляет зону в список выбранных в отчет зон.
    /// </summary>
    /// <param name="zone">Зона, для которой требуется создать новую ячейку и добавить в группу по умолчанию</param>
    private void AddZone(IMapZone zone)
    {
			// The default group name is the localized "Loadings" or "Unloadings" string, chosen by
			// IsLoading. RemoveZoneButtonClick relies on the same two names to tell default groups
			// apart from user groups.
			_mapZoneGroups.AddMapZone(zone, zone.IsLoading ? LocalizationManager.GetString("Loadings") : LocalizationManager.GetString("Unloadings"), this.ReportManager.Report.TimeInterval);
    }

    /// <summary>
    /// Событие, возникающее при нажатии на кнопку удаления зоны из списка
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
    private void RemoveZoneButtonClick(object sender, EventArgs e)
    {
			// _zonesGrid is assigned only in ZonesPagesViewSelectedPageChanged. Until the selected
			// page changes it stays null, and this handler returns without removing anything.
			if (_zonesGrid == null || _zonesGrid.SelectedRows.Count == 0)
			{
				return;
			}

			// If the selection holds any zone rows, only those zones are removed. Any group rows
			// selected with them are ignored.
			var selectedZones = _zonesGrid.SelectedRows.Select(r => (IMapZone)r.Tag).Where(z => z.IsGroupRow == false).ToArray();

			// Если среди выбранных есть строки с зонами
			if (selectedZones.Length > 0)
			{
				// Перебираем в цикле все выбранные зоны
				foreach (var zone in selectedZones)
				{
					// Удаляем зону из списка
					_mapZoneGroups.RemoveMapZone(this.ReportManager.Report.TimeInterval, zone);
				}
			}
			else
			{
				// This branch is reached only when the selection holds group rows alone.
				var selectedGroups = _zonesGrid.SelectedRows.Select(r => (IMapZone)r.Tag).Where(z => z.IsGroupRow).ToArray();

				if (selectedGroups.Length > 0)
				{
					// Перебираем в цикле все строки групп
					foreach (var groupRow in selectedGroups)
					{
						var groupRowSummary = groupRow.GroupRowSummary;

						// Если группа не является группой по умолчанию, удаляем ее
						if (groupRowSummary != LocalizationManager.GetString("Loadings") && groupRowSummary != LocalizationManager.GetString("Unloadings"))
						{
							// Groups created by the user are removed as a whole.
							_mapZoneGroups.RemoveGroup(this.ReportManager.Report.TimeInterval, groupRowSummary);
						}
						else
						{
							// Получаем ключ группового имени группы
							var groupKey = this.ReportManager.Report.TimeInterval + groupRowSummary;

							// Если группа существует
							if (_mapZoneGroups.ContainsKey(groupKey))
							{
								// Удаляем все зоны из этой группы
								_mapZoneGroups[groupKey].Clear();
							}
						}
					}
				}
			}
    }

    /// <summary>
    /// Событие, возникающее при нажатии на кнопку полной очистки списка зон
    /// </summary>
    /// <param name="sender">Инициатор события</param>
		/// <param name="e">Аргументы события</param>
		private void ClearListButtonClick(object sender, EventArgs e)
    {
      _mapZoneGroups.Clear();
    }

    /// <summary>
    /// Событие, возникающее при добавлении зоны
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
		private void ReportManagerZoneAdded(object sender, MapZoneEventArgs e)
		{
			// Events without a zone are ignored.
			if (e.MapZone == null)
			{
				return;
			}

			// Добавляем начало и конец временного интервала группы в аргументы события для дальнейшей проверки
			var args = e;
			args.TimeInterval = this.ReportManager.Report.TimeInterval;

			// Определяем грид, с помощью которого добавлялась зона. Если не найдено - новый грид создастся уже после добавление группы
			var grid = _mapZoneGroups.Any(g => g.TimeInterval == e.TimeInterval) ? ((e.MapZone.IsLoading) ? loadingZonesGrid : unloadingZonesGrid) : null;

			// Если грида еще не существует, значит отчет был создан, при этом не было сгенерировано ни одной группы
			// Значит создаем группы с дефолтными именами для каждой из строк
			if (grid == null)
			{
				// Добавляем группу с нужным именем и временным интервалом
				_mapZoneGroups.AddGroup(e.MapZone.IsLoading ? LocalizationManager.GetString("Loadings") : LocalizationManager.GetString("Unloadings"), (DateTime)this.ReportManager.Report.BeginDateTime, (DateTime)this.ReportManager.Report.EndDateTime);

				// Запоминаем грид, в который добавлять - он уже будет существовать после добавления группы
				grid = (e.MapZone.IsLoading) ? loadingZonesGrid : unloadingZonesGrid;
			}

			// Добавляем зону в группу
			ProceedZoneAdded(grid, args);
		}

    /// <summary>
    /// Событие, возникающее при изменении зоны
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
		private void ReportManagerZoneChanged(object sender, MapZoneChangedEventArgs e)
		{
			// Добавляем начало и конец временного интервала группы в аргументы события для дальнейшей проверки
			var args = e;
      // The time interval is stored on the arguments before ProceedZoneChanged compares groups
      // against it.
      args.TimeInterval = this.ReportManager.Report.TimeInterval;

			// Обновляем соответствующий грид
			ProceedZoneChanged(e.MapZone.IsLoading ? loadingZonesGrid : unloadingZonesGrid, args);
		}

    /// <summary>
    /// Выполняет обновление грида с зонами при изменении зоны
    /// </summary>
    /// <param name="zonesGrid">Грид с зонами</param>
    /// <param name="e">Аргументы события</param>
    private void ProceedZoneChanged(RadGridView zonesGrid, MapZoneChangedEventArgs e)
    {
			// Ищем группу, соответствующую зоне и временному интервалу отчета
      var mapZoneGroup = _mapZoneGroups.Where(g =>
																							{
																								// Если группа и зона имели одинаковые временные интервалы и наименования
																								if (g.TimeInterval == e.TimeInterval && g.CheckMapZoneName(e.OldZone.Name))
																								{
																									// Удаляем зону из группы
																									g.Remove(e.OldZone.ID);

																									// Устанавливаем новое наименование для группы
																									g.ChangeGroupName(e.NewZone.GroupRowSummary);

																									// Возвращаем всегда истину, чтобы группа в любом случае была добавлена, даже если она пустая
																									return true;
																								}

			                                         // Возвращаем истину, если группа соответствует фильтру, в противном случае - ложь
																								foreach (var zone in g.Zones)
																								{
																									// Boundaries must hold at least one point; its
																									// string form is what ContainsCoordinate is given.
																									if (zone.ID == e.OldZone.ID || g.ContainsCoordinate(e.OldZone.Boundaries[0].ToString()))
																									{
																										return true;
																									}
																								}

																								return false;
																							}).FirstOrDefault();

      // Если группы не существует
      if (mapZoneGroup == null)
      {
				// Добавляем группу с нужным именем и временным интервалом
				_mapZoneGroups.AddGroup(e.NewZone.GroupRowSummary, (DateTime)this.ReportManager.Report.BeginDateTime, (DateTime)this.ReportManager.Report.EndDateTime);
      }

      // Добавляем зону в группу
      ProceedZoneAdded(zonesGrid, e);
    }

    /// <summary>
    /// Событие, возникающее при удалении зоны
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
		private void ReportManagerZoneRemoved(object sender, MapZoneEventArgs e)
		{
			// Добавляем начало и конец временного интервала группы в аргументы события для дальнейшей проверки
			var args = e;
			// The time interval is stored on the arguments before ProceedZoneRemoved builds its
			// group key from it.
			args.TimeInterval = this.ReportManager.Report.TimeInterval;

			// Обновляем соответствующий грид
			ProceedZoneRemoved((e.MapZone.IsLoading) ? loadingZonesGrid : unloadingZonesGrid, args, e.MapZone);
		}

    /// <summary>
    /// Выполняет обновление грида с зонами при удалении зоны
    /// </summary>
    /// <param name="zonesGrid">Грид с зонами</param>
    /// <param name="e">Аргументы события</param>
		/// <param name="zone">Зона</param>
		private void ProceedZoneRemoved(RadGridView zonesGrid, MapZoneEventArgs e, MapZone zone)
    {
      // Определяем группу для удаления зоны
      var groupKey = e.TimeInterval + e.MapZone.GroupRowSummary;

      // Если выбранный маршрут содержится в группе
      if (_mapZoneGroups.ContainsKey(groupKey))
      {
				// Помечаем, что зона была выделена для удаления
				zone.IsToBeRemoved = true;
      }
      else
      {
        // This is the fallback when the key lookup fails. It matches a group by time interval, by
        // name through CheckMapZoneName, and by the zone's ID.
        var group = _mapZoneGroups.Where(g => g.TimeInterval == e.TimeInterval && g.CheckMapZoneName(e.MapZone.GroupRowSummary) && g.Zones.Any(z => z.ID == e.MapZone.ID)).FirstOrDefault();

        // Если выбранный маршрут содержится в группе с другим именем, но таким же временным интервалом
        if (group != null)
        {
					// Помечаем, что зона была выделена для удаления
					zone.IsToBeRemoved = true;
        }
      }
    }

    #endregion

    #region Код конструктора форм

    /// <summary>
    /// Освобождает используемые ресурсы
    /// </summary>
    /// <param name="disposing">Истина, если управляемые ресурсы должны быть освобождены</param>
    protected override void Dispose(bool disposing)
    {
      // The designer container is disposed only on explicit disposal, not during finalization.
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      // The base view must still release its own resources.
      base.Dispose(disposing);
    }

    /// <summary>
    /// Создает и размещает контролы вида
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.settingsProfilesGroupBox = new RadGroupBox();
      this.saveProfileButton = new RadButton();
      this.removeProfileButton = new RadButton();
      this.radLabel1 = new RadLabel();
      this.profilesList = new RadDropDownList();
      this.reportTypeGroupBox = new RadGroupBox();
      this.isTallySheetIncluded = new RadCheckBox();
      this.totalsReportRadioButton = new RadRadioButton();
      this.detailedReportRadioButton = new RadRadioButton();
      this.reportColumnsButton = new RadButton();
      this.isTippingsConsidered = new RadCheckBox();
      this.useTimeBetweenVisits = new RadCheckBox();
      this.timeBetweenVisits = new RadDateTimePicker();
      this.zonesPagesView = new RadPageView();
      this.loadingZonesPage = new RadPageViewPage();
      this.unloadingZonesPage = new RadPageViewPage();
      this.loadingZonesGrid = new RadGridView();
      this.unloadingZonesGrid = new RadGridView();
      this.clearListButton = new RadButton();
      this.removeZoneButton = new RadButton();
      this.addZoneButton = new RadButton();
      this.settingsProfilesGroupBox.SuspendLayout();
      this.reportTypeGroupBox.SuspendLayout();
      this.zonesPagesView.SuspendLayout();
      this.loadingZonesPage.SuspendLayout();
      this.unloadingZonesPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // settingsProfilesGroupBox
      // 
      this.settingsProfilesGroupBox.Controls.Add(this.radLabel1);
      this.settingsProfilesGroupBox.Controls.Add(this.profilesList);
      this.settingsProfilesGroupBox.Controls.Add(this.saveProfileButton);
      this.settingsProfilesGroupBox.Controls.Add(this.removeProfileButton);
      this.settingsProfilesGroupBox.Location = new System.Drawing.Point(3, 3);
      this.settingsProfilesGroupBox.Name = "settingsProfilesGroupBox";
      this.settingsProfilesGroupBox.Size = new System.Drawing.Size(394, 80);
      this.settingsProfilesGroupBox.TabIndex = 0;
      // 
      // radLabel1
      // 
      this.radLabel1.Location = new System.Drawing.Point(10, 24);
      this.radLabel1.Name = "radLabel1";
      this.radLabel1.Size = new System.Drawing.Size(60, 18);
      this.radLabel1.TabIndex = 0;
      // 
      // profilesList
      // 
      this.profilesList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      this.profilesList.Location = new System.Drawing.Point(76, 22);
      this.profilesList.Name = "profilesList";
      this.profilesList.Size = new System.Drawing.Size(308, 20);
      this.profilesList.TabIndex = 1;
      // 
      // saveProfileButton
      // 
      this.saveProfileButton.Location = new System.Drawing.Point(184, 50);
      this.saveProfileButton.Name = "saveProfileButton";
      this.saveProfileButton.Size = new System.Drawing.Size(97, 24);
      this.saveProfileButton.TabIndex = 2;
      // 
      // removeProfileButton
      // 
      this.removeProfileButton.Location = new System.Drawing.Point(287, 50);
      this.removeProfileButton.Name = "removeProfileButton";
      this.removeProfileButton.Size = new System.Drawing.Size(97, 24);
      this.removeProfileButton.TabIndex = 3;
      // 
      // reportTypeGroupBox
      // 
      this.reportTypeGroupBox.Controls.Add(this.detailedReportRadioButton);
      this.reportTypeGroupBox.Controls.Add(this.totalsReportRadioButton);
      this.reportTypeGroupBox.Controls.Add(this.isTallySheetIncluded);
      this.reportTypeGroupBox.Controls.Add(this.isTippingsConsidered);
      this.reportTypeGroupBox.Controls.Add(this.useTimeBetweenVisits);
      this.reportTypeGroupBox.Controls.Add(this.timeBetweenVisits);
      this.reportTypeGroupBox.Controls.Add(this.reportColumnsButton);
      this.reportTypeGroupBox.Location = new System.Drawing.Point(3, 89);
      this.reportTypeGroupBox.Name = "reportTypeGroupBox";
      this.reportTypeGroupBox.Size = new System.Drawing.Size(394, 160);
      this.reportTypeGroupBox.TabIndex = 1;
      // 
      // detailedReportRadioButton
      // 
      this.detailedReportRadioButton.Location = new System.Drawing.Point(10, 22);
      this.detailedReportRadioButton.Name = "detailedReportRadioButton";
      this.detailedReportRadioButton.Size = new System.Drawing.Size(374, 18);
      this.detailedReportRadioButton.TabIndex = 0;
      this.detailedReportRadioButton.ToggleState = ToggleState.On;
      // 
      // totalsReportRadioButton
      // 
      this.totalsReportRadioButton.Location = new System.Drawing.Point(10, 44);
      this.totalsReportRadioButton.Name = "totalsReportRadioButton";
      this.totalsReportRadioButton.Size = new System.Drawing.Size(374, 18);
      this.totalsReportRadioButton.TabIndex = 1;
      // 
      // isTallySheetIncluded
      // 
      this.isTallySheetIncluded.Location = new System.Drawing.Point(10, 68);
      this.isTallySheetIncluded.Name = "isTallySheetIncluded";
      this.isTallySheetIncluded.Size = new System.Drawing.Size(374, 18);
      this.isTallySheetIncluded.TabIndex = 2;
      // 
      // isTippingsConsidered
      // 
      this.isTippingsConsidered.Location = new System.Drawing.Point(10, 90);
      this.isTippingsConsidered.Name = "isTippingsConsidered";
      this.isTippingsConsidered.Size = new System.Drawing.Size(374, 18);
      this.isTippingsConsidered.TabIndex = 3;
      // 
      // useTimeBetweenVisits
      // 
      this.useTimeBetweenVisits.Location = new System.Drawing.Point(10, 112);
      this.useTimeBetweenVisits.Name = "useTimeBetweenVisits";
      this.useTimeBetweenVisits.Size = new System.Drawing.Size(270, 18);
      this.useTimeBetweenVisits.TabIndex = 4;
      // 
      // timeBetweenVisits
      // 
      this.timeBetweenVisits.CustomFormat = "HH:mm";
      this.timeBetweenVisits.Format = DateTimePickerFormat.Custom;
      this.timeBetweenVisits.Location = new System.Drawing.Point(286, 110);
      this.timeBetweenVisits.Name = "timeBetweenVisits";
      this.timeBetweenVisits.Size = new System.Drawing.Size(98, 20);
      this.timeBetweenVisits.TabIndex = 5;
      this.timeBetweenVisits.Value = DateTime.Today;
      // 
      // reportColumnsButton
      // 
      this.reportColumnsButton.Location = new System.Drawing.Point(287, 134);
      this.reportColumnsButton.Name = "reportColumnsButton";
      this.reportColumnsButton.Size = new System.Drawing.Size(97, 22);
      this.reportColumnsButton.TabIndex = 6;
      // 
      // loadingZonesGrid
      // 
      this.loadingZonesGrid.Dock = DockStyle.Fill;
      this.loadingZonesGrid.Name = "loadingZonesGrid";
      this.loadingZonesGrid.ReadOnly = true;
      this.loadingZonesGrid.MultiSelect = true;
      this.loadingZonesGrid.MasterTemplate.AllowAddNewRow = false;
      this.loadingZonesGrid.TabIndex = 0;
      // 
      // unloadingZonesGrid
      // 
      this.unloadingZonesGrid.Dock = DockStyle.Fill;
      this.unloadingZonesGrid.Name = "unloadingZonesGrid";
      this.unloadingZonesGrid.ReadOnly = true;
      this.unloadingZonesGrid.MultiSelect = true;
      this.unloadingZonesGrid.MasterTemplate.AllowAddNewRow = false;
      this.unloadingZonesGrid.TabIndex = 0;
      // 
      // loadingZonesPage
      // 
      this.loadingZonesPage.Controls.Add(this.loadingZonesGrid);
      this.loadingZonesPage.Name = "loadingZonesPage";
      // 
      // unloadingZonesPage
      // 
      this.unloadingZonesPage.Controls.Add(this.unloadingZonesGrid);
      this.unloadingZonesPage.Name = "unloadingZonesPage";
      // 
      // zonesPagesView
      // 
      this.zonesPagesView.Controls.Add(this.loadingZonesPage);
      this.zonesPagesView.Controls.Add(this.unloadingZonesPage);
      this.zonesPagesView.Location = new System.Drawing.Point(3, 255);
      this.zonesPagesView.Name = "zonesPagesView";
      this.zonesPagesView.SelectedPage = this.loadingZonesPage;
      this.zonesPagesView.Size = new System.Drawing.Size(394, 220);
      this.zonesPagesView.TabIndex = 2;
      // 
      // addZoneButton
      // 
      this.addZoneButton.Location = new System.Drawing.Point(3, 481);
      this.addZoneButton.Name = "addZoneButton";
      this.addZoneButton.Size = new System.Drawing.Size(97, 24);
      this.addZoneButton.TabIndex = 3;
      // 
      // removeZoneButton
      // 
      this.removeZoneButton.Location = new System.Drawing.Point(106, 481);
      this.removeZoneButton.Name = "removeZoneButton";
      this.removeZoneButton.Size = new System.Drawing.Size(97, 24);
      this.removeZoneButton.TabIndex = 4;
      // 
      // clearListButton
      // 
      this.clearListButton.Location = new System.Drawing.Point(209, 481);
      this.clearListButton.Name = "clearListButton";
      this.clearListButton.Size = new System.Drawing.Size(97, 24);
      this.clearListButton.TabIndex = 5;
      // 
      // DumpersVoyagesReportView
      // 
      this.Controls.Add(this.settingsProfilesGroupBox);
      this.Controls.Add(this.reportTypeGroupBox);
      this.Controls.Add(this.zonesPagesView);
      this.Controls.Add(this.addZoneButton);
      this.Controls.Add(this.removeZoneButton);
      this.Controls.Add(this.clearListButton);
      this.Name = "DumpersVoyagesReportView";
      this.settingsProfilesGroupBox.ResumeLayout(false);
      this.settingsProfilesGroupBox.PerformLayout();
      this.reportTypeGroupBox.ResumeLayout(false);
      this.reportTypeGroupBox.PerformLayout();
      this.loadingZonesPage.ResumeLayout(false);
      this.unloadingZonesPage.ResumeLayout(false);
      this.zonesPagesView.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
