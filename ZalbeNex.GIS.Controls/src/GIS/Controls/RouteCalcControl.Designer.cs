namespace ZalbeNex.GIS.Controls
{
    partial class RouteCalcControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RouteCalcControl));
            this.pointsListView = new System.Windows.Forms.ListView();
            this.pointsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.addressColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.stageColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.pointsImageList = new System.Windows.Forms.ImageList(this.components);
            this.routeToolStrip = new System.Windows.Forms.ToolStrip();
            this.setStartToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.setIntermidToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.setFinishToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.upToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.downToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.deletePointToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteAllPointsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.showPointToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCalcRoute = new System.Windows.Forms.ToolStripButton();
            this.routeImportToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tscbVehicleTypes = new System.Windows.Forms.ToolStripComboBox();
            this.routeToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // pointsListView
            // 
            resources.ApplyResources(this.pointsListView, "pointsListView");
            this.pointsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.pointsColumnHeader,
            this.addressColumnHeader,
            this.stageColumnHeader});
            this.pointsListView.FullRowSelect = true;
            this.pointsListView.HideSelection = false;
            this.pointsListView.MultiSelect = false;
            this.pointsListView.Name = "pointsListView";
            this.pointsListView.SmallImageList = this.pointsImageList;
            this.pointsListView.UseCompatibleStateImageBehavior = false;
            this.pointsListView.View = System.Windows.Forms.View.Details;
            this.pointsListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.pointsListView_ItemSelectionChanged);
            this.pointsListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pointsListView_MouseDoubleClick);
            // 
            // pointsColumnHeader
            // 
            resources.ApplyResources(this.pointsColumnHeader, "pointsColumnHeader");
            // 
            // addressColumnHeader
            // 
            resources.ApplyResources(this.addressColumnHeader, "addressColumnHeader");
            // 
            // stageColumnHeader
            // 
            resources.ApplyResources(this.stageColumnHeader, "stageColumnHeader");
            // 
            // pointsImageList
            // 
            this.pointsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("pointsImageList.ImageStream")));
            this.pointsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.pointsImageList.Images.SetKeyName(0, "flag_red_16x16.png");
            this.pointsImageList.Images.SetKeyName(1, "flag_blue_16x16.png");
            this.pointsImageList.Images.SetKeyName(2, "flag_green_16x16.png");
            // 
            // routeToolStrip
            // 
            resources.ApplyResources(this.routeToolStrip, "routeToolStrip");
            this.routeToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.routeToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setStartToolStripButton,
            this.setIntermidToolStripButton,
            this.setFinishToolStripButton,
            this.toolStripSeparator1,
            this.upToolStripButton,
            this.downToolStripButton,
            this.toolStripSeparator2,
            this.deletePointToolStripButton,
            this.deleteAllPointsToolStripButton,
            this.toolStripSeparator3,
            this.showPointToolStripButton,
            this.toolStripSeparator4,
            this.tsbCalcRoute,
            this.routeImportToolStripButton,
            this.toolStripLabel1,
            this.tscbVehicleTypes});
            this.routeToolStrip.Name = "routeToolStrip";
            // 
            // setStartToolStripButton
            // 
            resources.ApplyResources(this.setStartToolStripButton, "setStartToolStripButton");
            this.setStartToolStripButton.CheckOnClick = true;
            this.setStartToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setStartToolStripButton.Image = global::ZalbeNex.GIS.Controls.Properties.Resources.flag_red_start;
            this.setStartToolStripButton.Name = "setStartToolStripButton";
            this.setStartToolStripButton.CheckedChanged += new System.EventHandler(this.setStartToolStripButton_CheckedChanged);
            // 
            // setIntermidToolStripButton
            // 
            resources.ApplyResources(this.setIntermidToolStripButton, "setIntermidToolStripButton");
            this.setIntermidToolStripButton.CheckOnClick = true;
            this.setIntermidToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setIntermidToolStripButton.Image = global::ZalbeNex.GIS.Controls.Properties.Resources.flag_blue_intermid;
            this.setIntermidToolStripButton.Name = "setIntermidToolStripButton";
            this.setIntermidToolStripButton.CheckedChanged += new System.EventHandler(this.setIntermidToolStripButton_CheckedChanged);
            // 
            // setFinishToolStripButton
            // 
            resources.ApplyResources(this.setFinishToolStripButton, "setFinishToolStripButton");
            this.setFinishToolStripButton.CheckOnClick = true;
            this.setFinishToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setFinishToolStripButton.Image = global::ZalbeNex.GIS.Controls.Properties.Resources.flag_green_finish;
            this.setFinishToolStripButton.Name = "setFinishToolStripButton";
            this.setFinishToolStripButton.CheckedChanged += new System.EventHandler(this.setFinishToolStripButton_CheckedChanged);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // upToolStripButton
            // 
            resources.ApplyResources(this.upToolStripButton, "upToolStripButton");
            this.upToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.upToolStripButton.Image = global::ZalbeNex.GIS.Controls.Properties.Resources.up;
            this.upToolStripButton.Name = "upToolStripButton";
            this.upToolStripButton.Click += new System.EventHandler(this.upToolStripButton_Click);
            // 
            // downToolStripButton
            // 
            resources.ApplyResources(this.downToolStripButton, "downToolStripButton");
            this.downToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.downToolStripButton.Image = global::ZalbeNex.GIS.Controls.Properties.Resources.down;
            this.downToolStripButton.Name = "downToolStripButton";
            this.downToolStripButton.Click += new System.EventHandler(this.downToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // deletePointToolStripButton
            // 
            resources.ApplyResources(this.deletePointToolStripButton, "deletePointToolStripButton");
            this.deletePointToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deletePointToolStripButton.Image = global::ZalbeNex.GIS.Controls.Properties.Resources.delete_24x24;
            this.deletePointToolStripButton.Name = "deletePointToolStripButton";
            this.deletePointToolStripButton.Click += new System.EventHandler(this.deletePointToolStripButton_Click);
            // 
            // deleteAllPointsToolStripButton
            // 
            resources.ApplyResources(this.deleteAllPointsToolStripButton, "deleteAllPointsToolStripButton");
            this.deleteAllPointsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteAllPointsToolStripButton.Image = global::ZalbeNex.GIS.Controls.Properties.Resources.delete_all_24x24;
            this.deleteAllPointsToolStripButton.Name = "deleteAllPointsToolStripButton";
            this.deleteAllPointsToolStripButton.Click += new System.EventHandler(this.deleteAllPointsToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // showPointToolStripButton
            // 
            resources.ApplyResources(this.showPointToolStripButton, "showPointToolStripButton");
            this.showPointToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showPointToolStripButton.Image = global::ZalbeNex.GIS.Controls.Properties.Resources.showOnMap;
            this.showPointToolStripButton.Name = "showPointToolStripButton";
            this.showPointToolStripButton.Click += new System.EventHandler(this.showPointToolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // tsbCalcRoute
            // 
            resources.ApplyResources(this.tsbCalcRoute, "tsbCalcRoute");
            this.tsbCalcRoute.CheckOnClick = true;
            this.tsbCalcRoute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCalcRoute.Image = global::ZalbeNex.GIS.Controls.Properties.Resources.calc_route;
            this.tsbCalcRoute.Name = "tsbCalcRoute";
            this.tsbCalcRoute.CheckedChanged += new System.EventHandler(this.calcRouteToolStripButton_CheckedChanged);
            // 
            // routeImportToolStripButton
            // 
            resources.ApplyResources(this.routeImportToolStripButton, "routeImportToolStripButton");
            this.routeImportToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.routeImportToolStripButton.Image = global::ZalbeNex.GIS.Controls.Properties.Resources.import;
            this.routeImportToolStripButton.Name = "routeImportToolStripButton";
            this.routeImportToolStripButton.Click += new System.EventHandler(this.routeImportToolStripButton_Click);
            // 
            // toolStripLabel1
            // 
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            this.toolStripLabel1.Name = "toolStripLabel1";
            // 
            // tscbVehicleTypes
            // 
            resources.ApplyResources(this.tscbVehicleTypes, "tscbVehicleTypes");
            this.tscbVehicleTypes.Name = "tscbVehicleTypes";
            this.tscbVehicleTypes.SelectedIndexChanged += new System.EventHandler(this.tscbVehicleTypes_SelectedIndexChanged);
            // 
            // RouteCalcControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pointsListView);
            this.Controls.Add(this.routeToolStrip);
            this.Name = "RouteCalcControl";
            this.routeToolStrip.ResumeLayout(false);
            this.routeToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.ListView pointsListView;
        private System.Windows.Forms.ColumnHeader pointsColumnHeader;
        private System.Windows.Forms.ColumnHeader addressColumnHeader;
        private System.Windows.Forms.ColumnHeader stageColumnHeader;
        private System.Windows.Forms.ToolStrip routeToolStrip;
        private System.Windows.Forms.ToolStripButton setStartToolStripButton;
        private System.Windows.Forms.ToolStripButton setIntermidToolStripButton;
        private System.Windows.Forms.ToolStripButton setFinishToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton upToolStripButton;
        private System.Windows.Forms.ToolStripButton downToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton deletePointToolStripButton;
        private System.Windows.Forms.ToolStripButton deleteAllPointsToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton showPointToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        public System.Windows.Forms.ToolStripButton tsbCalcRoute;
        private System.Windows.Forms.ToolStripButton routeImportToolStripButton;
        private System.Windows.Forms.ImageList pointsImageList;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox tscbVehicleTypes;
    }
}
