namespace ZalbeNex.Core.Reports.Forms
{
    partial class ReportFuelGraphForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportFuelGraphForm));
			this.panel2 = new System.Windows.Forms.Panel();
			this.graph = new ZedGraph.ZedGraphControl();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tbtnGetImage = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tbtnZoomIn = new System.Windows.Forms.ToolStripButton();
			this.tbtnZoomOut = new System.Windows.Forms.ToolStripButton();
			this.tbtnZoomAll = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			this.panel2.Controls.Add(this.graph);
			this.graph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.graph.Name = "graph";
			this.panel2.TabStop = true;
			// 
			// toolStrip1
			// 
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnGetImage,
            this.toolStripSeparator2,
            this.tbtnZoomIn,
            this.tbtnZoomOut,
            this.tbtnZoomAll});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			// 
			// tbtnGetImage
			// 
			resources.ApplyResources(this.tbtnGetImage, "tbtnGetImage");
			this.tbtnGetImage.BackColor = System.Drawing.Color.Transparent;
			this.tbtnGetImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbtnGetImage.ForeColor = System.Drawing.Color.Black;
			this.tbtnGetImage.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tbtnGetImage.Name = "tbtnGetImage";
			this.tbtnGetImage.Click += new System.EventHandler(this.tbtnGetImage_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// tbtnZoomIn
			// 
			resources.ApplyResources(this.tbtnZoomIn, "tbtnZoomIn");
			this.tbtnZoomIn.BackColor = System.Drawing.Color.Transparent;
			this.tbtnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbtnZoomIn.ForeColor = System.Drawing.Color.Black;
			this.tbtnZoomIn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tbtnZoomIn.Name = "tbtnZoomIn";
			this.tbtnZoomIn.Click += new System.EventHandler(this.tbtnZoomIn_Click);
			// 
			// tbtnZoomOut
			// 
			resources.ApplyResources(this.tbtnZoomOut, "tbtnZoomOut");
			this.tbtnZoomOut.BackColor = System.Drawing.Color.Transparent;
			this.tbtnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbtnZoomOut.ForeColor = System.Drawing.Color.Black;
			this.tbtnZoomOut.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tbtnZoomOut.Name = "tbtnZoomOut";
			this.tbtnZoomOut.Click += new System.EventHandler(this.tbtnZoomOut_Click);
			// 
			// tbtnZoomAll
			// 
			resources.ApplyResources(this.tbtnZoomAll, "tbtnZoomAll");
			this.tbtnZoomAll.BackColor = System.Drawing.Color.Transparent;
			this.tbtnZoomAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbtnZoomAll.ForeColor = System.Drawing.Color.Black;
			this.tbtnZoomAll.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tbtnZoomAll.Name = "tbtnZoomAll";
			this.tbtnZoomAll.Click += new System.EventHandler(this.tbtnZoomAll_Click);
			// 
			// ReportFuelGraphForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.toolStrip1);
			this.Name = "ReportFuelGraphForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReportFuelGraphForm_FormClosing);
			this.Load += new System.EventHandler(this.ReportFuelGraphForm_Load);
			this.Shown += new System.EventHandler(this.ReportFuelGraphForm_Shown);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
        public System.Windows.Forms.Panel graphPanel;
        public ZedGraph.ZedGraphControl graph;        
        private System.Windows.Forms.ToolStripButton tbtnZoomIn;
        private System.Windows.Forms.ToolStripButton tbtnZoomOut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tbtnGetImage;
        private System.Windows.Forms.ToolStripButton tbtnZoomAll;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panel2;
    }
}
