using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.UI.Forms;
using Vehicle = ZalbeNex.Data.Vehicles.Vehicle;

namespace ZalbeNex.Core.UI.Car
{
    /// <summary>
    /// Base of the windows of a vehicle's records in the main database (its details, owner, trusted
    /// persons, stop places): a tab for each record, edited in a property grid; OK saves the records
    /// and links them to the vehicle's details (CARS_INFO, found by the vehicle's number).
    /// </summary>
    public class VehicleRecordsForm : DialogBaseForm
    {
        private readonly List<Action> _saves = new List<Action>();

        public VehicleRecordsForm(Vehicle vehicle, string title)
        {
            Vehicle = vehicle;
            Database = IoC.Container.Resolve<IDatabaseManager>();
            Info = Database.VehicleInfos.FirstOrDefault(i => i.GosNumber == vehicle.GosNumber)
                   ?? new VehicleInfo { GosNumber = vehicle.GosNumber, IssueYear = DateTime.Today, InsuranceDate = DateTime.Today };
            Text = title + ": " + vehicle.GosNumber;
            Tabs = new TabControl { Name = "Tabs", Dock = DockStyle.Fill };
            var okButton = new Button { Name = "okButton", Text = "OK" };
            var cancelButton = new Button { Name = "cancelButton", Text = "Отмена" };
            okButton.Click += OkButtonClick;
            cancelButton.Click += CancelButtonClick;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.Add(Tabs);
            Controls.Add(buttons);
            Tabs.BringToFront();
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(420, 460);
        }

        public Vehicle Vehicle { get; private set; }

        public TabControl Tabs { get; private set; }

        protected IDatabaseManager Database { get; private set; }

        /// <summary>
        /// The vehicle's details, new ones when the database has none yet.
        /// </summary>
        protected VehicleInfo Info { get; private set; }

        /// <summary>
        /// A tab that shows a record, in a grid that edits it when it is editable.
        /// </summary>
        protected void AddPage(string title, object record, bool editable)
        {
            var page = new TabPage(title);
            page.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = record, ToolbarVisible = false, Enabled = editable });
            Tabs.TabPages.Add(page);
        }

        /// <summary>
        /// A tab that edits a record; when saved it joins its list, and link puts its id into the
        /// vehicle's details.
        /// </summary>
        protected void AddPage<T>(string title, T record, List<T> list, Action<T> link)
        {
            AddPage(title, record, true);
            _saves.Add(() =>
                {
                    Database.Save(record);
                    if (!list.Contains(record))
                        list.Add(record);
                    link(record);
                });
        }

        protected override void OkButtonClick(object sender, EventArgs e)
        {
            _saves.ForEach(save => save());
            Database.Save(Info);
            if (!Database.VehicleInfos.Contains(Info))
                Database.VehicleInfos.Add(Info);
            base.OkButtonClick(sender, e);
        }
    }

    /// <summary>
    /// The vehicle's owner.
    /// </summary>
    public class OwnerInfoForm : VehicleRecordsForm
    {
        public OwnerInfoForm(Vehicle vehicle) : base(vehicle, "Владелец")
        {
            var owner = Database.Owners.FirstOrDefault(o => o.Id == Info.OwnerId) ?? new Owner { PassportIssueDate = DateTime.Today };
            AddPage("Владелец", owner, Database.Owners, o => Info.OwnerId = o.Id);
        }
    }

    /// <summary>
    /// The three persons the vehicle's owner trusts.
    /// </summary>
    public class TrustedPersonListForm : VehicleRecordsForm
    {
        public TrustedPersonListForm(Vehicle vehicle) : base(vehicle, "Доверенные лица")
        {
            AddPage("1", Find(Info.TrustPerson1), Database.TrustedPersons, p => Info.TrustPerson1 = p.Id);
            AddPage("2", Find(Info.TrustPerson2), Database.TrustedPersons, p => Info.TrustPerson2 = p.Id);
            AddPage("3", Find(Info.TrustPerson3), Database.TrustedPersons, p => Info.TrustPerson3 = p.Id);
        }

        private TrustedPerson Find(int id)
        {
            return Database.TrustedPersons.FirstOrDefault(p => p.Id == id && !(p is Owner)) ?? new TrustedPerson();
        }
    }

    /// <summary>
    /// The vehicle's three stop places (garages).
    /// </summary>
    public class GarageForm : VehicleRecordsForm
    {
        public GarageForm(Vehicle vehicle) : base(vehicle, "Места стоянок")
        {
            AddPage("1", Find(Info.StopPlace1), Database.StopPlaces, p => Info.StopPlace1 = p.Id);
            AddPage("2", Find(Info.StopPlace2), Database.StopPlaces, p => Info.StopPlace2 = p.Id);
            AddPage("3", Find(Info.StopPlace3), Database.StopPlaces, p => Info.StopPlace3 = p.Id);
        }

        private StopPlace Find(int id)
        {
            return Database.StopPlaces.FirstOrDefault(p => p.Id == id) ?? new StopPlace();
        }
    }

    /// <summary>
    /// The vehicle's details, and its current data (the terminal's last point).
    /// </summary>
    public class VehicleInfoForm : VehicleRecordsForm
    {
        public VehicleInfoForm(Vehicle vehicle) : base(vehicle, "Данные об объекте")
        {
            AddPage("Данные об объекте", Info, true);
            AddPage("Текущие данные", vehicle.Terminal == null ? null : vehicle.Terminal.LastPoint, false);
        }
    }
}
