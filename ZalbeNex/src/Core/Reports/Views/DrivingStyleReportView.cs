/*
 * Edits the driving style report parameters on two pages: spin editors for the scores, weights and
 * grade thresholds, and a grid of road profiles managed by add, edit and delete buttons. Assigning
 * Options copies the parameters into the controls. FillParams later copies the scoring values
 * back, while profile edits go into Options.Profiles as each one is made. Map zone handlers keep
 * _mapZoneGroups and the profiles' zone groups in step with zone events, and a zone that is found
 * and updated rebuilds the report through ReportManager. The view also places BaseReportView2's
 * interval selector and vehicles tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Core.Reports.Forms;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.UI;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Reporting.Options.Params;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Driving style parameters: scoring values on the general page and road profiles on the
	/// profile page. Every grid row's Tag holds the same profile object that is kept in
	/// _reportOptions.Profiles.
	/// </summary>
	public class DrivingStyleReportView : BaseReportView2
	{
		#region Methods
	    /// <summary>
	    /// Set only through Options. The profile buttons and FillParams all read and write this one
	    /// object, so it must be assigned before any of them is used.
	    /// </summary>
	    private DrivingStyleReportParams _reportOptions;
        /// <summary>
        /// Replaced with CurrentMapZoneGroups each time the add or edit dialog opens. The zone
        /// added and changed handlers work on whatever collection it holds at that moment.
        /// </summary>
        private MapZoneGroupCollection _mapZoneGroups;
        /// <summary>
        /// True while FillControls writes to the controls, so edit handlers can skip changes made by
        /// code.
        /// </summary>
        private bool _isInit;

        public DrivingStyleReportView()
		{
		    // Options is not set here, so the controls keep their designer values until it is
		    // assigned.
		    InitializeComponent();		    		    
		}

        /// <summary>
        /// The report's parameters: the controls show them, and FillParams writes them.
        /// </summary>
        public DrivingStyleReportParams Options
        {
            get { return _reportOptions; }
            set
            {
                _reportOptions = value;
                // Refills the controls from the new object on every assignment, so null cannot be
                // assigned without FillControls throwing.
                FillControls();
            }
        }

        /// <summary>
        /// Requires _reportOptions to be set. The two grade thresholds range up to 1 in steps of
        /// 0.05 (decimal 5 with scale 2); the report takes them in hundredths.
        /// </summary>
        private void FillControls() 
        {
            _isInit = true;
            
            speedModeCompliance.Value = _reportOptions.SpeedWeight;
		    sharpAccelerationsPenalty.Value = _reportOptions.AccelerationPenalty;
		    sharpAccelerationsWeight.Value = _reportOptions.AccelerationWeight;
		    hardBrakingsPenalty.Value = _reportOptions.BrakingPenalty;
		    hardBrakingsWeight.Value = _reportOptions.BrakingWeight;
		    // The decimal cast applies before the division, so the fraction is kept. For example,
		    // RequirementGood 75 shows as 0.75.
		    goodRequirement.Value = (decimal) _reportOptions.RequirementGood / 100;
		    satisfactorilyRequirement.Value = (decimal)_reportOptions.RequirementSatisfactorily / 100;

            // The grid is cleared before refilling so a repeated call does not duplicate rows.
            // Null Profiles gets an empty list, which leaves the grid empty and takes the profiles added.
            profilesGrid.Rows.Clear();
            if (_reportOptions.Profiles == null)
                _reportOptions.Profiles = new List<DrivingStyleReportProfile>();
            foreach (DrivingStyleReportProfile profile in _reportOptions.Profiles)
                AddProfile(profile);

            // Reset after the grid refill, so later changes are treated as the user's.
            _isInit = false;
        }

        /// <summary>
        /// Writes the scoring values; the profiles are kept in the parameters as they are edited.
        /// </summary>
        public override void FillParams()
        {
            // The (int) casts truncate toward zero, so a spin value of 2.7 would be stored as 2.
            _reportOptions.SpeedWeight = (int)speedModeCompliance.Value;
            _reportOptions.AccelerationPenalty = (int)sharpAccelerationsPenalty.Value;
            _reportOptions.AccelerationWeight = (int)sharpAccelerationsWeight.Value;
            _reportOptions.BrakingPenalty = (int)hardBrakingsPenalty.Value;
            _reportOptions.BrakingWeight = (int)hardBrakingsWeight.Value;
            // Back to hundredths: 0.75 becomes 75. A value of 0.754 would also become 75, because
            // the cast truncates.
            _reportOptions.RequirementGood = (int)(goodRequirement.Value * 100);
            _reportOptions.RequirementSatisfactorily = (int)(satisfactorilyRequirement.Value * 100);
        }


		/// <summary>
		/// Every setting is accepted. No vehicle, interval or profile count is checked here.
		/// </summary>
		public override ValidationResult ValidateOptions()
		{
			return new ValidationResult(true, "");
		}


	    #region Profiles

        /// <summary>
        /// Adds only the grid row; the caller keeps Profiles in step.
        /// </summary>
        void AddProfile(DrivingStyleReportProfile profile)
        {
            // The row is built against the master view, so its Name, Description and Zones cells
            // exist before their values are set.
            GridViewDataRowInfo newRow = new GridViewDataRowInfo(profilesGrid.MasterView);
            newRow.Cells["Name"].Value = profile.Name;
            newRow.Cells["Description"].Value = profile.Description;
            newRow.Cells["Zones"].Value = profile.Text;
            // The edit and delete handlers read this Tag to reach the same instance that is held
            // in Profiles.
            newRow.Tag = profile;

            profilesGrid.Rows.Add(newRow);
        }

	    /// <summary>
	    /// The new profile is checked against _reportOptions.Profiles and added to it, so Options
	    /// must already be set.
	    /// </summary>
	    private void AddProfileButtonClick(object sender, EventArgs e)
        {
            const string defaultDescription = "Оптимальный контроль стиля вождения";

            // Picks the first free "Профиль #n" name. For example, with #1 and #3 present it picks
            // #2.
            int num = 1;
            string name;
            do
            {
                name = string.Format("Профиль #{0}", num);
                num++;
            } while (profilesGrid.Rows.Any(p => p.Cells["Name"].Value.ToString().Equals(name)));

            // The editor offers the program's zones.
            _mapZoneGroups = CurrentMapZoneGroups;
            DrivingStyleReportProfile newProfile = new DrivingStyleReportProfile(name, defaultDescription, null, null);
            // The editor receives the suggested name, the new profile and the current zone groups.
            // Its name field stays editable here, unlike in the edit handler.
            DrivingStyleProfileEditor form = new DrivingStyleProfileEditor(name, newProfile, _mapZoneGroups);
            
            // Only OK commits; any other result discards the dialog.
            if (form.ShowDialog() == DialogResult.OK)
            {
               // Reading the editor's profile writes its name, speeds and zones into it. A profile
               // with no zones is rejected and nothing is added.
               newProfile = form.Profile;
               if (newProfile.ZoneGroups.Count == 0 && newProfile.Zones.Count == 0)
                {
                    ShowProfileNoZonesMessage();
                    return;
                }

                // The user may have typed a name already in use. The comparison is case-sensitive.
                if (_reportOptions.Profiles.Any(p => p.Name.Equals(newProfile.Name)))
                {
                    ShowProfileExistsMessage(newProfile.Name);
                    return;
                }

                // Profiles and the grid are updated together, so the row order follows the list
                // order and the row's Tag matches the list entry.
                _reportOptions.Profiles.Add(newProfile);
                AddProfile(newProfile);
            }
        }

	    /// <summary>
	    /// The profile name is put into a format string from the resources, and the box offers only
	    /// an OK button.
	    /// </summary>
	    private static void ShowProfileExistsMessage(string profileName)
        {
            string message = string.Format(Properties.Resources.DrivingStyle_ProfileExists, profileName);
            MessageBoxAdv.Show(message, Properties.Resources.DrivingStyle_ProfileExistsCaption, MessageBoxButtons.OK);
        }

	    private static void ShowProfileNoZonesMessage()
        {
            MessageBoxAdv.Show(Properties.Resources.DrivingStyle_ProfileNoZones, Properties.Resources.DrivingStyle_ProfileNoZonesCaption, MessageBoxButtons.OK);
        }

	    /// <summary>
	    /// Targets the current row when it is not selected, or the single selected row. With
	    /// several rows selected, nothing happens.
	    /// </summary>
	    private void EditProfileButtonClick(object sender, EventArgs e)
        {
            GridViewRowInfo row;

            // A current row that is also selected falls through to the SelectedRows check, so it
            // is edited only when it is the one selected row.
            if (profilesGrid.CurrentRow != null && !profilesGrid.CurrentRow.IsSelected)
                row = profilesGrid.CurrentRow;
            else if (profilesGrid.SelectedRows.Count == 1)
                row = profilesGrid.SelectedRows[0];
            else
                return;
            
            DrivingStyleReportProfile profile = row.Tag as DrivingStyleReportProfile;
            // Every row added by AddProfile carries its profile in the Tag, so this holds for
            // every row this class creates.
            Debug.Assert(profile != null, "Tag of profile grid row is null!");

            // Refreshed before each dialog, so the editor lists the zones as they are now.
            _mapZoneGroups = CurrentMapZoneGroups;
            DrivingStyleProfileEditor form = new DrivingStyleProfileEditor(profile.Name, profile, _mapZoneGroups);
            // The name is the unique key checked on add, so it cannot change here.
            form.profileName.Enabled = false;
           
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Updates the object in place: reading the editor's profile writes its speeds and
                // zones into it. The row Tag and Profiles hold the same reference, so no re-add is
                // needed.
                profile = form.Profile;

                // The Name cell is not refreshed, because the name field was locked; only
                // Description and Zones can change.
                row.Cells["Description"].Value = profile.Description;
                row.Cells["Zones"].Value = profile.Text;           
            }
        }

	    /// <summary>
	    /// Removes the current row if it is unselected, then every selected data row, from both the
	    /// grid and Profiles.
	    /// </summary>
	    private void DeleteProfileButtonClick(object sender, EventArgs e)
        {
            // A current row that is unselected cannot also be in SelectedRows, so the loop below
            // does not remove it a second time.
            if (profilesGrid.CurrentRow != null && !profilesGrid.CurrentRow.IsSelected)
            {
                // The profile is removed from Profiles by the object reference in the Tag before
                // its row leaves the grid.
                _reportOptions.Profiles.Remove(profilesGrid.CurrentRow.Tag as DrivingStyleReportProfile);
                profilesGrid.Rows.Remove(profilesGrid.CurrentRow);
            }

            // Snapshot taken because removing rows changes SelectedRows while it is being
            // enumerated.
            IEnumerable<GridViewRowInfo> rows = profilesGrid.SelectedRows.Where(row => row is GridViewDataRowInfo).ToList();
            foreach (GridViewRowInfo row in rows)
            {
                // The profile and its row are removed in the same step, so Profiles and the grid
                // stay matched.
                _reportOptions.Profiles.Remove(row.Tag as DrivingStyleReportProfile);
                profilesGrid.Rows.Remove(row);
            }
        }

	    private void ProfilesGridCellBeginEdit(object sender, GridViewCellCancelEventArgs e)
	    {
	        // Blocks editing in the view template captioned "Репорты".
	        if (e.Row.ViewInfo.ViewTemplate.Caption.Equals("Репорты"))
	            e.Cancel = true;
	    }

	    private void ProfilesGridCellEndEdit(object sender, GridViewCellEventArgs e)
        {
            if (_isInit)
                return;
        }

        #endregion

        #region Map zones Related

        /// <summary>
        /// Creates the group by name on first use. The zone is appended without a duplicate check.
        /// </summary>
        void ReportManagerZoneAdded(object sender, MapZoneEventArgs e)
        {
            // Groups are matched by exact, case-sensitive name, because string.Equals compares
            // ordinally.
            MapZoneGroup group = _mapZoneGroups.FirstOrDefault(g => g.Name.Equals(e.Group.Name));
            if (group == null)
            {
                group = new MapZoneGroup(e.Group.Name);
                // _mapZoneGroups is assigned only in the add and edit handlers, so this handler
                // depends on one of them having run first.
                _mapZoneGroups.Add(group);
            }

            group.Zones.Add(e.Zone);
        }

        /// <summary>
        /// Rebuilds the report only when the old zone was found. The view's builder must be a
        /// DrivingStyleReportBuilder or the cast throws; it builds with the profiles as they are and
        /// shows the report.
        /// </summary>
        void ReportManagerZoneChanged(object sender, MapZoneChangedEventArgs e)
        {
            // _mapZoneGroups is updated in place. A change to an unknown group or zone returns
            // false, and then nothing is rebuilt.
            if (UpdateZone(_mapZoneGroups, e))
            {
                // reflect changes
                var driveStyleReport = ((DrivingStyleReportBuilder) ReportBuilder);
                // Builds with _reportOptions as they stand now. Scoring values typed since the
                // last FillParams call are not included.
                ReportManager.BuildReportWithoutValidation(driveStyleReport, _reportOptions);
            }
        }

        /// <summary>
        /// Removes the zone from each profile's groups, skipping profiles with null ZoneGroups.
        /// </summary>
        void ReportManagerZoneRemoved(object sender, MapZoneEventArgs e)
        {
            // Profiles is non-null here once FillControls has run. Each profile is checked on its
            // own, so the zone leaves every profile that lists it.
            foreach (DrivingStyleReportProfile rep in _reportOptions.Profiles)
                if (rep.ZoneGroups != null)
                    RemoveZoneFromGroups(rep.ZoneGroups, e.Group.Name, e.Zone.Name);
        }

        /// <summary>
        /// Returns false when the group or zone name is missing. A group is dropped once its last
        /// zone is removed.
        /// </summary>
        static bool RemoveZoneFromGroups(MapZoneGroupCollection groups, string groupName, string zoneName)
        {
            // Only the first group with that name is searched, and only the first matching zone in
            // it is removed.
            MapZoneGroup g = groups.FirstOrDefault(gi => gi.Name.Equals(groupName));
            if (g == null)
                return false;

            MapZone z = g.Zones.FirstOrDefault(zi => zi.Name.Equals(zoneName));
            if (z == null)
                return false;

            // remove zone
            g.Zones.Remove(z);

            // remove empty groups
            if (g.Zones.Count < 1)
                groups.Remove(g);

            // True means a zone was removed. The removed handler ignores this result.
            return true;
        }

        /// <summary>
        /// Finds the zone by its old name and replaces it at the same index, so zone order is kept.
        /// Returns false when the group or old name is missing.
        /// </summary>
        static bool UpdateZone(MapZoneGroupCollection groups, MapZoneChangedEventArgs e)
        {
            MapZoneGroup group = groups.FirstOrDefault(g => g.Name.Equals(e.GroupName));
            if (group == null)
                return false;

            // update changes made
            int index = group.Zones.IndexOf(e.OldZone);
            // The old zone is found with IndexOf on e.OldZone itself; its name is not compared.
            if (index < 0)
                return false;

            // The replacement keeps the zone's position: with zones A, B, C and B changed to B2,
            // the group becomes A, B2, C.
            group.Zones[index] = e.NewZone;

            return true;
        }



        #endregion

        #region Private Methods

        #region Data

        private IContainer components;

       
        private RadLabel  radLabel1;          
        private RadLabel  radLabel2;
        private RadLabel  radLabel3;
        private RadLabel  radLabel4;
        private RadLabel  radLabel5;
        private RadLabel  radLabel6;
        private RadLabel  radLabel7;
        private RadLabel  radLabel8;
        private RadLabel  radLabel9;
        private RadLabel  radLabel10;
        private RadLabel radLabel11;
        private RadLabel  radLabel12;
        private RadLabel  radLabel13;
        private RadSpinEditor allowedSpeedOverdrafting;
        private RadSpinEditor criticalSpeedOverdrafting;
        private RadSpinEditor hardBrakingsPenalty;
        private RadSpinEditor sharpAccelerationsPenalty;
        private RadSpinEditor speedModeCompliance;
        private RadSpinEditor hardBrakingsWeight;
        private RadSpinEditor sharpAccelerationsWeight;
        private RadSpinEditor goodRequirement;
        private RadSpinEditor satisfactorilyRequirement;
        private RadPageView radPageView1;
        private RadPageViewPage generalOptionsPage;
        private RadPageViewPage drivingProfilesPage;
        private RadToolStripItem radToolStripItem2;
        private RadToolStripItem radToolStripItem3;
        /// <summary>
        /// Each row holds one profile in its Tag. The grid is read-only, and rows change only
        /// through FillControls and the three button handlers.
        /// </summary>
        private RadGridView profilesGrid;
        private RadToolStripItem radToolStripItem4;
        private RadCommandBar radCommandBar1;
        private CommandBarRowElement commandBarRowElement1;
        private CommandBarStripElement commandBar;
        private CommandBarButton addProfileButton;
        private CommandBarButton editProfileButton;
        private CommandBarButton deleteProfileButton;

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes this class's own container, then base.Dispose continues with the inherited
            // controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds the general page with the spin editors and labels, and the profiles page with the
        /// command bar and a grid whose Name, Description and Zones columns AddProfile fills by
        /// name. It also moves and sizes the inherited intervalSelectControl, vehiclesTreeView and
        /// radPanel1, so the base constructor must have created them first.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.generalOptionsPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.drivingProfilesPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.profilesGrid = new Telerik.WinControls.UI.RadGridView();
            this.radCommandBar1 = new Telerik.WinControls.UI.RadCommandBar();
            this.commandBarRowElement1 = new Telerik.WinControls.UI.CommandBarRowElement();
            this.commandBar = new Telerik.WinControls.UI.CommandBarStripElement();
            this.addProfileButton = new Telerik.WinControls.UI.CommandBarButton();
            this.editProfileButton = new Telerik.WinControls.UI.CommandBarButton();
            this.deleteProfileButton = new Telerik.WinControls.UI.CommandBarButton();
            this.radPageView1 = new Telerik.WinControls.UI.RadPageView();
            this.speedModeCompliance = new Telerik.WinControls.UI.RadSpinEditor();
            this.hardBrakingsPenalty = new Telerik.WinControls.UI.RadSpinEditor();
            this.sharpAccelerationsWeight = new Telerik.WinControls.UI.RadSpinEditor();
            this.sharpAccelerationsPenalty = new Telerik.WinControls.UI.RadSpinEditor();
            this.hardBrakingsWeight = new Telerik.WinControls.UI.RadSpinEditor();
            this.criticalSpeedOverdrafting = new Telerik.WinControls.UI.RadSpinEditor();
            this.satisfactorilyRequirement = new Telerik.WinControls.UI.RadSpinEditor();
            this.allowedSpeedOverdrafting = new Telerik.WinControls.UI.RadSpinEditor();
            this.goodRequirement = new Telerik.WinControls.UI.RadSpinEditor();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel12 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel13 = new Telerik.WinControls.UI.RadLabel();
            this.radToolStripItem2 = new Telerik.WinControls.UI.RadToolStripItem();
            this.radToolStripItem3 = new Telerik.WinControls.UI.RadToolStripItem();
            this.radToolStripItem4 = new Telerik.WinControls.UI.RadToolStripItem();
            ((System.ComponentModel.ISupportInitialize)(this.profilesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCommandBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).BeginInit();
            this.radPageView1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speedModeCompliance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hardBrakingsPenalty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpAccelerationsWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpAccelerationsPenalty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hardBrakingsWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criticalSpeedOverdrafting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.satisfactorilyRequirement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowedSpeedOverdrafting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.goodRequirement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // generalOptionsPage
            // 
            this.generalOptionsPage.Controls.Add(this.speedModeCompliance);
            this.generalOptionsPage.Controls.Add(this.hardBrakingsPenalty);
            this.generalOptionsPage.Controls.Add(this.sharpAccelerationsWeight);
            this.generalOptionsPage.Controls.Add(this.sharpAccelerationsPenalty);
            this.generalOptionsPage.Controls.Add(this.hardBrakingsWeight);
            this.generalOptionsPage.Controls.Add(this.criticalSpeedOverdrafting);
            this.generalOptionsPage.Controls.Add(this.satisfactorilyRequirement);
            this.generalOptionsPage.Controls.Add(this.allowedSpeedOverdrafting);
            this.generalOptionsPage.Controls.Add(this.goodRequirement);
            this.generalOptionsPage.Controls.Add(this.radLabel1);
            this.generalOptionsPage.Controls.Add(this.radLabel2);
            this.generalOptionsPage.Controls.Add(this.radLabel3);
            this.generalOptionsPage.Controls.Add(this.radLabel4);
            this.generalOptionsPage.Controls.Add(this.radLabel5);
            this.generalOptionsPage.Controls.Add(this.radLabel6);
            this.generalOptionsPage.Controls.Add(this.radLabel7);
            this.generalOptionsPage.Controls.Add(this.radLabel8);
            this.generalOptionsPage.Controls.Add(this.radLabel9);
            this.generalOptionsPage.Controls.Add(this.radLabel10);
            this.generalOptionsPage.Controls.Add(this.radLabel11);
            this.generalOptionsPage.Controls.Add(this.radLabel12);
            this.generalOptionsPage.Controls.Add(this.radLabel13);
            this.generalOptionsPage.Location = new System.Drawing.Point(10, 37);
            this.generalOptionsPage.Name = "generalOptionsPage";
            this.generalOptionsPage.Size = new System.Drawing.Size(638, 292);
            this.generalOptionsPage.Text = "Основные параметры";
            // 
            // drivingProfilesPage
            // 
            this.drivingProfilesPage.Controls.Add(this.profilesGrid);
            this.drivingProfilesPage.Controls.Add(this.radCommandBar1);
            this.drivingProfilesPage.Location = new System.Drawing.Point(10, 37);
            this.drivingProfilesPage.Name = "drivingProfilesPage";
            this.drivingProfilesPage.Size = new System.Drawing.Size(618, 286);
            this.drivingProfilesPage.Text = "Оценка реакций ТС на профиль дороги";
            // 
            // profilesGrid
            // 
            this.profilesGrid.Location = new System.Drawing.Point(8, 94);
            // 
            // 
            // 
            this.profilesGrid.MasterTemplate.AllowAddNewRow = false;
            this.profilesGrid.MasterTemplate.AllowDeleteRow = false;
            this.profilesGrid.MasterTemplate.AllowEditRow = false;
            gridViewTextBoxColumn1.HeaderText = "Имя профиля";
            gridViewTextBoxColumn1.Name = "Name";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn1.Width = 150;
            gridViewTextBoxColumn2.HeaderText = "Описание";
            gridViewTextBoxColumn2.Name = "Description";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.Width = 165;
            gridViewTextBoxColumn3.HeaderText = "Список зон";
            gridViewTextBoxColumn3.Name = "Zones";
            gridViewTextBoxColumn3.ReadOnly = true;
            gridViewTextBoxColumn3.Width = 260;
            this.profilesGrid.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.profilesGrid.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            this.profilesGrid.MasterTemplate.Columns.Add(gridViewTextBoxColumn3);
            this.profilesGrid.MasterTemplate.EnableAlternatingRowColor = true;
            this.profilesGrid.Name = "profilesGrid";
            this.profilesGrid.ReadOnly = true;
            this.profilesGrid.Size = new System.Drawing.Size(602, 185);
            this.profilesGrid.TabIndex = 6;
            this.profilesGrid.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.ProfilesGridCellBeginEdit);
            this.profilesGrid.CellEndEdit += new Telerik.WinControls.UI.GridViewCellEventHandler(this.ProfilesGridCellEndEdit);

            // 
            // radCommandBar1
            // 
            this.radCommandBar1.Location = new System.Drawing.Point(8, 10);
            this.radCommandBar1.Name = "radCommandBar1";
            this.radCommandBar1.Rows.AddRange(new Telerik.WinControls.UI.CommandBarRowElement[] {
            this.commandBarRowElement1});
            this.radCommandBar1.Size = new System.Drawing.Size(602, 78);
            this.radCommandBar1.TabIndex = 5;
            // 
            // commandBarRowElement1
            // 
            this.commandBarRowElement1.MinSize = new System.Drawing.Size(25, 25);
            this.commandBarRowElement1.Strips.AddRange(new Telerik.WinControls.UI.CommandBarStripElement[] {
            this.commandBar});
            this.commandBarRowElement1.ToolTipText = "commandBarRowElement1";
            // 
            // commandBar
            // 
            this.commandBar.DisplayName = "commandBarStripElement1";
            this.commandBar.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.addProfileButton,
            this.editProfileButton,
            this.deleteProfileButton});
            this.commandBar.Name = "commandBarStripElement1";
            // 
            // addProfileButton
            // 
            this.addProfileButton.DefaultItem = null;
            this.addProfileButton.DisplayName = "commandBarButton1";
            this.addProfileButton.DrawText = true;
            this.addProfileButton.Image = null;
            this.addProfileButton.ImageLayout = System.Windows.Forms.ImageLayout.None;
            this.addProfileButton.Name = "addProfileButton";
            this.addProfileButton.Text = "Добавить профиль";
            this.addProfileButton.Click += new System.EventHandler(this.AddProfileButtonClick);
            // 
            // editProfileButton
            // 
            this.editProfileButton.DisplayName = "commandBarButton2";
            this.editProfileButton.DrawText = true;
            this.editProfileButton.Image = null;
            this.editProfileButton.ImageLayout = System.Windows.Forms.ImageLayout.None;
            this.editProfileButton.Name = "editProfileButton";
            this.editProfileButton.Text = "Править профиль";
            this.editProfileButton.Click += new System.EventHandler(this.EditProfileButtonClick);
            // 
            // deleteProfileButton
            // 
            this.deleteProfileButton.DisplayName = "commandBarButton3";
            this.deleteProfileButton.DrawText = true;
            this.deleteProfileButton.Image = null;
            this.deleteProfileButton.ImageLayout = System.Windows.Forms.ImageLayout.None;
            this.deleteProfileButton.Name = "deleteProfileButton";
            this.deleteProfileButton.Text = "Удалить профиль";
            this.deleteProfileButton.Click += new System.EventHandler(this.DeleteProfileButtonClick);
            // 
            // radPageView1
            // 
            this.radPageView1.Controls.Add(this.generalOptionsPage);
            this.radPageView1.Controls.Add(this.drivingProfilesPage);
            this.radPageView1.Dock = System.Windows.Forms.DockStyle.Right;
            this.radPageView1.Location = new System.Drawing.Point(0, 0);
            this.radPageView1.Name = "radPageView1";
            this.radPageView1.SelectedPage = this.drivingProfilesPage;
            this.radPageView1.Size = new System.Drawing.Size(638, 339);
            this.radPageView1.TabIndex = 57;

            // intervalSelectControl
            // 
            this.intervalSelectControl.BackColor = System.Drawing.Color.Transparent;
            this.intervalSelectControl.Location = new System.Drawing.Point(3, 3);
            this.intervalSelectControl.Name = "intervalSelectControl";
            this.intervalSelectControl.Size = new System.Drawing.Size(197, 119);
            this.intervalSelectControl.TabIndex = 0;

            // 
            // vehiclesTreeView
            // 
            this.vehiclesTreeView.BackColor = System.Drawing.Color.Transparent;
            this.vehiclesTreeView.Location = new System.Drawing.Point(3, 130);
            this.vehiclesTreeView.Name = "vehiclesTreeView";
            this.vehiclesTreeView.Size = new System.Drawing.Size(197, 493);
            this.vehiclesTreeView.TabIndex = 1;
            this.vehiclesTreeView.Text = "vehiclesTreeView";
            
            // 
            // speedModeCompliance
            // 
            this.speedModeCompliance.Location = new System.Drawing.Point(478, 9);
            this.speedModeCompliance.Name = "speedModeCompliance";
            // 
            // 
            // 
            this.speedModeCompliance.RootElement.MaxSize = new System.Drawing.Size(15, 15);
            this.speedModeCompliance.Size = new System.Drawing.Size(143, 25);
            this.speedModeCompliance.TabIndex = 10;
            this.speedModeCompliance.TabStop = false;
            // 
            // hardBrakingsPenalty
            // 
            this.hardBrakingsPenalty.Location = new System.Drawing.Point(478, 94);
            this.hardBrakingsPenalty.Name = "hardBrakingsPenalty";
            // 
            // 
            // 
            this.hardBrakingsPenalty.RootElement.MaxSize = new System.Drawing.Size(15, 15);
            this.hardBrakingsPenalty.Size = new System.Drawing.Size(143, 25);
            this.hardBrakingsPenalty.TabIndex = 9;
            this.hardBrakingsPenalty.TabStop = false;
            // 
            // sharpAccelerationsWeight
            // 
            this.sharpAccelerationsWeight.Location = new System.Drawing.Point(478, 52);
            this.sharpAccelerationsWeight.Name = "sharpAccelerationsWeight";
            // 
            // 
            // 
            this.sharpAccelerationsWeight.RootElement.MaxSize = new System.Drawing.Size(15, 15);
            this.sharpAccelerationsWeight.Size = new System.Drawing.Size(143, 25);
            this.sharpAccelerationsWeight.TabIndex = 10;
            this.sharpAccelerationsWeight.TabStop = false;
            // 
            // sharpAccelerationsPenalty
            // 
            this.sharpAccelerationsPenalty.Location = new System.Drawing.Point(478, 72);
            this.sharpAccelerationsPenalty.Name = "sharpAccelerationsPenalty";
            // 
            // 
            // 
            this.sharpAccelerationsPenalty.RootElement.MaxSize = new System.Drawing.Size(15, 15);
            this.sharpAccelerationsPenalty.Size = new System.Drawing.Size(143, 25);
            this.sharpAccelerationsPenalty.TabIndex = 9;
            this.sharpAccelerationsPenalty.TabStop = false;
            // 
            // hardBrakingsWeight
            // 
            this.hardBrakingsWeight.Location = new System.Drawing.Point(478, 73);
            this.hardBrakingsWeight.Name = "hardBrakingsWeight";
            // 
            // 
            // 
            this.hardBrakingsWeight.RootElement.MaxSize = new System.Drawing.Size(15, 15);
            this.hardBrakingsWeight.Size = new System.Drawing.Size(143, 25);
            this.hardBrakingsWeight.TabIndex = 11;
            this.hardBrakingsWeight.TabStop = false;
            // 
            // criticalSpeedOverdrafting
            // 
            this.criticalSpeedOverdrafting.Location = new System.Drawing.Point(488, 226);
            this.criticalSpeedOverdrafting.Name = "criticalSpeedOverdrafting";
            // 
            // 
            // 
            this.criticalSpeedOverdrafting.RootElement.MaxSize = new System.Drawing.Size(15, 15);
            this.criticalSpeedOverdrafting.Size = new System.Drawing.Size(143, 25);
            this.criticalSpeedOverdrafting.TabIndex = 11;
            this.criticalSpeedOverdrafting.TabStop = false;
            this.criticalSpeedOverdrafting.Value = new decimal(new int[] {
            110,
            0,
            0,
            0});
            this.criticalSpeedOverdrafting.Visible = false;
            // 
            // satisfactorilyRequirement
            // 
            this.satisfactorilyRequirement.DecimalPlaces = 2;
            this.satisfactorilyRequirement.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.satisfactorilyRequirement.Location = new System.Drawing.Point(478, 149);
            this.satisfactorilyRequirement.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.satisfactorilyRequirement.Name = "satisfactorilyRequirement";
            // 
            // 
            // 
            this.satisfactorilyRequirement.RootElement.MaxSize = new System.Drawing.Size(15, 15);
            this.satisfactorilyRequirement.Size = new System.Drawing.Size(143, 25);
            this.satisfactorilyRequirement.TabIndex = 9;
            this.satisfactorilyRequirement.TabStop = false;
            this.satisfactorilyRequirement.Value = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            // 
            // allowedSpeedOverdrafting
            // 
            this.allowedSpeedOverdrafting.Location = new System.Drawing.Point(488, 188);
            this.allowedSpeedOverdrafting.Name = "allowedSpeedOverdrafting";
            // 
            // 
            // 
            this.allowedSpeedOverdrafting.RootElement.MaxSize = new System.Drawing.Size(15, 15);
            this.allowedSpeedOverdrafting.Size = new System.Drawing.Size(143, 25);
            this.allowedSpeedOverdrafting.TabIndex = 12;
            this.allowedSpeedOverdrafting.TabStop = false;
            this.allowedSpeedOverdrafting.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.allowedSpeedOverdrafting.Visible = false;
            // 
            // goodRequirement
            // 
            this.goodRequirement.DecimalPlaces = 2;
            this.goodRequirement.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.goodRequirement.Location = new System.Drawing.Point(478, 114);
            this.goodRequirement.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.goodRequirement.Name = "goodRequirement";
            // 
            // 
            // 
            this.goodRequirement.RootElement.MaxSize = new System.Drawing.Size(15, 15);
            this.goodRequirement.Size = new System.Drawing.Size(143, 25);
            this.goodRequirement.TabIndex = 9;
            this.goodRequirement.TabStop = false;
            this.goodRequirement.Value = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel1.Location = new System.Drawing.Point(27, 10);
            this.radLabel1.Name = "radLabel1";
            // 
            // 
            // 
            this.radLabel1.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel1.Size = new System.Drawing.Size(155, 18);
            this.radLabel1.TabIndex = 2;
            this.radLabel1.Text = "Соотношение скорости, %";

            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(27, 56);
            this.radLabel2.Name = "radLabel2";
            // 
            // 
            // 
            this.radLabel2.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel2.Size = new System.Drawing.Size(294, 18);
            this.radLabel2.TabIndex = 2;
            this.radLabel2.Text = "Оценка за факт резкого ускорения, баллов";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(27, 35);
            this.radLabel3.Name = "radLabel3";
            // 
            // 
            // 
            this.radLabel3.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel3.Size = new System.Drawing.Size(262, 18);
            this.radLabel3.TabIndex = 2;
            this.radLabel3.Text = "Оценка за факт резкого торможения, баллов";
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(27, 99);
            this.radLabel4.Name = "radLabel4";
            // 
            // 
            // 
            this.radLabel4.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel4.Size = new System.Drawing.Size(327, 18);
            this.radLabel4.TabIndex = 2;
            this.radLabel4.Text = "22222 Оценка за порывистый условный метр, баллов";
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(27, 78);
            this.radLabel5.Name = "radLabel5";
            // 
            // 
            // 
            this.radLabel5.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel5.Size = new System.Drawing.Size(343, 18);
            this.radLabel5.TabIndex = 2;
            this.radLabel5.Text = "22222 Оценка за порывистый пройденный 100 км, баллов";
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(27, 120);
            this.radLabel6.Name = "radLabel6";
            // 
            // 
            // 
            this.radLabel6.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel6.Size = new System.Drawing.Size(289, 18);
            this.radLabel6.TabIndex = 2;
            this.radLabel6.Text = "Оценка за факт превышения скорости, баллов*";
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(27, 142);
            this.radLabel7.Name = "radLabel7";
            // 
            // 
            // 
            this.radLabel7.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel7.Size = new System.Drawing.Size(298, 18);
            this.radLabel7.TabIndex = 2;
            this.radLabel7.Text = "Требования для категории \"Хорошо\", баллов";
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(27, 164);
            this.radLabel8.Name = "radLabel8";
            // 
            // 
            // 
            this.radLabel8.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel8.Size = new System.Drawing.Size(311, 18);
            this.radLabel8.Text = "Требования для категории \"Удовлетворительно\", баллов";
            // 
            // radLabel9
            // 
            this.radLabel9.Location = new System.Drawing.Point(27, 205);
            this.radLabel9.Name = "radLabel9";
            // 
            // 
            // 
            this.radLabel9.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel9.Size = new System.Drawing.Size(346, 18);
            this.radLabel9.TabIndex = 2;
            this.radLabel9.Text = "Критическая скорость для оценки обгонов, км/ч. (last pass)*";
            // 
            // radLabel10
            // 
            this.radLabel10.Location = new System.Drawing.Point(27, 253);
            this.radLabel10.Name = "radLabel10";
            // 
            // 
            // 
            this.radLabel10.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel10.Size = new System.Drawing.Size(231, 18);
            this.radLabel10.TabIndex = 2;
            this.radLabel10.Text = "Разрешенная скорость для оценки обгонов, км/ч.";
            // 
            // radLabel11
            // 
            this.radLabel11.Location = new System.Drawing.Point(27, 183);
            this.radLabel11.Name = "radLabel11";
            // 
            // 
            // 
            this.radLabel11.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel11.Size = new System.Drawing.Size(432, 18);
            this.radLabel11.TabIndex = 2;
            this.radLabel11.Text = "Критическая скорость для оценки обгонов, км/ч. (запас 8 км/ч для всех)";
            // 
            // radLabel12
            // 
            this.radLabel12.Location = new System.Drawing.Point(466, 58);
            this.radLabel12.Name = "radLabel12";
            // 
            // 
            // 
            this.radLabel12.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel12.Size = new System.Drawing.Size(243, 18);
            this.radLabel12.Text = "Соотношение срабатывания в единицах v/t";
            this.radLabel12.Visible = false;
            // 
            // radLabel13
            // 
            this.radLabel13.Location = new System.Drawing.Point(473, 224);
            this.radLabel13.Name = "radLabel13";
            // 
            // 
            // 
            this.radLabel13.RootElement.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radLabel13.Size = new System.Drawing.Size(58, 18);
            this.radLabel13.TabIndex = 14;
            this.radLabel13.Text = "myvalue";
            // 
            // radToolStripItem2
            // 
            this.radToolStripItem2.DisplayName = "commandBarButton1";
            this.radToolStripItem2.DrawText = true;
            this.radToolStripItem2.ImageLayout = System.Windows.Forms.ImageLayout.None;
            this.radToolStripItem2.Name = "radToolStripItem2";
            this.radToolStripItem2.Text = "";
            // 
            // radToolStripItem3
            // 
            this.radToolStripItem3.DisplayName = "commandBarButton2";
            this.radToolStripItem3.DrawText = true;
            this.radToolStripItem3.ImageLayout = System.Windows.Forms.ImageLayout.None;
            this.radToolStripItem3.Name = "radToolStripItem3";
            this.radToolStripItem3.Text = "";
            // 
            // radToolStripItem4
            // 
            this.radToolStripItem4.DisplayName = "commandBarButton3";
            this.radToolStripItem4.DrawText = true;
            this.radToolStripItem4.ImageLayout = System.Windows.Forms.ImageLayout.None;
            this.radToolStripItem4.Name = "radToolStripItem4";
            this.radToolStripItem4.Text = "";
            // 
            // DrivingStyleReportView
            // 
            this.Controls.Add(this.radPageView1);
            this.Size = new System.Drawing.Size(200, 623);
            ((System.ComponentModel.ISupportInitialize)(this.profilesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCommandBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).EndInit();
            this.radPageView1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.speedModeCompliance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hardBrakingsPenalty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpAccelerationsWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpAccelerationsPenalty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hardBrakingsWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criticalSpeedOverdrafting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.satisfactorilyRequirement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowedSpeedOverdrafting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.goodRequirement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion
	}
}
