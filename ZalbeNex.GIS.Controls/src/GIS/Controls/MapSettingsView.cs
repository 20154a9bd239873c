/*
 * Engines come from the GisManager setter into the left list, and picking one rebuilds the
 * right-hand tabs and the maps list view from that engine's MapControlConfig. The toolbar buttons
 * change that config and the list view together, so both must stay in step: group 0 of the list
 * view holds MapInfo rows and group 1 holds MapAtlas rows, and each row's Tag points at the object
 * in the config. How a new map is picked depends on the engine's MapType: Ingit opens its own
 * selection form, and the other types open a file dialog. Only some add paths call SaveConfig;
 * removing a row never does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using ZalbeNex.GIS.Controls.Forms;
using ZalbeNex.GIS.Controls.Properties;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Maps;
using ZalbeNex.UI.Forms;
using Telerik.WinControls.UI;
using System.Windows.Forms;

namespace ZalbeNex.GIS.Controls
{
	/// <summary>
	/// This control lists the map engines and lets the user add or remove maps and atlases for the
	/// selected engine.
	/// </summary>
	public class MapSettingsView : UserControl
	{
		/// <summary>
		/// The selection handler reads MapSettings from this field, so the engine list is filled
		/// only after it has been set.
		/// </summary>
		private IGisManager _gisManager;

		private IContainer components;
		private ListView mapsListView;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ToolStrip toolStrip1;
		private ToolStripButton addMapToolStripButton;
		private ToolStripButton removeMapToolStripButton;
		private ToolStripButton createAtlasToolStripButton;
		private RadPageView radPageView;
		private RadPageViewPage mapListPage;
		private RadSplitContainer radSplitContainer1;
		private SplitPanel splitPanel1;
		private RadListControl mapsListControl;
		private SplitPanel splitPanel2;

		[Browsable(false)]
		public IGisManager GisManager
		{
			get { return _gisManager; }
			// Assigning null keeps the current engine list as it is.
			set
			{
				_gisManager = value;

				if (_gisManager != null)
				{
					FillMapControlList(_gisManager.MapControls);
				}
			}
		}

		private void FillMapControlList(List<IMapControl> controls)
		{
			// The handler is detached while DataSource is replaced, so binding does not fire it
			// part-way through. It is run once by hand below.
			mapsListControl.SelectedValueChanged -= MapsListControlSelectedValueChanged;
			mapsListControl.SuspendLayout();

			// No ValueMember is set, and every handler casts SelectedValue straight to
			// IMapControl, so the bound items must be the engine objects themselves.
			mapsListControl.DataSource = controls;
			mapsListControl.DisplayMember = "DisplayName";

			mapsListControl.ResumeLayout(false);
			mapsListControl.SelectedValueChanged += MapsListControlSelectedValueChanged;

			// The handler casts SelectedValue without a null check, so it is only called when the
			// list has at least one engine.
			if (mapsListControl.Items.Count > 0)
			{
				MapsListControlSelectedValueChanged(null, null);
			}
		}

		/// <summary>
		/// Rebuilds every row from the config. A null config leaves the list view empty, with no
		/// rows from the previously selected engine.
		/// </summary>
		private void FillMapListView(IMapControlConfig mapControlConfig)
		{
			mapsListView.Items.Clear();

			if (mapControlConfig != null)
			{
				foreach (MapInfo r in mapControlConfig.Maps)
				{
					var item = new ListViewItem(r.Name) { Tag = r };
					item.SubItems.Add(r.Path);
					// Group 0 holds maps and group 1 holds atlases. The indexes depend on the
					// order the groups are added in InitializeComponent.
					item.Group = mapsListView.Groups[0];
					mapsListView.Items.Add(item);
				}

				foreach (MapAtlas r in mapControlConfig.Atlases)
				{
					var item = new ListViewItem(r.Name) { Tag = r };
					// An atlas loaded here shows its MapType in the second column, while one just
					// added by AddMap shows an empty cell until the list is refilled.
					item.SubItems.Add(r.MapType.ToString());
					item.Group = mapsListView.Groups[1];
					mapsListView.Items.Add(item);
				}
			}
		}

		public MapSettingsView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The add action depends on the selected engine's MapType. Types without a branch do
		/// nothing.
		/// </summary>
		private void TbtnAddMapClick(object sender, EventArgs e)
		{
			if (mapsListControl.SelectedValue != null)
			{
				var mapControl = (IMapControl)mapsListControl.SelectedValue;

				// Ingit maps are picked in MapSelectForm, which also supplies the folder. Unlike
				// the Polish, Resident and CityGuide paths, this branch does not call SaveConfig.
				if (mapControl.MapType == MapType.Ingit)
				{
					var mapSelectForm = new MapSelectForm(Resources.MapSettingsView_MapAdding, mapControl);

					if (mapSelectForm.ShowDialog() == DialogResult.OK)
					{
						List<MapInfo> selectedMaps = mapSelectForm.SelectedMaps;
						// The folder chosen in the form is stored even when no maps were selected.
						mapControl.MapControlConfig.MapsDirectory = mapSelectForm.SelectedDir;

						if (selectedMaps.Count > 0)
						{
							foreach (MapInfo m in selectedMaps)
							{
								AddMap(mapControl, m);
							}
						}
					}
				}
				else if (mapControl.MapType == MapType.Panorama)
				{
					SelectPanoramaMaps(mapControl);
				}
				else if (mapControl.MapType == MapType.Resident)
				{
					SelectResidentMaps(mapControl);
				}
				else if (mapControl.MapType == MapType.CityGuide)
				{
					SelectCityGuideMaps(mapControl);
				}
				else if (mapControl.MapType == MapType.PolishFormat)
				{
					SelectPolishMap(mapControl);
				}
			}
		}

		private void SelectPolishMap(IMapControl control)
		{
			string filter = Resources.MapSettingsView_SelectPolishMap;
			string dir = control.MapControlConfig.MapsDirectory;

			// Only an empty directory falls back to the fixed default folder.
			if (dir == "")
			{
				dir = @"D:\PolishMaps";
			}

			// Several files can be chosen at once. The loop below handles each file, in turn, with
			// its own encoding prompt and name dialog.
			var dlg = new OpenFileDialog { InitialDirectory = dir, Filter = filter, FilterIndex = 1, Multiselect = true };
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// This value is replaced inside the loop whenever at least one file is processed.
				control.MapControlConfig.MapsDirectory = dlg.InitialDirectory;

				foreach (string fileName in dlg.FileNames)
				{
					// After the loop, MapsDirectory holds the folder of the last file processed.
					control.MapControlConfig.MapsDirectory = Path.GetDirectoryName(fileName);

					StreamReader file = EncodingTools.OpenStreamReader(fileName);
					Encoding currentEncoding = file.CurrentEncoding;

					if (currentEncoding != Encoding.UTF8)
					{
						DialogResult res = MessageBox.Show(Resources.MapSettingsView_SelectPolishMap_MapFormat, Resources.MapSettingsView_SelectPolishMap_MapformtChange, MessageBoxButtons.YesNoCancel);

						if (res == DialogResult.Cancel)
						{
							// Cancel stops the loop, so the remaining selected files are neither
							// converted nor added. Maps added before that are still saved below.
							break;
						}

						if (res == DialogResult.Yes)
						{
							// Runs a full collection and waits for finalizers before the large
							// buffer and the converted copy are allocated.
							GC.Collect();
							GC.WaitForPendingFinalizers();
							var enLines = new List<byte[]>();

							// Each chunk holds 10 * 1024 * 1024 = 10,485,760 chars, about 20 MB as
							// a char array. Every converted chunk stays in enLines until the file
							// is rewritten, so the whole UTF-8 copy is held in memory.
							var chars = new char[10 * 1024 * 1024];
							int count;
							while ((count = file.Read(chars, 0, chars.Length)) > 0)
							{
								// Turns the decoded chars back into bytes in the source encoding,
								// then converts those bytes to UTF-8. For example, a Cyrillic
								// letter stored as one byte in a single-byte code page becomes two
								// bytes in UTF-8, so the rewritten file can be larger than the
								// original.
								byte[] bytes = currentEncoding.GetBytes(chars, 0, count);
								byte[] bytesUtf8 = Encoding.Convert(currentEncoding, Encoding.UTF8, bytes);
								enLines.Add(bytesUtf8);
							}

							// The whole file has been read into memory and the reader closed
							// before this point, because the same path is reopened with
							// FileMode.Truncate and emptied before any bytes are written back.
							file.Close();
							// FileMode.Truncate needs the file to exist. It does here, because the
							// same path has just been read, and its old contents are dropped
							// before the new bytes are written.
							using (var sw = new FileStream(fileName, FileMode.Truncate))
							{
								// BinaryWriter.Write(byte[]) writes the bytes exactly as given.
								// The encoding passed here only affects string writes, so no byte
								// order mark is added.
								using (var bw = new BinaryWriter(sw, Encoding.UTF8))
								{
									foreach (byte[] bytes in enLines)
									{
										bw.Write(bytes);
									}
								}
							}
						}
						else if (res == DialogResult.No)
						{
							MessageBox.Show(Resources.MapSettingsView_SelectPolishMap_CodingNotChanges, Resources.MapSettingsView_SelectPolishMap_MapformtChange, MessageBoxButtons.OK);
						}
					}

					// This closes the reader on the No path and for files that were not converted.
					// After the Yes path it is already closed, and a second Close has no effect.
					file.Close();

					// The proposed name is the file name without its extension. Cancelling skips
					// registration, but any conversion above has already been written.
					var mapEd = new MapEdit { Text = Resources.MapSettingsView_SelectPolishMap_AddNewMap, MapName = Path.GetFileNameWithoutExtension(fileName) };

					if (mapEd.ShowDialog() == DialogResult.OK)
					{
						// The map is stored with the full path of the selected file. The name is
						// whatever the user left in the dialog, which may differ from the file
						// name.
						var newMap = new MapInfo(mapEd.MapName, MapType.PolishFormat, fileName);
						AddMap(control, newMap);
					}
				}

				// The config is saved once, after every selected file has been handled.
				control.SaveConfig();
			}
		}

		/// <summary>
		/// Rows are removed from the config collections only. Nothing is saved here, so the change
		/// persists only if something later saves the config.
		/// </summary>
		private void RemoveMapButtonClick(object sender, EventArgs e)
		{
			if (mapsListControl.SelectedValue != null)
			{
				var mapControl = (IMapControl)(mapsListControl.SelectedValue);

				if (mapsListView.Items.Count > 0 && mapsListView.SelectedItems.Count > 0)
				{
					ListView.SelectedListViewItemCollection sel = mapsListView.SelectedItems;
					foreach (ListViewItem item in sel)
					{
						mapsListView.Items.Remove(item);

						// Tag decides whether the row is removed from the maps or from the atlases
						// of the config.
						if (item.Tag is MapInfo)
						{
							mapControl.MapControlConfig.Maps.Remove((MapInfo)item.Tag);
						}
						else if (item.Tag is MapAtlas)
						{
							mapControl.MapControlConfig.Atlases.Remove((MapAtlas)item.Tag);
						}
					}
				}
			}
		}

		/// <summary>
		/// Only Ingit engines create atlases. The button itself is shown or hidden by
		/// IsAtlasSupport in the selection handler.
		/// </summary>
		private void CreateAtlasButtonClick(object sender, EventArgs e)
		{
			if (mapsListControl.SelectedValue != null)
			{
				var mapControl = (IMapControl)(mapsListControl.SelectedValue);

				if (mapControl.MapType == MapType.Ingit)
				{
					var mapSelectForm = new MapSelectForm(Resources.MapSettingsView_AtlasCreate, mapControl);

					if (mapSelectForm.ShowDialog() == DialogResult.OK && mapSelectForm.SelectedMaps.Count > 0)
					{
						string name = InputBoxForm.InputBoxShow(Resources.MapSettingsView_AtlasName, Resources.MapSettingsView_SelectAtlasName, Resources.MapSettingsView_NewAtlas);
						var newMap = new MapAtlas { Name = name };

						List<MapInfo> selectedMaps = mapSelectForm.SelectedMaps;
						foreach (MapInfo o in selectedMaps)
						{
							newMap.Maps.Add(o);
						}

						// The folder is stored only when the dialog returned OK with at least one
						// map selected.
						mapControl.MapControlConfig.MapsDirectory = mapSelectForm.SelectedDir;

						AddMap(mapControl, newMap);
					}
				}
			}
		}

		private void SelectResidentMaps(IMapControl control)
		{
			string filter = Resources.MapSettingsView_ResidentMaps;
			var dlg = new OpenFileDialog { InitialDirectory = control.MapControlConfig.MapsDirectory, Filter = filter, FilterIndex = 1 };

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// SaveConfig below runs even if the name dialog is cancelled, so the new directory
				// is still saved without a new map.
				control.MapControlConfig.MapsDirectory = dlg.InitialDirectory;
				var mapEd = new MapEdit { Text = Resources.MapSettingsView_SelectPolishMap_AddNewMap, MapName = Path.GetFileNameWithoutExtension(dlg.FileName) };

				if (mapEd.ShowDialog() == DialogResult.OK)
				{
					var newMap = new MapInfo(mapEd.MapName, MapType.Resident, dlg.FileName);
					AddMap(control, newMap);
				}

				control.SaveConfig();
			}
		}

		private void SelectCityGuideMaps(IMapControl control)
		{
			string filter = Resources.MapSettingsView_SelectCityGuideMaps;
			string dir = control.MapControlConfig.MapsDirectory;

			if (dir == "")
			{
				// Used only when the stored directory is an empty string.
				dir = @"C:\Program Files\MIT\CityGuideServer\Client\Charts";
			}

			var dlg = new OpenFileDialog { InitialDirectory = dir, Filter = filter, FilterIndex = 1, Multiselect = true };
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				control.MapControlConfig.MapsDirectory = dlg.InitialDirectory;

				// No name dialog is shown here: each map is named after its file without the
				// extension.
				foreach (string fileName in dlg.FileNames)
				{
					string name = Path.GetFileNameWithoutExtension(fileName);
					var newMap = new MapInfo(name, MapType.CityGuide, fileName);
					AddMap(control, newMap);
				}

				control.SaveConfig();
			}
		}

		private void SelectPanoramaMaps(IMapControl control)
		{
			string filter = Resources.MapSettingsView_SelectPanoramaMap;
			var dlg = new OpenFileDialog { InitialDirectory = control.MapControlConfig.MapsDirectory, Filter = filter, FilterIndex = 1 };

			// This path adds the map and updates the directory but does not call SaveConfig.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				control.MapControlConfig.MapsDirectory = dlg.InitialDirectory;
				var mapEd = new MapEdit { Text = Resources.MapSettingsView_SelectPolishMap_AddNewMap, MapName = Path.GetFileNameWithoutExtension(dlg.FileName) };

				if (mapEd.ShowDialog() == DialogResult.OK)
				{
					var newMap = new MapInfo(mapEd.MapName, MapType.Panorama, dlg.FileName);
					AddMap(control, newMap);
				}
			}
		}

		/// <summary>
		/// Appends to the config and to the maps group without checking for duplicates, so choosing
		/// the same file twice gives two entries.
		/// </summary>
		private void AddMap(IMapControl control, MapInfo mapInfo)
		{
			control.MapControlConfig.Maps.Add(mapInfo);
			var item = new ListViewItem(mapInfo.Name) { Tag = mapInfo };
			item.SubItems.Add(mapInfo.Path);
			item.Group = mapsListView.Groups[0];
			mapsListView.Items.Add(item);
		}

		/// <summary>
		/// Atlases go to group 1 with an empty second column, since an atlas has no single path.
		/// </summary>
		private void AddMap(IMapControl control, MapAtlas mapInfo)
		{
			control.MapControlConfig.Atlases.Add(mapInfo);
			var item = new ListViewItem(mapInfo.Name) { Tag = mapInfo };
			item.SubItems.Add("");
			item.Group = mapsListView.Groups[1];
			mapsListView.Items.Add(item);
		}

		private void MapsListControlSelectedValueChanged(object sender, EventArgs e)
		{
			// This cast assumes a selection exists. FillMapControlList calls the handler only when
			// the list has items.
			var mapControl = (IMapControl)mapsListControl.SelectedValue;
			// The atlas button is shown only for engines whose config supports atlases.
			createAtlasToolStripButton.Visible = mapControl.MapControlConfig.IsAtlasSupport;

			// The tabs are rebuilt for every selection. The shared mapListPage instance is
			// re-added only where the engine needs it.
			if (radPageView.Pages.Count > 0)
			{
				radPageView.Pages.Clear();
			}

			// An engine that supplies its own settings view gets a tab built around that view.
			UserControl formControl = mapControl.SettingsView;

			if (formControl != null)
			{
				var page = new RadPageViewPage();
				page.SuspendLayout();
				page.Controls.Remove(formControl);
				page.Controls.Add(formControl);
				formControl.Dock = DockStyle.Fill;

				// For any other MapType that supplies a SettingsView, no page is added, so the tab
				// view stays empty after the Clear above.
				switch (mapControl.MapType)
				{
					// A Resident engine shows the map list plus a connection-settings tab, and the
					// map list is selected.
					case MapType.Resident:
						radPageView.Pages.Add(mapListPage);
						page.Text = Resources.MapSettingsView_ConnectionSettings;
						radPageView.Pages.Add(page);
						radPageView.Refresh();
						page.ResumeLayout();
						radPageView.SelectedPage = mapListPage;
						break;

					// A Telerik engine shows only its options tab, with no map list.
					case MapType.GoogleMaps:
						page.Text = Resources.MapSettingsView_ExtraOptions;
						radPageView.Pages.Add(page);
						page.ResumeLayout();
						radPageView.SelectedPage = page;
						break;
				}
			}
			else
			{
				// An engine without its own settings view gets only the map list tab.
				radPageView.Pages.Add(mapListPage);
				radPageView.SelectedPage = mapListPage;
			}

			// The engine's config is seeded from the global settings only while its map list is
			// empty. Atlases already in the config do not count toward that check.
			List<MapInfoBase> maps = _gisManager.MapSettings.Maps.Where(o => o.MapType == mapControl.MapType).ToList();

			// For example, if the global settings hold two Resident entries and the Resident
			// engine's config has no maps, both entries are copied into the config: a MapInfo goes
			// to Maps and a MapAtlas goes to Atlases. If the config already holds one map, nothing
			// is copied.
			if ((maps.Count > 0) && (mapControl.MapControlConfig.Maps.Count == 0))
			{
				foreach (MapInfoBase o in maps)
				{
					if (o is MapInfo)
					{
						mapControl.MapControlConfig.Maps.Add((MapInfo)o);
					}

					if (o is MapAtlas)
					{
						mapControl.MapControlConfig.Atlases.Add((MapAtlas)o);
					}
				}
			}

			// Runs last so the list view shows the config after any seeding.
			FillMapListView(mapControl.MapControlConfig);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Attaches SelectedValueChanged to mapsListControl. FillMapControlList later detaches and
		/// reattaches it around each rebind.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(MapSettingsView));
			mapsListView = new ListView();
			columnHeader1 = new ColumnHeader();
			columnHeader2 = new ColumnHeader();
			toolStrip1 = new ToolStrip();
			addMapToolStripButton = new ToolStripButton();
			removeMapToolStripButton = new ToolStripButton();
			createAtlasToolStripButton = new ToolStripButton();
			radPageView = new RadPageView();
			mapListPage = new RadPageViewPage();
			radSplitContainer1 = new RadSplitContainer();
			splitPanel1 = new SplitPanel();
			mapsListControl = new RadListControl();
			splitPanel2 = new SplitPanel();
			toolStrip1.SuspendLayout();
			((ISupportInitialize)radPageView).BeginInit();
			radPageView.SuspendLayout();
			mapListPage.SuspendLayout();
			((ISupportInitialize)radSplitContainer1).BeginInit();
			radSplitContainer1.SuspendLayout();
			((ISupportInitialize)splitPanel1).BeginInit();
			splitPanel1.SuspendLayout();
			((ISupportInitialize)mapsListControl).BeginInit();
			((ISupportInitialize)splitPanel2).BeginInit();
			splitPanel2.SuspendLayout();
			SuspendLayout();
			// 
			// mapsListView
			// 
			mapsListView.Columns.AddRange(new[] { columnHeader1, columnHeader2 });
			resources.ApplyResources(mapsListView, "mapsListView");
			mapsListView.FullRowSelect = true;
			mapsListView.GridLines = true;
			mapsListView.Groups.AddRange(new[]
			{
				(ListViewGroup)resources.GetObject("mapsListView.Groups"),
				(ListViewGroup)resources.GetObject("mapsListView.Groups1")
			});
			mapsListView.HideSelection = false;
			mapsListView.Name = "mapsListView";
			mapsListView.UseCompatibleStateImageBehavior = false;
			mapsListView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(columnHeader2, "columnHeader2");
			// 
			// toolStrip1
			// 
			resources.ApplyResources(toolStrip1, "toolStrip1");
			toolStrip1.Items.AddRange(new ToolStripItem[] { addMapToolStripButton, removeMapToolStripButton, createAtlasToolStripButton });
			toolStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			toolStrip1.Name = "toolStrip1";
			// 
			// addMapToolStripButton
			// 
			addMapToolStripButton.Image = Resources.add1;
			resources.ApplyResources(addMapToolStripButton, "addMapToolStripButton");
			addMapToolStripButton.Name = "addMapToolStripButton";
			addMapToolStripButton.Click += TbtnAddMapClick;
			// 
			// removeMapToolStripButton
			// 
			removeMapToolStripButton.Image = Resources.del1;
			resources.ApplyResources(removeMapToolStripButton, "removeMapToolStripButton");
			removeMapToolStripButton.Name = "removeMapToolStripButton";
			removeMapToolStripButton.Click += RemoveMapButtonClick;
			// 
			// createAtlasToolStripButton
			// 
			createAtlasToolStripButton.Image = Resources.atlas_16x16;
			resources.ApplyResources(createAtlasToolStripButton, "createAtlasToolStripButton");
			createAtlasToolStripButton.Name = "createAtlasToolStripButton";
			createAtlasToolStripButton.Click += CreateAtlasButtonClick;
			// 
			// radPageView
			// 
			radPageView.Controls.Add(mapListPage);
			resources.ApplyResources(radPageView, "radPageView");
			radPageView.Name = "radPageView";
			radPageView.RootElement.Alignment = (System.Drawing.ContentAlignment)resources.GetObject("radPageView.RootElement.Alignment");
			radPageView.RootElement.AngleTransform = (float)resources.GetObject("radPageView.RootElement.AngleTransform");
			radPageView.RootElement.FlipText = (bool)resources.GetObject("radPageView.RootElement.FlipText");
			radPageView.RootElement.Margin = (Padding)resources.GetObject("radPageView.RootElement.Margin");
			radPageView.RootElement.Padding = (Padding)resources.GetObject("radPageView.RootElement.Padding");
			radPageView.RootElement.Text = resources.GetString("radPageView.RootElement.Text");
			radPageView.RootElement.TextOrientation = (System.Windows.Forms.Orientation)resources.GetObject("radPageView.RootElement.TextOrientation");
			radPageView.SelectedPage = mapListPage;
			((RadPageViewStripElement)radPageView.GetChildAt(0)).StripButtons = unchecked((StripViewButtons)(-1));
			// 
			// mapListPage
			// 
			mapListPage.Controls.Add(mapsListView);
			mapListPage.Controls.Add(toolStrip1);
			resources.ApplyResources(mapListPage, "mapListPage");
			mapListPage.Name = "mapListPage";
			// 
			// radSplitContainer1
			// 
			radSplitContainer1.Controls.Add(splitPanel1);
			radSplitContainer1.Controls.Add(splitPanel2);
			resources.ApplyResources(radSplitContainer1, "radSplitContainer1");
			radSplitContainer1.Name = "radSplitContainer1";
			radSplitContainer1.RootElement.Alignment = (System.Drawing.ContentAlignment)resources.GetObject("radSplitContainer1.RootElement.Alignment");
			radSplitContainer1.RootElement.AngleTransform = (float)resources.GetObject("radSplitContainer1.RootElement.AngleTransform");
			radSplitContainer1.RootElement.FlipText = (bool)resources.GetObject("radSplitContainer1.RootElement.FlipText");
			radSplitContainer1.RootElement.Margin = (Padding)resources.GetObject("radSplitContainer1.RootElement.Margin");
			radSplitContainer1.RootElement.MinSize = new System.Drawing.Size(25, 25);
			radSplitContainer1.RootElement.Padding = (Padding)resources.GetObject("radSplitContainer1.RootElement.Padding");
			radSplitContainer1.RootElement.Text = resources.GetString("radSplitContainer1.RootElement.Text");
			radSplitContainer1.RootElement.TextOrientation = (System.Windows.Forms.Orientation)resources.GetObject("radSplitContainer1.RootElement.TextOrientation");
			radSplitContainer1.SplitterWidth = 2;
			radSplitContainer1.TabStop = false;
			// 
			// splitPanel1
			// 
			splitPanel1.Controls.Add(mapsListControl);
			resources.ApplyResources(splitPanel1, "splitPanel1");
			splitPanel1.Name = "splitPanel1";
			splitPanel1.RootElement.Alignment = (System.Drawing.ContentAlignment)resources.GetObject("splitPanel1.RootElement.Alignment");
			splitPanel1.RootElement.AngleTransform = (float)resources.GetObject("splitPanel1.RootElement.AngleTransform");
			splitPanel1.RootElement.FlipText = (bool)resources.GetObject("splitPanel1.RootElement.FlipText");
			splitPanel1.RootElement.Margin = (Padding)resources.GetObject("splitPanel1.RootElement.Margin");
			splitPanel1.RootElement.MinSize = new System.Drawing.Size(25, 25);
			splitPanel1.RootElement.Padding = (Padding)resources.GetObject("splitPanel1.RootElement.Padding");
			splitPanel1.RootElement.Text = resources.GetString("splitPanel1.RootElement.Text");
			splitPanel1.RootElement.TextOrientation = (System.Windows.Forms.Orientation)resources.GetObject("splitPanel1.RootElement.TextOrientation");
			splitPanel1.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.2309942f, 0f);
			splitPanel1.SizeInfo.SplitterCorrection = new System.Drawing.Size(-158, 0);
			splitPanel1.TabStop = false;
			// 
			// mapsListControl
			// 
			mapsListControl.CaseSensitiveSort = true;
			resources.ApplyResources(mapsListControl, "mapsListControl");
			mapsListControl.Name = "mapsListControl";
			mapsListControl.RootElement.Alignment = (System.Drawing.ContentAlignment)resources.GetObject("mapsListControl.RootElement.Alignment");
			mapsListControl.RootElement.AngleTransform = (float)resources.GetObject("mapsListControl.RootElement.AngleTransform");
			mapsListControl.RootElement.FlipText = (bool)resources.GetObject("mapsListControl.RootElement.FlipText");
			mapsListControl.RootElement.Margin = (Padding)resources.GetObject("mapsListControl.RootElement.Margin");
			mapsListControl.RootElement.Padding = (Padding)resources.GetObject("mapsListControl.RootElement.Padding");
			mapsListControl.RootElement.Text = resources.GetString("mapsListControl.RootElement.Text");
			mapsListControl.RootElement.TextOrientation = (System.Windows.Forms.Orientation)resources.GetObject("mapsListControl.RootElement.TextOrientation");
			mapsListControl.SelectedValueChanged += MapsListControlSelectedValueChanged;
			// 
			// splitPanel2
			// 
			splitPanel2.Controls.Add(radPageView);
			resources.ApplyResources(splitPanel2, "splitPanel2");
			splitPanel2.Name = "splitPanel2";
			splitPanel2.RootElement.Alignment = (System.Drawing.ContentAlignment)resources.GetObject("splitPanel2.RootElement.Alignment");
			splitPanel2.RootElement.AngleTransform = (float)resources.GetObject("splitPanel2.RootElement.AngleTransform");
			splitPanel2.RootElement.FlipText = (bool)resources.GetObject("splitPanel2.RootElement.FlipText");
			splitPanel2.RootElement.Margin = (Padding)resources.GetObject("splitPanel2.RootElement.Margin");
			splitPanel2.RootElement.MinSize = new System.Drawing.Size(25, 25);
			splitPanel2.RootElement.Padding = (Padding)resources.GetObject("splitPanel2.RootElement.Padding");
			splitPanel2.RootElement.Text = resources.GetString("splitPanel2.RootElement.Text");
			splitPanel2.RootElement.TextOrientation = (System.Windows.Forms.Orientation)resources.GetObject("splitPanel2.RootElement.TextOrientation");
			splitPanel2.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.2309942f, 0f);
			splitPanel2.SizeInfo.SplitterCorrection = new System.Drawing.Size(158, 0);
			splitPanel2.TabStop = false;
			// 
			// MapSettingsView
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(radSplitContainer1);
			Name = "MapSettingsView";
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			((ISupportInitialize)radPageView).EndInit();
			radPageView.ResumeLayout(false);
			mapListPage.ResumeLayout(false);
			mapListPage.PerformLayout();
			((ISupportInitialize)radSplitContainer1).EndInit();
			radSplitContainer1.ResumeLayout(false);
			((ISupportInitialize)splitPanel1).EndInit();
			splitPanel1.ResumeLayout(false);
			((ISupportInitialize)mapsListControl).EndInit();
			((ISupportInitialize)splitPanel2).EndInit();
			splitPanel2.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
