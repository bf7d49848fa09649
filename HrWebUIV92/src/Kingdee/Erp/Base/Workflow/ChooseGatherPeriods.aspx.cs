/*
 * Lets the user pick gather periods from a grid, optionally filtered by a field, an operator and a
 * key. First load fills both drop-downs, registers the grid's generated attributes and binds the
 * grid. The grid always calls GetDatasource, which returns every period until Search has been
 * pressed once, and the filtered query after that. The search flag lives in ViewState, so it holds
 * across postbacks.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using System.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow
{
    public class ChooseGatherPeriods : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.DropDownList ddlType;
        protected System.Web.UI.WebControls.DropDownList ddlOperate;
        protected System.Web.UI.WebControls.TextBox txtKey;
        protected System.Web.UI.WebControls.Button btnSearch;

        private void Page_Load(object sender, System.EventArgs e)
        {
            //绑定资源
            #region 绑定资源
            PrepareResources(typeof(ChooseGatherPeriods));
            #endregion

            if (!IsPostBack)
            {
                BindType();
                BindOperate();

                // Each call maps an attribute name to a data column; timespan and timespan_name
                // both come from FTimeSpan.
                dgItemList.RegisteRequireGenerateAttribute("name", "FName");
                dgItemList.RegisteRequireGenerateAttribute("timespan", "FTimeSpan");
                dgItemList.RegisteRequireGenerateAttribute("timespan_name", "FTimeSpan");
                dgItemList.RegisteRequireGenerateAttribute("startdate", "FStartDate");
                dgItemList.RegisteRequireGenerateAttribute("enddate", "FEndDate");
                dgItemList.RegisteRequireGenerateAttribute("remark", "FDescription");
                dgItemList.DataBind();
            }
        }
        private void BindType()
        {
            // The item values are column names, passed as the field argument of
            // GetPeriodsWithPosition.
            ddlType.Items.Add(new System.Web.UI.WebControls.ListItem("周期名称", "FName"));
            ddlType.Items.Add(new System.Web.UI.WebControls.ListItem("开始日期", "FStartDate"));
            ddlType.Items.Add(new System.Web.UI.WebControls.ListItem("截止日期", "FEndDate"));
            ddlType.Items.Add(new System.Web.UI.WebControls.ListItem("频度类别", "GatherPeriodTimeSpanName"));
        }
        private void BindOperate()
        {
            // The item values are the operators passed to GetPeriodsWithPosition.
            ddlOperate.Items.Add(new System.Web.UI.WebControls.ListItem("等于", "="));
            ddlOperate.Items.Add(new System.Web.UI.WebControls.ListItem("不等于", "<>"));
            ddlOperate.Items.Add(new System.Web.UI.WebControls.ListItem("包含", "like"));
            ddlOperate.Items.Add(new System.Web.UI.WebControls.ListItem("不包含", "not like"));
        }
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {

            KDGrid dg = (KDGrid)sender;
            dg.DataSource = GetDatasource();
            // Grid rows are keyed by FID.
            dg.DataKeyField = "FID";
        }
        protected DataTable GetDatasource()
        {
            DataTable dt;
            GatherPeriods periods = new GatherPeriods();
            // After the first search, every later bind reuses the current drop-down and key
            // values.
            if (ViewState["btnClicked"] != null && ViewState["btnClicked"].ToString() == "1")
            {
                dt = periods.GetPeriodsWithPosition(ddlType.SelectedValue, ddlOperate.SelectedValue, txtKey.Text);

            }
            else
            {
                dt = periods.GetAllPeriods();
            }
            return dt;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the search, data-source and load handlers before
        /// base.OnInit.
        /// </summary>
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
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Date fields with = or &lt;&gt; must parse as a date; otherwise an alert is registered
        /// and the grid keeps its current data. Other operators on dates, and all other fields,
        /// pass unchecked.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {

            if (ddlType.SelectedValue == "FStartDate" || ddlType.SelectedValue == "FEndDate")
            {
                if (ddlOperate.SelectedValue == "=" || ddlOperate.SelectedValue == "<>")
                {
                    try
                    {
                        DateTime.Parse(txtKey.Text);
                    }
                    catch
                    {
                        this.Page.RegisterStartupScript("alert", "<script language='javascript'>alert('不是有效的时间格式!');</script>");
                        return;
                    }
                }
            }
            // Set before binding so GetDatasource switches to the filtered query on this request
            // and all later ones.
            ViewState["btnClicked"] = "1";
            dgItemList.DataBind();
            
        }
    }

}
