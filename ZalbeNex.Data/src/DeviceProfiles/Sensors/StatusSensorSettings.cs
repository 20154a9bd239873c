using System;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Класс описывающий настройки датчика типов состояния абонента
    /// </summary>
    public class StatusSensorSettings : SensorSettingsBase
    {
        /// <summary>
        /// Датчик для которого производится настройка
        /// </summary>
        private readonly StatusSensor _sensor;

        /// <summary>
        /// Контейнер для элементов управления
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label label1;
        private ComboBox comboBoxPorts;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="setSensor">Датчик</param>
        /// <param name="analogSensors">Коллекция аналоговых датчиков предварительно используя которую можно выширить коллекцию портов для выбора</param>
        public StatusSensorSettings(StatusSensor setSensor, AnalogSensorCollection analogSensors)
        {
            InitializeComponent();

            _sensor = setSensor;
            // The position of each analog sensor in the list is the port number stored in
            // PortNumer.
            comboBoxPorts.Items.Clear();
            foreach (AnalogSensor ds in analogSensors)
            {
                comboBoxPorts.Items.Add(ds.Name);
            }
            
            // The handler is already attached, so selecting the saved port writes it back and
            // raises a notification.
            SetSettings(_sensor);
        }

        /// <summary>
        /// Устанавливает настройки в датчик
        /// </summary>
        /// <param name="s">Датчик</param>
        private void SetSettings(StatusSensor s)
        {
            // A PortNumer that is not below the number of listed analog sensors leaves
            // no port selected.
            if (s.PortNumer < comboBoxPorts.Items.Count)
                comboBoxPorts.SelectedIndex = s.PortNumer;
        }

        /// <summary>
        /// Событие возникающие при изменении выбранного порта
        /// </summary>
        /// <param name="sender">Объект вызвавший это событие</param>
        /// <param name="e">Аргументы</param>
        private void ComboBoxDin0SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast is unchecked, so a cleared selection of -1 is stored as 255.
            _sensor.PortNumer = (byte) comboBoxPorts.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        /// <param name="disposing">Если равен true будут удалены все объекты находящиеся внутри</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Инициализация компонентов ( необходим для дизайнера )
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusSensorSettings));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxPorts = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxPorts
            // 
            this.comboBoxPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPorts.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxPorts, "comboBoxPorts");
            this.comboBoxPorts.Name = "comboBoxPorts";
            this.comboBoxPorts.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDin0SelectedIndexChanged);
            // 
            // StatusSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxPorts);
            this.Name = "StatusSensorSettings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
