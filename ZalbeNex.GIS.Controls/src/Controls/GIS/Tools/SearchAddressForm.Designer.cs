using System.ComponentModel;
using System.Windows.Forms;

namespace ZalbeNex.Controls.GIS.Tools
{
    partial class SearchAddressForm
    {
        private IContainer components;
        private ListBox addressListBox;
        private TextBox searchMaskTextBox;
        private Button showStreetButton;
        private Label label1;
        private Label label2;
        private TextBox buildingTextBox;
        private Label label3;
        private Button showAddressButton;
        private Button closeButton;
        private Label label4;
        public ComboBox chartcomboBox;
        private Panel MapPanel;
        private Panel AddressPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SearchAddressForm));
            addressListBox = new ListBox();
            searchMaskTextBox = new TextBox();
            showStreetButton = new Button();
            label1 = new Label();
            label2 = new Label();
            buildingTextBox = new TextBox();
            label3 = new Label();
            showAddressButton = new Button();
            closeButton = new Button();
            chartcomboBox = new ComboBox();
            label4 = new Label();
            MapPanel = new Panel();
            AddressPanel = new Panel();
            MapPanel.SuspendLayout();
            AddressPanel.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // addressListBox
            // 
            resources.ApplyResources(addressListBox, "addressListBox");
            addressListBox.FormattingEnabled = true;
            addressListBox.Name = "addressListBox";
            addressListBox.MouseClick += addressListBox_MouseClick;
            addressListBox.MouseDoubleClick += addressListBox_MouseDoubleClick;
            // 
            // searchMaskTextBox
            // 
            resources.ApplyResources(searchMaskTextBox, "searchMaskTextBox");
            searchMaskTextBox.Name = "searchMaskTextBox";
            searchMaskTextBox.TextChanged += searchMaskTextBox_TextChanged;
            // 
            // showStreetButton
            // 
            resources.ApplyResources(showStreetButton, "showStreetButton");
            showStreetButton.Name = "showStreetButton";
            showStreetButton.UseVisualStyleBackColor = true;
            showStreetButton.Click += showStreetButton_Click;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // buildingTextBox
            // 
            resources.ApplyResources(buildingTextBox, "buildingTextBox");
            buildingTextBox.Name = "buildingTextBox";
            buildingTextBox.TextChanged += searchMaskTextBox_TextChanged;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // showAddressButton
            // 
            resources.ApplyResources(showAddressButton, "showAddressButton");
            showAddressButton.Name = "showAddressButton";
            showAddressButton.UseVisualStyleBackColor = true;
            showAddressButton.Click += showAddressButton_Click;
            // 
            // closeButton
            // 
            resources.ApplyResources(closeButton, "closeButton");
            closeButton.DialogResult = DialogResult.Cancel;
            closeButton.Name = "closeButton";
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += closeButton_Click;
            // 
            // chartcomboBox
            // 
            resources.ApplyResources(chartcomboBox, "chartcomboBox");
            chartcomboBox.FormattingEnabled = true;
            chartcomboBox.Name = "chartcomboBox";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // MapPanel
            // 
            resources.ApplyResources(MapPanel, "MapPanel");
            MapPanel.Controls.Add(chartcomboBox);
            MapPanel.Controls.Add(label4);
            MapPanel.Name = "MapPanel";
            // 
            // AddressPanel
            // 
            resources.ApplyResources(AddressPanel, "AddressPanel");
            AddressPanel.Controls.Add(label1);
            AddressPanel.Controls.Add(addressListBox);
            AddressPanel.Controls.Add(closeButton);
            AddressPanel.Controls.Add(label3);
            AddressPanel.Controls.Add(showStreetButton);
            AddressPanel.Controls.Add(showAddressButton);
            AddressPanel.Controls.Add(label2);
            AddressPanel.Controls.Add(searchMaskTextBox);
            AddressPanel.Controls.Add(buildingTextBox);
            AddressPanel.Name = "AddressPanel";
            // 
            // SearchAddressForm
            // 
            AcceptButton = showAddressButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            Controls.Add(AddressPanel);
            Controls.Add(MapPanel);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "SearchAddressForm";
            Opacity = 0.99;
            RootElement.ApplyShapeToControl = true;
            ShowIcon = false;
            ShowInTaskbar = false;
            FormClosing += SearchAddressForm_FormClosing;
            Load += SearchAddressForm_Load;
            MapPanel.ResumeLayout(false);
            MapPanel.PerformLayout();
            AddressPanel.ResumeLayout(false);
            AddressPanel.PerformLayout();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
