/*
 * Shows a modal picker of 32×32 vehicle icons and returns the chosen icon's name. The constructor
 * fills one ImageList with the two default vehicle images drawn by the route renderer, plus each
 * file the repository lists. It then mirrors every ImageList key into a ListView item whose text
 * and image key are that same name, so list text, image key and returned name stay
 * interchangeable. Toolbar buttons add picture files to both collections, or remove non-default
 * entries from both together. OK is enabled only while an item is selected.
 */
namespace ZalbeNex.Core.Forms
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;
  using NLog;
  using ZalbeNex.Data.Interfaces;
  using ZalbeNex.UI.Forms;

  /// <summary>
  /// form to select icon
  /// </summary>
  public class CarsIconForm : BaseForm, ICarsIconSelector
  {
    /// <summary>
    /// container to store vehicle icons
    /// </summary>
    private readonly UserIconsRepository _source;

    /// <summary>
    /// logger
    /// </summary>
    private readonly Logger _logger;

    /// <summary>
    /// Owns iconImageList, which is created with it, so disposing it in Dispose also frees the icon
    /// images.
    /// </summary>
    private IContainer components;
    private ListView iconListView;
    private Button btnOk;
    public ImageList iconImageList;
    private OpenFileDialog openIconFileDialog;
    private Button btnCancel;
    private ToolStrip toolStrip1;
    private ToolStripButton addIconToolStripButton;
    private ToolStripButton removeIconToolStripButton;
    private Panel panel1;

    /// <summary>
    /// Initializes a new instance of the <see cref="CarsIconForm"/> class.
    /// </summary>
    public CarsIconForm()
    {
      InitializeComponent();
      _source = new UserIconsRepository();
      _logger = LogManager.GetCurrentClassLogger();
      // InitializeComponent, _source and _logger must all be set before this call, because
      // LoadIcons fills the controls, reads the repository and logs load failures.
      LoadIcons();
    }

    /// <summary>
    /// The default icons, as the map draws them, and the icons of the repository's folder.
    /// </summary>
    private void LoadIcons()
    {
      // The ImageList scales every added image to this size, and the add handler compares picture
      // sizes against it.
      iconImageList.ImageSize = new Size(32, 32);
      var drawSettings = ZalbeNex.Data.Routes.RouteRenderer.CurrentPositionDrawSettings;
      // The defaults go in first under the repository's default names, so they head the list and
      // IsDefaultIcon can recognise them by key.
      iconImageList.Images.Add(_source.DefaultMoveImageName, drawSettings.GetVehicleImage(ZalbeNex.Data.Drawing.VehicleImageType.Moving));
      iconImageList.Images.Add(_source.DefaultStopImageName, drawSettings.GetVehicleImage(ZalbeNex.Data.Drawing.VehicleImageType.Stopped));
      foreach (var name in _source.GetIconNames())
      {
        // A file that fails to load is logged and skipped, so one bad picture does not stop the
        // rest from loading.
        try
        {
          iconImageList.Images.Add(name, Image.FromFile(Path.Combine(_source.IconsFolder, name)));
        }
        catch (Exception ex)
        {
          _logger.ErrorException(ex.Message, ex);
        }
      }
      // Each key becomes both the item text and its image key; IconName later returns this text as
      // the icon name.
      foreach (string key in iconImageList.Images.Keys)
        iconListView.Items.Add(key, key);
    }

    /// <summary>
    /// Maps list item text to an ImageList key; here the two are the same string.
    /// </summary>
    private string GetIconKey(string text)
    {
      return text;
    }

    private bool IsDefaultIcon(string key)
    {
      return key == _source.DefaultMoveImageName || key == _source.DefaultStopImageName;
    }

    /// <summary>
    /// allow user to load picture
    /// </summary>
    /// <returns>name of icon</returns>
    public string LoadIcon()
    {
      // Blocks until the dialog closes. OK comes from the OK button, from Enter via AcceptButton,
      // or from a double-click; any other result yields an empty string.
      var key = this.ShowDialog();
      return key == DialogResult.OK ? IconName : string.Empty;
    }

    private string IconName
    {
      // MultiSelect is off, so at most one item is selected; with none selected, the name is
      // empty.
      get { return iconListView.SelectedItems.Count > 0 ? iconListView.SelectedItems[0].Text : string.Empty; }
    }

    /// <summary>
    /// resize icon
    /// </summary>
    /// <param name="imgToResize">icon to resize</param>
    /// <param name="size">size</param>
    /// <returns>resized icon</returns>
    private static Image ResizeImage(Image imgToResize, Size size)
    {
      int sourceWidth = imgToResize.Width;
      int sourceHeight = imgToResize.Height;

      // The scale comes from the height alone, keeping the aspect ratio. A 64×128 picture fitted
      // to 32×32 gives 0.25 and becomes 16×32, while a 128×64 picture gives 0.5 and becomes 64×32,
      // still wider than the target.
      float nPercent = ((float)size.Height / (float)sourceHeight);

      int destWidth = (int)(sourceWidth * nPercent);
      int destHeight = (int)(sourceHeight * nPercent);

      Bitmap b = new Bitmap(destWidth, destHeight);
      Graphics g = Graphics.FromImage(b);
      g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

      g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
      g.Dispose();

      return b;
    }

    /// <summary>
    /// event for change of selection
    /// </summary>
    /// <param name="sender">sender of event</param>
    /// <param name="e">event parameters</param>
    private void IconListViewSelectedIndexChanged(object sender, EventArgs e)
    {
      // Keeps OK, the accept button, from closing the dialog with nothing chosen.
      btnOk.Enabled = iconListView.SelectedItems.Count > 0;
    }

    /// <summary>
    /// event for mouse-button double click
    /// </summary>
    /// <param name="sender">sender of event</param>
    /// <param name="e">event parameters</param>
    private void IconListViewMouseDoubleClick(object sender, MouseEventArgs e)
    {
      // The bounds check ignores double-clicks on empty space, where the focused item may still be
      // set from an earlier click.
      if (iconListView.FocusedItem != null && iconListView.FocusedItem.Bounds.Contains(e.Location))
      {
        if (iconListView.SelectedItems.Count > 0)
          DialogResult = DialogResult.OK;
      }
    }

    /// <summary>
    /// event for mouse-button up
    /// </summary>
    /// <param name="sender">sender of event</param>
    /// <param name="e">event parameters</param>
    private void IconListViewMouseUp(object sender, MouseEventArgs e)
    {
      // Only a right-button release updates Remove; it is disabled for default icons, matching the
      // guard in RemoveIconToolStripButtonClick.
      if (e.Button == MouseButtons.Right)
      {
        if (iconListView.SelectedItems.Count > 0)
        {
          if (this.IsDefaultIcon(this.GetIconKey(iconListView.SelectedItems[0].Text)))
            removeIconToolStripButton.Enabled = false;
          else
            removeIconToolStripButton.Enabled = true;
        }
      }
    }

    /// <summary>
    /// event for click on 'add' icon button
    /// </summary>
    /// <param name="sender">sender of event</param>
    /// <param name="e">event parameters</param>
    private void AddIconToolStripButtonClick(object sender, EventArgs e)
    {
      // Starts in the repository's icon subfolder if the repository loaded successfully, otherwise
      // in the application folder.
      openIconFileDialog.InitialDirectory = _source.IsSuccessfulLoad ? _source.Path + "\\ICONES" : Application.StartupPath;
      openIconFileDialog.Filter = @"Image files (*.gif;*.jpg;*.jpeg;*.png;)|*.gif;*.jpg;*.jpeg;*.png;";
      openIconFileDialog.FileName = string.Empty;

      if (openIconFileDialog.ShowDialog() == DialogResult.OK)
      {
        try
        {
          string iconPath = openIconFileDialog.FileName;
          string fileName = Path.GetFileName(iconPath);

          // A file whose name is already a key is ignored without notice, keeping keys unique
          // across the image list and the list view.
          if (File.Exists(iconPath) && !iconImageList.Images.ContainsKey(fileName))
          {
            var image = Image.FromFile(iconPath);
            // Only oversized pictures are scaled down; smaller ones keep their size at this step.
            if (image.Width > iconImageList.ImageSize.Width || image.Height > iconImageList.ImageSize.Height)
              image = ResizeImage(image, iconImageList.ImageSize);

            iconImageList.Images.Add(fileName, image);

            // Any picture not exactly the list size, such as a 16×16 one or a 64×32 result from
            // ResizeImage, is redrawn at the top-left of a list-sized bitmap filled with the list
            // view's back colour. That bitmap then replaces the stored entry.
            if (image.Width != iconImageList.ImageSize.Width || image.Height != iconImageList.ImageSize.Height)
            {
              Bitmap bitmap = new Bitmap(iconImageList.ImageSize.Width, iconImageList.ImageSize.Height);
              Graphics g = Graphics.FromImage(bitmap);
              g.FillRectangle(new SolidBrush(iconListView.BackColor), new Rectangle(new Point(0, 0), bitmap.Size));
              g.DrawImage(iconImageList.Images[fileName], new Point(0, 0));
              iconImageList.Images[iconImageList.Images.IndexOfKey(fileName)] = Image.FromHbitmap(bitmap.GetHbitmap());
            }
            // Added last, so an exception anywhere above leaves no list item for this file; the
            // catch below logs it.
            iconListView.Items.Add(fileName, fileName);
          }
        }
        catch (Exception ex)
        {
          _logger.ErrorException(ex.Message, ex);
        }
      }
    }

    /// <summary>
    /// event for click on 'remove' icon button
    /// </summary>
    /// <param name="sender">sender of event</param>
    /// <param name="e">event parameters</param>
    private void RemoveIconToolStripButtonClick(object sender, EventArgs e)
    {
      // Only the image list and the list view change here; the repository is not called, and
      // default icons are skipped.
      if (iconListView.SelectedItems.Count > 0)
      {
        if (this.IsDefaultIcon(this.GetIconKey(iconListView.SelectedItems[0].Text)))
          return;
        iconImageList.Images.RemoveByKey(iconListView.SelectedItems[0].Text);
        iconListView.Items.Remove(iconListView.SelectedItems[0]);
      }
    }

    #region IDisposable members
    /// <summary>
    /// Dispose the WinForm control
    /// </summary>
    /// <param name="disposing">Do managed resources need disposing</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
        if (components != null)
          components.Dispose();

      base.Dispose(disposing);
    }
    #endregion

    /// <summary>
    /// Docking follows reverse add order: the tool strip and panel, added after the list view,
    /// claim the top and bottom first, and the list view fills the rest. btnOk's DialogResult
    /// closes the modal dialog with OK, which LoadIcon relies on.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this.iconListView = new ListView();
      this.iconImageList = new ImageList(this.components);
      this.btnOk = new Button();
      this.btnCancel = new Button();
      this.openIconFileDialog = new OpenFileDialog();
      this.toolStrip1 = new ToolStrip();
      this.addIconToolStripButton = new ToolStripButton();
      this.removeIconToolStripButton = new ToolStripButton();
      this.panel1 = new Panel();
      this.toolStrip1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();

      // iconImageList
      this.iconImageList.ColorDepth = ColorDepth.Depth32Bit;

      // toolStrip1
      this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.addIconToolStripButton, this.removeIconToolStripButton });
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Dock = DockStyle.Top;

      // addIconToolStripButton
      this.addIconToolStripButton.Name = "addIconToolStripButton";
      this.addIconToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.addIconToolStripButton.Text = "Add";
      this.addIconToolStripButton.Click += this.AddIconToolStripButtonClick;

      // removeIconToolStripButton
      this.removeIconToolStripButton.Name = "removeIconToolStripButton";
      this.removeIconToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.removeIconToolStripButton.Text = "Remove";
      this.removeIconToolStripButton.Click += this.RemoveIconToolStripButtonClick;

      // iconListView
      this.iconListView.Dock = DockStyle.Fill;
      this.iconListView.LargeImageList = this.iconImageList;
      this.iconListView.MultiSelect = false;
      this.iconListView.HideSelection = false;
      this.iconListView.Name = "iconListView";
      this.iconListView.View = View.LargeIcon;
      this.iconListView.SelectedIndexChanged += this.IconListViewSelectedIndexChanged;
      this.iconListView.MouseDoubleClick += this.IconListViewMouseDoubleClick;
      this.iconListView.MouseUp += this.IconListViewMouseUp;

      // btnOk
      this.btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnOk.DialogResult = DialogResult.OK;
      this.btnOk.Enabled = false;
      this.btnOk.Location = new Point(226, 8);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new Size(75, 23);
      this.btnOk.Text = "OK";

      // btnCancel
      this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Location = new Point(307, 8);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(75, 23);
      this.btnCancel.Text = "Cancel";

      // panel1
      this.panel1.Controls.Add(this.btnOk);
      this.panel1.Controls.Add(this.btnCancel);
      this.panel1.Dock = DockStyle.Bottom;
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(390, 40);

      // openIconFileDialog
      this.openIconFileDialog.RestoreDirectory = true;

      // CarsIconForm
      this.AcceptButton = this.btnOk;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new Size(390, 360);
      this.Controls.Add(this.iconListView);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.toolStrip1);
      this.Name = "CarsIconForm";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Vehicle icons";
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
