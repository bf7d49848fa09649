/*
 * Shows a solution's 360-degree appraisal results one period at a time. On the first request,
 * Page_Load localises the grid headers, reads the solution ID from the ItemID query value, fills
 * the period drop-down from that solution's periods and binds the grid. Binding makes the grid
 * raise GetDataSource, whose handler asks dgItemList_DataSource for the rows of the selected
 * period. Picking another period rebinds the grid the same way.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HR;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessModel;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;
namespace HrWebUIV92.Appraisal
{
    public partial class AppraisalResult_Gather : KDBasePage
    {

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        /// <summary>
        /// Hidden field that keeps the ItemID solution GUID on the page after the first request.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        protected System.Web.UI.WebControls.DropDownList ddlPeriods;
        public AppraisalResult_Gather() { }

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(AppraisalResult_Gather));
            MyBanner1.text = HRResource.GetResource("360度考核结果", "009036041329");
            if (!IsPostBack)
            {
                // Only columns 1 to 6 get localised headers; column 0 keeps whatever the markup
                // sets.
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价对象", "009036041227");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位", "009036041228");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("考核周期", "009036041331");
                dgItemList.Columns[4].HeaderText = HRResource.GetResource("绩效目标得分", "009036041332");
                dgItemList.Columns[5].HeaderText = HRResource.GetResource("360度考核得分", "009036041333");
                dgItemList.Columns[6].HeaderText = HRResource.GetResource("总分", "009036041237");
                itemid.Value = Request["ItemID"];
                // A missing or malformed ItemID makes this constructor throw, so the page only
                // works when it is opened with a solution GUID.
                Guid solutionID = new Guid(itemid.Value);
                Solution so = Solution.GetSolution(solutionID);
                ddlPeriods.DataValueField = "ID";
                ddlPeriods.DataTextField = "ValidFrom_To";
                ddlPeriods.DataSource = so.Periods;
                ddlPeriods.DataBind();
                // A solution with no periods sends the user to the error page, with the encoded
                // message in ErrorText. Otherwise the first period is preselected so the grid has
                // rows to show.
                if (ddlPeriods.Items.Count > 0)
                {
                    ddlPeriods.SelectedIndex = 0;
                }
                else
                {
                    string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    url += Server.UrlEncode(HRResource.GetResource("此方案没有考核周期！", "009036041334"));
                    Response.Redirect(url);
                }
                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// Returns the evaluations of the selected period, looked up by the period GUID held in the
        /// drop-down value. With no selection it returns an empty list, so the grid shows no rows
        /// instead of failing.
        /// </summary>
        protected System.Collections.ArrayList dgItemList_DataSource()
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            if (ddlPeriods.SelectedIndex >= 0)
            {
                list = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalReport.GetEvaluationOfPeriod(new Guid(ddlPeriods.SelectedItem.Value));
            }
            return list;
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ddlPeriods.SelectedIndexChanged += new System.EventHandler(this.ddlPeriods_SelectedIndexChanged);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // DataKeyField "ID" means each row's key is taken from the ID property of the returned
            // items.
            Kingdee.Web.UI.WebControls.KDGrid ctl = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            ctl.DataSource = dgItemList_DataSource();
            ctl.DataKeyField = "ID";
        }

        private void ddlPeriods_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebinding runs dgItemList_GetDataSource again, which now reads the newly selected
            // period.
            dgItemList.DataBind();
        }

    }
}
