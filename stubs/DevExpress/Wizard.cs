// Stand-in for DevExpress: the XtraWizard control and its pages, a small Windows Forms wizard with
// only the members that the export wizard uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWizard {
    public class BaseWizardPage : Panel {
        public bool AllowBack { get; set; } = true;

        public bool AllowNext { get; set; } = true;

        public bool AllowCancel { get; set; } = true;

        public string DescriptionText { get; set; }
    }

    public class WizardPage : BaseWizardPage {
    }

    /// <summary>
    /// A page that shows a text of its own beside the wizard's image.
    /// </summary>
    public class ExteriorWizardPage : BaseWizardPage {
        private readonly Label body = new Label { Dock = DockStyle.Fill };
        private string proceedText;

        public ExteriorWizardPage() {
            Controls.Add(body);
        }

        protected string BodyText { get; set; }

        public string ProceedText { get { return proceedText; } set { proceedText = value; ShowBody(); } }

        protected void ShowBody() {
            body.Text = BodyText + "\r\n\r\n" + ProceedText;
        }
    }

    public class WelcomeWizardPage : ExteriorWizardPage {
        public string IntroductionText { get { return BodyText; } set { BodyText = value; ShowBody(); } }
    }

    public class CompletionWizardPage : ExteriorWizardPage {
        public string FinishText { get { return BodyText; } set { BodyText = value; ShowBody(); } }
    }

    public class WizardPageChangedEventArgs : EventArgs {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page) {
            PrevPage = prevPage;
            Page = page;
        }

        public BaseWizardPage PrevPage { get; private set; }

        public BaseWizardPage Page { get; private set; }
    }

    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    public class WizardCommandButtonClickEventArgs : EventArgs {
        public WizardCommandButtonClickEventArgs(BaseWizardPage page) {
            Page = page;
        }

        public BaseWizardPage Page { get; private set; }

        public bool Handled { get; set; }
    }

    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

    /// <summary>
    /// Shows one page at a time under its title and description, with the image beside the
    /// welcome and completion pages, and Back, Next, Cancel and Finish buttons below.
    /// </summary>
    public class WizardControl : Control, ISupportInitialize {
        private readonly Label title = new Label { Dock = DockStyle.Top, Height = 48, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly PictureBox side = new PictureBox { Dock = DockStyle.Left };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
        private readonly Button btnCancel = new Button { Name = "btnCancel", AutoSize = true };
        private readonly Button btnFinish = new Button { Name = "btnFinish", AutoSize = true };
        private readonly Button btnNext = new Button { Name = "btnNext", AutoSize = true };
        private readonly Button btnBack = new Button { Name = "btnBack", AutoSize = true };
        private BaseWizardPage selectedPage;

        public WizardControl() {
            buttons.Controls.AddRange(new Control[] { btnCancel, btnFinish, btnNext, btnBack });
            Controls.AddRange(new Control[] { side, title, buttons });
            btnBack.Click += (s, e) => SelectedPage = Pages[Pages.IndexOf(selectedPage) - 1];
            btnNext.Click += (s, e) => OnNext();
            // Cancel closes the form directly in this stub, which has no CancelClick event,
            // whereas XtraWizard's WizardControl raises CancelClick for the Cancel button.
            btnCancel.Click += (s, e) => FindForm()?.Close();
            btnFinish.Click += (s, e) => FinishClick?.Invoke(this, new CancelEventArgs());
        }

        public List<BaseWizardPage> Pages { get; } = new List<BaseWizardPage>();

        public string CancelText { get { return btnCancel.Text; } set { btnCancel.Text = value; } }

        public string FinishText { get { return btnFinish.Text; } set { btnFinish.Text = value; } }

        public string NextText { get { return btnNext.Text; } set { btnNext.Text = value; } }

        public string PreviousText { get { return btnBack.Text; } set { btnBack.Text = value; } }

        public Image Image { get { return side.BackgroundImage; } set { side.BackgroundImage = value; } }

        public ImageLayout ImageLayout { get { return side.BackgroundImageLayout; } set { side.BackgroundImageLayout = value; } }

        public int ImageWidth { get { return side.Width; } set { side.Width = value; } }

        public event WizardPageChangedEventHandler SelectedPageChanged;

        public event CancelEventHandler FinishClick;

        public event WizardCommandButtonClickEventHandler NextClick;

        public BaseWizardPage SelectedPage {
            get { return selectedPage; }
            set {
                BaseWizardPage prevPage = selectedPage;
                selectedPage = value;
                foreach (BaseWizardPage page in Pages) {
                    page.Visible = page == value;
                }
                value.Dock = DockStyle.Fill;
                value.BringToFront();
                side.Visible = value is ExteriorWizardPage;
                title.Text = value.Text + "\r\n" + value.DescriptionText;
                int index = Pages.IndexOf(value);
                bool last = index == Pages.Count - 1;
                btnBack.Enabled = value.AllowBack && index > 0;
                btnNext.Visible = !last;
                btnNext.Enabled = value.AllowNext;
                btnFinish.Visible = last;
                btnCancel.Enabled = value.AllowCancel;
                SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(prevPage, value));
            }
        }

        private void OnNext() {
            WizardCommandButtonClickEventArgs e = new WizardCommandButtonClickEventArgs(selectedPage);
            NextClick?.Invoke(this, e);
            if (!e.Handled) {
                SelectedPage = Pages[Pages.IndexOf(selectedPage) + 1];
            }
        }

        public void BeginInit() {
        }

        public void EndInit() {
            SelectedPage = Pages[0];
        }

        /// <summary>
        /// Lays out the title, image, page and buttons at the size the form gave while its layout was suspended.
        /// </summary>
        protected override void OnCreateControl() {
            base.OnCreateControl();
            PerformLayout();
        }
    }
}
