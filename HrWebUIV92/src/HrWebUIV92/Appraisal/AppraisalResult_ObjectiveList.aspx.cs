/*
 * Shows the objective-appraisal process instances of one period. The ItemID request value names a
 * solution, and that solution's periods fill the period dropdown. The grid pulls its rows through
 * its GetDataSource event: dgItemList_GetDataSource calls dgItemList_DataSource, which reads the
 * selected period and queries ObjectiveProcInsts. A rebind on first load and on every period
 * change drives this chain. On first load the hidden field and the dropdown must be filled before
 * the grid binds.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    using HRMSUIV92.UserControls;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;


    /// <summary>
    /// 目标考核结果表
    /// </summary>
    
    public class AppraisalResult_ObjectiveList :KDBasePage
    {
        #region 页面控件定义

        protected framebase MyBanner1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.DropDownList ddlPeriods;
        #endregion

        #region 页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(AppraisalResult_ObjectiveList));

            // Set on every request, postbacks included, unlike the column headers below, which are
            // set once.
            this.MyBanner1.text = HRResource.GetResource("目标考核结果", "009036041309");
            if (!base.IsPostBack)
            {
                //在此加上数据列的国际翻译
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价对象", "009036041227");
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位", "009036041228");
                this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("总分", "009036041237");
                this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("考核状态", "009036041363");   

                // Kept in a hidden field so the solution id survives postbacks; if ItemID is
                // absent or not a Guid, the new Guid call in Init_DDLPeriods throws.
                this.itemid.Value = base.Request["ItemID"];
                // Must run before DataBind, because the data source reads the dropdown's
                // selection; with no items the grid binds an empty list.
                this.Init_DDLPeriods();
                this.dgItemList.DataBind();
            }
        }

        /// <summary>
        /// 初始化考核周期下拉菜单
        /// </summary>
        private void Init_DDLPeriods()
        {
            Solution solution = Solution.GetSolution(new Guid(this.itemid.Value));
            // An unknown solution leaves the dropdown empty, so the grid shows no rows.
            if (solution == null)
            {
                return;
            }
            ArrayList periods = solution.Periods;
            foreach (Period period in periods)
            {
                // The text is the period name and the value is the period id as a string, which
                // dgItemList_DataSource parses back into a Guid.
                this.ddlPeriods.Items.Add(new ListItem(period.Name, period.Id.ToString()));
            }
        }
        #endregion

        #region 访问数据库
        /// <summary>
        /// 处理datagrid数据绑定
        /// </summary>       
        
        protected ArrayList dgItemList_DataSource()
        {
            // SelectedIndex is -1 only when the dropdown has no items, so an empty list is
            // returned instead of reading a null SelectedItem.
            if (this.ddlPeriods.SelectedIndex < 0) return new ArrayList();
            Guid periodid = new Guid(this.ddlPeriods.SelectedItem.Value);

           return  ObjectiveProcInsts.GetObjectiveProcInstsList(periodid);
            
        }
        #endregion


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
            this.ddlPeriods.SelectedIndexChanged += new EventHandler(this.ddlPeriods_SelectedIndexChanged);
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = this.dgItemList_DataSource();
            // Rows are keyed by their ID property.
            grid.DataKeyField = "ID";
        }
        //事件处理，考核周期改变时，改变datagrid的数据源
        private void ddlPeriods_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebinding raises GetDataSource again, which picks up the newly selected period.
            this.dgItemList.DataBind();
        }

       
       
    }
}
