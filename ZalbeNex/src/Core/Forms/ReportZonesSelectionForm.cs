/*
 * Shows a modal dialog that lists the report manager's geo zones as a tree of checkboxes and
 * returns the ones the user ticks. SelectZones builds the form, and its constructor turns the
 * report manager's zone groups into a zone file once. UpdateTreeView then adds one node per zone
 * and ticks the nodes whose names match the zones passed in. On OK, CheckedZones walks the tree
 * and maps each ticked node back to zones by name, and the result replaces the caller's
 * collection. On Cancel the caller's collection is left as it was.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using XPTable.Models;

using ZalbeNex.Data.MapZones;
using ZalbeNex.Reporting;
using ZalbeNex.Reporting.Base;
using ZalbeNex.UI.Forms;

using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using ZalbeNex.Controls;

namespace ZalbeNex.Core.Forms
{
    public sealed class ReportZonesSelectionForm : DialogBaseForm
    {
        #region Fields

        private Button cancelButton;
        private Button checkAllZonesButton;
        private IContainer components;
        private Button okButton;
        private Button uncheckAllZonesButton;

        private readonly MapZoneCollection _zones;
        private readonly IReportManager _reportManager;

        /// <summary>
        /// The report manager's zone groups with their zones, as one zone file.
        /// </summary>
        private readonly MapZoneFileCollection _mapZoneFile;

        public TreeControl zonesTreeControl;
        public ImageList imageList;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Private, so callers go through SelectZones. Filling the tree and reading the result both
        /// use the zone file built here, so they see the same zones.
        /// </summary>
        private ReportZonesSelectionForm(string title, MapZoneCollection currentZones, IReportManager reportManager)
        {
            InitializeComponent();

            Title.Text = title;
            _zones = currentZones;
            _reportManager = reportManager;
            _mapZoneFile = MapZoneFileCollection.FromGeoZones(reportManager.GeoZoneGroups);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// currentZones is both input and output: it seeds the ticks and, only on DialogResult.OK,
        /// is reassigned to a new collection of the ticked zones. For example, if zones A and B are
        /// passed in and the user unticks B and presses OK, the caller is left holding a collection
        /// with only A.
        /// </summary>
        public static void SelectZones(string title, ref MapZoneCollection currentZones, IReportManager reportManager)
        {
            // Fill tree view with zones

            ReportZonesSelectionForm form = new ReportZonesSelectionForm(title, currentZones, reportManager);
            form.UpdateTreeView(currentZones);

            form.TopMost = false;
            if (form.ShowDialog() == DialogResult.OK)
            {
                currentZones = form.CheckedZones;
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch between BeginUpdate and EndUpdate. If the report manager
        /// has no zone groups, the tree stays empty and no zone can be ticked.
        /// </summary>
        public void UpdateTreeView(MapZoneCollection currentZones)
        {
            zonesTreeControl.BeginUpdate();
            zonesTreeControl.Nodes.Clear();
            if (_reportManager.GeoZoneGroups != null)
            {
                foreach (MapZoneFile zoneFile in _mapZoneFile)
                {
                    AddZoneFile(zoneFile);
                }
            }
            zonesTreeControl.ExpandAll();
            // Ticking has to come after the nodes are added, because CheckZones finds nodes by
            // name. A current zone whose name has no node is skipped, so it is missing from the
            // result after OK.
            CheckZones(currentZones);
            zonesTreeControl.EndUpdate();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each zone of each group becomes a top-level node with the zone's name as its text and
        /// image 2. Groups get no node of their own, so zones from different groups sit side by
        /// side.
        /// </summary>
        private void AddZoneFile(MapZoneFile zoneFile)
        {
            for (int i = 0; i < zoneFile.Groups.Count; i++)
            {
                MapZoneCollection mapZoneCollection = zoneFile.Groups[i].Zones;
                for (int j = 0; j < mapZoneCollection.Count; j++)
                {
                    MapZone zone = mapZoneCollection[j];
                    zonesTreeControl.Nodes.Add(new Node(zone.Name) { ImageIndex = 2 });
                }
            }
        }

        /// <summary>
        /// Returns an empty collection, not null, when the report manager has no zone groups.
        /// </summary>
        private MapZoneCollection CheckedZones
        {
            get
            {
                if (_reportManager.GeoZoneGroups != null)
                {
                    MapZoneCollection collection = new MapZoneCollection();
                    MapZonesFromNodes(zonesTreeControl.Nodes, collection);
                    return collection;
                }
                return new MapZoneCollection();
            }
        }

        /// <summary>
        /// Recurses into each node's children whether or not the node is ticked. A ticked node adds
        /// every zone in the zone file whose name equals the node text, so two same-named zones in
        /// different groups are both added. The result follows tree order first, then file and
        /// group order.
        /// </summary>
        private void MapZonesFromNodes(NodeCollection nodes, MapZoneCollection mapZoneCollection)
        {
            foreach (Node node in nodes)
            {
                if (node.Checked)
                    foreach (MapZoneFile zoneFile in _mapZoneFile)
                    {
                        for (int i = 0; i < zoneFile.Groups.Count; i++)
                        {
                            MapZoneCollection zoneCollection = zoneFile.Groups[i].Zones;
                            foreach (MapZone zone in zoneCollection)
                            {
                                if (zone.Name == node.Text)
                                {
                                    mapZoneCollection.Add(zone);
                                }
                            }
                        }
                    }
                MapZonesFromNodes(node.Nodes, mapZoneCollection);
            }
        }

        /// <summary>
        /// Loops over top-level nodes only; with the flat tree built by AddZoneFile, these are all
        /// the zone nodes.
        /// </summary>
        private void checkAllZonesButton_Click(object sender, EventArgs e)
        {
            zonesTreeControl.BeginUpdate();
            foreach (Node node in zonesTreeControl.Nodes)
            {
                node.Checked = true;
            }
            zonesTreeControl.EndUpdate();
        }

        private void uncheckAllZonesButton_Click(object sender, EventArgs e)
        {
            zonesTreeControl.BeginUpdate();
            foreach (Node node in zonesTreeControl.Nodes)
            {
                node.Checked = false;
            }
            zonesTreeControl.EndUpdate();
        }

        /// <summary>
        /// Gives every descendant the same state, setting children before their parent.
        /// </summary>
        private static void CheckChildNodes(NodeCollection nodes, bool check)
        {
            foreach (Node node in nodes)
            {
                CheckChildNodes(node.Nodes, check);
                node.Checked = check;
            }
        }

        private void zonesTreeControl_AfterCheck(TreeControl tc, NodeEventArgs e)
        {
            CheckChildNodes(e.Node.Nodes, e.Node.Checked);
        }

        private void CheckZones(MapZoneCollection currentZones)
        {
            foreach (MapZone zone in currentZones)
            {
                // Only the first node carrying the zone's name is ticked.
                Node node = FindNodeByZone(zonesTreeControl.Nodes, zone);
                if (node != null)
                {
                    node.Checked = true;
                }
            }
        }

        /// <summary>
        /// Depth-first search in tree order. It returns the first node whose text equals the zone
        /// name, or null if none does; the comparison is exact and case-sensitive.
        /// </summary>
        private Node FindNodeByZone(NodeCollection nodes, MapZone zone)
        {
            foreach (Node node in nodes)
            {
                if (node.Text == zone.Name)
                {
                    return node;
                }
                if (node.Nodes != null)
                {
                    Node foundNode = FindNodeByZone(node.Nodes, zone);
                    if (foundNode != null)
                    {
                        return foundNode;
                    }
                }
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires zonesTreeControl_AfterCheck, which gives a node's whole subtree the node's new
        /// check state. The DialogResult set on the two buttons closes the dialog and becomes
        /// ShowDialog's result.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportZonesSelectionForm));
            zonesTreeControl = new TreeControl();
            cancelButton = new Button();
            okButton = new Button();
            imageList = new ImageList(components);
            checkAllZonesButton = new Button();
            uncheckAllZonesButton = new Button();
            SuspendLayout();
            // 
            // Title
            // 
            Title.Location = new System.Drawing.Point(0, 0);
            Title.Name = "Title";
            Title.Size = new System.Drawing.Size(344, 31);

            // 
            // zonesTreeControl
            // 
            zonesTreeControl.Depth = 2;
            zonesTreeControl.ImageList = imageList;
            zonesTreeControl.Location = new System.Drawing.Point(15, 36);
            zonesTreeControl.Name = "zonesTreeControl";
            zonesTreeControl.Size = new System.Drawing.Size(315, 323);
            zonesTreeControl.Style = VisualStyle.IDE;
            zonesTreeControl.CheckBoxes = true;
            zonesTreeControl.BreakLines = false;
            zonesTreeControl.TabIndex = 1;
            zonesTreeControl.IndentAmount = 10;
            zonesTreeControl.AfterCheck += zonesTreeControl_AfterCheck;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(275, 403);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 30);
            cancelButton.TabIndex = 3;
            cancelButton.Text = "Отмена";
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(183, 403);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 30);
            okButton.TabIndex = 2;
            okButton.Text = "ОК";
            // 
            // imageList
            // 
            imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream"));
            imageList.TransparentColor = System.Drawing.Color.Transparent;
            imageList.Images.SetKeyName(0, "");
            imageList.Images.SetKeyName(1, "");
            imageList.Images.SetKeyName(2, "");
            imageList.Images.SetKeyName(3, "");
            // 
            // checkAllZonesButton
            // 
            checkAllZonesButton.Location = new System.Drawing.Point(15, 365);
            checkAllZonesButton.Name = "checkAllZonesButton";
            checkAllZonesButton.Size = new System.Drawing.Size(110, 30);
            checkAllZonesButton.TabIndex = 3;
            checkAllZonesButton.Text = "Отметить все";
            checkAllZonesButton.Click += checkAllZonesButton_Click;
            // 
            // uncheckAllZonesButton
            // 
            uncheckAllZonesButton.Location = new System.Drawing.Point(131, 365);
            uncheckAllZonesButton.Name = "uncheckAllZonesButton";
            uncheckAllZonesButton.Size = new System.Drawing.Size(120, 30);
            uncheckAllZonesButton.TabIndex = 3;
            uncheckAllZonesButton.Text = "Снять все отметки";
            uncheckAllZonesButton.Click += uncheckAllZonesButton_Click;
            // 
            // ReportZonesSelectionForm
            // 
            BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            ClientSize = new System.Drawing.Size(344, 441);
            Controls.Add(uncheckAllZonesButton);
            Controls.Add(checkAllZonesButton);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            Controls.Add(zonesTreeControl);
            MinimumSize = new System.Drawing.Size(346, 300);
            Name = "ReportZonesSelectionForm";
            ResumeLayout(false);
        }

        #endregion
    }
}
