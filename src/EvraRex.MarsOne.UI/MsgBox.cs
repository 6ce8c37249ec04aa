/*
 * Shows OK-only warning or information boxes through XtraMessageBox with the default look and
 * feel, so they share the application's skin.
 */
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace EvraRex.MarsOne.UI
{
    /// <summary>
    /// 带皮肤的消息框，只有确定按钮
    /// </summary>
    public static class MsgBox
    {
        public static void Warn(IWin32Window owner, string text, string caption)
        {
            XtraMessageBox.Show(UserLookAndFeel.Default, owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void Info(IWin32Window owner, string text, string caption)
        {
            XtraMessageBox.Show(UserLookAndFeel.Default, owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
