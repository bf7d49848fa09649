/*
 * Shows a ranked list of total appraisal scores, either per organisation unit or per person,
 * depending on the ExamType query value. Page_Load reads ExamType and four required GUIDs from the
 * query string on every request. If any required GUID is missing, it writes an alert-and-close
 * script into ltscript and stops. On first load it sets the grid headers and binds the grid.
 * Whenever the grid raises GetDataSource, dgItemList_GetDataSource fetches rows from
 * Period.GetSelectedData using those ids, the chosen sort direction and the exam type. Changing
 * the sort dropdown rebinds, so the rows are fetched again through that same handler.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.Web.UI.WebControls;

using Kingdee.Permission;
using Kingdee.Permission.Business;
using Kingdee.Permission.Webface;
using Kingdee.Permission.Model;
using Kingdee.ERP.HRMS.Web.Utils;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// TotalScoreList 的摘要说明。
	/// </summary>
	public class TotalScoreList : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.DropDownList ddlDoSort;
		protected System.Web.UI.WebControls.ImageButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		#region 自定义成员
        ///<summary>
        ///examtype考核类型：1——部门分数排序；2——个人分数排序
        ///</summary>
        protected int examtype = 0;
        /// <summary>
        /// These ids are not kept in view state, so Page_Load parses them again on each request,
        /// including the sort-change postback that relies on them.
        /// </summary>
        private Guid periodid;
        private Guid nodedefineid;
        private Guid actorid;
        private Guid msgid;
        /// <summary>
        /// ///初始化web控件
        /// </summary>
        private void InitialGrid()
        {
            //职位
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009036039658");
            // Only examtype 1 gives the unit-ranking headers (assessed unit and unit head). Any
            // other value, including the default 0, gives the per-person headers.
            if (examtype == 1)
            {
                //被考核组织单元
                dgItemList.Columns[1].HeaderText =HRResource.GetResource("被考核组织单元", "009036042508");
                //组织负责人
               dgItemList.Columns[3].HeaderText = HRResource.GetResource("组织负责人", "009036044241");
              }
            else
            {
                //所属组织单元
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("所属组织单元", "009036041706");
                //被考核人姓名
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("被考核人姓名", "009036042403");
            }
           
            //总分
            dgItemList.Columns[4].HeaderText = HRResource.GetResource ("总分", "009036041013");
            //排序 递减
            ddlDoSort.Items[0].Text = HRResource.GetResource("递减", "009036044235");
            //排序 递增
            ddlDoSort.Items[1].Text = HRResource.GetResource("递增", "009036044236");
        }
		#endregion

		#region Event Handler
		private void Page_Load(object sender, System.EventArgs e)
		{

            //加载多语言资源文件
            this.PrepareResources(typeof(TotalScoreList));
            // ExamType is optional; when absent it stays 0. A non-numeric value makes
            // Convert.ToInt32 throw.
            if (Request["ExamType"] != null && Request["ExamType"] != string.Empty)
            {
                examtype = Convert.ToInt32(Request["ExamType"]);
            }
            //获取考核周期id
            if (Request.QueryString["periodid"] == null || Request.QueryString["periodid"] == "")
            {
                //考核周期ID不能为空
                ltscript.Text = "alert('" + HRResource.GetResource("考核周期ID不能为空！", "009036044239") + "');window.close();";
                // Returning here skips binding, so the response carries only the alert script.
                return;
            }
            // new Guid throws a FormatException for text that is not in GUID form. The same holds
            // for the three ids below.
            periodid = new Guid(Request.QueryString["periodid"]);
            //获取考核人节点定义
            if (Request.QueryString["nodedefineid"] == null || Request.QueryString["nodedefineid"] == "")
            {
                ltscript.Text = "alert('nodedefineid is null');window.close();";
                return;
            }
            nodedefineid = new Guid(Request.QueryString["nodedefineid"]);
            //获取考核人ID
            if (Request.QueryString["actorid"] == null || Request.QueryString["actorid"] == "")
            {
                ltscript.Text = "alert('actorid is null');window.close();";
                return;
            }
            actorid = new Guid(Request.QueryString["actorid"]);
            //获取工作流任务ID
            if (Request.QueryString["msgid"] == null || Request.QueryString["msgid"] == "")
            {
                ltscript.Text = "alert('msgid is null');window.close();";
                return;
            }
            msgid = new Guid(Request.QueryString["msgid"]);
            // On postback the grid is not rebound here; ddlDoSort_SelectedIndexChanged does that
            // when the sort changes.
            if (!IsPostBack)
            {
                InitialGrid();
                dgItemList.DataBind();

            }
		}

		/// <summary>
		/// 返回数据集
		/// </summary>
		/// <returns></returns>
		protected DataTable GetDatasource()
		{
			// The trimmed selected value of the sort dropdown is passed as the sort argument.
			// Items 0 and 1 hold the descending and ascending captions.
			return Period.GetSelectedData(nodedefineid, actorid, periodid, msgid, ddlDoSort.SelectedValue.ToString().Trim(), examtype);
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			this.dgItemList.DataSource = this.GetDatasource();
			// Grid rows are keyed on the EmpID column, so the returned table must contain it.
			this.dgItemList.DataKeyField = "EmpID";
		}

        private void ddlDoSort_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebinding fetches the data again, now with the newly selected direction.
            dgItemList.DataBind();
        }
		#endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are attached before base.OnInit, so they are in place before Load and the
        /// control change events fire.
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
            this.ddlDoSort.SelectedIndexChanged += new System.EventHandler(this.ddlDoSort_SelectedIndexChanged);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
