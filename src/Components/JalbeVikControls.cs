using System.Windows.Forms;

namespace Winton.Jalbevik.Components
{
    /// <summary>ERP 共用文字編輯框</summary>
    public class JalbeVikTextEdit : DevExpress.XtraEditors.TextEdit
    {
    }

    /// <summary>ERP 共用按鈕編輯框（查詢開窗用）</summary>
    public class JalbeVikButtonEdit : DevExpress.XtraEditors.ButtonEdit
    {
    }

    /// <summary>ERP 共用格線</summary>
    public class JalbeVikGridControl : DevExpress.XtraGrid.GridControl
    {
    }

    /// <summary>ERP 共用格線檢視</summary>
    public class JalbeVikGridView : DevExpress.XtraGrid.Views.Grid.GridView
    {
    }

    /// <summary>ERP 共用選項群組</summary>
    public class JalbeVikRadioGroup : DevExpress.XtraEditors.RadioGroup
    {
    }

    /// <summary>ERP 共用資料繫結來源</summary>
    public class JalbeVikBindingSource : BindingSource
    {
    }
}
