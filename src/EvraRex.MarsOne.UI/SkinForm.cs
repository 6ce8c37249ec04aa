using DevExpress.XtraEditors;

namespace EvraRex.MarsOne.UI
{
    /// <summary>
    /// 带皮肤的窗体，各窗体的基类
    /// </summary>
    public class SkinForm : XtraForm
    {
    }
}
