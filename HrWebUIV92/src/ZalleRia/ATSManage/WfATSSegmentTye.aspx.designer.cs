namespace ZalleRia.ATSManage
{
    public partial class WfATSSegmentTye
    {
        protected global::System.Web.UI.WebControls.Literal ltscript;

        protected global::Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdBillID;
    }
}
