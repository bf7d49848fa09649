/*
 * Lists the objects taking part in a result ranking, chosen by the sortid and ExamType request
 * parameters. Page_Load reads both on every request. On the first request it also sets the column
 * headers, hides the position and name columns for ExamType 1, registers the grid attributes and
 * binds. The grid gets its rows from the GetDataSource handler, which calls GetDatasource. The
 * query link rebinds the grid; for ExamType 0 this passes the hidden field's filter on.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.MyFavorites;
using Kingdee.ERP.HRMS.Common.Data;
using Kingdee.ERP.HRMS.Util;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// SortPerformerList 的摘要说明。
	/// </summary>
    public class SortPerformerList : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.LinkButton lbnQuery;

		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// This is a plain field, so it is reset to "" on every request. It holds the Condition
        /// parameter only while the first request binds.
        /// </summary>
        protected string Condition = "";

		/// <summary>
		/// 结果排序的ID
		/// </summary>
		protected Guid sortid;
		/// <summary>
		/// 结果汇总的期间ID
        /// 此变量废弃不用
		/// </summary>
        protected Guid gatherperiodid;
		/// <summary>
		/// 周期类别（0，主观 1，客观 2 360测评 3 经营指标 4 定级考核排名）
		/// </summary>
		protected int examtype;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SortPerformerList));//准备资源
            // sortid stays Guid.Empty and examtype stays 0 when their parameters are missing or
            // empty.
            if (Request["sortid"] != null && Request["sortid"] != string.Empty)
            {
                sortid = new Guid(Request["sortid"]);
            }

            if (Request["ExamType"] != null && Request["ExamType"] != string.Empty)
            {
                examtype = Convert.ToInt32(Request["ExamType"]);
            }

            this.MyBanner1.text = HRResource.GetResource("参加排序对象列表", "009036044088");

            // Cleared on every request so that script text from an earlier response is not emitted
            // again.
            this.ltscript.Text = "";

			if (!IsPostBack)
			{
                if (Request["Condition"] != null)
                    Condition = Request["Condition"];

				InitialGrid();                
				// For ExamType 1, columns 3 and 4 (position and name) are hidden, and the name
				// attribute is registered with UnitName instead of Name.
				if(examtype ==1)
				{
					((DataGrid)(dgItemList)).Columns[3].Visible = false;
					((DataGrid)(dgItemList)).Columns[4].Visible = false;
					dgItemList.RegisteRequireGenerateAttribute("name", "UnitName");
				}
				else
				{
					dgItemList.RegisteRequireGenerateAttribute("name", "Name");
					
				}
				
				dgItemList.RegisteRequireGenerateAttribute("periodid", "PeriodID");
                dgItemList.DataBind();
			}
		}

		/// <summary>
		/// 初始化表头
		/// </summary>
		private void InitialGrid()
		{
            ((DataGrid)(dgItemList)).Columns[1].HeaderText = HRResource.GetResource("所属方案、周期", "009036044090");

            ((DataGrid)(dgItemList)).Columns[2].HeaderText = HRResource.GetResource("组织单元", "009036041493");

            ((DataGrid)(dgItemList)).Columns[3].HeaderText = HRResource.GetResource("职位", "009036039658");

            ((DataGrid)(dgItemList)).Columns[4].HeaderText = HRResource.GetResource("姓名", "009036041704");
		}

		private void lbnQuery_Click(object sender, System.EventArgs e)
		{
            dgItemList.DataBind();
		}

		/// <summary>
		/// 获得数据源
		/// </summary>
		/// <returns>被评估对象信息的DataTable</returns>
		protected DataTable GetDatasource()
		{
            // Condition can be "initial" only during the first request. So with ExamType 0 the
            // grid starts empty and fills only after the query postback, when Condition is back to
            // "".
            if (Condition == "initial" && examtype == 0)
            {
                return new DataTable();
            }

            // Only ExamType 0 passes the hidden field's filter text to SortResult; the other types
            // call the overload without it.
            if (this.examtype == 0)
            {
                return SortResult.GetAllObjectBySortId(sortid, examtype, hdCondition.Value);
            }
            else
            {
                return SortResult.GetAllObjectBySortId(sortid, examtype);
            }
		}

		private void dgItemList_GetDataSource(object sender, EventArgs e)
		{
			dgItemList.DataSource = GetDatasource();
			// The returned table must contain an ID column, because the grid uses it as its data
			// key.
			dgItemList.DataKeyField = "ID";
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
            this.lbnQuery.Click += new System.EventHandler(this.lbnQuery_Click);
		}
		#endregion

	}
}
