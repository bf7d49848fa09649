// Stand-in for the maker's control library Kingdee.K3.Controls (not available): its controls
// are the DevExpress controls under the maker's names.
namespace Kingdee.K3.Controls.CommonCtrls
{
    public class KDButtonEdit : DevExpress.XtraEditors.ButtonEdit
    {
    }

    public class KDLookUpEdit : DevExpress.XtraEditors.LookUpEdit
    {
    }

    public class KDTextEdit : DevExpress.XtraEditors.TextEdit
    {
    }

    public class KDMemoEdit : DevExpress.XtraEditors.MemoEdit
    {
    }

    public class KDComboBoxEdit : DevExpress.XtraEditors.ComboBoxEdit
    {
    }

    public class KDLabel : DevExpress.XtraEditors.LabelControl
    {
    }

    public class KDButton : DevExpress.XtraEditors.SimpleButton
    {
    }

    public class KDGroupControl : DevExpress.XtraEditors.GroupControl
    {
    }

    public class KDRadioGroup : DevExpress.XtraEditors.RadioGroup
    {
    }

    public class KDTabControl : DevExpress.XtraTab.XtraTabControl
    {
    }
}
