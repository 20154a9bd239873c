using System;
using System.Linq;
using System.Windows.Forms;

using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

using ZalbeNex.Common;
using ZalbeNex.Core.Forms;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Reporting.Options.Columns;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.Reporting.Options.Profiles;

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
    private Panel paramsPanel;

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

			Text = Resources.ResourceManager.GetString("ReportDumpersVoyages");

      _reportColumns = new DumpersVoyagesReportColumns();
			_reportProfiles = new DumpersVoyagesReportProfiles();


      #region Инициализация компонентов

      settingsProfilesGroupBox.Text = Resources.ResourceManager.GetString("ReportProfile");
      reportTypeGroupBox.Text = Resources.ResourceManager.GetString("ReportType");

      radLabel1.Text = Resources.ResourceManager.GetString("Profiles");

      saveProfileButton.Text = Resources.ResourceManager.GetString("Save");
      removeProfileButton.Text = Resources.ResourceManager.GetString("Delete");

      detailedReportRadioButton.Text = Resources.ResourceManager.GetString("ReportDumpersVoyages");
      totalsReportRadioButton.Text = Resources.ResourceManager.GetString("ReportDumpersVoyageTotals");

      isTallySheetIncluded.Text = Resources.ResourceManager.GetString("tallySheetIncluded");
      isTippingsConsidered.Text = Resources.ResourceManager.GetString("ConsiderTippingOnly");
			useTimeBetweenVisits.Text = Resources.ResourceManager.GetString("UseTimeBetweenVisits");
			reportColumnsButton.Text = Resources.ResourceManager.GetString("Params");

      loadingZonesPage.Text = Resources.ResourceManager.GetString("Loadings");
      unloadingZonesPage.Text = Resources.ResourceManager.GetString("Unloadings");

      addZoneButton.Text = Resources.ResourceManager.GetString("Add");
      addZoneButton.ToolTipText = Resources.ResourceManager.GetString("AddExt");
      removeZoneButton.Text = Resources.ResourceManager.GetString("Delete");
      clearListButton.Text = Resources.ResourceManager.GetString("Clear");

      #endregion

      #region Инициализация

      settingsProfilesGroupBox.Text = Resources.ResourceManager.GetString("ReportProfile");
      reportTypeGroupBox.Text = Resources.ResourceManager.GetString("ReportType");

      // ValueMember and DisplayMember are set after DataSource, so the list binds to the profile
      // collection first and then picks the ID and Name properties.
      profilesList.DataSource = _reportProfiles.ReportParams;
      profilesList.ValueMember = "ProfileId";
      profilesList.DisplayMember = "ProfileName";

      // Tipping is on by default. A profile loaded later through FillControls can still override
      // it.
      isTippingsConsidered.ToggleState = ToggleState.On;

      // The group collection starts empty. ValidateOptions rejects the report until zones are
      // added.
      _mapZoneGroups = new MapZoneGroupCollection();

      // The loadings' page is shown first; ZonesPagesViewSelectedPageChanged follows the others.
      _zonesGrid = loadingZonesGrid;

      // From here on, the profile handler reacts to the user again.
      _isInit = false;
      #endregion

      #region Регистрация событий

			profilesList.SelectedIndexChanged += ProfilesListSelectedIndexChanged;

      zonesPagesView.SelectedPageChanged += ZonesPagesViewSelectedPageChanged;

      reportColumnsButton.Click += ReportColumnsButtonClick;

      saveProfileButton.Click += SaveProfileButtonClick;
      removeProfileButton.Click += RemoveProfileButtonClick;

      addZoneButton.Click += AddZoneButtonClick;
      removeZoneButton.Click += RemoveZoneButtonClick;
      clearListButton.Click += ClearListButtonClick;

			// These subscriptions are on the program's report manager itself, which this view's
			// ReportManager is not yet when it is made, so zone changes made anywhere reach this view.
			ReportBuilderFactory.ReportManager.ZoneAdded += ReportManagerZoneAdded;
			ReportBuilderFactory.ReportManager.ZoneChanged += ReportManagerZoneChanged;
			ReportBuilderFactory.ReportManager.ZoneRemoved += ReportManagerZoneRemoved;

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
      // Если происходит инициализация содержимого отчета, или профиль не выбран
      if (_isInit || profilesList.SelectedIndex < 0)
      {
        // Покидаем процедуру
        return;
      }

      // Получаем выбранный профиль и заполняем контролы отчета значениями из него
      _reportProfiles.CurrentProfileId = profilesList.SelectedIndex;
      FillControls(_reportProfiles.CurrentProfile);
    }

    /// <summary>
    /// Заполняет контролы вида значениями указанных параметров отчета
    /// </summary>
    /// <param name="options">Параметры отчета</param>
    private void FillControls(DumpersVoyagesReportParams options)
    {
      detailedReportRadioButton.ToggleState = options.IsOnlyTotalsReport ? ToggleState.Off : ToggleState.On;
      totalsReportRadioButton.ToggleState = options.IsOnlyTotalsReport ? ToggleState.On : ToggleState.Off;
      isTallySheetIncluded.ToggleState = options.IsTallySheetIncluded ? ToggleState.On : ToggleState.Off;
      isTippingsConsidered.ToggleState = options.IsTippingsConsidered ? ToggleState.On : ToggleState.Off;
      useTimeBetweenVisits.ToggleState = options.UseMinimalTimeBetweenVisits ? ToggleState.On : ToggleState.Off;
      timeBetweenVisits.Value = DateTime.Today.AddSeconds(options.MinimalTimeBetweenVisits);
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
      // The control values are written first, then the zones of the groups and the columns.
      FillParams(Options);

      // Заполняем зоны погрузок и разгрузок
      Options.LoadingZones.Clear();
      Options.UnloadingZones.Clear();
      // The target lists are cleared before the zones are copied in, so zones removed in the view
      // do not remain from an earlier run.
      foreach (var group in _mapZoneGroups)
      {
        (group.Name == LoadingsGroupName ? Options.LoadingZones : Options.UnloadingZones).AddRange(group.Zones.Cast<IMapZone>());
      }

      Options.ReportColumns = _reportColumns;
    }

    /// <summary>
    /// Параметры отчета, которые заполняет FillParams
    /// </summary>
    public DumpersVoyagesReportParams Options { get; set; }

    /// <summary>
    /// Заполняет указанные параметры отчета значениями, установленными в контролах
    /// </summary>
    /// <param name="options">Параметры отчета</param>
    private void FillParams(DumpersVoyagesReportParams options)
    {
      options.IsOnlyTotalsReport = detailedReportRadioButton.ToggleState != ToggleState.On;
      options.IsTallySheetIncluded = isTallySheetIncluded.ToggleState == ToggleState.On;
      options.IsTippingsConsidered = isTippingsConsidered.ToggleState == ToggleState.On;
      options.UseMinimalTimeBetweenVisits = useTimeBetweenVisits.ToggleState == ToggleState.On;
      // Only the time of day is kept, in seconds, and the date part of the picker is dropped. For
      // example, a picker value of today 01:30 gives 5400. The picker shows HH:mm, so seconds come
      // from the initial value, which is DateTime.Today.
      options.MinimalTimeBetweenVisits = (int)timeBetweenVisits.Value.TimeOfDay.TotalSeconds;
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
        zonesCount += group.Zones.Count;
      }

      // The report is refused both when there are no groups and when every group is empty.
      if (_mapZoneGroups.Count == 0 || zonesCount == 0)
      {
        return new ZalbeNex.Reporting.Base.ValidationResult(false, Resources.ZonesReportView_NoZones);
      }

      return new ZalbeNex.Reporting.Base.ValidationResult();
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
      // Показываем окно с дополнительными настрйоками; оно модально, так что второе не откроется
      ReportColumnsSelectionForm.SelectColumns(_reportColumns);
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
      if (BeginDateTime == default(DateTime) || EndDateTime == default(DateTime))
      {
        return;
      }

      // The profile takes the name typed in the list and the number after the last one.
      settings.ProfileName = profilesList.Text;
      settings.ProfileId = _reportProfiles.ReportParams.Count == 0 ? 0 : _reportProfiles.ReportParams.Max(p => p.ProfileId) + 1;
      _reportProfiles.ReportParams.Add(settings);
      FillProfilesList();
      profilesList.SelectedValue = settings.ProfileId;
    }

    /// <summary>
    /// Заполняет список профилей заново, после того как профиль сохранен или удален
    /// </summary>
    private void FillProfilesList()
    {
      _isInit = true;
      profilesList.DataSource = null;
      profilesList.DataSource = _reportProfiles.ReportParams;
      profilesList.ValueMember = "ProfileId";
      profilesList.DisplayMember = "ProfileName";
      _isInit = false;
    }

    /// <summary>
    /// Событие, возникающее при нажатии на кнопку удаления профиля
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
    private void RemoveProfileButtonClick(object sender, EventArgs e)
    {
      // SelectedValue is cast directly to int, so a profile must be selected when this runs.
      var profileId = (int)profilesList.SelectedValue;
      _reportProfiles.ReportParams.RemoveAll(p => p.ProfileId == profileId);
      FillProfilesList();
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
      // Отображаем диалог выбора зон программы; он модален, так что второй не откроется, а
      // отмена оставляет список как был
      var zones = new MapZoneCollection();
      ReportZonesSelectionForm.SelectZones(Text, ref zones, ReportManager);
      foreach (var zone in zones)
      {
        AddZone(zone);
      }
    }

    /// <summary>
    /// Имя группы зон погрузок; зоны остальных групп - зоны разгрузок
    /// </summary>
    private static string LoadingsGroupName
    {
      get { return Resources.ResourceManager.GetString("Loadings"); }
    }

    /// <summary>
    /// Добавляет зону в список выбранных в отчет зон.
    /// </summary>
    /// <param name="zone">Зона, для которой требуется создать новую ячейку и добавить в группу по умолчанию</param>
    private void AddZone(IMapZone zone)
    {
			// The group name is the localized "Loadings" or "Unloadings" string, chosen by the page
			// that is shown: zones are added to the list of that page. FillParams relies on the same
			// names to tell the loading zones from the unloading ones.
			var isLoading = zonesPagesView.SelectedPage != unloadingZonesPage;
			var groupName = isLoading ? LoadingsGroupName : Resources.ResourceManager.GetString("Unloadings");
			var group = _mapZoneGroups.FirstOrDefault(g => g.Name == groupName);
			if (group == null)
			{
				_mapZoneGroups.Add(group = new MapZoneGroup(groupName));
			}
			group.Zones.Add((MapZone)zone);
			ProceedZoneAdded(isLoading ? loadingZonesGrid : unloadingZonesGrid, zone);
    }

    /// <summary>
    /// Добавляет в грид строку зоны
    /// </summary>
    /// <param name="zonesGrid">Грид с зонами</param>
    /// <param name="zone">Зона</param>
    private void ProceedZoneAdded(RadGridView zonesGrid, IMapZone zone)
    {
      zonesGrid.Rows.Add(zone.ZoneName).Tag = zone;
    }

    /// <summary>
    /// Событие, возникающее при нажатии на кнопку удаления зоны из списка
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
    private void RemoveZoneButtonClick(object sender, EventArgs e)
    {
			// _zonesGrid is the grid of the page shown; without a selection nothing is removed.
			if (_zonesGrid == null || _zonesGrid.SelectedRows.Count == 0)
			{
				return;
			}

			// Each selected zone leaves its group and the grid.
			foreach (var row in _zonesGrid.SelectedRows)
			{
				// Удаляем зону из списка
				ProceedZoneRemoved(_zonesGrid, (MapZone)row.Tag);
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
      loadingZonesGrid.Rows.Clear();
      unloadingZonesGrid.Rows.Clear();
    }

    /// <summary>
    /// Событие, возникающее при добавлении зоны
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
		private void ReportManagerZoneAdded(object sender, MapZoneEventArgs e)
		{
			// Events without a zone are ignored.
			if (e.Zone == null)
			{
				return;
			}

			// Добавляем зону в группу страницы, которая показана
			AddZone(e.Zone);
		}

    /// <summary>
    /// Событие, возникающее при изменении зоны
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
		private void ReportManagerZoneChanged(object sender, MapZoneChangedEventArgs e)
		{
			// Обновляем грид группы, в которой зона
			var isLoading = _mapZoneGroups.Any(g => g.Name == LoadingsGroupName && g.Zones.Any(z => z.IdZone == e.OldZone.IdZone));
			ProceedZoneChanged(isLoading ? loadingZonesGrid : unloadingZonesGrid, e);
		}

    /// <summary>
    /// Выполняет обновление грида с зонами при изменении зоны
    /// </summary>
    /// <param name="zonesGrid">Грид с зонами</param>
    /// <param name="e">Аргументы события</param>
    private void ProceedZoneChanged(RadGridView zonesGrid, MapZoneChangedEventArgs e)
    {
			// Ищем группу, в которой была зона
      var mapZoneGroup = _mapZoneGroups.FirstOrDefault(g => g.Zones.Any(z => z.IdZone == e.OldZone.IdZone));

      // Если зоны нет в отчете, ее изменение отчета не касается
      if (mapZoneGroup == null)
      {
        return;
      }

      // Заменяем зону в группе и в гриде
      mapZoneGroup.Zones[mapZoneGroup.Zones.ToList().FindIndex(z => z.IdZone == e.OldZone.IdZone)] = e.NewZone;
      foreach (var row in zonesGrid.Rows.Where(r => ((MapZone)r.Tag).IdZone == e.OldZone.IdZone))
      {
        row.Tag = e.NewZone;
        row.Cells[0].Value = e.NewZone.ZoneName;
      }
    }

    /// <summary>
    /// Событие, возникающее при удалении зоны
    /// </summary>
    /// <param name="sender">Инициатор события</param>
    /// <param name="e">Аргументы события</param>
		private void ReportManagerZoneRemoved(object sender, MapZoneEventArgs e)
		{
			// Обновляем оба грида
			ProceedZoneRemoved(loadingZonesGrid, e.Zone);
			ProceedZoneRemoved(unloadingZonesGrid, e.Zone);
		}

    /// <summary>
    /// Выполняет обновление грида с зонами при удалении зоны
    /// </summary>
    /// <param name="zonesGrid">Грид с зонами</param>
		/// <param name="zone">Зона</param>
		private void ProceedZoneRemoved(RadGridView zonesGrid, MapZone zone)
    {
      // Удаляем зону из групп грида: погрузок для грида погрузок, иначе разгрузок
      foreach (var group in _mapZoneGroups.Where(g => (g.Name == LoadingsGroupName) == (zonesGrid == loadingZonesGrid)))
      {
        foreach (var groupZone in group.Zones.Where(z => z.Equals(zone)).ToList())
        {
          group.Zones.Remove(groupZone);
        }
      }

      // и ее строки из грида
      foreach (var row in zonesGrid.Rows.Where(r => zone.Equals((MapZone)r.Tag)).ToList())
      {
        zonesGrid.Rows.Remove(row);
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
      this.paramsPanel = new Panel();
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
      // paramsPanel
      // 
      this.paramsPanel.Controls.Add(this.settingsProfilesGroupBox);
      this.paramsPanel.Controls.Add(this.reportTypeGroupBox);
      this.paramsPanel.Controls.Add(this.zonesPagesView);
      this.paramsPanel.Controls.Add(this.addZoneButton);
      this.paramsPanel.Controls.Add(this.removeZoneButton);
      this.paramsPanel.Controls.Add(this.clearListButton);
      this.paramsPanel.AutoScroll = true;
      this.paramsPanel.Dock = DockStyle.Right;
      this.paramsPanel.Size = new System.Drawing.Size(420, 510);
      // 
      // DumpersVoyagesReportView
      // 
      this.Controls.Add(this.paramsPanel);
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
