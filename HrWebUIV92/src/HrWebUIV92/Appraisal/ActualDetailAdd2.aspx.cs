/*
 * Second step of adding actual-performance details: it shows the employees or organization units
 * picked on the client, then hands their ids to the next step. Page_Load stores examType and
 * hdBusi from the query string on the first request and relabels the grid columns: examType "0"
 * gives employee headings, anything else gives unit headings. The grid pulls rows through
 * dgItemList_GetDataSource, which passes hdSelectedEmloyee, the ActualPeriodId session value,
 * busiType and examType to ActualDetail.GetSelectedEmployee. lbSure_Click joins the bound rows'
 * EM_ID values into a quoted list in the session and transfers to ActualDetailAdd3.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
    public class ActualDetailAdd2 : KDBasePage
    {
        protected KDErpButton btn_cancel_1;
        
        protected KDErpButton btn_next_1;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.LinkButton lbSelectEmployee;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedEmloyee;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden examType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden busiType;

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(ActualDetailAdd2));
            this.ltscript.Text = "";
            if (!this.IsPostBack)
            {
                // A missing query parameter gives null here, and ToString then throws, so the
                // first URL must carry both examType and hdBusi; on postbacks the hidden fields
                // carry the values instead.
                this.examType.Value = this.Request["examType"].ToString();

                //如果是绩效类型的从个人绩效申请界面传人的业务单据类型是绩效考核申请单,如果是评价类型传人的业务单据类型是评价申请单
                this.busiType.Value = this.Request["hdBusi"].ToString();

            }

            if (examType.Value.Trim() == "0")
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("员工姓名", "009036040154");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("所属职位", "009036040167");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("所属组织单元", "009036040831");
            }
            else
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元名称", "009036040833");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元全名称", "009036040834");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("组织单元负责人", "009036040835");
            }

            // This runs on postbacks too, and Load comes before click events, so lbSure_Click
            // works with the grid as bound in the same request.
            dgItemList.DataBind();
            
        }
        protected DataTable GetDatasource()
        {
            // With no selection, or with an empty period id, the result is an empty table with no
            // columns. Period text that is not a Guid makes the Guid constructor throw.
            if (this.hdSelectedEmloyee.Value != null && this.hdSelectedEmloyee.Value != "")
            {
                string actualPeriodIdText = Session["ActualPeriodId"].ToString();
                if (actualPeriodIdText == "")
                    return new DataTable();
                Guid periodId = new Guid(actualPeriodIdText);
                return ActualDetail.GetSelectedEmployee(this.hdSelectedEmloyee.Value, periodId, this.busiType.Value, this.examType.Value.Trim());
            }
            else
                return new DataTable();
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grid.DataSource = this.GetDatasource();
            // EM_ID is also the column that lbSure_Click reads from each row.
            grid.DataKeyField = "EM_ID";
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.lbSelectEmployee.Click += new System.EventHandler(this.lbSelectEmployee_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
            this.btn_next_1.Text = HRResource.GetResource("下一步", "009036039622");
        }
        #endregion

    

        private void lbSure_Click(object sender, System.EventArgs e)
        {
            string empIds="";

            DataTable dt = (DataTable)this.dgItemList.DataSource;
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // For rows with EM_ID a and b this builds 'a','b', with a trailing comma that
                    // the Substring below drops.
                    empIds = empIds + "'" + dt.Rows[i]["EM_ID"].ToString() + "',";
                }
            }
            if (empIds != "")
            {
                empIds = empIds.Substring(0, empIds.Length - 1);
            }

            // With no rows the session receives an empty string.
            Session["SelectedEmployeeIds"] = empIds;

            // Server.Transfer runs ActualDetailAdd3.aspx within this request, and the ids reach it
            // through the session.
            Server.Transfer("ActualDetailAdd3.aspx");
        }

        private void lbSelectEmployee_Click(object sender, System.EventArgs e)
        {
            //实绩id
            if (Session["ActualPeriodId"].ToString() == "")
                return;
            Guid actualPeriodId = new Guid(Session["ActualPeriodId"].ToString());
        }
    }
}
