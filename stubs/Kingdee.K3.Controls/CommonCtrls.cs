// Stand-in for the maker's control library Kingdee.K3.Controls (not available): its editors are
// the DevExpress editors under the maker's names.
namespace Kingdee.K3.Controls.CommonCtrls
{
    public class KDButtonEdit : DevExpress.XtraEditors.ButtonEdit
    {
    }

    public class KDLookUpEdit : DevExpress.XtraEditors.LookUpEdit
    {
    }
}
