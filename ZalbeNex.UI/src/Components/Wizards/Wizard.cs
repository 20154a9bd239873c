using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeNex.UI.Properties;

namespace ZalbeNex.UI.Components.Wizards
{
    /// <summary>
    /// One step of a <see cref="Wizard"/>.
    /// </summary>
    public class WizardPage : Panel
    {
    }

    /// <summary>
    /// Shows its pages one at a time, stepping with Back and Next; Finish and Cancel end the form it sits on.
    /// The form sets which buttons are enabled, mostly in <see cref="AfterSwitchPages"/>.
    /// </summary>
    public class Wizard : UserControl
    {
        private readonly Button _back = new Button { Text = Resources.Back };
        private readonly Button _next = new Button { Text = Resources.Next };
        private readonly Button _finish = new Button { Text = Resources.Finish };
        private readonly Button _cancel = new Button { Text = Resources.Cancel };
        private readonly FlowLayoutPanel _buttons;
        private WizardPage _currentPage;

        public class AfterSwitchPagesEventArgs : EventArgs
        {
            public AfterSwitchPagesEventArgs(WizardPage previousPage, WizardPage currentPage)
            {
                PreviousPage = previousPage;
                CurrentPage = currentPage;
            }

            public WizardPage PreviousPage { get; private set; }
            public WizardPage CurrentPage { get; private set; }
        }

        public event EventHandler<AfterSwitchPagesEventArgs> AfterSwitchPages;

        public Wizard()
        {
            Pages = new List<WizardPage>();
            _buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            _buttons.Controls.AddRange(new Control[] { _cancel, _finish, _next, _back });
            Controls.Add(_buttons);
            _back.Click += (s, e) => Step(-1);
            _next.Click += (s, e) => Step(1);
            _finish.Click += (s, e) => EndForm(DialogResult.OK);
            _cancel.Click += (s, e) => EndForm(DialogResult.Cancel);
        }

        public List<WizardPage> Pages { get; private set; }

        /// <summary>
        /// Setting a page shows it alone and raises <see cref="AfterSwitchPages"/>.
        /// </summary>
        public WizardPage CurrentPage
        {
            get { return _currentPage; }
            set
            {
                var previous = _currentPage;
                _currentPage = value;
                foreach (var page in Pages)
                {
                    page.Visible = page == value;
                }
                var handler = AfterSwitchPages;
                if (handler != null)
                {
                    handler(this, new AfterSwitchPagesEventArgs(previous, value));
                }
            }
        }

        public bool BackEnabled
        {
            get { return _back.Enabled; }
            set { _back.Enabled = value; }
        }

        public bool NextEnabled
        {
            get { return _next.Enabled; }
            set { _next.Enabled = value; }
        }

        public bool FinishEnabled
        {
            get { return _finish.Enabled; }
            set { _finish.Enabled = value; }
        }

        /// <summary>
        /// Moves by <paramref name="offset"/> pages; there is no step before the first page or after the last.
        /// </summary>
        public void Step(int offset)
        {
            int index = Pages.IndexOf(_currentPage) + offset;
            if (index >= 0 && index < Pages.Count)
            {
                CurrentPage = Pages[index];
            }
        }

        /// <summary>
        /// The first page is shown when the wizard first appears.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_currentPage == null && Pages.Count > 0)
            {
                CurrentPage = Pages[0];
            }
        }

        /// <summary>
        /// Keeps the button row docked below the pages, which are added after it.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (_buttons != null && e.Control != _buttons)
            {
                _buttons.SendToBack();
            }
        }

        private void EndForm(DialogResult result)
        {
            var form = FindForm();
            if (form != null)
            {
                form.DialogResult = result;
                form.Close();
            }
        }
    }
}
