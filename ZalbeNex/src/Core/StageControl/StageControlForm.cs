/*
 * A dialog that keeps vehicle stage counters, a client list with each client's vehicles, and SMTP
 * settings with a test send. The caller sets Vehicles and VehiclesFile. On Shown the form copies
 * clients and mail fields from the file, fills the two vehicle boxes from the client rows, and
 * then advances each vehicle's stages by the distance of its newly recorded track. Stage edits
 * reach a vehicle's Params only through the Save toolbar button, which the Validated handler of
 * any of the three numeric fields enables. Clients live as list rows whose Tag holds the
 * VehicleClient, and the form's methods never write clients or mail fields back into VehiclesFile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using ZalbeNex.Controls.Properties;
using ZalbeNex.Core.VehiclesControl;
using ZalbeNex.Data;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.StageControl
{
    /// <summary>
    /// Dialog with three tabs: stage coefficients and service entries, clients with their vehicles,
    /// and SMTP mail settings with a test send.
    /// </summary>
    public class StageControlForm : DialogBaseForm
    {
        private readonly string _doubleValidateError;
        /// <summary>
        /// Backing store for Vehicles. btnNewClient_Click, btnEditClient_Click and
        /// SetClientVehiclesList (when given a non-null list) use it without a null check, so it
        /// must be set before any of them runs.
        /// </summary>
        private VehicleCollection _vehicles;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private GroupBox groupBox1;
        private ListView lvwTransport;
        private ColumnHeader colGosNumber;
        private ColumnHeader colCalcStage;
        private Button btnOk;
        private ColumnHeader colRealStage;
        private Label label2;
        private Label label4;
        private Label label5;
        private ListView lvwTechView;
        private ColumnHeader chrStage;
        private ColumnHeader chrNote;
        private Crownwood.DotNetMagic.Controls.TabControl tabControl;
        private Crownwood.DotNetMagic.Controls.TabPage tpgVehicles;
        private Crownwood.DotNetMagic.Controls.TabPage tpgMessages;
        private Crownwood.DotNetMagic.Controls.TabPage tpgMail;
        private ListView lvwClients;
        private ColumnHeader chrClient;
        private Label label3;
        private ColumnHeader chrMail;
        private Button btnNewClient;
        private Button btnEditClient;
        private Button btnDeleteClient;
        private Button btnDeleteVehicle;
        private Button btnAddVehicle;
        private Button btnDeleteAllVehicles;
        private Button btnAddAllVehicles;
        private Label label7;
        private Label label6;
        private TextBox tbxKoef;
        private TextBox tbxRealStage;
        private TextBox tbxGpsStage;
        private GroupBox groupBox3;
        private GroupBox groupBox2;
        private Label label9;
        private TextBox tbxMailPassword;
        private Label label8;
        private TextBox tbxMailSmtpHost;
        private Label label10;
        private TextBox tbxMailLogin;
        private Label label13;
        private TextBox tbxMailBody;
        private Label label12;
        private TextBox tbxMailSubject;
        private Label label11;
        private TextBox tbxMailFrom;
        /// <summary>
        /// Shared by every validator. Each one marks only its own text box, and the three numeric
        /// validators clear their mark at the start of each check.
        /// </summary>
        private ErrorProvider errorProvider;
        /// <summary>
        /// Holds vehicle-number strings for the client being viewed. It is only a view: moving
        /// items between the two boxes changes no VehicleClient.
        /// </summary>
        private ListBox lbxClientVehicles;
        /// <summary>
        /// Uses MultiExtended selection, so btnAddVehicle_Click can move several numbers in one
        /// click.
        /// </summary>
        private ListBox lbxAllVehicles;
        private Label label15;
        private TextBox tbxMailFromName;
        private Label label14;
        private TextBox tbxMailSmtpPort;
        private CheckBox cbxSSL;
        private Button btnSendTest;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbAddTO;
        private ToolStripButton tsbDeleteTO;
        private ToolStripButton tsbEditTO;
        private ColumnHeader colDate;

        /// <summary>
        /// The vehicles whose stages are listed and which clients can be given. It must be assigned
        /// before the form is shown, because Shown is where it is first read.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "0#")]
        public VehicleCollection Vehicles
        {
            get { return _vehicles; }
            set { _vehicles = value; }
        }

        /// <summary>
        /// The source of the client rows and mail fields. It is read once, on Shown; a null value
        /// leaves those controls empty.
        /// </summary>
        public VehicleParamsFile VehiclesFile { get; set; }

        public StageControlForm()
        {
            InitializeComponent();

            // The stage fields' Save button, which their validation enables.
            var save = new ToolStripButton("Сохранить") { Name = "Save", DisplayStyle = ToolStripItemDisplayStyle.Text, Enabled = false };
            save.Click += tsbSave_Click;
            // The Name "Save" is the key that the vehicle selection handler and the three
            // Validated handlers use to find this button through Items["Save"]. Renaming it makes
            // their casts fail.
            toolStrip1.Items.Add(save);

            // The error text is read once here and reused by every numeric validator.
            _doubleValidateError = Resources.MessageDoubleValueError;

            // Loading waits for Shown, so properties set after construction, such as Vehicles, are
            // already in place.
            Shown += StageControlForm_Shown;
        }

        /// <summary>
        /// Copies the stored clients and mail settings into the controls; the client list is cleared
        /// first.
        /// </summary>
        private void FillData(VehicleParamsFile vFile)
        {
            lvwClients.Items.Clear();

            foreach (VehicleClient client in vFile.Clients)
                AddClientToListView(client);

            // Every line below dereferences MailSettings, so the file must carry a non-null
            // MailSettings object.
            tbxMailFrom.Text = vFile.MailSettings.From;
            tbxMailSubject.Text = vFile.MailSettings.Subject;
            tbxMailBody.Text = vFile.MailSettings.Body;
            tbxMailSmtpHost.Text = vFile.MailSettings.SmtpHost;
            // The port is formatted with the invariant culture to match how the port is parsed
            // later.
            tbxMailSmtpPort.Text = vFile.MailSettings.Port.ToString(CultureInfo.InvariantCulture);
            cbxSSL.Checked = vFile.MailSettings.SSL;
            tbxMailFromName.Text = vFile.MailSettings.FromName;
            tbxMailLogin.Text = vFile.MailSettings.Login;
            tbxMailPassword.Text = vFile.MailSettings.Password;
        }

        private void AddClientToListView(VehicleClient client)
        {
            // The array has room for three columns, but only name and mail are filled; the third
            // stays null.
            var str = new string[3];
            str[0] = client.Name;
            // The addresses are joined with ", ", so ["a@x", "b@y"] shows as "a@x, b@y".
            // btnEditClient_Click uses the same separator when it refreshes a row.
            str[1] = string.Join(", ", client.EMailList);

            // The client object rides in Tag; edit, selection and test send all read it back from
            // there.
            var lvi = new ListViewItem(str) {Tag = client};

            lvwClients.Items.Add(lvi);
        }

        /// <summary>
        /// Brings each vehicle's stages up to date and lists them: the GPS stage goes on by the
        /// distance of the vehicle's track since it was last taken (from its terminal's database),
        /// the real stage by that distance times the vehicle's coefficient.
        /// </summary>
        private void FillData(VehicleCollection vehicles)
        {
            // Returning here leaves any earlier rows in the list, because Clear comes only after
            // the check.
            if (vehicles == null)
            {
                return;
            }

            lvwTransport.Items.Clear();

            foreach (Vehicle vehicle in vehicles)
            {
                // A vehicle with no Params is neither updated nor listed.
                if (vehicle.Params == null)
                    continue;

                if (vehicle.Terminal != null)
                {
                    // The time is read once, so the end of the loaded range and the new
                    // LastStageDate are the same instant, and the next load starts exactly where
                    // this one ended.
                    var now = DateTime.Now;
                    // The strict "later than" filter drops a point stamped exactly at
                    // LastStageDate. A previous run may already have counted that point as its
                    // last one.
                    var stage = DataLoader.LoadDataTrack(vehicle.Terminal, vehicle.Params.LastStageDate, now)
                                          .Where(p => p.IsValidCoordinate && p.DateTime > vehicle.Params.LastStageDate).ToList().CalcDistance();
                    // Example: a new track of 12.5 with K_Stage 1.1 adds 12.5 to CalcStage and
                    // 13.75 to RealStage. These changes go straight into Params, before any Save,
                    // and they are repeated each time the form is shown.
                    vehicle.Params.CalcStage += stage;
                    vehicle.Params.RealStage += stage * vehicle.Params.K_Stage;
                    vehicle.Params.LastStageDate = now;
                }

                // The stages are shown with two decimals in invariant form, so 13.75 shows as
                // "13.75" and 1234.5 as "1234.50".
                lvwTransport.Items.Add(new ListViewItem(new[]
                    {
                        vehicle.GosNumber, vehicle.Params.CalcStage.ToString("0.00", CultureInfo.InvariantCulture),
                        vehicle.Params.RealStage.ToString("0.00", CultureInfo.InvariantCulture)
                    }) { Tag = vehicle });
            }
        }

        /// <summary>
        /// The vehicles (their numbers) that the clients in the list have.
        /// </summary>
        private List<string> GetVehiclesList()
        {
            // Numbers are collected in row order, and a number held by two clients appears twice.
            var list = new List<string>();

            // The cast assumes every row's Tag is a VehicleClient; any other Tag throws here.
            foreach (ListViewItem item in lvwClients.Items)
                list.AddRange(((VehicleClient)item.Tag).Vehicles);

            return list;
        }

        private void StageControlForm_Shown(object sender, EventArgs e)
        {
            // The vehicle file can be null, for example before any settings are saved; in that
            // case the fields stay empty.
            var vehicleFile = VehiclesFile;
            
            if (vehicleFile != null)
            {
                // The client rows must exist before GetVehiclesList reads them in the next steps.
                FillData(vehicleFile);
            }

            // Both the client list and the all-vehicles list are filled from GetVehiclesList,
            // whose result is used as a list of vehicle numbers.
            SetClientVehiclesList(GetVehiclesList());
            var vehicleCollection = Vehicles;
            // Vehicles whose id is in that same id list are left out of the all-vehicles box, so
            // each id shows in only one box.
            SetAllVehiclesList(GetVehiclesList(), vehicleCollection);

            if (Vehicles != null)
            {
                // The stages are advanced only when Vehicles is set. A second showing of the form
                // advances them again, from the LastStageDate stored by the first.
                FillData(Vehicles);
            }
            // Calls the selection handlers by hand so the dependent lists match the starting
            // selection.
            lvwTransport_SelectedIndexChanged(lvwTransport, new EventArgs());
            lvwClients_SelectedIndexChanged(lvwClients, new EventArgs());
        }

        /// <summary>
        /// Shows the selected vehicle's coefficient, stages and service entries; nothing while none
        /// is selected.
        /// </summary>
        private void lvwTransport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The service list is cleared even when nothing is selected, but the three text boxes
            // keep the previous vehicle's values.
            lvwTechView.Items.Clear();
            if (lvwTransport.SelectedItems.Count == 0)
                return;

            var vehicleParams = ((Vehicle)lvwTransport.SelectedItems[0].Tag).Params;
            // The values are written with the invariant culture to match the invariant parsing in
            // the validators and in Save, so "1.5" survives the round trip.
            tbxKoef.Text = vehicleParams.K_Stage.ToString(CultureInfo.InvariantCulture);
            tbxGpsStage.Text = vehicleParams.CalcStage.ToString(CultureInfo.InvariantCulture);
            tbxRealStage.Text = vehicleParams.RealStage.ToString(CultureInfo.InvariantCulture);

            // The rows carry the same VehicleTO objects that are in TOCollection.
            foreach (var to in vehicleParams.TOCollection)
                AddToToList(to);
            ((ToolStripButton)this.toolStrip1.Items["Save"]).Enabled = false;
        }

        /// <summary>
        /// Stores the coefficient, stages and service entries shown into the selected vehicle's
        /// parameters, and shows its stages in its row.
        /// </summary>
        private void tsbSave_Click(object sender, EventArgs e)
        {
            // With no vehicle selected, the field values are discarded without a message.
            if (lvwTransport.SelectedItems.Count == 0)
                return;

            var row = lvwTransport.SelectedItems[0];
            var vehicleParams = ((Vehicle)row.Tag).Params;
            // Parse throws on text the validators would reject; the design relies on Save becoming
            // enabled only after a field has passed validation.
            vehicleParams.K_Stage = double.Parse(tbxKoef.Text, CultureInfo.InvariantCulture);
            vehicleParams.CalcStage = double.Parse(tbxGpsStage.Text, CultureInfo.InvariantCulture);
            // An empty real-stage field keeps the stored RealStage instead of zeroing it.
            if (!string.IsNullOrEmpty(tbxRealStage.Text))
                vehicleParams.RealStage = double.Parse(tbxRealStage.Text, CultureInfo.InvariantCulture);
            // TOCollection is rebuilt from the rows in list order, so added, replaced or deleted
            // entries take effect only at this point.
            vehicleParams.TOCollection.Clear();
            foreach (ListViewItem item in lvwTechView.Items)
                vehicleParams.TOCollection.Add((VehicleTO)item.Tag);

            // Only the selected row is refreshed; column 0, the number, is not touched.
            row.SubItems[1].Text = vehicleParams.CalcStage.ToString("0.00", CultureInfo.InvariantCulture);
            row.SubItems[2].Text = vehicleParams.RealStage.ToString("0.00", CultureInfo.InvariantCulture);
            ((ToolStripButton)sender).Enabled = false;
        }

        /// <summary>
        /// Adds one service entry row with the VehicleTO kept in Tag. Null entries are skipped.
        /// </summary>
        private void AddToToList(VehicleTO to)
        {
            if (to == null)
            {
                return;
            }
            var str = new string[3];
            str[0] = to.Stage.ToString();
            // The date is formatted with the invariant culture, so it does not follow the user's
            // regional format.
            str[1] = to.Date.ToString(CultureInfo.InvariantCulture);
            // A null Note is allowed here; the list view shows an empty cell for it.
            str[2] = to.Note;
            var lvi = new ListViewItem(str) { Tag = to };
            lvwTechView.Items.Add(lvi);
        }

        #region валидация полей
        /// <summary>
        /// валидация поля "Коэффициент"
        /// </summary>
        private void tbxKoef_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clears any earlier error before checking again, so a corrected value loses its mark.
            errorProvider.SetError(tbxKoef, "");
            try
            {
                // Parsing uses the invariant culture, so "1.5" is accepted and "1,5" is not. Parse
                // fails on empty text, so this field cannot be left blank.
                var d = double.Parse(this.tbxKoef.Text, CultureInfo.InvariantCulture);
            }
            catch
            {
                // Cancelling keeps focus in the box until the text parses.
                e.Cancel = true;
                // The mark stays until the next Validating pass on this box clears it.
                this.errorProvider.SetError(this.tbxKoef, _doubleValidateError);
            }
        }

        /// <summary>
        /// валидация поля "Коэффициент"
        /// </summary>
        private void tbxKoef_Validated(object sender, System.EventArgs e)
        {
            ((ToolStripButton)this.toolStrip1.Items["Save"]).Enabled = true;
        }

        /// <summary>
        /// валидация поля "GPS этап"
        /// </summary>
        private void tbxGpsStage_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            errorProvider.SetError(tbxGpsStage, "");
            try
            {
                // Same rule as the coefficient: invariant-culture number, blank not allowed.
                var d = double.Parse(this.tbxGpsStage.Text, CultureInfo.InvariantCulture);
            }
            catch
            {
                e.Cancel = true;
                errorProvider.SetError(tbxGpsStage, _doubleValidateError);
            }
        }

        /// <summary>
        /// валидация поля "GPS этап"
        /// </summary>
        private void tbxGpsStage_Validated(object sender, System.EventArgs e)
        {
            ((ToolStripButton)this.toolStrip1.Items["Save"]).Enabled = true;
        }

        /// <summary>
        /// валидация поля "Реальный этап"
        /// </summary>
        private void tbxRealStage_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Trimming first means text made only of spaces counts as empty.
            tbxRealStage.Text = tbxRealStage.Text.Trim();
            errorProvider.SetError(tbxRealStage, "");

            try
            {
                // Unlike the other two numeric fields, this one may be left empty.
                if(!string.IsNullOrEmpty(tbxRealStage.Text))
                {
                    var d = double.Parse(this.tbxRealStage.Text, CultureInfo.InvariantCulture);
                }
            }
            catch
            {
                e.Cancel = true;
                this.errorProvider.SetError(this.tbxRealStage, _doubleValidateError);
            }
        }

        /// <summary>
        /// валидация поля "Реальный этап"
        /// </summary>
        private void tbxRealStage_Validated(object sender, System.EventArgs e)
        {
            ((ToolStripButton)this.toolStrip1.Items["Save"]).Enabled = true;
        }

        #endregion

        private void btnNewClient_Click(object sender, System.EventArgs e)
        {
            var f = new EditClientForm();
            // Builds the list of vehicles that no client in the list owns yet, so a new client can
            // only be given free vehicles.
            var l = new List<Vehicle>(Vehicles.Count);

            // выбираем транспорт не принадлежащий не одному другому клиенту
            foreach (var v in Vehicles)
            {
                // fl becomes true once any listed client owns v. For example, if client A has
                // ["X1"] and client B has ["Y2"], and the vehicles are X1, Y2 and Z3, only Z3 ends
                // up in l.
                var fl = false;
                // Ownership is judged from the clients now in the list view, including unsaved
                // edits, not from the stored file.
                foreach (var client in lvwClients.Items)
                {
                    // A row that is not a ListViewItem is skipped rather than cast.
                    var lvi = client as ListViewItem;
                    if (lvi == null) continue;
                    var cl = (VehicleClient)lvi.Tag;

                    foreach (var item in cl.Vehicles)
                    {
                        // The client's Vehicles holds vehicle numbers, which are compared to Vehicle.GosNumber.
                        if(v.GosNumber != item)
                            continue;
                        fl = true;
                        break;
                    }
                    // Stops scanning the remaining clients as soon as an owner is found.
                    if (fl) break;
                }
                if (!fl) l.Add(v);
            }

            var ve = new VehicleCollection();

            // AddWithoutCheck is used because the filtered list already holds each vehicle once.
            foreach (var v in l) ve.AddWithoutCheck(v);

            // A new client is passed as null, together with the free vehicles; the third argument,
            // which the edit path fills with all Vehicles, is null here.
            f.FillData(null, ve, null);
            
            // Cancel leaves the list unchanged.
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                // The new client appears only in the list view; it reaches the file only if
                // someone reads the list later.
                AddClientToListView(f.VehicleClient);
            }
        }

        private void btnEditClient_Click(object sender, System.EventArgs e)
        {
            // With MultiSelect off, at most one client row can be selected; nothing happens if
            // none is.
            if (lvwClients.SelectedItems.Count == 0)
                return;
            // Any exception raised in this block ends the handler without a message.
            try
            {
                var f = new EditClientForm();

                // Initial capacity only; the list grows past 50 if needed.
                var l = new List<Vehicle>(50);

                // выбираем транспорт не принадлежащий не одному другому клиенту
                foreach (var v in Vehicles)
                {
                    // This is the same free-vehicle filter as in btnNewClient_Click. The selected
                    // client's own row is scanned too, so its vehicles are left out of the
                    // filtered list.
                    var fl = false;
                    foreach (var client in lvwClients.Items)
                    {
                        var lvi = client as ListViewItem;
                        if (lvi == null) continue;
                        var cl = (VehicleClient)lvi.Tag;

                        foreach (var item in cl.Vehicles)
                        {
                            if (v.GosNumber != item)
                                continue;
                            fl = true;
                            break;
                        }
                        if (fl) break;
                    }
                    if (!fl) l.Add(v);

                }

                var ve = new VehicleCollection();

                foreach (var v in l) ve.AddWithoutCheck(v);

                var selitem = lvwClients.SelectedItems[0];
                var selectedClient = (VehicleClient) selitem.Tag;

                // Because the selected client's vehicles were filtered out of ve, the full
                // Vehicles collection is passed as the third argument.
                f.FillData(selectedClient, ve, Vehicles);

                if (f.ShowDialog(this) != DialogResult.OK) return;

                // The third slot is never filled; only the name and mail columns are updated.
                var n = new string[3];
                n[0] = f.VehicleClient.Name;
                n[1] = string.Join(", ", f.VehicleClient.EMailList);

                // Updates the existing row in place so its position and selection stay the same.
                selitem.SubItems[0].Text = n[0];
                selitem.SubItems[1].Text = n[1];

                // Tag is replaced with the edited client object returned by the dialog.
                selitem.Tag = f.VehicleClient;
                // Scrolls the list so that the edited row stays in view.
                selitem.EnsureVisible();
            }
            catch { }
        }

        private void lvwClients_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler reads its sender, so the manual call in the Shown handler passes
            // lvwClients itself.
            var selitem = ((ListView)sender).SelectedItems;
            // Selection-change events also fire when a row is deselected, with nothing selected;
            // in that case the vehicle box keeps its current contents.
            if (selitem.Count == 0) return;

            // A row whose Tag is not a VehicleClient is ignored, and the box keeps its current
            // contents.
            var client = selitem[0].Tag as VehicleClient;
            if (client == null) return;

            SetClientVehiclesList(client.Vehicles);
        }

        /// <summary>
        /// Shows the given vehicle numbers. Numbers with no matching vehicle are
        /// skipped, and a null list leaves the box empty.
        /// </summary>
        private void SetClientVehiclesList(IEnumerable<string> list)
        {
            // Selection is cleared before Items.Clear so no stale selected index is left.
            lbxClientVehicles.ClearSelected();
            // Setting the index to -1 after ClearSelected also clears the current index, not only
            // the selected items.
            lbxClientVehicles.SelectedIndex = -1;

            // Clearing happens before the null check, so a null list empties the box.
            lbxClientVehicles.Items.Clear();
            if (list == null)
                return;

            foreach (var i in list)
            {
                // The loop variable is copied into a local before the lambda captures it, so each
                // lookup uses its own id.
                var id = i;
                // The lookup needs Vehicles to be set. For example, with the list ["A1", "Q9"] and
                // only A1 among the vehicles, the box shows just "A1".
                var vv = Vehicles.GetByGosNo(id);

                if (vv != null)
                    lbxClientVehicles.Items.Add(vv.GosNumber);
            }
        }

        /// <summary>
        /// Lists every vehicle whose number is not in the given list. With a null list, every
        /// vehicle is shown.
        /// </summary>
        private void SetAllVehiclesList(IList<string> list,
                                        IEnumerable<Vehicle> vehicleCollection)
        {
            lbxAllVehicles.ClearSelected();
            lbxAllVehicles.SelectedIndex = -1;

            lbxAllVehicles.Items.Clear();
            // The box is already cleared at this point, so a null collection leaves it empty.
            if (vehicleCollection == null)
                return;

            foreach (var v in vehicleCollection)
            {
                // For example, with vehicles A1, B2 and C3 and the list ["B2"], the box gets "A1"
                // and "C3". Each vehicle costs one linear scan of the list.
                if (FindVehicle(v, list) == -1)
                    lbxAllVehicles.Items.Add(v.GosNumber);
            }
        }

        /// <summary>
        /// Linear search by number; returns the index, or -1 if not found or the list is null.
        /// </summary>
        private static int FindVehicle(Vehicle vehicle, IList<string> list)
        {
            if (list == null)
                return -1;

            // String == is an exact, case-sensitive ordinal comparison, so "a1" does not match
            // "A1".
            for (int i = 0; i < list.Count; ++i)
                if (vehicle.GosNumber == list[i])
                    return i;

            return -1;
        }

        /// <summary>
        /// Moves the selected numbers from the all-vehicles box to the client box. Only the two
        /// boxes change; no VehicleClient's Vehicles list is updated here.
        /// </summary>
        private void btnAddVehicle_Click(object sender, EventArgs e)
        {
            if (lbxAllVehicles.SelectedItems.Count == 0)
                return;

            // The selection is copied first, because removing items from the box while iterating
            // over SelectedItems would change that collection mid-loop.
            var list = new List<object>(lbxAllVehicles.SelectedItems.Count);
            foreach (var item in lbxAllVehicles.SelectedItems)
                list.Add(item);

            // Items move as vehicle-number strings; the cast fails if anything other than
            // strings is in the box.
            foreach (string item in list)
                lbxClientVehicles.Items.Add(item);
            // Remove takes out the first equal string, so each moved number leaves the source box
            // once.
            foreach (string item in list)
                lbxAllVehicles.Items.Remove(item);
        }

        private void btnAddAllVehicles_Click(object sender, EventArgs e)
        {
            // The source box is read in full before Clear, so no item is lost.
            foreach (var item in lbxAllVehicles.Items)
            {
                // The items are added in the source box's order, after any numbers already in the
                // client box.
                lbxClientVehicles.Items.Add(item);
            }

            lbxAllVehicles.Items.Clear();
        }

        private void btnDeleteVehicle_Click(object sender, EventArgs e)
        {
            // The client box uses the default single-selection mode, so only one item moves at a
            // time.
            if (lbxClientVehicles.SelectedItems.Count == 0)
                return;

            // The item is copied before RemoveAt, because removing it also drops the selection
            // that SelectedItem reads.
            lbxAllVehicles.Items.Add(lbxClientVehicles.SelectedItem);
            lbxClientVehicles.Items.RemoveAt(lbxClientVehicles.SelectedIndex);
        }

        private void btnDeleteAllVehicles_Click(object sender, EventArgs e)
        {
            // The whole box is read before Clear runs, so every number reaches the other box.
            foreach (var item in lbxClientVehicles.Items)
            {
                lbxAllVehicles.Items.Add(item);
            }
            lbxClientVehicles.Items.Clear();
        }

        #region Validating

        private void tbxMailFrom_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An exact empty check: whitespace counts as filled here, unlike the host and port
            // fields, which are trimmed first. The error set here is not cleared on a later valid
            // entry.
            if (tbxMailFrom.Text != "") return;

            e.Cancel = true;
            errorProvider.SetError(tbxMailFrom, Resources.MessageRequiredField);
        }

        /// <summary>
        /// Same exact-empty rule as the sender field: spaces pass the check.
        /// </summary>
        private void tbxMailSubject_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tbxMailSubject.Text != "") return;

            e.Cancel = true;
            errorProvider.SetError(tbxMailSubject, Resources.MessageRequiredField);
        }

        private void tbxMailBody_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tbxMailBody.Text != "") return;

            e.Cancel = true;
            errorProvider.SetError(tbxMailBody, Resources.MessageRequiredField);
        }

        private void tbxMailSmtpHost_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The trimmed text is written back, so the later test send uses the host without
            // surrounding spaces.
            tbxMailSmtpHost.Text = tbxMailSmtpHost.Text.Trim();

            if (tbxMailSmtpHost.Text != "") return;

            e.Cancel = true;
            errorProvider.SetError(tbxMailSmtpHost, Resources.MessageRequiredField);
        }

        private void tbxMailLogin_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tbxMailLogin.Text != "") return;

            e.Cancel = true;
            errorProvider.SetError(tbxMailLogin, Resources.MessageRequiredField);
        }

        /// <summary>
        /// Only emptiness is checked here; the password is used as typed.
        /// </summary>
        private void tbxMailPassword_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tbxMailPassword.Text != "") return;

            e.Cancel = true;
            errorProvider.SetError(tbxMailPassword, Resources.MessageRequiredField);
        }

        #endregion

        private void btnDeleteClient_Click(object sender, EventArgs e)
        {
            // After a delete, the client box keeps showing the removed client's vehicles, because
            // the selection handler returns early when nothing is selected.
            if (lvwClients.SelectedItems.Count == 0)
                return;
            // Removing the row drops the client and its vehicle assignments from the list.
            lvwClients.Items.RemoveAt(lvwClients.SelectedIndices[0]);
        }

        private void tbxMailSmtpPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            tbxMailSmtpPort.Text = tbxMailSmtpPort.Text.Trim();

            // Only checks that the port is present; a non-numeric value passes here and fails
            // later, when the test send parses it.
            if (tbxMailSmtpPort.Text != "") return;

            e.Cancel = true;
            errorProvider.SetError(tbxMailSmtpPort, Resources.MessageRequiredField);
        }

        /// <summary>
        /// The sender name is only trimmed and is never required.
        /// </summary>
        private void tbxMailFromName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            tbxMailFromName.Text = tbxMailFromName.Text.Trim();
        }

        /// <summary>
        /// CheckedChanged fires only when the value actually changes. The button starts disabled
        /// and the box unchecked, so a loaded SSL=true turns the button on through this handler.
        /// </summary>
        private void cbxSSL_CheckedChanged(object sender, EventArgs e)
        {
            // The test button is enabled only while SSL is checked.
            btnSendTest.Enabled = cbxSSL.Checked;
        }

        private void btnSendTest_Click(object sender, EventArgs e)
        {
            // The test mail goes to the client selected on the Clients tab, not to a fixed
            // address.
            if (lvwClients.SelectedItems.Count == 0) return;
            
            var item = lvwClients.SelectedItems[0];
            var client = (VehicleClient)item.Tag;
            // The addresses are joined with a bare comma, so ["a@x", "b@y"] becomes "a@x,b@y".
            // MailMessage reads this form as several recipients.
            var mail = string.Join(",", client.EMailList);

            // Clients with a blank address are skipped without any message.
            if(string.IsNullOrEmpty(mail.Trim()))return;
            try
            {
                // MailMessage throws FormatException for a malformed address, and the catch below
                // reports it.
                var message = new MailMessage(tbxMailFrom.Text, mail, tbxMailSubject.Text, tbxMailBody.Text);
                // An empty port falls back to 465; a non-numeric one throws and is reported
                // through the catch below.
                var client1 = new SmtpClient(tbxMailSmtpHost.Text, tbxMailSmtpPort.Text.Trim() == "" ? 465 : int.Parse(tbxMailSmtpPort.Text.Trim()));

                client1.EnableSsl = cbxSSL.Checked;
                // Default Windows credentials are turned off so the login and password typed here
                // are used.
                client1.UseDefaultCredentials = false;
                // Both credential fields are sent as typed; the login is not trimmed.
                client1.Credentials = new NetworkCredential(tbxMailLogin.Text, tbxMailPassword.Text);
                // Send is synchronous, so the dialog stops responding until the server replies or
                // times out.
                client1.Send(message);

                // The message names every recipient from the joined list.
                MessageBox.Show(string.Format("Отправка '{0}' успешно завершена.", mail));
            }
            catch(Exception ex)
            {
                // Shows the full exception text so the SMTP failure can be diagnosed.
                MessageBox.Show(ex.ToString(), "Внимание!!!");
            }
        }

        ///// <summary>
        ///// окончание отправки асинхронного вызова
        ///// </summary>
        private void ClientSendCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Only failures are shown; a successful completion shows nothing.
            if(e.Error!= null)
                MessageBox.Show(this, e.Error.ToString());
        }

        /// <summary>
        /// Adds an entry that replaces any row with the same stage. For example, with rows for
        /// stages 10000 and 20000, adding 10000 leaves 20000 first and the new 10000 last. Only the
        /// list changes until Save is clicked, and this handler does not enable Save.
        /// </summary>
        private void tsbAddTO_Click(object sender, EventArgs e)
        {
            var f = new EditTOForm();

            if (f.ShowDialog() != DialogResult.OK)
                return;

            // Rows are copied to an array first, so rows can be removed while looping.
            var items = new ListViewItem[lvwTechView.Items.Count];
            // The snapshot is needed because removing rows from Items while enumerating Items
            // would invalidate the enumeration.
            lvwTechView.Items.CopyTo(items, 0);

            foreach (var item in items)
            {
                var to = item.Tag as VehicleTO;
                // A row whose Tag is not a VehicleTO is kept.
                if (to == null) continue;
                // Stage works as the key: an entry with the same stage is replaced, which keeps at
                // most one row per stage.
                if (to.Stage == f.VehicleTO.Stage)
                    lvwTechView.Items.Remove(item);
            }

            AddToToList(f.VehicleTO);
        }

        private void tsbEditTO_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItems = lvwTechView.SelectedItems;
            if (selectedItems.Count == 0)
            {
                return;
            }

            var selectedItem = selectedItems[0];
            // The dialog receives the same VehicleTO object that the row and TOCollection hold.
            var edit = new EditTOForm
            {
                VehicleTO = (VehicleTO) selectedItem.Tag
            };

            // On Cancel the row stays where it was.
            if (edit.ShowDialog() != DialogResult.OK)
                return;

            // The edited entry is added again at the end rather than in its old place, and this
            // path does not remove other rows with the same stage.
            lvwTechView.Items.Remove(selectedItem);
            AddToToList(edit.VehicleTO);
        }

        private void tsbDeleteTO_Click(object sender, EventArgs e)
        {
            // With no selected row, nothing is removed; the change reaches TOCollection only on
            // Save.
            var selectedItems = lvwTechView.SelectedItems;
            if (selectedItems.Count == 0)
            {
                return;
            }
            // MultiSelect is off, so only the first selected row is removed.
            lvwTechView.Items.RemoveAt(selectedItems[0].Index);
        }

        /// <summary>
        /// components owns the ErrorProvider, so disposing it here also releases the error marks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the three tab pages. It wires the control events to the handlers
        /// above; the Shown event and the Save button are wired in the constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new Crownwood.DotNetMagic.Controls.TabControl();
            this.tpgVehicles = new Crownwood.DotNetMagic.Controls.TabPage();
            this.tpgMessages = new Crownwood.DotNetMagic.Controls.TabPage();
            this.tpgMail = new Crownwood.DotNetMagic.Controls.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.lvwTransport = new System.Windows.Forms.ListView();
            this.colGosNumber = new System.Windows.Forms.ColumnHeader();
            this.colCalcStage = new System.Windows.Forms.ColumnHeader();
            this.colRealStage = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxKoef = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxGpsStage = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbxRealStage = new System.Windows.Forms.TextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAddTO = new System.Windows.Forms.ToolStripButton();
            this.tsbEditTO = new System.Windows.Forms.ToolStripButton();
            this.tsbDeleteTO = new System.Windows.Forms.ToolStripButton();
            this.lvwTechView = new System.Windows.Forms.ListView();
            this.chrStage = new System.Windows.Forms.ColumnHeader();
            this.colDate = new System.Windows.Forms.ColumnHeader();
            this.chrNote = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.lvwClients = new System.Windows.Forms.ListView();
            this.chrClient = new System.Windows.Forms.ColumnHeader();
            this.chrMail = new System.Windows.Forms.ColumnHeader();
            this.btnNewClient = new System.Windows.Forms.Button();
            this.btnEditClient = new System.Windows.Forms.Button();
            this.btnDeleteClient = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.lbxClientVehicles = new System.Windows.Forms.ListBox();
            this.btnAddVehicle = new System.Windows.Forms.Button();
            this.btnAddAllVehicles = new System.Windows.Forms.Button();
            this.btnDeleteVehicle = new System.Windows.Forms.Button();
            this.btnDeleteAllVehicles = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.lbxAllVehicles = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbxMailFrom = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbxMailFromName = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbxMailSubject = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbxMailBody = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbxMailSmtpHost = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbxMailSmtpPort = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbxMailLogin = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbxMailPassword = new System.Windows.Forms.TextBox();
            this.cbxSSL = new System.Windows.Forms.CheckBox();
            this.btnSendTest = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabControl.SuspendLayout();
            this.tpgVehicles.SuspendLayout();
            this.tpgMessages.SuspendLayout();
            this.tpgMail.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(8, 8);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(584, 424);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
            this.tpgVehicles,
            this.tpgMessages,
            this.tpgMail});
            this.tabControl.SelectedIndex = 0;
            // 
            // tpgVehicles
            // 
            this.tpgVehicles.Controls.Add(this.label1);
            this.tpgVehicles.Controls.Add(this.lvwTransport);
            this.tpgVehicles.Controls.Add(this.groupBox1);
            this.tpgVehicles.Controls.Add(this.toolStrip1);
            this.tpgVehicles.Controls.Add(this.lvwTechView);
            this.tpgVehicles.Name = "tpgVehicles";
            this.tpgVehicles.Title = "Транспорт";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Text = "Транспорт:";
            // 
            // lvwTransport
            // 
            this.lvwTransport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colGosNumber,
            this.colCalcStage,
            this.colRealStage});
            this.lvwTransport.FullRowSelect = true;
            this.lvwTransport.HideSelection = false;
            this.lvwTransport.Location = new System.Drawing.Point(8, 24);
            this.lvwTransport.MultiSelect = false;
            this.lvwTransport.Name = "lvwTransport";
            this.lvwTransport.Size = new System.Drawing.Size(360, 360);
            this.lvwTransport.TabIndex = 0;
            this.lvwTransport.View = System.Windows.Forms.View.Details;
            this.lvwTransport.SelectedIndexChanged += new System.EventHandler(this.lvwTransport_SelectedIndexChanged);
            // 
            // colGosNumber
            // 
            this.colGosNumber.Text = "Гос. номер";
            this.colGosNumber.Width = 120;
            // 
            // colCalcStage
            // 
            this.colCalcStage.Text = "Расчётный этап";
            this.colCalcStage.Width = 110;
            // 
            // colRealStage
            // 
            this.colRealStage.Text = "Реальный этап";
            this.colRealStage.Width = 110;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbxKoef);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbxGpsStage);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbxRealStage);
            this.groupBox1.Location = new System.Drawing.Point(376, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(196, 112);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Параметры";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Text = "Коэффициент:";
            // 
            // tbxKoef
            // 
            this.tbxKoef.Location = new System.Drawing.Point(108, 20);
            this.tbxKoef.Name = "tbxKoef";
            this.tbxKoef.Size = new System.Drawing.Size(80, 20);
            this.tbxKoef.TabIndex = 0;
            this.tbxKoef.Validating += new System.ComponentModel.CancelEventHandler(this.tbxKoef_Validating);
            this.tbxKoef.Validated += new System.EventHandler(this.tbxKoef_Validated);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 52);
            this.label4.Name = "label4";
            this.label4.Text = "GPS этап:";
            // 
            // tbxGpsStage
            // 
            this.tbxGpsStage.Location = new System.Drawing.Point(108, 48);
            this.tbxGpsStage.Name = "tbxGpsStage";
            this.tbxGpsStage.Size = new System.Drawing.Size(80, 20);
            this.tbxGpsStage.TabIndex = 1;
            this.tbxGpsStage.Validating += new System.ComponentModel.CancelEventHandler(this.tbxGpsStage_Validating);
            this.tbxGpsStage.Validated += new System.EventHandler(this.tbxGpsStage_Validated);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 80);
            this.label5.Name = "label5";
            this.label5.Text = "Реальный этап:";
            // 
            // tbxRealStage
            // 
            this.tbxRealStage.Location = new System.Drawing.Point(108, 76);
            this.tbxRealStage.Name = "tbxRealStage";
            this.tbxRealStage.Size = new System.Drawing.Size(80, 20);
            this.tbxRealStage.TabIndex = 2;
            this.tbxRealStage.Validating += new System.ComponentModel.CancelEventHandler(this.tbxRealStage_Validating);
            this.tbxRealStage.Validated += new System.EventHandler(this.tbxRealStage_Validated);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddTO,
            this.tsbEditTO,
            this.tsbDeleteTO});
            this.toolStrip1.Location = new System.Drawing.Point(376, 128);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 2;
            // 
            // tsbAddTO
            // 
            this.tsbAddTO.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddTO.Name = "tsbAddTO";
            this.tsbAddTO.Text = "Добавить";
            this.tsbAddTO.Click += new System.EventHandler(this.tsbAddTO_Click);
            // 
            // tsbEditTO
            // 
            this.tsbEditTO.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbEditTO.Name = "tsbEditTO";
            this.tsbEditTO.Text = "Изменить";
            this.tsbEditTO.Click += new System.EventHandler(this.tsbEditTO_Click);
            // 
            // tsbDeleteTO
            // 
            this.tsbDeleteTO.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDeleteTO.Name = "tsbDeleteTO";
            this.tsbDeleteTO.Text = "Удалить";
            this.tsbDeleteTO.Click += new System.EventHandler(this.tsbDeleteTO_Click);
            // 
            // lvwTechView
            // 
            this.lvwTechView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chrStage,
            this.colDate,
            this.chrNote});
            this.lvwTechView.FullRowSelect = true;
            this.lvwTechView.HideSelection = false;
            this.lvwTechView.Location = new System.Drawing.Point(376, 156);
            this.lvwTechView.MultiSelect = false;
            this.lvwTechView.Name = "lvwTechView";
            this.lvwTechView.Size = new System.Drawing.Size(196, 228);
            this.lvwTechView.TabIndex = 3;
            this.lvwTechView.View = System.Windows.Forms.View.Details;
            // 
            // chrStage
            // 
            this.chrStage.Text = "Этап";
            this.chrStage.Width = 50;
            // 
            // colDate
            // 
            this.colDate.Text = "Дата";
            this.colDate.Width = 70;
            // 
            // chrNote
            // 
            this.chrNote.Text = "Примечание";
            this.chrNote.Width = 70;
            // 
            // tpgMessages
            // 
            this.tpgMessages.Controls.Add(this.label3);
            this.tpgMessages.Controls.Add(this.lvwClients);
            this.tpgMessages.Controls.Add(this.btnNewClient);
            this.tpgMessages.Controls.Add(this.btnEditClient);
            this.tpgMessages.Controls.Add(this.btnDeleteClient);
            this.tpgMessages.Controls.Add(this.label6);
            this.tpgMessages.Controls.Add(this.lbxClientVehicles);
            this.tpgMessages.Controls.Add(this.btnAddVehicle);
            this.tpgMessages.Controls.Add(this.btnAddAllVehicles);
            this.tpgMessages.Controls.Add(this.btnDeleteVehicle);
            this.tpgMessages.Controls.Add(this.btnDeleteAllVehicles);
            this.tpgMessages.Controls.Add(this.label7);
            this.tpgMessages.Controls.Add(this.lbxAllVehicles);
            this.tpgMessages.Name = "tpgMessages";
            this.tpgMessages.Title = "Клиенты";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 8);
            this.label3.Name = "label3";
            this.label3.Text = "Клиенты:";
            // 
            // lvwClients
            // 
            this.lvwClients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chrClient,
            this.chrMail});
            this.lvwClients.FullRowSelect = true;
            this.lvwClients.HideSelection = false;
            this.lvwClients.Location = new System.Drawing.Point(8, 24);
            this.lvwClients.MultiSelect = false;
            this.lvwClients.Name = "lvwClients";
            this.lvwClients.Size = new System.Drawing.Size(440, 160);
            this.lvwClients.TabIndex = 0;
            this.lvwClients.View = System.Windows.Forms.View.Details;
            this.lvwClients.SelectedIndexChanged += new System.EventHandler(this.lvwClients_SelectedIndexChanged);
            // 
            // chrClient
            // 
            this.chrClient.Text = "Клиент";
            this.chrClient.Width = 200;
            // 
            // chrMail
            // 
            this.chrMail.Text = "E-mail";
            this.chrMail.Width = 200;
            // 
            // btnNewClient
            // 
            this.btnNewClient.Location = new System.Drawing.Point(456, 24);
            this.btnNewClient.Name = "btnNewClient";
            this.btnNewClient.Size = new System.Drawing.Size(112, 24);
            this.btnNewClient.TabIndex = 1;
            this.btnNewClient.Text = "Добавить";
            this.btnNewClient.Click += new System.EventHandler(this.btnNewClient_Click);
            // 
            // btnEditClient
            // 
            this.btnEditClient.Location = new System.Drawing.Point(456, 54);
            this.btnEditClient.Name = "btnEditClient";
            this.btnEditClient.Size = new System.Drawing.Size(112, 24);
            this.btnEditClient.TabIndex = 2;
            this.btnEditClient.Text = "Изменить";
            this.btnEditClient.Click += new System.EventHandler(this.btnEditClient_Click);
            // 
            // btnDeleteClient
            // 
            this.btnDeleteClient.Location = new System.Drawing.Point(456, 84);
            this.btnDeleteClient.Name = "btnDeleteClient";
            this.btnDeleteClient.Size = new System.Drawing.Size(112, 24);
            this.btnDeleteClient.TabIndex = 3;
            this.btnDeleteClient.Text = "Удалить";
            this.btnDeleteClient.Click += new System.EventHandler(this.btnDeleteClient_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 192);
            this.label6.Name = "label6";
            this.label6.Text = "Транспорт клиента:";
            // 
            // lbxClientVehicles
            // 
            this.lbxClientVehicles.Location = new System.Drawing.Point(8, 208);
            this.lbxClientVehicles.Name = "lbxClientVehicles";
            this.lbxClientVehicles.Size = new System.Drawing.Size(240, 173);
            this.lbxClientVehicles.TabIndex = 4;
            // 
            // btnAddVehicle
            // 
            this.btnAddVehicle.Location = new System.Drawing.Point(264, 232);
            this.btnAddVehicle.Name = "btnAddVehicle";
            this.btnAddVehicle.Size = new System.Drawing.Size(40, 24);
            this.btnAddVehicle.TabIndex = 5;
            this.btnAddVehicle.Text = "<";
            this.btnAddVehicle.Click += new System.EventHandler(this.btnAddVehicle_Click);
            // 
            // btnAddAllVehicles
            // 
            this.btnAddAllVehicles.Location = new System.Drawing.Point(264, 262);
            this.btnAddAllVehicles.Name = "btnAddAllVehicles";
            this.btnAddAllVehicles.Size = new System.Drawing.Size(40, 24);
            this.btnAddAllVehicles.TabIndex = 6;
            this.btnAddAllVehicles.Text = "<<";
            this.btnAddAllVehicles.Click += new System.EventHandler(this.btnAddAllVehicles_Click);
            // 
            // btnDeleteVehicle
            // 
            this.btnDeleteVehicle.Location = new System.Drawing.Point(264, 302);
            this.btnDeleteVehicle.Name = "btnDeleteVehicle";
            this.btnDeleteVehicle.Size = new System.Drawing.Size(40, 24);
            this.btnDeleteVehicle.TabIndex = 7;
            this.btnDeleteVehicle.Text = ">";
            this.btnDeleteVehicle.Click += new System.EventHandler(this.btnDeleteVehicle_Click);
            // 
            // btnDeleteAllVehicles
            // 
            this.btnDeleteAllVehicles.Location = new System.Drawing.Point(264, 332);
            this.btnDeleteAllVehicles.Name = "btnDeleteAllVehicles";
            this.btnDeleteAllVehicles.Size = new System.Drawing.Size(40, 24);
            this.btnDeleteAllVehicles.TabIndex = 8;
            this.btnDeleteAllVehicles.Text = ">>";
            this.btnDeleteAllVehicles.Click += new System.EventHandler(this.btnDeleteAllVehicles_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(320, 192);
            this.label7.Name = "label7";
            this.label7.Text = "Весь транспорт:";
            // 
            // lbxAllVehicles
            // 
            this.lbxAllVehicles.Location = new System.Drawing.Point(320, 208);
            this.lbxAllVehicles.Name = "lbxAllVehicles";
            this.lbxAllVehicles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbxAllVehicles.Size = new System.Drawing.Size(248, 173);
            this.lbxAllVehicles.TabIndex = 9;
            // 
            // tpgMail
            // 
            this.tpgMail.Controls.Add(this.groupBox2);
            this.tpgMail.Controls.Add(this.groupBox3);
            this.tpgMail.Name = "tpgMail";
            this.tpgMail.Title = "Почта";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.tbxMailFrom);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.tbxMailFromName);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.tbxMailSubject);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.tbxMailBody);
            this.groupBox2.Location = new System.Drawing.Point(8, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(564, 208);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Сообщение";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 24);
            this.label11.Name = "label11";
            this.label11.Text = "От:";
            // 
            // tbxMailFrom
            // 
            this.tbxMailFrom.Location = new System.Drawing.Point(120, 20);
            this.tbxMailFrom.Name = "tbxMailFrom";
            this.tbxMailFrom.Size = new System.Drawing.Size(436, 20);
            this.tbxMailFrom.TabIndex = 0;
            this.tbxMailFrom.Validating += new System.ComponentModel.CancelEventHandler(this.tbxMailFrom_Validating);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 52);
            this.label15.Name = "label15";
            this.label15.Text = "Имя отправителя:";
            // 
            // tbxMailFromName
            // 
            this.tbxMailFromName.Location = new System.Drawing.Point(120, 48);
            this.tbxMailFromName.Name = "tbxMailFromName";
            this.tbxMailFromName.Size = new System.Drawing.Size(436, 20);
            this.tbxMailFromName.TabIndex = 1;
            this.tbxMailFromName.Validating += new System.ComponentModel.CancelEventHandler(this.tbxMailFromName_Validating);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 80);
            this.label12.Name = "label12";
            this.label12.Text = "Тема:";
            // 
            // tbxMailSubject
            // 
            this.tbxMailSubject.Location = new System.Drawing.Point(120, 76);
            this.tbxMailSubject.Name = "tbxMailSubject";
            this.tbxMailSubject.Size = new System.Drawing.Size(436, 20);
            this.tbxMailSubject.TabIndex = 2;
            this.tbxMailSubject.Validating += new System.ComponentModel.CancelEventHandler(this.tbxMailSubject_Validating);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 108);
            this.label13.Name = "label13";
            this.label13.Text = "Текст:";
            // 
            // tbxMailBody
            // 
            this.tbxMailBody.Location = new System.Drawing.Point(120, 104);
            this.tbxMailBody.Multiline = true;
            this.tbxMailBody.Name = "tbxMailBody";
            this.tbxMailBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxMailBody.Size = new System.Drawing.Size(436, 96);
            this.tbxMailBody.TabIndex = 3;
            this.tbxMailBody.Validating += new System.ComponentModel.CancelEventHandler(this.tbxMailBody_Validating);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.tbxMailSmtpHost);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.tbxMailSmtpPort);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.tbxMailLogin);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.tbxMailPassword);
            this.groupBox3.Controls.Add(this.cbxSSL);
            this.groupBox3.Controls.Add(this.btnSendTest);
            this.groupBox3.Location = new System.Drawing.Point(8, 224);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(564, 140);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "SMTP сервер";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 24);
            this.label8.Name = "label8";
            this.label8.Text = "Сервер:";
            // 
            // tbxMailSmtpHost
            // 
            this.tbxMailSmtpHost.Location = new System.Drawing.Point(120, 20);
            this.tbxMailSmtpHost.Name = "tbxMailSmtpHost";
            this.tbxMailSmtpHost.Size = new System.Drawing.Size(240, 20);
            this.tbxMailSmtpHost.TabIndex = 0;
            this.tbxMailSmtpHost.Validating += new System.ComponentModel.CancelEventHandler(this.tbxMailSmtpHost_Validating);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(376, 24);
            this.label14.Name = "label14";
            this.label14.Text = "Порт:";
            // 
            // tbxMailSmtpPort
            // 
            this.tbxMailSmtpPort.Location = new System.Drawing.Point(424, 20);
            this.tbxMailSmtpPort.Name = "tbxMailSmtpPort";
            this.tbxMailSmtpPort.Size = new System.Drawing.Size(60, 20);
            this.tbxMailSmtpPort.TabIndex = 1;
            this.tbxMailSmtpPort.Validating += new System.ComponentModel.CancelEventHandler(this.tbxMailSmtpPort_Validating);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 52);
            this.label10.Name = "label10";
            this.label10.Text = "Логин:";
            // 
            // tbxMailLogin
            // 
            this.tbxMailLogin.Location = new System.Drawing.Point(120, 48);
            this.tbxMailLogin.Name = "tbxMailLogin";
            this.tbxMailLogin.Size = new System.Drawing.Size(240, 20);
            this.tbxMailLogin.TabIndex = 2;
            this.tbxMailLogin.Validating += new System.ComponentModel.CancelEventHandler(this.tbxMailLogin_Validating);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 80);
            this.label9.Name = "label9";
            this.label9.Text = "Пароль:";
            // 
            // tbxMailPassword
            // 
            this.tbxMailPassword.Location = new System.Drawing.Point(120, 76);
            this.tbxMailPassword.Name = "tbxMailPassword";
            this.tbxMailPassword.PasswordChar = '*';
            this.tbxMailPassword.Size = new System.Drawing.Size(240, 20);
            this.tbxMailPassword.TabIndex = 3;
            this.tbxMailPassword.Validating += new System.ComponentModel.CancelEventHandler(this.tbxMailPassword_Validating);
            // 
            // cbxSSL
            // 
            this.cbxSSL.AutoSize = true;
            this.cbxSSL.Location = new System.Drawing.Point(120, 106);
            this.cbxSSL.Name = "cbxSSL";
            this.cbxSSL.TabIndex = 4;
            this.cbxSSL.Text = "SSL";
            this.cbxSSL.CheckedChanged += new System.EventHandler(this.cbxSSL_CheckedChanged);
            // 
            // btnSendTest
            // 
            this.btnSendTest.Enabled = false;
            this.btnSendTest.Location = new System.Drawing.Point(456, 102);
            this.btnSendTest.Name = "btnSendTest";
            this.btnSendTest.Size = new System.Drawing.Size(100, 24);
            this.btnSendTest.TabIndex = 5;
            this.btnSendTest.Text = "Тест";
            this.btnSendTest.Click += new System.EventHandler(this.btnSendTest_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(512, 444);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 24);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // StageControlForm
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(600, 480);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnOk);
            this.Name = "StageControlForm";
            this.Text = "Контроль этапов";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tpgMail.ResumeLayout(false);
            this.tpgMessages.ResumeLayout(false);
            this.tpgMessages.PerformLayout();
            this.tpgVehicles.ResumeLayout(false);
            this.tpgVehicles.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
