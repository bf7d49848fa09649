/*
 * Shows, for one recruitment notice, each department it was sent to along with the company, the
 * handler and that department's reply status. On the first request the notice id comes from the
 * `logid` query value and is stored in a hidden field, so postbacks and grid data requests reuse
 * it. `KDGrid1` pulls its rows through the `GetDataSource` event. The handler sets localized
 * column headers and loads the notice's units into a `DepartmentCollection`. The `Get…` helpers
 * turn a single `Department` into display text, and `GetStatus` makes one
 * `ReqRecruitNotice.GetReplyStatus` call per department.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Security;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// ReqNoticeReply 的摘要说明。
    /// </summary>
    public class ReqNoticeReply : KDBasePage
    {
        /// <summary>
        /// Grid of departments; its rows come from `KDGrid1_GetDataSource`, not from a `DataSource`
        /// set at load time.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        /// <summary>
        /// Holds the notice id across postbacks; every data and status lookup parses it as a GUID.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

        /// <summary>
        /// Runs whenever the grid asks for data. Headers are relabelled on every call, so column
        /// indexes 1–4 must stay in step with the grid's column layout.
        /// </summary>
        private void KDGrid1_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dtgDataGrid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            dtgDataGrid.Columns[1].HeaderText = HRResource.GetResource("公司", "009039045599");
            dtgDataGrid.Columns[2].HeaderText = HRResource.GetResource("部门", "009039045600");
            dtgDataGrid.Columns[3].HeaderText = HRResource.GetResource("处理人", "009039047541");
            dtgDataGrid.Columns[4].HeaderText = HRResource.GetResource("回复状态", "009039047542");
            dtgDataGrid.DataSource = dgItemList_GetDatasource();
            // The `ID` key lets each row be identified by its department id.
            dtgDataGrid.DataKeyField = "ID";
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ReqNoticeReply), true);
            MyBanner1.text = HRResource.GetResource("过程控制", "009039047540");
            // The id is copied and the grid bound only on first load; on later postbacks the
            // hidden field already carries the id.
            if (!IsPostBack)
            {
                logid.Value = Request["logid"];
                this.KDGrid1.DataBind();
            }
        }
        #region dgItemList

        protected System.Collections.ICollection dgItemList_GetDatasource()
        {
            System.Collections.ICollection resultCollection;
            // Throws if the hidden value is not a valid GUID, so the page needs a well-formed
            // `logid` to show anything.
            Guid logId = new Guid(this.logid.Value);
            resultCollection = new DepartmentCollection(ReqRecruitNotice.GetUnitList(logId));
            return resultCollection;
        }

        protected string GetStatus(Department dept)
        {
            string retVal = "";
            Guid logId = new Guid(this.logid.Value);
            int status = ReqRecruitNotice.GetReplyStatus(logId, dept.ID);
            // Codes 0, 1 and 2 map to not replied, replied and no demand. Any other code falls
            // through and shows an empty string.
            switch (status)
            {
                case 0:
                    retVal = HRResource.GetResource("未回复", "009039047543");
                    break;
                case 1:
                    retVal = HRResource.GetResource("已回复", "009039047544");
                    break;
                case 2:
                    retVal = HRResource.GetResource("无需求", "009039046082");
                    break;
            }
            return retVal;
        }

        protected string GetHandlerName(Department dept)
        {
            string retVal = dept.Principal.Name;
            return retVal;
        }
        protected string GetCompanyName(Department dept)
        {
            return dept.Company.Name;
        }

        #endregion
    }
}
