/*
 * Shows a grid of surveyed employees for one period of the appraisal solution whose ID arrives in
 * the ItemID query value. On the first request Page_Load loads that solution's periods into
 * ddlPeriods, selects the first one and binds the grid. If the solution has no periods, it
 * redirects to the error page instead. The grid is never given data directly: its GetDataSource
 * handler asks dgItemList_DataSource for the rows of whichever period is selected at that moment,
 * so a period change only needs another DataBind. The hidden itemid field keeps the solution ID on
 * the client across postbacks.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// ProcessControl_QuestionaryList 的摘要说明。
    /// </summary>
    public class ProcessControl_QuestionaryList : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        protected System.Web.UI.WebControls.DropDownList ddlPeriods;

        /// <summary>
        /// Sets localized headers for grid columns 1 to 7 and leaves column 0 as declared. The
        /// indices must match the column order in the page markup, or a header lands on the wrong
        /// column or the indexer throws.
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价对象", "009036041227");
            dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所任职位", "009036041228");
            dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("上级评价", "009036043348");
            dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("同级评价", "009036043349");
            dgItemList.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("下属评价", "009036043350");
            dgItemList.Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("指定人评价", "009036043351");
            dgItemList.Columns[7].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("完成情况", "009036043352");
        } 
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ProcessControl_QuestionaryList));  // :HR:
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("360度考核过程管理", "009036043347");
            if (!IsPostBack)
            {
                // The solution ID is copied into the hidden field so later postbacks still have
                // it. A missing or malformed ItemID makes the Guid constructor below throw.
                itemid.Value = Request["ItemID"];
                Solution solution = Solution.GetSolution(new Guid(itemid.Value));

                
                ddlPeriods.DataValueField = "ID";
                ddlPeriods.DataTextField = "ValidFrom_To";
                ddlPeriods.DataSource = solution.Periods;
                ddlPeriods.DataBind();

                // An empty period list leaves nothing to show. The user is sent to the error page
                // with the URL-encoded message as ErrorText, and Response.Redirect(string) ends
                // the response, so the grid bind below is not reached.
                if (ddlPeriods.Items.Count > 0)
                {
                    ddlPeriods.SelectedIndex = 0;
                }
                else
                {
                    string errorUrl = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    errorUrl += Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("此方案没有考核周期！", "009036041334"));
                    Response.Redirect(errorUrl);
                }

                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// Returns the surveyed employees of the selected period. When no item is selected
        /// (SelectedIndex is -1), it returns a new empty ArrayList rather than null.
        /// </summary>
        protected System.Collections.ArrayList dgItemList_DataSource()
        {            
            System.Collections.ArrayList items = new System.Collections.ArrayList();
            if (ddlPeriods.SelectedIndex >= 0)
            {
                items = SurveyEmployee.List(new Guid(ddlPeriods.SelectedItem.Value));
            }
            return items;
        }

        /// <summary>
        /// Uses sender rather than the field, so it works for whichever grid raised the event.
        /// Setting DataKeyField to ID keys each row by the item's ID property.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid datagrid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            datagrid.DataSource = dgItemList_DataSource();
            datagrid.DataKeyField = "ID";
        }

        #region Web 窗体设计器生成的代码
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
            this.ddlPeriods.SelectedIndexChanged += new System.EventHandler(this.ddlPeriods_SelectedIndexChanged);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// A rebind is enough here because the data-source handler reads ddlPeriods.SelectedItem
        /// again on every bind.
        /// </summary>
        private void ddlPeriods_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            dgItemList.DataBind();
        }
    }
}
