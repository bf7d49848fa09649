// Stand-in for the maker's HR control library Kingdee.K3.HR.HRControl (not available): the HR
// date editor is the DevExpress stand-in's date editor.
namespace Kingdee.K3.HR.HRControl
{
    public class HRDateEdit : DevExpress.XtraEditors.DateEdit
    {
        public HRDateEdit() : base(new HRRepositoryItemDateEdit())
        {
        }
    }

    public class HRRepositoryItemDateEdit : DevExpress.XtraEditors.Repository.RepositoryItemDateEdit
    {
    }
}
