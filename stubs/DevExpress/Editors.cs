// Stand-in for DevExpress: the XtraEditors controls that the export wizard uses, as small Windows
// Forms controls with only the members that the project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.LookAndFeel {
    public class UserLookAndFeel {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        /// <summary>
        /// Here the skin name is only stored and nothing repaints; in DevExpress, setting it
        /// switches the skin of everything that uses this look and feel.
        /// </summary>
        public string SkinName { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls {
    public enum ButtonPredefines { Combo }

    public enum TextEditStyles { Standard, DisableTextEditor }

    public enum BorderStyles { Default, NoBorder }

    public class EditorButton {
        /// <summary>
        /// The kind is ignored here and the button is never drawn; in DevExpress it chooses the
        /// button's glyph.
        /// </summary>
        public EditorButton(ButtonPredefines kind) {
        }
    }

    public class AddingMRUItemEventArgs : CancelEventArgs {
    }

    public delegate void AddingMRUItemEventHandler(object sender, AddingMRUItemEventArgs e);
}

namespace DevExpress.XtraEditors.Repository {
    public class RepositoryItem : ISupportInitialize {
        /// <summary>
        /// Both do nothing here, while in DevExpress BeginInit defers change handling until the
        /// matching EndInit.
        /// </summary>
        public void BeginInit() {
        }

        public void EndInit() {
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem {
        private readonly TextBox owner;

        public RepositoryItemTextEdit(TextBox owner) {
            this.owner = owner;
        }

        public char PasswordChar { get { return owner.PasswordChar; } set { owner.PasswordChar = value; } }
    }

    public class RepositoryItemComboBox : RepositoryItem {
        private readonly ComboBox owner;

        public RepositoryItemComboBox(ComboBox owner) {
            this.owner = owner;
        }

        public ComboBox.ObjectCollection Items { get { return owner.Items; } }

        public List<EditorButton> Buttons { get; } = new List<EditorButton>();

        /// <summary>
        /// DisableTextEditor turns the box into a pick list that keeps the value already set.
        /// </summary>
        public TextEditStyles TextEditStyle {
            get { return owner.DropDownStyle == ComboBoxStyle.DropDownList ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard; }
            set {
                int index = owner.Items.IndexOf(owner.Text);
                owner.DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                owner.SelectedIndex = index;
            }
        }
    }

    public class RepositoryItemMRUEdit : RepositoryItemComboBox {
        public RepositoryItemMRUEdit(ComboBox owner) : base(owner) {
        }

        public event AddingMRUItemEventHandler AddingMRUItem;

        internal bool RaiseAddingMRUItem() {
            AddingMRUItemEventArgs e = new AddingMRUItemEventArgs();
            AddingMRUItem?.Invoke(this, e);
            return !e.Cancel;
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem {
        private readonly ProgressBar owner;

        public RepositoryItemProgressBar(ProgressBar owner) {
            this.owner = owner;
        }

        public int Maximum { get { return owner.Maximum; } set { owner.Maximum = value; } }
    }
}

namespace DevExpress.XtraEditors {
    public class XtraForm : Form {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public static class XtraMessageBox {
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) {
            // The look and feel argument is ignored and a plain Windows Forms box is shown,
            // whereas DevExpress draws the box with that look and feel's skin.
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }

    /// <summary>
    /// Sizes itself to its text, as DevExpress's does by default.
    /// </summary>
    public class LabelControl : Label {
        public LabelControl() {
            AutoSize = true;
        }
    }

    public class SimpleButton : Button {
    }

    public class PanelControl : Panel, ISupportInitialize {
        public new BorderStyles BorderStyle {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public void BeginInit() {
        }

        public void EndInit() {
        }
    }

    public class TextEdit : TextBox {
        public TextEdit() {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        public object EditValue { get { return Text; } set { Text = Convert.ToString(value); } }
    }

    public class ComboBoxEdit : ComboBox {
        public ComboBoxEdit() {
            Properties = CreateProperties();
        }

        protected virtual RepositoryItemComboBox CreateProperties() {
            return new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; private set; }

        public object EditValue { get { return Text; } set { Text = Convert.ToString(value); } }

        /// <summary>
        /// The index of the value among the items, -1 when it is not one of them.
        /// </summary>
        public new int SelectedIndex { get { return Items.IndexOf(Text); } set { base.SelectedIndex = value; } }
    }

    /// <summary>
    /// A combo box whose typed entry joins its list when the box is left, unless AddingMRUItem
    /// cancels it.
    /// </summary>
    public class MRUEdit : ComboBoxEdit {
        protected override RepositoryItemComboBox CreateProperties() {
            return new RepositoryItemMRUEdit(this);
        }

        public new RepositoryItemMRUEdit Properties { get { return (RepositoryItemMRUEdit)base.Properties; } }

        protected override void OnValidated(EventArgs e) {
            base.OnValidated(e);
            if (Text.Length > 0 && !Items.Contains(Text) && Properties.RaiseAddingMRUItem()) {
                Items.Insert(0, Text);
            }
        }
    }

    public class ProgressBarControl : ProgressBar {
        public ProgressBarControl() {
            Properties = new RepositoryItemProgressBar(this);
        }

        public RepositoryItemProgressBar Properties { get; private set; }

        public int Position { get { return Value; } set { Value = Math.Max(0, Math.Min(Maximum, value)); } }
    }
}
