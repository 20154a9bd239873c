using System.Windows.Forms;
using ZedGraph;
using Telerik.WinControls.UI;

namespace ZalbeNex.Core.RouteControl
{
    partial class RouteControlReportView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private Telerik.WinControls.UI.RadPanel panel1;
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Telerik.WinControls.UI.RadPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.IntervalSelectControl = new ZalbeNex.Controls.IntervalSelectControl();
            this.groupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.groupBox2 = new Telerik.WinControls.UI.RadGroupBox();
            this.objectsKryptonLabel = new Telerik.WinControls.UI.RadLabel();
            this.pnlObjects = new Telerik.WinControls.UI.RadPanel();
            this.radTreeView1 = new Telerik.WinControls.UI.RadTreeView();
            this.rbtnRoutes = new Telerik.WinControls.UI.RadRadioButton();
            this.rbtnVehicles = new Telerik.WinControls.UI.RadRadioButton();
            this.chkOnlyWrongs = new Telerik.WinControls.UI.RadCheckBox();
            this.chkShowZoneFormulars = new Telerik.WinControls.UI.RadCheckBox();
            this.DifferenseNumericUpDown = new Telerik.WinControls.UI.RadSpinEditor();
            this.cbxIssueGroups = new Telerik.WinControls.UI.RadDropDownList();
            this.label1 = new Telerik.WinControls.UI.RadLabel();
            this.label2 = new Telerik.WinControls.UI.RadLabel();
            this.checkAllKryptonCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectsKryptonLabel)).BeginInit();
            this.pnlObjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radTreeView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnRoutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnVehicles)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.flowLayoutPanel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(336, 862);
            this.panel1.TabIndex = 14;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.panel1.GetChildAt(0).GetChildAt(0))).BackColor = System.Drawing.Color.Transparent;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.panel1.GetChildAt(0).GetChildAt(0))).BackColor2 = System.Drawing.Color.Transparent;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.panel1.GetChildAt(0).GetChildAt(0))).BackColor3 = System.Drawing.Color.Transparent;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.panel1.GetChildAt(0).GetChildAt(0))).BackColor4 = System.Drawing.Color.Transparent;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.groupBox1);
            this.flowLayoutPanel2.Controls.Add(this.groupBox2);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(336, 862);
            this.flowLayoutPanel2.TabIndex = 4;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.IntervalSelectControl);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(316, 93);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // IntervalSelectControl
            // 
            this.IntervalSelectControl.BackColor = System.Drawing.SystemColors.Control;
            this.IntervalSelectControl.BeginDateTime = new System.DateTime(2014, 9, 18, 6, 14, 41, 704);
            this.IntervalSelectControl.EndDateTime = new System.DateTime(2014, 9, 18, 6, 14, 41, 704);
            this.IntervalSelectControl.Location = new System.Drawing.Point(4, 2);
            this.IntervalSelectControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.IntervalSelectControl.Name = "IntervalSelectControl";
            this.IntervalSelectControl.DefaultInterval = ZalbeNex.Controls.IntervalType.Last24Hrs;
            this.IntervalSelectControl.Size = new System.Drawing.Size(282, 126);
            this.IntervalSelectControl.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.flowLayoutPanel2.SetFlowBreak(this.groupBox1, true);
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Controls.Add(this.chkOnlyWrongs);
            this.groupBox1.Controls.Add(this.chkShowZoneFormulars);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.DifferenseNumericUpDown);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbxIssueGroups);
            this.groupBox1.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.groupBox1.HeaderText = "";
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(313, 344);
            this.groupBox1.TabIndex = 0;
            // 
            // chkOnlyWrongs
            // 
            this.chkOnlyWrongs.Location = new System.Drawing.Point(10, 110);
            this.chkOnlyWrongs.Name = "chkOnlyWrongs";
            this.chkOnlyWrongs.Size = new System.Drawing.Size(290, 18);
            this.chkOnlyWrongs.TabIndex = 1;
            this.chkOnlyWrongs.Text = "Only the trips off their plan";
            // 
            // chkShowZoneFormulars
            // 
            this.chkShowZoneFormulars.Location = new System.Drawing.Point(10, 134);
            this.chkShowZoneFormulars.Name = "chkShowZoneFormulars";
            this.chkShowZoneFormulars.Size = new System.Drawing.Size(290, 18);
            this.chkShowZoneFormulars.TabIndex = 2;
            this.chkShowZoneFormulars.Text = "Show the zones' visits";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 164);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(190, 18);
            this.label1.TabIndex = 3;
            this.label1.Text = "Difference from the plan, min";
            // 
            // DifferenseNumericUpDown
            // 
            this.DifferenseNumericUpDown.Location = new System.Drawing.Point(210, 162);
            this.DifferenseNumericUpDown.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.DifferenseNumericUpDown.Name = "DifferenseNumericUpDown";
            this.DifferenseNumericUpDown.Size = new System.Drawing.Size(90, 20);
            this.DifferenseNumericUpDown.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 194);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(190, 18);
            this.label2.TabIndex = 5;
            this.label2.Text = "Issues";
            // 
            // cbxIssueGroups
            // 
            this.cbxIssueGroups.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cbxIssueGroups.Location = new System.Drawing.Point(140, 192);
            this.cbxIssueGroups.Name = "cbxIssueGroups";
            this.cbxIssueGroups.Size = new System.Drawing.Size(160, 20);
            this.cbxIssueGroups.TabIndex = 6;
            // 
            // checkAllKryptonCheckBox
            // 
            this.checkAllKryptonCheckBox.Location = new System.Drawing.Point(280, -5);
            this.checkAllKryptonCheckBox.Name = "checkAllKryptonCheckBox";
            this.checkAllKryptonCheckBox.Size = new System.Drawing.Size(30, 27);
            this.checkAllKryptonCheckBox.TabIndex = 14;
            this.checkAllKryptonCheckBox.CheckedChanged += new System.EventHandler(this.CheckAllKryptonCheckBoxCheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkAllKryptonCheckBox);
            this.groupBox2.Controls.Add(this.objectsKryptonLabel);
            this.groupBox2.Controls.Add(this.pnlObjects);
            this.groupBox2.Controls.Add(this.rbtnRoutes);
            this.groupBox2.Controls.Add(this.rbtnVehicles);
            this.groupBox2.FooterImageIndex = -1;
            this.groupBox2.FooterTextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.groupBox2.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.groupBox2.HeaderImageIndex = -1;
            this.groupBox2.HeaderMargin = new System.Windows.Forms.Padding(0);
            this.groupBox2.HeaderText = "";
            this.groupBox2.Location = new System.Drawing.Point(3, 353);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(313, 463);
            this.groupBox2.TabIndex = 1;
            // 
            // objectsKryptonLabel
            // 
            this.objectsKryptonLabel.Location = new System.Drawing.Point(4, -8);
            this.objectsKryptonLabel.Name = "objectsKryptonLabel";
            this.objectsKryptonLabel.Size = new System.Drawing.Size(109, 27);
            this.objectsKryptonLabel.TabIndex = 12;
            this.objectsKryptonLabel.Text = "Voertuig";
            // 
            // pnlObjects
            // 
            this.pnlObjects.Controls.Add(this.radTreeView1);
            this.pnlObjects.Location = new System.Drawing.Point(4, 28);
            this.pnlObjects.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlObjects.Name = "pnlObjects";
            this.pnlObjects.Size = new System.Drawing.Size(306, 428);
            this.pnlObjects.TabIndex = 13;
            // 
            // radTreeView1
            // 
            this.radTreeView1.AllowDragDrop = false;
            this.radTreeView1.Location = new System.Drawing.Point(0, 0);
            this.radTreeView1.Name = "radTreeView1";
            this.radTreeView1.Size = new System.Drawing.Size(121, 150);
            this.radTreeView1.TabIndex = 1;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.radTreeView1.GetChildAt(0).GetChildAt(0))).BackColor = System.Drawing.Color.White;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.radTreeView1.GetChildAt(0).GetChildAt(0))).BackColor2 = System.Drawing.Color.White;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.radTreeView1.GetChildAt(0).GetChildAt(0))).BackColor3 = System.Drawing.Color.White;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.radTreeView1.GetChildAt(0).GetChildAt(0))).BackColor4 = System.Drawing.Color.White;
            // 
            // rbtnRoutes
            // 
            this.rbtnRoutes.Location = new System.Drawing.Point(192, -6);
            this.rbtnRoutes.Name = "rbtnRoutes";
            this.rbtnRoutes.Size = new System.Drawing.Size(81, 30);
            this.rbtnRoutes.TabIndex = 9;
            this.rbtnRoutes.Text = "    Routes";
            this.rbtnRoutes.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbtnVehicles
            // 
            this.rbtnVehicles.Location = new System.Drawing.Point(105, -5);
            this.rbtnVehicles.Name = "rbtnVehicles";
            this.rbtnVehicles.Size = new System.Drawing.Size(79, 27);
            this.rbtnVehicles.TabIndex = 8;
            this.rbtnVehicles.Text = "Voertuigen";
            this.rbtnVehicles.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // RouteControlReportView
            // 
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "RouteControlReportView";
            this.Size = new System.Drawing.Size(336, 862);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectsKryptonLabel)).EndInit();
            this.pnlObjects.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radTreeView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnRoutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnVehicles)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public ZalbeNex.Controls.IntervalSelectControl IntervalSelectControl;
        private RadGroupBox groupBox1;
        private RadGroupBox groupBox2;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        public RadRadioButton rbtnRoutes;
        public RadRadioButton rbtnVehicles;
        private RadPanel pnlObjects;
        public RadCheckBox chkOnlyWrongs;
        public RadCheckBox chkShowZoneFormulars;
        public RadSpinEditor DifferenseNumericUpDown;
        public RadDropDownList cbxIssueGroups;
        private RadLabel label1;
        private RadLabel label2;
        private RadLabel objectsKryptonLabel;
        private RadCheckBox checkAllKryptonCheckBox;
        private RadTreeView radTreeView1;

    }
}
