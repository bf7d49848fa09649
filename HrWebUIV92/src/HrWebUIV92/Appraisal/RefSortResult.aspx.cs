/*
 * Lists sort results for a sorting solution and a period, and the banner names them as unit or
 * personal results according to the examType request value. The grid asks for its rows through its
 * GetDataSource event. The handler gets them from GetDatasource, which filters by the user's
 * permission ranges. When no sorting solution is given, the handler writes an alert-and-close
 * script into ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    public class RefSortResult : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;
        protected Literal ltscript;
        /// <summary>
        /// examType stays 0 when the request lacks it, so only an explicit 1 picks the unit
        /// wording; it is also passed to the result query.
        /// </summary>
        protected int examType;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(RefSortResult));
            if (base.Request["examType"] != null && base.Request["examType"] != string.Empty)
            {
                examType = Convert.ToInt32(base.Request["examType"].ToString());
            }
            if (examType == 1)
            {
                MyBanner1.text = HRResource.GetResource("组织单元结果排序列表", "009036043518");
            }
            else
            {
                MyBanner1.text = HRResource.GetResource("个人结果排序列表", "009036043519");
            }
            // ltscript is cleared on every request so that an alert written earlier does not
            // repeat on postbacks.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("绩效排序表名称", "009036043520");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("考核对象", "009036043521");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("排序名次", "009036041191");
                dgItemList.Columns[4].HeaderText = HRResource.GetResource("绩效等级", "009036041015");

                dgItemList.RegisteRequireGenerateAttribute("name", "FSortName");
                dgItemList.DataBind();
            }
        }

        protected DataTable GetDatasource()
        {
            Guid permissionId = new Guid("b92a5e84-99d2-4bd1-850a-46bba2db1c4e");
            string[] sourceRange = WebUtils.GetUserPermissionRanges(permissionId);
            // The sorting solution ID is required. Once it is given, periodid is read without a
            // check and must be a valid GUID. viewDimission becomes true only for the exact text
            // "true".
            if (base.Request["sortSolutionId"] != null && string.Empty != base.Request["sortSolutionId"])
            {
                bool viewDimission = false;
                if (base.Request["viewDimission"] != null && string.Empty != base.Request["viewDimission"])
                {
                    viewDimission = base.Request["viewDimission"] == "true" ? true : false;
                }
                Guid solutionId = new Guid(base.Request["sortSolutionId"]);
                Guid periodId = new Guid(base.Request["periodid"]);
                return SortResult.GetResultBySolutionIdPeriod(solutionId, periodId, examType, sourceRange, viewDimission);
            }
            return null;
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            DataTable dt = GetDatasource();
            if (dt == null)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("没有选择排序方案！", "009036043522") + "');window.close()";
            }
            // Even when dt is null the grid still receives it as its source, and rows are keyed by
            // their FID column.
            grid.DataSource = dt;
            grid.DataKeyField = "FID";
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// The GetDataSource handler is attached during Init, before Page_Load calls DataBind for
        /// the first time.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource("确定", "009036043523");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion
    }
}
