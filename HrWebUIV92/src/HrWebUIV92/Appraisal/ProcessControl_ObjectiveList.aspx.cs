/*
 * Shows the objective-appraisal process records for one period of a solution. On first load the
 * solution id from the ItemID request value is kept in a hidden field, the period drop-down is
 * filled from that solution's periods, and the grid is bound. The grid pulls its rows through its
 * GetDataSource event, which reads the selected period, loads that period's records and sets
 * IsReset. Changing the drop-down rebinds the grid, which repeats the same lookup for the new
 * period.
 */
using System;
using System.Collections;

using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.EnterpriseServices;

using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// ProcessControl_ObjectiveList 的摘要说明。
    /// </summary>
    public class ProcessControl_ObjectiveList : KDBasePage
    {
        #region protected控件声明
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.DropDownList ddlPeriods;
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        #endregion

        /// <summary>
        /// The values are indexes into dgItemList.Columns. Numbering starts at 1, so column 0 is
        /// never relabelled here.
        /// </summary>
        private enum GridColumns
        {
            工号姓名 = 1,
            所任职位 = 2,
            标准目标权重合计 = 3,
            已建立的目标数 = 4,
            状态具体情况 = 5
        }

        /// <summary>
        /// Reads false until the data source has stored a value. Keeping it in ViewState lets it
        /// survive postbacks.
        /// </summary>
        protected bool IsReset
        {
            get { return ViewState["IsReset"] != null && ((bool)ViewState["IsReset"]); }
            set { ViewState["IsReset"] = value; }
        }
        private void InitialGrid()
        {            
            this.dgItemList.Columns[(int)GridColumns.工号姓名].HeaderText = HRResource.GetResource("评价对象", "009036041227");
            this.dgItemList.Columns[(int)GridColumns.所任职位].HeaderText = HRResource.GetResource("所任职位", "009036041228");
            dgItemList.Columns[(int)GridColumns.标准目标权重合计].HeaderText = HRResource.GetResource("当期目标权重和", "009036043270");
            dgItemList.Columns[(int)GridColumns.已建立的目标数].HeaderText = HRResource.GetResource("已下达目标总数", "009036043271");
            dgItemList.Columns[(int)GridColumns.状态具体情况].HeaderText = HRResource.GetResource("考核状态", "009036041363");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ProcessControl_ObjectiveList));
            MyBanner1.text =  HRResource.GetResource("目标考核过程管理", "009036043268"); 
            
            if (!IsPostBack)
            {
                
                // The hidden field keeps the solution id so it is still available on later
                // postbacks.
                itemid.Value = Request["ItemID"];
                Init_DDLPeriods();
                this.dgItemList.DataBind();
            }
        }

        //添加期间
        private void Init_DDLPeriods()
        {
            Solution solution = Solution.GetSolution(new Guid(itemid.Value));
            // An unknown solution leaves the drop-down empty, and the data source then returns an
            // empty list.
            if (solution == null)
            {
                return;
            }
            ArrayList list = solution.Periods;
            foreach (Period p in list)
            {
               ddlPeriods.Items.Add(new ListItem(p.Name, p.Id.ToString()));
            }
        }

        #region 获取数据源
        protected ArrayList dgItemList_DataSource() 
        {
            // SelectedIndex is -1 when the drop-down has no items, so an empty list avoids reading
            // a null SelectedItem.
            if (ddlPeriods.SelectedIndex < 0)
            {
                return new ArrayList();
            }
            Guid PeriodID = new Guid(ddlPeriods.SelectedItem.Value);
            DateTime dt = Period.GetPeriod(PeriodID).OperationToDate;
            // IsReset becomes false once the period's operation end date is earlier than now, and
            // true otherwise. For example, an end date one day in the past gives Compare < 0, so
            // IsReset is false.
            if(DateTime.Compare(dt,DateTime.Now)<0)
            {
                IsReset=false;
            }else
            {
                IsReset=true;
            }
            
           return ObjectiveProcInsts.GetObjectiveProcInstsList(new Guid(ddlPeriods.SelectedItem.Value));
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            dg.DataSource = dgItemList_DataSource();
            // Using "ID" as the key field makes each grid row's DataKey the record's ID.
            dg.DataKeyField = "ID";
        }
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该呼叫是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ddlPeriods.SelectedIndexChanged += new System.EventHandler(this.ddlPeriods_SelectedIndexChanged);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 数据查询
        private void ddlPeriods_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebinding raises GetDataSource again, which reads the newly selected period.
            this.dgItemList.DataBind();
        }

        #endregion 数据查询
    }
}
