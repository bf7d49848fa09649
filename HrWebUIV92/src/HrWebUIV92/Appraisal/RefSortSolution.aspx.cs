/*
 * Lists result-sorting solutions for individuals or organization units so one can be picked. On
 * every request Page_Load reads examType from the request, uses it to choose the banner title and
 * clears ltscript. On the first request it also sets captions and binds. GetDatasource, called
 * through the grid's GetDataSource handler, narrows the list to one period and the user's
 * permission ranges when periodId is given. Otherwise it lists every solution of the exam type.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public partial class RefSortSolution : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedIds;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Not persisted: each request, postbacks included, rereads it from the request and keeps 0
        /// when the parameter is absent or empty.
        /// </summary>
        protected int examType = 0;//绩效考核结果排序考核类型

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(RefSortSolution));
            if (this.Request["examType"] != null &&
                this.Request["examType"] != string.Empty)
            {
                examType =
                    Convert.ToInt32(this.Request["examType"].ToString());
            }
            // Only the Organization value gets the organization title; 0 and every other value get
            // the individual title.
            if (examType == (int)ExamType.Organization)
            {
                MyBanner1.text = HRResource.GetResource("组织单元结果排序列表", "009036043518");
            }
            else
            {
                MyBanner1.text = HRResource.GetResource("个人结果排序列表", "009036043519");
            }
            // Cleared on every request, so script text set on an earlier postback is not emitted
            // again.
            ltscript.Text = "";

            if (!IsPostBack)
            {
                //绩效考核结果排序
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("绩效结果排序名称", "009036043524");
                // 考核周期
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("所属考核周期", "009036043525");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("所属组织单元", "009036041706");
                dgItemList.RegisteRequireGenerateAttribute("name", "FSortName");
                dgItemList.DataBind();
            }
        }

        protected DataTable GetDatasource()
        {
            // The Request indexer looks up periodId across query string and form values, and a
            // present, nonempty value must parse as a GUID.
            if (this.Request["periodId"] != null && string.Empty != Request["periodId"])
            {
                Guid menuId = new Guid("B92A5E84-99D2-4BD1-850A-46BBA2DB1C4E");
                string[] lNumberRanges = WebUtils.GetUserPermissionRanges(menuId);
                Guid periodId = new Guid(this.Request["periodId"]);
                return SortSolution.GetList(periodId, examType, lNumberRanges);
            }
            else
            {
                // Without a period, the full list for the exam type is returned and no permission
                // ranges are applied.
                return SortSolution.GetAllList(examType);
            }
        }

        // 得到当前的数据源
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDatasource();
            // Rows are keyed by FID, the solution's id column in this result set.
            grid.DataKeyField = "FID";
        }


        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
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
